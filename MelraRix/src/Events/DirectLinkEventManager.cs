/*
 * Exposes a Java class to managed code. The Instance getter and both virtual methods call into
 * Java through the shared _members table, using name-plus-signature strings as keys. In the other
 * direction, a Java call to shouldUpdateDirectLinkData or updateDirectLinkIfNeeded reaches the
 * handler named in that method's Register attribute. The handler builds and caches a delegate to
 * the matching n_ method, which wraps the raw handles and dispatches to the virtual C# method.
 * Either way the Activity travels as a JNI handle, with null sent as IntPtr.Zero.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Events {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='DirectLinkEventManager']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/DirectLinkEventManager", DoNotGenerateAcw=true)]
	public class DirectLinkEventManager : global::Java.Lang.Object {


		/// <summary>
		/// Calls the static Java getInstance and wraps the returned local reference;
		/// TransferLocalRef gives that reference to the wrapper, so nothing here frees it.
		/// </summary>
		public static unsafe global::MelraRix.Events.DirectLinkEventManager Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='DirectLinkEventManager']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lsdk/insert/io/events/DirectLinkEventManager;", "")]
			get {
				const string __id = "getInstance.()Lsdk/insert/io/events/DirectLinkEventManager;";
				try {
					// The null argument pointer matches the empty parameter list in the signature
					// "()".
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.DirectLinkEventManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds the marshalling delegate once built, so later requests for the handler return the
		/// same delegate instead of creating another.
		/// </summary>
		static Delegate? cb_shouldUpdateDirectLinkData_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetShouldUpdateDirectLinkData_Landroid_app_Activity_Handler ()
		{
			if (cb_shouldUpdateDirectLinkData_Landroid_app_Activity_ == null)
				cb_shouldUpdateDirectLinkData_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_ShouldUpdateDirectLinkData_Landroid_app_Activity_);
			return cb_shouldUpdateDirectLinkData_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java lands here for shouldUpdateDirectLinkData; both handles use DoNotTransfer because
		/// the JNI caller still owns them, and the managed answer goes back to Java as its boolean
		/// result.
		/// </summary>
		static bool n_ShouldUpdateDirectLinkData_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MelraRix.Events.DirectLinkEventManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.DirectLinkEventManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed subclass override decides the Java-side result.
			bool __ret = __this.ShouldUpdateDirectLinkData (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='DirectLinkEventManager']/method[@name='shouldUpdateDirectLinkData' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("shouldUpdateDirectLinkData", "(Landroid/app/Activity;)Z", "GetShouldUpdateDirectLinkData_Landroid_app_Activity_Handler")]
		public virtual unsafe bool ShouldUpdateDirectLinkData (global::Android.App.Activity? p0)
		{
			const string __id = "shouldUpdateDirectLinkData.(Landroid/app/Activity;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Activity becomes a null Java reference rather than a failed cast.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Uses a virtual invoke, so a Java subclass override of the method runs.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_updateDirectLinkIfNeeded_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetUpdateDirectLinkIfNeeded_Landroid_app_Activity_Handler ()
		{
			if (cb_updateDirectLinkIfNeeded_Landroid_app_Activity_ == null)
				cb_updateDirectLinkIfNeeded_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateDirectLinkIfNeeded_Landroid_app_Activity_);
			return cb_updateDirectLinkIfNeeded_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java lands here for updateDirectLinkIfNeeded, wrapping handles without taking ownership
		/// and returning nothing.
		/// </summary>
		static void n_UpdateDirectLinkIfNeeded_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MelraRix.Events.DirectLinkEventManager __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.DirectLinkEventManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity? p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UpdateDirectLinkIfNeeded (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='DirectLinkEventManager']/method[@name='updateDirectLinkIfNeeded' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("updateDirectLinkIfNeeded", "(Landroid/app/Activity;)V", "GetUpdateDirectLinkIfNeeded_Landroid_app_Activity_Handler")]
		public virtual unsafe void UpdateDirectLinkIfNeeded (global::Android.App.Activity? p0)
		{
			const string __id = "updateDirectLinkIfNeeded.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Arguments match the "(Landroid/app/Activity;)V" signature in __id; changing
				// either without the other breaks the method lookup.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Returns the JNI class handle held by _members; the new modifier hides the base class
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class handle to the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type registered in _members, paired with ThresholdClass above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java instance is wrapped, such as by GetObject in Instance;
		/// transfer says whether the wrapper takes over the handle.
		/// </summary>
		protected DirectLinkEventManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Pairs the registered JNI class name with this managed type; every __id lookup above
		/// resolves through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/DirectLinkEventManager", typeof (DirectLinkEventManager));
	}
}
