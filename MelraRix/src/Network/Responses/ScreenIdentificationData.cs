/*
 * Wraps a Java ScreenIdentificationData object built from an Android Activity, exposing its
 * activity and fragment names as read-only properties and a JSON form through toJSON. Every member
 * calls a Java method through the static _members table and hands the returned local reference to
 * a managed wrapper or string. There are no setters, so through these members the values can only
 * be read after construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Network.Responses {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ScreenIdentificationData']"
	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/ScreenIdentificationData", DoNotGenerateAcw=true)]
	public sealed partial class ScreenIdentificationData : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ScreenIdentificationData']/method[@name='getActivityName' and count(parameter)=0]"
		public unsafe string? ActivityName {
			[Register ("getActivityName", "()Ljava/lang/String;", "")]
			get {
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getActivityName.()Ljava/lang/String;", this, null);
					// GetString converts the Java string and takes over the local reference, and a
					// null result gives null.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ScreenIdentificationData']/method[@name='getFragmentName' and count(parameter)=0]"
		public unsafe string? FragmentName {
			[Register ("getFragmentName", "()Ljava/lang/String;", "")]
			get {
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getFragmentName.()Ljava/lang/String;", this, null);
					// Same conversion as ActivityName, applied to the result of getFragmentName.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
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
		/// Adopts an existing Java object; the Activity constructor below is the only member here
		/// that creates a new one.
		/// </summary>
		internal ScreenIdentificationData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ScreenIdentificationData']/constructor[@name='ScreenIdentificationData' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register (".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe ScreenIdentificationData (global::Android.App.Activity? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Activity is passed as a null Java reference, and the Java constructor
				// decides how to handle it.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Both steps get the same argument buffer. SetHandle binds the new object to this
				// instance first, because FinishCreateInstance acts on this to finish the
				// (Landroid/app/Activity;)V constructor call.
				var o = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Activity;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Activity;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ScreenIdentificationData']/method[@name='toJSON' and count(parameter)=0]"
		[Register ("toJSON", "()Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject ToJSON ()
		{
			try {
				 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("toJSON.()Lorg/json/JSONObject;", this, null);
				// Returns an org.json JSONObject wrapper, and each call asks Java for it again.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Binds the Java class name to ScreenIdentificationData for the keys above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/ScreenIdentificationData", typeof (ScreenIdentificationData));
	}
}
