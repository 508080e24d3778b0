/*
 * Wraps two Java singletons that are obtained through static getInstance calls.
 * PassiveTriggersListener is sealed and exposes only its instance getter and a no-argument
 * activityStateChange call. ScreenDisplayDurationManager can be subclassed. Each of its virtual
 * members is paired with a lazily built delegate and a static callback, so when Java calls the
 * method on an object whose managed type overrides it, the call is routed back into the managed
 * override. Its per-screen methods take an int key and pass times and durations as Java longs,
 * with no conversion on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Events {


	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='PassiveTriggersListener']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/PassiveTriggersListener", DoNotGenerateAcw=true)]
	public sealed class PassiveTriggersListener : global::Java.Lang.Object {

		/// <summary>
		/// Lookup cache for the Java class; each __id in this class is resolved through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/PassiveTriggersListener", typeof (PassiveTriggersListener));

		internal static new IntPtr class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		protected override IntPtr ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// No public constructor is bound, so wrappers come only from references Java returns, such
		/// as the one from Instance.
		/// </summary>
		internal PassiveTriggersListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='PassiveTriggersListener']/method[@name='getInstance' and count(parameter)=0]"
		public unsafe static global::MelraRix.Events.PassiveTriggersListener? Instance {
			[Register ("getInstance", "()Lsdk/insert/io/events/PassiveTriggersListener;", "")]
			get {
				// Calls the static getInstance on every read; when Java returns null, the property
				// is null.
				const string __id = "getInstance.()Lsdk/insert/io/events/PassiveTriggersListener;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.PassiveTriggersListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='PassiveTriggersListener']/method[@name='activityStateChange' and count(parameter)=0]"
		[Register ("activityStateChange", "()V", "")]
		public unsafe void ActivityStateChange ()
		{
			const string __id = "activityStateChange.()V";
			try {
				// Forwards to activityStateChange with no arguments and no result.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ScreenDisplayDurationManager']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/ScreenDisplayDurationManager", DoNotGenerateAcw=true)]
	public class ScreenDisplayDurationManager : global::Java.Lang.Object {

		/// <summary>
		/// Lookup cache for this class, shared by the outgoing calls and by the callbacks below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ScreenDisplayDurationManager", typeof (ScreenDisplayDurationManager));

		internal static new IntPtr class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		/// <summary>
		/// The runtime compares an object's managed type with ThresholdType to choose between
		/// virtual and non-virtual Java calls. That way a base call from a managed override reaches
		/// the Java implementation instead of re-entering the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// Protected, so only managed subclasses and the runtime can wrap an existing Java object.
		/// </summary>
		protected ScreenDisplayDurationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate once it is built, so the handler named in the Register attribute
		/// below returns the same instance every time it is asked.
		/// </summary>
		static Delegate cb_getCurrentScreens;
#pragma warning disable 0169
		static Delegate GetGetCurrentScreensHandler ()
		{
			// Built on the first request; JNINativeWrapper wraps the callback so a managed
			// exception is raised in Java instead of crossing the boundary unhandled.
			if (cb_getCurrentScreens == null)
				cb_getCurrentScreens = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentScreens);
			return cb_getCurrentScreens;
		}

		static IntPtr n_GetCurrentScreens (IntPtr jnienv, IntPtr native__this)
		{
			// Java enters here when getCurrentScreens is called on an object with a managed peer.
			// DoNotTransfer is used because the this reference stays owned by Java for the
			// duration of the call.
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference, or zero for null, and Java owns
			// that reference after the return.
			return JNIEnv.ToLocalJniHandle (__this.CurrentScreens);
		}
#pragma warning restore 0169

		public unsafe virtual global::Android.Util.SparseArray? CurrentScreens {
			[Register ("getCurrentScreens", "()Landroid/util/SparseArray;", "GetGetCurrentScreensHandler")]
			get {
				const string __id = "getCurrentScreens.()Landroid/util/SparseArray;";
				try {
					// A virtual Java call; a managed override that calls base ends up here and
					// reaches the Java implementation.
					var __o = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray> (__o.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ScreenDisplayDurationManager']/method[@name='getInstance' and count(parameter)=0]"
		public unsafe static global::MelraRix.Events.ScreenDisplayDurationManager? Instance {
			[Register ("getInstance", "()Lsdk/insert/io/events/ScreenDisplayDurationManager;", "")]
			get {
				const string __id = "getInstance.()Lsdk/insert/io/events/ScreenDisplayDurationManager;";
				try {
					// Calls the static getInstance on every read; a null Java result gives null.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getScreenDisplayDuration_I;
#pragma warning disable 0169
		static Delegate GetGetScreenDisplayDuration_IHandler ()
		{
			// Same lazy pattern as for getCurrentScreens: the delegate is created on the first
			// request and reused afterwards.
			if (cb_getScreenDisplayDuration_I == null)
				cb_getScreenDisplayDuration_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetScreenDisplayDuration_I);
			return cb_getScreenDisplayDuration_I;
		}

		static long n_GetScreenDisplayDuration_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolves the managed peer and calls the virtual method, so an override in a subclass
			// supplies the long result Java receives.
			return __this.GetScreenDisplayDuration (p0);
		}
#pragma warning restore 0169

		[Register ("getScreenDisplayDuration", "(I)J", "GetGetScreenDisplayDuration_IHandler")]
		public unsafe virtual long GetScreenDisplayDuration (int p0)
		{
			const string __id = "getScreenDisplayDuration.(I)J";
			try {
				var __a = stackalloc JniArgumentValue [1];
				// Passes p0 unchanged as the single int argument; the long result is returned as
				// is.
				__a [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __a);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_getScreenDisplayStartTime_I;
#pragma warning disable 0169
		static Delegate GetGetScreenDisplayStartTime_IHandler ()
		{
			if (cb_getScreenDisplayStartTime_I == null)
				cb_getScreenDisplayStartTime_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetScreenDisplayStartTime_I);
			return cb_getScreenDisplayStartTime_I;
		}

		static long n_GetScreenDisplayStartTime_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Callback for getScreenDisplayStartTime; it routes the int key to the virtual method
			// in the same way as the duration callback.
			return __this.GetScreenDisplayStartTime (p0);
		}
#pragma warning restore 0169

		[Register ("getScreenDisplayStartTime", "(I)J", "GetGetScreenDisplayStartTime_IHandler")]
		public unsafe virtual long GetScreenDisplayStartTime (int p0)
		{
			const string __id = "getScreenDisplayStartTime.(I)J";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __a);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_isScreenCurrentlyShowing_I;
#pragma warning disable 0169
		static Delegate GetIsScreenCurrentlyShowing_IHandler ()
		{
			if (cb_isScreenCurrentlyShowing_I == null)
				cb_isScreenCurrentlyShowing_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsScreenCurrentlyShowing_I);
			return cb_isScreenCurrentlyShowing_I;
		}

		static bool n_IsScreenCurrentlyShowing_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolves the peer and returns the result of the virtual method, so an override
			// decides what Java sees.
			return __this.IsScreenCurrentlyShowing (p0);
		}
#pragma warning restore 0169

		[Register ("isScreenCurrentlyShowing", "(I)Z", "GetIsScreenCurrentlyShowing_IHandler")]
		public unsafe virtual bool IsScreenCurrentlyShowing (int p0)
		{
			const string __id = "isScreenCurrentlyShowing.(I)Z";
			try {
				var __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (p0);
				// The Java boolean result is returned directly.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __a);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_setScreenDisplayStartTime_IJ;
#pragma warning disable 0169
		static Delegate GetSetScreenDisplayStartTime_IJHandler ()
		{
			if (cb_setScreenDisplayStartTime_IJ == null)
				cb_setScreenDisplayStartTime_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_SetScreenDisplayStartTime_IJ);
			return cb_setScreenDisplayStartTime_IJ;
		}

		static void n_SetScreenDisplayStartTime_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both values arrive as primitives, so no references need to be released after
			// forwarding them.
			__this.SetScreenDisplayStartTime (p0, p1);
		}
#pragma warning restore 0169

		[Register ("setScreenDisplayStartTime", "(IJ)V", "GetSetScreenDisplayStartTime_IJHandler")]
		public unsafe virtual void SetScreenDisplayStartTime (int p0, long p1)
		{
			const string __id = "setScreenDisplayStartTime.(IJ)V";
			try {
				// Two argument slots, in the order of the (IJ)V signature: the int key first, then
				// the long start time.
				var __a = stackalloc JniArgumentValue [2];
				__a [0] = new JniArgumentValue (p0);
				__a [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		static Delegate cb_setScreenFinalDisplayDuration_I;
#pragma warning disable 0169
		static Delegate GetSetScreenFinalDisplayDuration_IHandler ()
		{
			if (cb_setScreenFinalDisplayDuration_I == null)
				cb_setScreenFinalDisplayDuration_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetScreenFinalDisplayDuration_I);
			return cb_setScreenFinalDisplayDuration_I;
		}

		static void n_SetScreenFinalDisplayDuration_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MelraRix.Events.ScreenDisplayDurationManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ScreenDisplayDurationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Callback for setScreenFinalDisplayDuration; it forwards the int key to the virtual
			// method.
			__this.SetScreenFinalDisplayDuration (p0);
		}
#pragma warning restore 0169

		[Register ("setScreenFinalDisplayDuration", "(I)V", "GetSetScreenFinalDisplayDuration_IHandler")]
		public unsafe virtual void SetScreenFinalDisplayDuration (int p0)
		{
			const string __id = "setScreenFinalDisplayDuration.(I)V";
			try {
				var __a = stackalloc JniArgumentValue [1];
				// A single int slot, matching the (I)V signature; nothing is returned.
				__a [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}
	}
}
