/*
 * Wraps a Java InsertModel object and exposes its capping, configuration, id, mGroup and name
 * fields as read-write properties that read and write the Java fields directly through JNI. Each
 * accessor finds its field through the static _members table with a 'name.signature' key. Object
 * getters hand the returned local reference to a wrapper, and setters make a temporary local
 * reference that is deleted after the Java field is assigned. Unlike the other response wrappers
 * here, this class is not sealed and its handle constructor is protected, so managed subclasses
 * can adopt an existing Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Runtime.Versioning;

namespace MelraRix.Network.Responses {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']"
	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/InsertModel", DoNotGenerateAcw=true)]
	public partial class InsertModel : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='INSERT_ACTIONS']"
		[Register ("INSERT_ACTIONS")]
		public const string InsertActions = "actions";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='capping']"
		[Register ("capping")]
		public global::MelraRix.Actions.Configurations.InsertCapping? Capping {
			get {
				// The descriptor names the Java InsertCapping class, and a null field gives null.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.Configurations.InsertCapping> (_members.InstanceFields.GetObjectValue ("capping.Lsdk/insert/io/actions/configurations/InsertCapping;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The Java field holds its own reference after SetValue, so the temporary one is
				// deleted in finally, even if SetValue throws.
				global::System.IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("capping.Lsdk/insert/io/actions/configurations/InsertCapping;", this, new JniObjectReference (local_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='configuration']"
		[Register ("configuration")]
		public global::MelraRix.Actions.InsertActionConfiguration? Configuration {
			get {
				// Reads the Java field directly, so no Java getter method runs.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertActionConfiguration> (_members.InstanceFields.GetObjectValue ("configuration.Lsdk/insert/io/actions/InsertActionConfiguration;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				global::System.IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("configuration.Lsdk/insert/io/actions/InsertActionConfiguration;", this, new JniObjectReference (local_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='id']"
		[Register ("id")]
		public int Id {
			get {
				// This is a primitive int field, so no reference is created or released.
				var __v = _members.InstanceFields.GetInt32Value ("id.I", this);
				return __v;
			}
			set {
				try {
					 _members.InstanceFields.SetValue ("id.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='mGroup']"
		[Register ("mGroup")]
		public global::MelraRix.Actions.Configurations.InsertGroup? MGroup {
			get {
				// Same pattern as Capping, using the InsertGroup descriptor.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.Configurations.InsertGroup> (_members.InstanceFields.GetObjectValue ("mGroup.Lsdk/insert/io/actions/configurations/InsertGroup;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				global::System.IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mGroup.Lsdk/insert/io/actions/configurations/InsertGroup;", this, new JniObjectReference (local_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/field[@name='name']"
		[Register ("name")]
		public string? Name {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString makes a Java string local reference, which is released after the
				// assignment.
				global::System.IntPtr local_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so subclasses can wrap an existing Java object, and transfer says whether the
		/// reference is taken over.
		/// </summary>
		protected InsertModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertModel']/constructor[@name='InsertModel' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InsertModel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this instance, which may be a subclass, already has a Java
			// object bound.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() passes the runtime type of this instance, which matters because the
				// class can be subclassed. The handle is set before FinishCreateInstance acts on
				// this.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Binds the Java class name to InsertModel, and subclasses use this same table for the
		/// inherited members above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/InsertModel", typeof (InsertModel));
	}
}
