/*
 * Wraps a Java InitModel object, giving managed code its configuration, inserts and screens
 * through getter calls, its two init methods, and the static CACHE_LOCK object. Every call goes
 * through the static _members table by a 'name.signature' key, and each returned local reference
 * is handed to a wrapper via TransferLocalRef. The list getters return typed IList views of Java
 * lists whose items are wrapped as InsertModel or ScreenModel. Objects come either from the public
 * no-argument constructor, which makes a new Java object, or from the internal handle constructor,
 * which adopts one.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Network.Responses {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']"
	[Register ("sdk/insert/io/network/responses/InitModel", DoNotGenerateAcw=true)]
	public sealed partial class InitModel : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/field[@name='CACHE_LOCK']"
		[Register ("CACHE_LOCK")]
		public static global::Java.Lang.Object CacheLock {
			get {
				// Reads the Java static field on every access and wraps that object. There is no
				// setter, so managed code cannot replace it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.StaticFields.GetObjectValue ("CACHE_LOCK.Ljava/lang/Object;").Handle, JniHandleOwnership.TransferLocalRef);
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
		/// Adopts an existing Java InitModel, and transfer says whether the given reference is
		/// taken over.
		/// </summary>
		internal InitModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/constructor[@name='InitModel' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InitModel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound, so a second one is not created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The handle must be set between the two steps because FinishCreateInstance runs
				// the ()V constructor on this instance.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/method[@name='getConfiguration' and count(parameter)=0]"
		public unsafe global::MelraRix.Network.Responses.ConfigurationModel? Configuration {
			[Register ("getConfiguration", "()Lsdk/insert/io/network/responses/ConfigurationModel;", "")]
			get {
				try {
					 // The Java getter runs on each access, and a null Java result gives null.
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getConfiguration.()Lsdk/insert/io/network/responses/ConfigurationModel;", this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Network.Responses.ConfigurationModel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/method[@name='getInserts' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::MelraRix.Network.Responses.InsertModel> Inserts {
			[Register ("getInserts", "()Ljava/util/List;", "")]
			get {
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getInserts.()Ljava/util/List;", this, null);
					// FromJniHandle wraps the returned java.util.List as an IList of InsertModel,
					// and the local reference passes to that wrapper.
					return global::Android.Runtime.JavaList<global::MelraRix.Network.Responses.InsertModel>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/method[@name='getScreens' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::MelraRix.Network.Responses.ScreenModel> Screens {
			[Register ("getScreens", "()Ljava/util/List;", "")]
			get {
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getScreens.()Ljava/util/List;", this, null);
					// Same as Inserts, with items seen as ScreenModel.
					return global::Android.Runtime.JavaList<global::MelraRix.Network.Responses.ScreenModel>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/method[@name='init' and count(parameter)=0]"
		[Register ("init", "()V", "")]
		public unsafe void Init ()
		{
			try {
				 // This no-argument overload and the boolean one below are separate Java methods,
				 // told apart by the ()V and (Z)V signatures.
				 _members.InstanceMethods.InvokeAbstractVoidMethod ("init.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='InitModel']/method[@name='init' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("init", "(Z)V", "")]
		public unsafe void Init (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool becomes a JNI boolean argument in a one-slot stack buffer.
				__args [0] = new JniArgumentValue (p0);
				 _members.InstanceMethods.InvokeAbstractVoidMethod ("init.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Ties the Java class name to InitModel for all the lookups above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/InitModel", typeof (InitModel));
	}
}
