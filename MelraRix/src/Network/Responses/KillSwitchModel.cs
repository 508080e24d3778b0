/*
 * Wraps a Java KillSwitchModel object, giving managed code its affected versions and expiration
 * through Java getter and setter methods, plus the isExpired and isCurrentSDKVersionAffected
 * checks. Each property calls a Java method, so every access runs that method instead of reading a
 * field. Calls go through the static _members table by a 'name.signature' key, object results are
 * handed to wrappers with TransferLocalRef, and arguments created here are deleted after the call.
 * The two string constants mirror Java field values and are not read from Java at run time.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using System.Runtime.Versioning;

namespace MelraRix.Network.Responses {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']"
	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/KillSwitchModel", DoNotGenerateAcw=true)]
	public sealed partial class KillSwitchModel : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/field[@name='KILL_SWITCH_EXPIRATION']"
		[Register ("KILL_SWITCH_EXPIRATION")]
		public const string KillSwitchExpiration = "expiration";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/field[@name='KILL_SWITCH_VERSIONS']"
		[Register ("KILL_SWITCH_VERSIONS")]
		public const string KillSwitchVersions = "versions";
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

		internal KillSwitchModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/constructor[@name='KillSwitchModel' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe KillSwitchModel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/method[@name='getAffectedVersions' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<string>? AffectedVersions {
			[Register ("getAffectedVersions", "()Ljava/util/List;", "")]
			get {
				const string __id = "getAffectedVersions.()Ljava/util/List;";
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// The returned java.util.List is seen as an IList of string, and its local
					// reference passes to the wrapper.
					return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setAffectedVersions", "(Ljava/util/List;)V", "")]
			set {
				const string __id = "setAffectedVersions.(Ljava/util/List;)V";
				// The managed list becomes a Java list reference passed as the only argument. That
				// local reference is deleted in finally once setAffectedVersions returns or
				// throws.
				IntPtr native_value = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					 _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/method[@name='getExpiration' and count(parameter)=0]"
		public unsafe global::Java.Lang.Long? Expiration {
			[Register ("getExpiration", "()Ljava/lang/Long;", "")]
			get {
				try {
					 var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getExpiration.()Ljava/lang/Long;", this, null);
					// The result is a boxed java.lang.Long, so a null from Java gives null here
					// instead of 0.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setExpiration", "(Ljava/lang/Long;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as a null Java reference, and otherwise the existing
					// wrapper's handle is used, so nothing needs deleting afterwards.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					 _members.InstanceMethods.InvokeAbstractVoidMethod ("setExpiration.(Ljava/lang/Long;)V", this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/method[@name='isExpired' and count(parameter)=0]"
		public unsafe bool IsExpired {
			[Register ("isExpired", "()Z", "")]
			get {
				try {
					 // Calls the Java isExpired method on each read, and the result is not stored.
					 var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isExpired.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='KillSwitchModel']/method[@name='isCurrentSDKVersionAffected' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isCurrentSDKVersionAffected", "(Ljava/lang/String;)Z", "")]
		public unsafe bool IsCurrentSDKVersionAffected (string? p0)
		{
			// The version string becomes a new Java string, which is the call's only argument and
			// is released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isCurrentSDKVersionAffected.(Ljava/lang/String;)Z", this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Binds the Java class name to KillSwitchModel for all the method keys above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/KillSwitchModel", typeof (KillSwitchModel));
	}
}
