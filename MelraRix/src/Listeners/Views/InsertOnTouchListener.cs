/*
 * Binds a Java touch listener class that can take further touch listeners, and exposes it to
 * managed code through JNI. Managed calls to AddListener, ClearListeners and OnTouch copy their
 * arguments into stack buffers and invoke the Java virtual methods. The class is not sealed, and
 * each of these three members names a connector getter in its Register attribute. Java calls to
 * them therefore pass through the static n_ methods into the virtual managed member, so a managed
 * subclass override runs. ExtractViewOnTouchListener is a static Java call that takes a view and
 * returns a touch listener wrapped as a managed interface.
 */
using System;
using Android.Runtime;
using Android.OS;
using Android.Util;
using Java.Interop;

namespace MelraRix.Listeners.Views
{
    /// <summary>
    /// Provides a mechanism to hook into Android UI handling in order to capture touch interactions.
    /// </summary>
    [Register("sdk/insert/io/listeners/views/InsertOnTouchListener", DoNotGenerateAcw = true)]
    public class InsertOnTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        /// <summary>
        /// Holds the Java class and method lookups, and is shared by every instance, the static
        /// method and the n_ callbacks.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/listeners/views/InsertOnTouchListener", typeof(InsertOnTouchListener));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Protected, so subclasses and the runtime can wrap an existing Java object without
        /// creating a new one.
        /// </summary>
        protected InsertOnTouchListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public InsertOnTouchListener() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Construction stops here when a handle is already set, so no second Java object is
            // created.
            if (Handle != IntPtr.Zero) return;
            try
            {
                // GetType() passes the runtime type, so a managed subclass has its own Java peer
                // created rather than this base class.
                var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register("addListener", "(Landroid/view/View$OnTouchListener;)Z", "GetAddListener_Landroid_view_View_OnTouchListener_Handler")]
        public virtual unsafe bool AddListener(global::Android.Views.View.IOnTouchListener p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null listener is sent as a null reference; a non-null listener must be a
                // Java.Lang.Object, or the cast throws.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // Virtual dispatch runs whichever override the Java object has.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("addListener.(Landroid/view/View$OnTouchListener;)Z", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Created on first request and then reused; the runtime calls the getter named in the
        /// Register attribute to bind the Java native method to n_AddListener.
        /// </summary>
        static Delegate cb_addListener_Landroid_view_View_OnTouchListener_;
        private static Delegate GetAddListener_Landroid_view_View_OnTouchListener_Handler()
        {
            if (cb_addListener_Landroid_view_View_OnTouchListener_ == null)
                cb_addListener_Landroid_view_View_OnTouchListener_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_Z)n_AddListener_Landroid_view_View_OnTouchListener_);
            return cb_addListener_Landroid_view_View_OnTouchListener_;
        }

        /// <summary>
        /// Looks up managed wrappers for the Java this and the listener without taking ownership of
        /// either reference. It then calls the virtual AddListener, so a subclass override decides
        /// the result.
        /// </summary>
        private static bool n_AddListener_Landroid_view_View_OnTouchListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            MelraRix.Listeners.Views.InsertOnTouchListener __this = global::Java.Lang.Object.GetObject<MelraRix.Listeners.Views.InsertOnTouchListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.View.IOnTouchListener p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnTouchListener>(native_p0, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.AddListener(p0);
            return __ret;
        }

        [global::Android.Runtime.Register("clearListeners", "()V", "GetClearListenersHandler")]
        public virtual unsafe void ClearListeners()
        {
            try
            {
                _members.InstanceMethods.InvokeVirtualVoidMethod("clearListeners.()V", this, null);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same lazy caching as the addListener delegate, here binding clearListeners to
        /// n_ClearListeners.
        /// </summary>
        static Delegate cb_clearListeners;
        private static Delegate GetClearListenersHandler()
        {
            if (cb_clearListeners == null)
                cb_clearListeners = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_ClearListeners);
            return cb_clearListeners;
        }

        /// <summary>
        /// Receives only the environment and the Java this, because clearListeners takes no
        /// arguments and returns nothing.
        /// </summary>
        private static void n_ClearListeners(IntPtr jnienv, IntPtr native__this)
        {
            MelraRix.Listeners.Views.InsertOnTouchListener __this = global::Java.Lang.Object.GetObject<MelraRix.Listeners.Views.InsertOnTouchListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ClearListeners();
        }

        [global::Android.Runtime.Register("extractViewOnTouchListener", "(Landroid/view/View;)Landroid/view/View$OnTouchListener;", "")]
        public static unsafe global::Android.Views.View.IOnTouchListener ExtractViewOnTouchListener(global::Android.Views.View p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The static call needs no instance; a null view is passed to Java as a null
                // reference.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("extractViewOnTouchListener.(Landroid/view/View;)Landroid/view/View$OnTouchListener;", __args);
                // The returned local reference is handed to the wrapper lookup, which takes
                // ownership of it; a null Java result yields null.
                return global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnTouchListener>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register("onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z", "GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler")]
        public virtual unsafe bool OnTouch(global::Android.Views.View p0, global::Android.Views.MotionEvent p1)
        {
            try
            {
                // Two slots, one for the view handle and one for the motion event handle, in the
                // order of the JNI signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod("onTouch.(Landroid/view/View;Landroid/view/MotionEvent;)Z", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Cached so the delegate for the onTouch connector is created only once.
        /// </summary>
        static Delegate cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
        private static Delegate GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler()
        {
            if (cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ == null)
                cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_Z)n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_);
            return cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
        }

        /// <summary>
        /// Wraps the view and the event without owning their references and calls the virtual
        /// OnTouch. Its Boolean result is returned to Java as the listener's answer for the touch.
        /// </summary>
        private static bool n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            MelraRix.Listeners.Views.InsertOnTouchListener __this = global::Java.Lang.Object.GetObject<MelraRix.Listeners.Views.InsertOnTouchListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.MotionEvent p1 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent>(native_p1, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.OnTouch(p0, p1);
            return __ret;
        }
    }
}
