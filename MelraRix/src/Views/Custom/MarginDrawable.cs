/*
 * Wraps a Java Drawable type so managed code can build and use it over JNI. The nested Builder
 * takes an inner Drawable and four integer margins, and Build returns the managed peer of the
 * resulting Java object. Each public member forwards to the Java method named in its Register
 * attribute, using the shared _members lookup table. Register entries that name a handler getter
 * let Java calls to draw, setAlpha and the rest route back through the n_ callbacks into the
 * virtual managed members, so a managed override runs when Java invokes them.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Custom
{
    [Register("sdk/insert/io/views/custom/MarginDrawable", DoNotGenerateAcw = true)]
    public class MarginDrawable : Drawable
    {
        /// <summary>
        /// Caches the JNI class and method lookups for the Java type. Every invocation and handler
        /// in the outer class resolves through it, and ThresholdClass and ThresholdType report its
        /// class reference and peer type.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/views/custom/MarginDrawable", typeof(MarginDrawable));

        /// <summary>
        /// Delegates that the runtime binds as native method implementations. Each stays null until
        /// its handler getter first runs, and is reused after that.
        /// </summary>
        private static Delegate cb_getDrawable;
        private static Delegate cb_getOpacity;
        private static Delegate cb_draw_Landroid_graphics_Canvas_;
        private static Delegate cb_setAlpha_I;
        private static Delegate cb_setColorFilter_Landroid_graphics_ColorFilter_;

        [Register("sdk/insert/io/views/custom/MarginDrawable$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The Builder keeps its own lookup table because it maps to a different Java class
            /// than the outer type.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/views/custom/MarginDrawable$Builder", typeof(MarginDrawable.Builder));

            internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

            public override JniPeerMembers JniPeerMembers => _members;

            protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

            protected override Type ThresholdType => _members.ManagedPeerType;

            /// <summary>
            /// Lets the runtime wrap a Java Builder that already exists; transfer says whether this
            /// wrapper takes over the JNI reference.
            /// </summary>
            internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register(".ctor", "(Landroid/graphics/drawable/Drawable;)V", "")]
            public unsafe Builder(Drawable p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A non-zero Handle means a Java object is already attached, so no second Java
                // instance is created.
                if (Handle != IntPtr.Zero)
                    return;

                const string signature = "(Landroid/graphics/drawable/Drawable;)V";
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null Drawable is passed as a zero handle, which Java sees as null.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                // StartCreateInstance creates the Java object for the runtime type, and SetHandle
                // makes this wrapper own the returned local reference. FinishCreateInstance
                // completes construction against that handle, so the order Start, SetHandle,
                // Finish must stay as written.
                var reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }

            [Register("build", "()Lsdk/insert/io/views/custom/MarginDrawable;", "")]
            public unsafe MarginDrawable Build()
            {
                // The result is a local reference, so GetObject is given TransferLocalRef, and the
                // returned wrapper owns and releases it.
                var result = _members.InstanceMethods.InvokeAbstractObjectMethod("build.()Lsdk/insert/io/views/custom/MarginDrawable;", this, null);
                return Java.Lang.Object.GetObject<MarginDrawable>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Each margin setter returns a wrapper for Java's return value, which lets calls
            /// chain, as in new Builder(d).SetLeftMargin(8).SetTopMargin(4).Build(). Whether that
            /// wrapper is the same Java object depends on the Java side.
            /// </summary>
            [Register("setBottomMargin", "(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", "")]
            public unsafe MarginDrawable.Builder SetBottomMargin(int p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0);
                var result = _members.InstanceMethods.InvokeAbstractObjectMethod("setBottomMargin.(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", this, args);
                return Java.Lang.Object.GetObject<MarginDrawable.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register("setLeftMargin", "(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", "")]
            public unsafe MarginDrawable.Builder SetLeftMargin(int p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0);
                var result = _members.InstanceMethods.InvokeAbstractObjectMethod("setLeftMargin.(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", this, args);
                return Java.Lang.Object.GetObject<MarginDrawable.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register("setRightMargin", "(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", "")]
            public unsafe MarginDrawable.Builder SetRightMargin(int p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0);
                var result = _members.InstanceMethods.InvokeAbstractObjectMethod("setRightMargin.(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", this, args);
                return Java.Lang.Object.GetObject<MarginDrawable.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register("setTopMargin", "(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", "")]
            public unsafe MarginDrawable.Builder SetTopMargin(int p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(p0);
                var result = _members.InstanceMethods.InvokeAbstractObjectMethod("setTopMargin.(I)Lsdk/insert/io/views/custom/MarginDrawable$Builder;", this, args);
                return Java.Lang.Object.GetObject<MarginDrawable.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Exposes the Java class handle to other managed code in this assembly.
        /// </summary>
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        public override JniPeerMembers JniPeerMembers => _members;

        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// The only constructor wraps an existing Java reference, so managed code obtains instances
        /// through Builder.Build rather than by direct construction.
        /// </summary>
        protected MarginDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Named in the Register attribute of the Drawable getter. The runtime calls it when
        /// binding that method, and the delegate is created only on the first call.
        /// </summary>
        private static Delegate GetGetDrawableHandler()
        {
            if (cb_getDrawable == null)
                cb_getDrawable = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDrawable));
            return cb_getDrawable;
        }

        /// <summary>
        /// Runs when Java calls getDrawable on an object with a managed subclass. It reads the
        /// virtual managed property and converts the result to a new local JNI handle that Java can
        /// receive.
        /// </summary>
        private static IntPtr n_GetDrawable(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the incoming this reference belongs to the JNI call
            // frame, not to the wrapper.
            var self = Java.Lang.Object.GetObject<MarginDrawable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(self.Drawable);
        }

        public virtual unsafe Android.Graphics.Drawables.Drawable Drawable
        {
            [Register("getDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetDrawableHandler")]
            get
            {
                // The property calls Java getDrawable on each read and keeps no managed copy, so
                // it always reflects the current Java state.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDrawable.()Landroid/graphics/drawable/Drawable;", this, null);
                return Java.Lang.Object.GetObject<Android.Graphics.Drawables.Drawable>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetOpacityHandler()
        {
            if (cb_getOpacity == null)
                cb_getOpacity = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetOpacity));
            return cb_getOpacity;
        }

        /// <summary>
        /// Returns the virtual Opacity, so a managed override supplies the value Java sees.
        /// </summary>
        private static int n_GetOpacity(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MarginDrawable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.Opacity;
        }

        public override unsafe int Opacity
        {
            [Register("getOpacity", "()I", "GetGetOpacityHandler")]
            get
            {
                // Returns the Java int unchanged, without managed mapping.
                return _members.InstanceMethods.InvokeVirtualInt32Method("getOpacity.()I", this, null);
            }
        }

        private static Delegate GetDraw_Landroid_graphics_Canvas_Handler()
        {
            if (cb_draw_Landroid_graphics_Canvas_ == null)
                cb_draw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Draw_Landroid_graphics_Canvas_));
            return cb_draw_Landroid_graphics_Canvas_;
        }

        /// <summary>
        /// Java's draw call enters here; the canvas is wrapped without taking ownership because the
        /// caller still owns that reference.
        /// </summary>
        private static void n_Draw_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = Java.Lang.Object.GetObject<MarginDrawable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var canvas = Java.Lang.Object.GetObject<Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.Draw(canvas);
        }

        [Register("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
        public override unsafe void Draw(Canvas p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null Canvas becomes a zero handle, passed as Java null.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("draw.(Landroid/graphics/Canvas;)V", this, args);
        }

        private static Delegate GetSetAlpha_IHandler()
        {
            if (cb_setAlpha_I == null)
                cb_setAlpha_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetAlpha_I));
            return cb_setAlpha_I;
        }

        /// <summary>
        /// Forwards Java's setAlpha value unchanged to the virtual SetAlpha, so a managed override
        /// receives it as given.
        /// </summary>
        private static void n_SetAlpha_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var self = Java.Lang.Object.GetObject<MarginDrawable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SetAlpha(p0);
        }

        [Register("setAlpha", "(I)V", "GetSetAlpha_IHandler")]
        public override unsafe void SetAlpha(int p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // The int is passed as is, with no managed clamping or range check.
            args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setAlpha.(I)V", this, args);
        }

        private static Delegate GetSetColorFilter_Landroid_graphics_ColorFilter_Handler()
        {
            if (cb_setColorFilter_Landroid_graphics_ColorFilter_ == null)
                cb_setColorFilter_Landroid_graphics_ColorFilter_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetColorFilter_Landroid_graphics_ColorFilter_));
            return cb_setColorFilter_Landroid_graphics_ColorFilter_;
        }

        private static void n_SetColorFilter_Landroid_graphics_ColorFilter_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var self = Java.Lang.Object.GetObject<MarginDrawable>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The filter reference belongs to the caller and is wrapped with DoNotTransfer, the
            // same as the canvas in the draw callback.
            var colorFilter = Java.Lang.Object.GetObject<ColorFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
            self.SetColorFilter(colorFilter);
        }

        [Register("setColorFilter", "(Landroid/graphics/ColorFilter;)V", "GetSetColorFilter_Landroid_graphics_ColorFilter_Handler")]
        public override unsafe void SetColorFilter(ColorFilter p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null filter is sent as a zero handle, so Java receives null.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod("setColorFilter.(Landroid/graphics/ColorFilter;)V", this, args);
        }
    }
}
