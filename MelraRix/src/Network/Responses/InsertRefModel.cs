/*
 * Wraps a Java InsertRefModel object, exposing its int id and string type fields as read-write
 * properties that go directly to the Java fields through the static _members table. The string
 * setter makes a temporary Java string that is released once the field is assigned, and the getter
 * hands the reference it reads to JNIEnv.GetString.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Network.Responses {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertRefModel']"
	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/InsertRefModel", DoNotGenerateAcw=true)]
	public sealed partial class InsertRefModel : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertRefModel']/field[@name='id']"
		[Register ("id")]
		public int Id {
			get {
				// Direct read of the Java int field, whose JNI descriptor is 'I'.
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

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertRefModel']/field[@name='type']"
		[Register ("type")]
		public string? Type {
			get {
				// GetString converts the Java string and, because of TransferLocalRef, releases
				// the local reference; a null field gives null.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("type.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The temporary Java string is deleted in finally once the field holds its own
				// reference.
				global::System.IntPtr local_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("type.Ljava/lang/String;", this, new JniObjectReference (local_value));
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

		internal InsertRefModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InsertRefModel']/constructor[@name='InsertRefModel' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InsertRefModel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Binds the Java class name to InsertRefModel for the Id and Type field keys.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/InsertRefModel", typeof (InsertRefModel));
	}
}
