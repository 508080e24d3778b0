/*
 * Wraps a top-level Java ConditionParam class that exposes a type string and a value string, with
 * the same shape as the nested ConditionData.ConditionParam except that its constructor takes no
 * outer instance. Reads go from the managed getters to Java by virtual JNI calls, and overrides in
 * managed subclasses are reached from Java through the handler and n_ callbacks.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Events {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionParam']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/ConditionParam", DoNotGenerateAcw=true)]
	public class ConditionParam : global::Java.Lang.Object {


		/// <summary>
		/// Bound to the top-level Java class; this is a different Java type from the inner
		/// ConditionData$ConditionParam, and the two are not interchangeable.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ConditionParam", typeof (ConditionParam));

		internal static new IntPtr class_ref {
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
		/// Wraps an existing Java reference, with the transfer mode deciding who owns it.
		/// </summary>
		protected ConditionParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getType;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionParam']/constructor[@name='ConditionParam' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ConditionParam () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already attached handle means the Java object exists, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Starts the no-argument Java constructor for the actual runtime type, then
				// attaches the handle before finishing.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionParam']/method[@name='getType' and count(parameter)=0]"
		public virtual unsafe string Type {
			[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getType.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetType);
			return cb_getType;
		}

		/// <summary>
		/// Resolves the managed peer for the Java 'this' and returns its Type as a new Java string
		/// reference.
		/// </summary>
		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Type);
		}

		/// <summary>
		/// Lazily created delegate for the getValue callback, shared by every instance of this
		/// class.
		/// </summary>
		static Delegate cb_getValue;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionParam']/method[@name='getValue' and count(parameter)=0]"
		public virtual unsafe string Value {
			[Register ("getValue", "()Ljava/lang/String;", "GetGetValueHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getValue.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetValue);
			return cb_getValue;
		}

		/// <summary>
		/// Java-to-managed entry for getValue: it returns the managed Value of the peer as a Java
		/// string, or a null reference when Value is null.
		/// </summary>
		static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Value);
		}

	}
}
