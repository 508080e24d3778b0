/*
 * Binds a Java item-click listener class so managed code can create it and call its Java methods
 * through JNI. One static member table resolves the Java class and its methods, and every member
 * goes through it. The default constructor creates the Java object. AddListener and OnItemClick
 * copy their arguments into a stack buffer and dispatch to the Java implementations. The class is
 * sealed and names no connector delegates, so none of its members can be overridden from managed
 * code.
 */
using System;
using Android.Runtime;
using Android.OS;
using Android.Util;
using Java.Interop;

namespace MelraRix.Listeners.Views
{
    /// <summary>
    /// Handles on item click listener events
    /// </summary>
    [Register("sdk/insert/io/listeners/views/InsertOnItemClickListener", DoNotGenerateAcw = true)]
    public sealed class InsertOnItemClickListener : Java.Lang.Object, Android.Widget.AdapterView.IOnItemClickListener
    {
        /// <summary>
        /// Shared by every instance and member below; it resolves the Java class by its JNI name
        /// and looks up methods by name and signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/listeners/views/InsertOnItemClickListener", typeof(InsertOnItemClickListener));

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
        /// Used to wrap an existing Java object; transfer says whether this wrapper takes over the
        /// JNI reference it is given.
        /// </summary>
        internal InsertOnItemClickListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public InsertOnItemClickListener() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a handle is already set, no second Java object is created.
            if (Handle != IntPtr.Zero) return;
            try
            {
                // These three calls must run in this order: the Java object is allocated, its
                // local reference is handed to this wrapper, then construction completes against
                // this wrapper.
                var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register("addListener", "(Landroid/widget/AdapterView$OnItemClickListener;)Z", "")]
        public unsafe bool AddListener(global::Android.Widget.AdapterView.IOnItemClickListener p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null listener reaches Java as a null reference; a non-null one must be a
                // Java.Lang.Object, or the cast throws before any Java call is made.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // The method is found by its JNI name plus signature, and its Java Boolean result
                // is returned unchanged.
                var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod("addListener.(Landroid/widget/AdapterView$OnItemClickListener;)Z", this, __args);
                return __rm;
            }
            finally
            {
            }
        }

        [global::Android.Runtime.Register("onItemClick", "(Landroid/widget/AdapterView;Landroid/view/View;IJ)V", "")]
        public unsafe void OnItemClick(global::Android.Widget.AdapterView p0, global::Android.Views.View p1, int p2, long p3)
        {
            try
            {
                // Four slots match the JNI signature: two object handles, then the int position
                // and the long row id, which are passed by value.
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                __args[2] = new JniArgumentValue(p2);
                __args[3] = new JniArgumentValue(p3);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onItemClick.(Landroid/widget/AdapterView;Landroid/view/View;IJ)V", this, __args);
            }
            finally
            {
            }
        }
    }
}
