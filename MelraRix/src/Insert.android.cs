/*
 * Exposes a Java SDK entry class and its nested parameter, option and builder classes to C#
 * through JNI. Managed code calls into Java through these types, and Java can call back into
 * managed overrides. Each static member of Insert looks up a static Java method by its
 * "name.signature" key in the shared _members table. It converts its C# arguments into JNI
 * references, calls the method, and wraps the returned reference as a managed peer, string or
 * collection. InsertInitParams is the only type here whose members Java can route to managed
 * overrides, through its n_ callbacks. InsertOptions is read-only on this side and is produced by
 * InsertOptions.Builder, whose setters chain until Build; the options can then be handed over
 * through SetInsertOptions or InsertInitParams.SetInsertOptions.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using MelraRix.Network.Responses;
using Java.Interop;

namespace MelraRix
{
    /// <summary>
    /// Binds this managed class to an existing Java class. DoNotGenerateAcw means no Java callable
    /// wrapper is generated, because the Java side already exists. The class is sealed and has only
    /// an internal constructor, so managed code gets an Insert instance only from the Java side,
    /// through Instance.
    /// </summary>
    [Register("sdk/insert/io/Insert", DoNotGenerateAcw = true)]
    public sealed class Insert : Java.Lang.Object
    {
        /// <summary>
        /// Registered against the Java field TAG, so the constant is visible under that name on the
        /// Java side as well.
        /// </summary>
        [Register("TAG")]
        public const string Tag = "Insert";

        /// <summary>
        /// Caches the JNI class and method lookups for the Java class named in the first argument.
        /// Every member below resolves its Java method through this table using a "name.signature"
        /// key. A key that does not exactly match a Java method name and type descriptor only fails
        /// when that member is first called, not at startup.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/Insert", typeof(Insert));

        /// <summary>
        /// Raw JNI handle of the Java class reference held by _members. Reading it does not create
        /// a new reference, so callers must not delete it.
        /// </summary>
        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Returning the shared table lets the Java.Lang.Object base class use the same cached
        /// lookups as the static members.
        /// </summary>
        public override JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// ThresholdClass and ThresholdType report the bound Java class and managed type to the
        /// base class, which compares them with the runtime type when it dispatches calls.
        /// </summary>
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Used by the runtime to wrap an existing Java object. transfer tells the wrapper whether
        /// it takes over the incoming reference or leaves it with the caller.
        /// </summary>
        internal Insert(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static unsafe string AccountId
        {
            [Register("getAccountId", "()Ljava/lang/String;", "")]
            get
            {
                // No arguments are needed, so a null argument pointer is passed; the result is a
                // JNI local reference owned by this call.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAccountId.()Ljava/lang/String;", null);
                // TransferLocalRef makes GetString read the Java string into a C# string and then
                // release the local reference, so nothing leaks per call. A null Java result comes
                // back as a null C# string.
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string AppKey
        {
            [Register("getAppKey", "()Ljava/lang/String;", "")]
            get
            {
                // Same pattern as AccountId: each read crosses JNI again, and no value is cached
                // on the managed side.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getAppKey.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe Android.App.Application Application
        {
            [Register("getApplication", "()Landroid/app/Application;", "")]
            get
            {
                // The method descriptor must name android/app/Application exactly, or the lookup
                // fails even though the Java method name is correct.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getApplication.()Landroid/app/Application;", null);
                // GetObject reuses a managed peer that is already registered for this Java object,
                // or creates a new wrapper. TransferLocalRef hands the local reference to that
                // step so it is released either way.
                return Java.Lang.Object.GetObject<Android.App.Application>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe Android.Content.Context ApplicationContext
        {
            [Register("getApplicationContext", "()Landroid/content/Context;", "")]
            get
            {
                // Returns a Context, not an Application, which matches the Java descriptor;
                // callers needing the Application type use the Application property instead.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getApplicationContext.()Landroid/content/Context;", null);
                return Java.Lang.Object.GetObject<Android.Content.Context>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string CompanyName
        {
            [Register("getCompanyName", "()Ljava/lang/String;", "")]
            get
            {
                // Read on every access from the Java side; the value is not stored here.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getCompanyName.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe bool EnableModifyTextGuide
        {
            [Register("getEnableModifyTextGuide", "()Z", "")]
            get
            {
                // A primitive boolean comes back directly as a C# bool, so there is no reference
                // to release, unlike the object-returning getters.
                return _members.StaticMethods.InvokeBooleanMethod("getEnableModifyTextGuide.()Z", null);
            }
        }

        public static unsafe string InsertDeviceId
        {
            [Register("getInsertDeviceId", "()Ljava/lang/String;", "")]
            get
            {
                // Each access makes a fresh JNI call, so two reads can differ if the Java side
                // changes the value in between.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getInsertDeviceId.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe Insert Instance
        {
            [Register("getInstance", "()Lsdk/insert/io/Insert;", "")]
            get
            {
                // Returns whichever Java object getInstance yields, wrapped as Insert. If a
                // wrapper for that Java object already exists, GetObject returns it instead of
                // creating another.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getInstance.()Lsdk/insert/io/Insert;", null);
                return Java.Lang.Object.GetObject<Insert>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe bool IsDebugLogEnabled
        {
            [Register("isDebugLogEnabled", "()Z", "")]
            get
            {
                // Primitive result, so no local reference handling is needed.
                return _members.StaticMethods.InvokeBooleanMethod("isDebugLogEnabled.()Z", null);
            }
        }

        public static unsafe Java.Lang.Boolean IsSwitchVisitorValue
        {
            [Register("getIsSwitchVisitorValue", "()Ljava/lang/Boolean;", "")]
            get
            {
                // Java.Lang.Boolean is a boxed Java object, so unlike the bool properties this one
                // can be null when Java returns null.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getIsSwitchVisitorValue.()Ljava/lang/Boolean;", null);
                return Java.Lang.Object.GetObject<Java.Lang.Boolean>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe IList<Pair> Profilers
        {
            [Register("getProfilers", "()Ljava/util/List;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getProfilers.()Ljava/util/List;", null);
                // FromJniHandle wraps the returned java.util.List as an IList of Pair and takes
                // over the local reference.
                return JavaList<Pair>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string PushId
        {
            [Register("getPushId", "()Ljava/lang/String;", "")]
            get
            {
                // PushId is the only static property in this class with both a getter and a setter
                // besides UserAttributes.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getPushId.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setPushId", "(Ljava/lang/String;)V", "")]
            set
            {
                // Creates a Java string local reference for the argument; it must be released
                // after the call, which the finally block does.
                IntPtr nativeValue = JNIEnv.NewString(value);
                try
                {
                    // The argument array lives on the stack only for the duration of this call,
                    // which is one reason the accessor is marked unsafe.
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeValue);
                    _members.StaticMethods.InvokeVoidMethod("setPushId.(Ljava/lang/String;)V", args);
                }
                finally
                {
                    // Runs even when the Java call throws, so the local reference table does not
                    // fill up on repeated failures.
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        public static unsafe int SessionTimeout
        {
            [Register("getSessionTimeout", "()I", "")]
            get
            {
                // The Java method returns a primitive int, read directly with no reference to
                // release.
                return _members.StaticMethods.InvokeInt32Method("getSessionTimeout.()I", null);
            }
        }

        public static unsafe IDictionary<string, string> UserAttributes
        {
            [Register("getUserAttributes", "()Ljava/util/Map;", "")]
            get
            {
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getUserAttributes.()Ljava/util/Map;", null);
                // Wraps the returned java.util.Map as a string-to-string dictionary and takes over
                // its local reference.
                return JavaDictionary<string, string>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setUserAttributes", "(Ljava/util/Map;)V", "")]
            set
            {
                // ToLocalJniHandle turns the managed dictionary into a local reference to a Java
                // Map so it can be passed as a JNI argument.
                IntPtr nativeValue = JavaDictionary<string, string>.ToLocalJniHandle(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeValue);
                    _members.StaticMethods.InvokeVoidMethod("setUserAttributes.(Ljava/util/Map;)V", args);
                }
                finally
                {
                    // Releases the Map reference created above, whether or not setUserAttributes
                    // succeeded.
                    JNIEnv.DeleteLocalRef(nativeValue);
                }
            }
        }

        public static unsafe Org.Json.JSONObject UserAttributesAsJSONObject
        {
            [Register("getUserAttributesAsJSONObject", "()Lorg/json/JSONObject;", "")]
            get
            {
                // Returns the user attributes in the org.json JSONObject form produced by the Java
                // side rather than as a dictionary.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getUserAttributesAsJSONObject.()Lorg/json/JSONObject;", null);
                return Java.Lang.Object.GetObject<Org.Json.JSONObject>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string VisitorId
        {
            [Register("getVisitorId", "()Ljava/lang/String;", "")]
            get
            {
                // Read through the same get-and-release pattern as the other string getters;
                // GetsPersistedVisitorId is a separate Java method with its own result.
                JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getVisitorId.()Ljava/lang/String;", null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register("clearVisitor", "()V", "")]
        public static unsafe void ClearVisitor()
        {
            // Calls the Java method with no arguments and no result, so there are no references to
            // create or release.
            _members.StaticMethods.InvokeVoidMethod("clearVisitor.()V", null);
        }

        [Register("dismissVisibleInserts", "()V", "")]
        public static unsafe void DismissVisibleInserts()
        {
            // Pure forward to the Java method; any Java exception surfaces to the caller as a
            // managed exception.
            _members.StaticMethods.InvokeVoidMethod("dismissVisibleInserts.()V", null);
        }

        [Register("eventOccurred", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
        public static unsafe void EventOccurred(string p0, IDictionary<string, string> p1)
        {
            // The event name and its parameter map each become a local reference, both released in
            // the finally block after the call.
            IntPtr nativeName = JNIEnv.NewString(p0);
            IntPtr nativeParams = JavaDictionary<string, string>.ToLocalJniHandle(p1);
            try
            {
                // Argument order must follow the Java descriptor: String first, then Map.
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(nativeName);
                args[1] = new JniArgumentValue(nativeParams);
                _members.StaticMethods.InvokeVoidMethod("eventOccurred.(Ljava/lang/String;Ljava/util/Map;)V", args);
            }
            finally
            {
                // Both deletes run after the Java call returns or throws, so neither reference
                // outlives this method.
                JNIEnv.DeleteLocalRef(nativeName);
                JNIEnv.DeleteLocalRef(nativeParams);
            }
        }

        [Register("generatePendingIntentForPush", "(Landroid/os/Bundle;)Landroid/app/PendingIntent;", "")]
        public static unsafe PendingIntent GeneratePendingIntentForPush(Bundle p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null Bundle is passed as a null Java reference. The Handle of a non-null Bundle
            // belongs to its wrapper, so no local reference is created here and nothing has to be
            // deleted afterwards.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("generatePendingIntentForPush.(Landroid/os/Bundle;)Landroid/app/PendingIntent;", args);
            // The PendingIntent built on the Java side is wrapped for managed use, and the local
            // reference is handed to GetObject.
            return Java.Lang.Object.GetObject<PendingIntent>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("getInsertOptions", "()Lsdk/insert/io/Insert$InsertOptions;", "")]
        public static unsafe Insert.InsertOptions GetInsertOptions()
        {
            // Returns the options object currently held on the Java side, wrapped as the sealed
            // InsertOptions type.
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getInsertOptions.()Lsdk/insert/io/Insert$InsertOptions;", null);
            return Java.Lang.Object.GetObject<Insert.InsertOptions>(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("getsPersistedAccountId", "()Ljava/lang/String;", "")]
        public static unsafe string GetsPersistedAccountId()
        {
            // Calls a separately named Java method, so its value can differ from the AccountId
            // property.
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getsPersistedAccountId.()Ljava/lang/String;", null);
            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("getsPersistedVisitorId", "()Ljava/lang/String;", "")]
        public static unsafe string GetsPersistedVisitorId()
        {
            // Same pattern as GetsPersistedAccountId, reading through the Java method named in the
            // key.
            JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("getsPersistedVisitorId.()Ljava/lang/String;", null);
            return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// One of two InitSDK overloads that differ only in the first parameter type. Because of
        /// that, a literal null first argument is ambiguous in C# and needs a cast to pick one.
        /// </summary>
        [Register("initSDK", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/Insert$InsertInitParams;)V", "")]
        public static unsafe void InitSDK(Activity p0, string p1, string p2, Insert.InsertInitParams p3)
        {
            // Only the two string arguments need new local references. The Activity and
            // InsertInitParams arguments already carry handles owned by their wrappers.
            IntPtr nativeP1 = JNIEnv.NewString(p1);
            IntPtr nativeP2 = JNIEnv.NewString(p2);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[4];
                // Null object arguments are passed as null Java references rather than rejected
                // here.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                args[1] = new JniArgumentValue(nativeP1);
                args[2] = new JniArgumentValue(nativeP2);
                args[3] = new JniArgumentValue(p3 == null ? IntPtr.Zero : p3.Handle);
                // The full descriptor, including the Activity parameter type, selects this
                // overload on the Java side.
                _members.StaticMethods.InvokeVoidMethod("initSDK.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/Insert$InsertInitParams;)V", args);
            }
            finally
            {
                // Only the references this method created are deleted; p0 and p3 keep their
                // handles.
                JNIEnv.DeleteLocalRef(nativeP1);
                JNIEnv.DeleteLocalRef(nativeP2);
            }
        }

        /// <summary>
        /// Application-based overload of InitSDK; it handles its arguments exactly like the
        /// Activity overload, and only the descriptor differs.
        /// </summary>
        [Register("initSDK", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/Insert$InsertInitParams;)V", "")]
        public static unsafe void InitSDK(Android.App.Application p0, string p1, string p2, Insert.InsertInitParams p3)
        {
            IntPtr nativeP1 = JNIEnv.NewString(p1);
            IntPtr nativeP2 = JNIEnv.NewString(p2);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[4];
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                args[1] = new JniArgumentValue(nativeP1);
                args[2] = new JniArgumentValue(nativeP2);
                args[3] = new JniArgumentValue(p3 == null ? IntPtr.Zero : p3.Handle);
                // The descriptor names android/app/Application, which keeps this call from
                // reaching the Activity overload.
                _members.StaticMethods.InvokeVoidMethod("initSDK.(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/Insert$InsertInitParams;)V", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP1);
                JNIEnv.DeleteLocalRef(nativeP2);
            }
        }

        [Register("isInsertPush", "(Ljava/lang/Object;)Z", "")]
        public static unsafe bool IsInsertPush(Java.Lang.Object p0)
        {
            // Accepts any Java object, so the Java method decides what counts as a push; a null
            // argument is passed through as a null reference.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            return _members.StaticMethods.InvokeBooleanMethod("isInsertPush.(Ljava/lang/Object;)Z", args);
        }

        [Register("pauseGuides", "()V", "")]
        public static unsafe void PauseGuides()
        {
            // PauseGuides and ResumeGuides only forward to Java; the paused state lives on the
            // Java side and can be read through ShouldPauseGuideShowing.
            _members.StaticMethods.InvokeVoidMethod("pauseGuides.()V", null);
        }

        [Register("resumeGuides", "()V", "")]
        public static unsafe void ResumeGuides()
        {
            // Forward with no arguments; see PauseGuides.
            _members.StaticMethods.InvokeVoidMethod("resumeGuides.()V", null);
        }

        [Register("setInsertOptions", "(Lsdk/insert/io/Insert$InsertOptions;)V", "")]
        public static unsafe void SetInsertOptions(Insert.InsertOptions p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // Passing null sends a null Java reference, so what happens then depends on the Java
            // setInsertOptions.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            _members.StaticMethods.InvokeVoidMethod("setInsertOptions.(Lsdk/insert/io/Insert$InsertOptions;)V", args);
        }

        [Register("setVisitor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;)V", "")]
        public static unsafe void SetVisitor(string p0, string p1, IDictionary<string, string> p2)
        {
            IntPtr nativeP0 = JNIEnv.NewString(p0);
            IntPtr nativeP1 = JNIEnv.NewString(p1);
            // All three arguments become local references before the try block; the finally block
            // deletes each one after the call.
            IntPtr nativeP2 = JavaDictionary<string, string>.ToLocalJniHandle(p2);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(nativeP0);
                args[1] = new JniArgumentValue(nativeP1);
                args[2] = new JniArgumentValue(nativeP2);
                // Argument positions must match the Java descriptor: String, String, then Map.
                _members.StaticMethods.InvokeVoidMethod("setVisitor.(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;)V", args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeP0);
                JNIEnv.DeleteLocalRef(nativeP1);
                JNIEnv.DeleteLocalRef(nativeP2);
            }
        }

        [Register("shouldPauseGuideShowing", "()Z", "")]
        public static unsafe bool ShouldPauseGuideShowing()
        {
            // Reads a primitive result directly from Java.
            return _members.StaticMethods.InvokeBooleanMethod("shouldPauseGuideShowing.()Z", null);
        }

        [Register("storeSessionTimeout", "(Lsdk/insert/io/network/responses/InitModel;)V", "")]
        public static unsafe void StoreSessionTimeout(InitModel p0)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            // Passes the handle of an InitModel wrapper from the network responses namespace; null
            // becomes a null Java reference.
            _members.StaticMethods.InvokeVoidMethod("storeSessionTimeout.(Lsdk/insert/io/network/responses/InitModel;)V", args);
        }

        /// <summary>
        /// Unlike the other bound classes, this one is not sealed, has a public constructor and
        /// virtual members. Each virtual member's Register attribute names a handler getter, which
        /// lets a managed subclass override a member and have Java calls on that object run the
        /// override through the matching n_ callback.
        /// </summary>
        [Register("sdk/insert/io/Insert$InsertInitParams", DoNotGenerateAcw = true)]
        public class InsertInitParams : Java.Lang.Object
        {
            /// <summary>
            /// Separate lookup table for the nested Java class. Keys here use instance methods
            /// rather than static ones.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/Insert$InsertInitParams", typeof(Insert.InsertInitParams));

            /// <summary>
            /// Each cb_ field caches the delegate that its Get...Handler method creates on first
            /// request, so later registrations reuse the same delegate.
            /// </summary>
            private static Delegate cb_getAccountId;
            private static Delegate cb_getCallbackInterface;
            private static Delegate cb_getEnableModifyTextGuide;
            private static Delegate cb_getInsertOptions;
            private static Delegate cb_getUserAttributes;
            private static Delegate cb_getVisitorId;
            private static Delegate cb_setAccountId_Ljava_lang_String_;
            private static Delegate cb_setCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_;
            private static Delegate cb_setEnableModifyTextGuide_Ljava_lang_Boolean_;
            private static Delegate cb_setInsertOptions_Lsdk_melrarix_Insert_InsertOptions_;
            private static Delegate cb_setUserAttributes_Ljava_util_Map_;
            private static Delegate cb_setVisitorId_Ljava_lang_String_;

            /// <summary>
            /// Raw handle of this nested Java class, held by _members.
            /// </summary>
            internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

            public override JniPeerMembers JniPeerMembers => _members;

            protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

            protected override Type ThresholdType => _members.ManagedPeerType;

            /// <summary>
            /// Used when wrapping an existing Java object, including by subclasses that are
            /// activated from the Java side.
            /// </summary>
            protected InsertInitParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a new Java object through the no-argument Java constructor.
            /// </summary>
            [Register(".ctor", "()V", "")]
            public unsafe InsertInitParams() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle may already be set when the Java side is constructing this object and
                // activated the managed peer. In that case no second Java object is created.
                if (Handle != IntPtr.Zero)
                    return;

                // GetType() is passed, so for a managed subclass the subclass's Java type is
                // instantiated rather than the base Java class.
                JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // The handle must be attached before FinishCreateInstance runs the Java
                // constructor, so callbacks during construction can find this managed peer.
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            /// <summary>
            /// Named as the connector in the Register attribute on AccountId. The runtime calls
            /// this when it registers native methods for a managed subclass and receives the
            /// delegate that Java's getAccountId invokes.
            /// </summary>
            private static Delegate GetGetAccountIdHandler()
            {
                if (cb_getAccountId == null)
                    cb_getAccountId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetAccountId));
                return cb_getAccountId;
            }

            /// <summary>
            /// Entry point for Java calling getAccountId on a managed subclass. DoNotTransfer is
            /// used because native__this belongs to the calling Java frame. NewString hands Java a
            /// new local reference as the return value.
            /// </summary>
            private static IntPtr n_GetAccountId(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.NewString(self.AccountId);
            }

            /// <summary>
            /// Virtual so subclasses can override. InvokeVirtualObjectMethod makes a non-virtual
            /// call when the runtime type is a subclass, so calling the base getter from an
            /// override does not loop back through n_GetAccountId.
            /// </summary>
            public virtual unsafe string AccountId
            {
                [Register("getAccountId", "()Ljava/lang/String;", "GetGetAccountIdHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getAccountId.()Ljava/lang/String;", this, null);
                    return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            private static Delegate GetGetCallbackInterfaceHandler()
            {
                if (cb_getCallbackInterface == null)
                    cb_getCallbackInterface = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCallbackInterface));
                return cb_getCallbackInterface;
            }

            private static IntPtr n_GetCallbackInterface(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Converts whatever the managed getter returns into a local reference for Java; a
                // null interface is returned as a null reference.
                return JNIEnv.ToLocalJniHandle(self.CallbackInterface);
            }

            /// <summary>
            /// Exposes the Java InsertPhasesCallbackInterface object as the managed
            /// IInsertPhasesCallbackInterface.
            /// </summary>
            public virtual unsafe IInsertPhasesCallbackInterface CallbackInterface
            {
                [Register("getCallbackInterface", "()Lsdk/insert/io/InsertPhasesCallbackInterface;", "GetGetCallbackInterfaceHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getCallbackInterface.()Lsdk/insert/io/InsertPhasesCallbackInterface;", this, null);
                    return Java.Lang.Object.GetObject<IInsertPhasesCallbackInterface>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            private static Delegate GetGetEnableModifyTextGuideHandler()
            {
                if (cb_getEnableModifyTextGuide == null)
                    cb_getEnableModifyTextGuide = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetEnableModifyTextGuide));
                return cb_getEnableModifyTextGuide;
            }

            private static IntPtr n_GetEnableModifyTextGuide(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The Boolean here is boxed and nullable, unlike the bool EnableModifyTextGuide on
                // Insert, so null can flow both ways.
                return JNIEnv.ToLocalJniHandle(self.EnableModifyTextGuide);
            }

            public virtual unsafe Java.Lang.Boolean EnableModifyTextGuide
            {
                [Register("getEnableModifyTextGuide", "()Ljava/lang/Boolean;", "GetGetEnableModifyTextGuideHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getEnableModifyTextGuide.()Ljava/lang/Boolean;", this, null);
                    return Java.Lang.Object.GetObject<Java.Lang.Boolean>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            private static Delegate GetGetInsertOptionsHandler()
            {
                if (cb_getInsertOptions == null)
                    cb_getInsertOptions = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetInsertOptions));
                return cb_getInsertOptions;
            }

            private static IntPtr n_GetInsertOptions(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Returns the managed InsertOptions as a local reference to its Java object.
                return JNIEnv.ToLocalJniHandle(self.InsertOptions);
            }

            public virtual unsafe Insert.InsertOptions InsertOptions
            {
                [Register("getInsertOptions", "()Lsdk/insert/io/Insert$InsertOptions;", "GetGetInsertOptionsHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getInsertOptions.()Lsdk/insert/io/Insert$InsertOptions;", this, null);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            private static Delegate GetGetUserAttributesHandler()
            {
                if (cb_getUserAttributes == null)
                    cb_getUserAttributes = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetUserAttributes));
                return cb_getUserAttributes;
            }

            private static IntPtr n_GetUserAttributes(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Converts the managed dictionary from an override into a Java Map reference for
                // the Java caller.
                return JavaDictionary<string, string>.ToLocalJniHandle(self.UserAttributes);
            }

            public virtual unsafe IDictionary<string, string> UserAttributes
            {
                [Register("getUserAttributes", "()Ljava/util/Map;", "GetGetUserAttributesHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getUserAttributes.()Ljava/util/Map;", this, null);
                    // Wraps the Java Map and takes over the local reference from the call.
                    return JavaDictionary<string, string>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            private static Delegate GetGetVisitorIdHandler()
            {
                if (cb_getVisitorId == null)
                    cb_getVisitorId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetVisitorId));
                return cb_getVisitorId;
            }

            private static IntPtr n_GetVisitorId(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Returns the override's string to Java as a new Java string reference.
                return JNIEnv.NewString(self.VisitorId);
            }

            public virtual unsafe string VisitorId
            {
                [Register("getVisitorId", "()Ljava/lang/String;", "GetGetVisitorIdHandler")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getVisitorId.()Ljava/lang/String;", this, null);
                    return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Setter handlers use a delegate that also takes the argument pointer, unlike the
            /// getter handlers, which take only env and this.
            /// </summary>
            private static Delegate GetSetAccountId_Ljava_lang_String_Handler()
            {
                if (cb_setAccountId_Ljava_lang_String_ == null)
                    cb_setAccountId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetAccountId_Ljava_lang_String_));
                return cb_setAccountId_Ljava_lang_String_;
            }

            /// <summary>
            /// Called by Java on a managed subclass. The argument reference belongs to Java, so it
            /// is read with DoNotTransfer. The builder-style result of the managed setter goes back
            /// to Java as a new local reference, so Java-side chaining still works.
            /// </summary>
            private static IntPtr n_SetAccountId_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string accountId = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetAccountId(accountId));
            }

            /// <summary>
            /// Returns whatever Java's setAccountId returns, wrapped again. If Java returns the
            /// same object, GetObject yields this same managed peer, which allows chained setters.
            /// </summary>
            [Register("setAccountId", "(Ljava/lang/String;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetAccountId_Ljava_lang_String_Handler")]
            public virtual unsafe Insert.InsertInitParams SetAccountId(string p0)
            {
                IntPtr nativeP0 = JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeP0);
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setAccountId.(Ljava/lang/String;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeP0);
                }
            }

            /// <summary>
            /// Handler getter for setCallbackInterface. It is named by the third Register argument
            /// on SetCallbackInterface, so the two names must stay in step.
            /// </summary>
            private static Delegate GetSetCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_Handler()
            {
                if (cb_setCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_ == null)
                    cb_setCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_));
                return cb_setCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_;
            }

            private static IntPtr n_SetCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Wraps the Java callback argument as the managed interface without taking
                // ownership of Java's reference.
                var callback = Java.Lang.Object.GetObject<IInsertPhasesCallbackInterface>(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetCallbackInterface(callback));
            }

            [Register("setCallbackInterface", "(Lsdk/insert/io/InsertPhasesCallbackInterface;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetCallbackInterface_Lsdk_melrarix_InsertPhasesCallbackInterface_Handler")]
            public virtual unsafe Insert.InsertInitParams SetCallbackInterface(IInsertPhasesCallbackInterface p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // The cast requires the implementation to derive from Java.Lang.Object, since only
                // such objects carry a JNI handle. Any other implementation throws
                // InvalidCastException here.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
                JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setCallbackInterface.(Lsdk/insert/io/InsertPhasesCallbackInterface;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            private static Delegate GetSetEnableModifyTextGuide_Ljava_lang_Boolean_Handler()
            {
                if (cb_setEnableModifyTextGuide_Ljava_lang_Boolean_ == null)
                    cb_setEnableModifyTextGuide_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetEnableModifyTextGuide_Ljava_lang_Boolean_));
                return cb_setEnableModifyTextGuide_Ljava_lang_Boolean_;
            }

            private static IntPtr n_SetEnableModifyTextGuide_Ljava_lang_Boolean_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The boxed Boolean argument may be null and is passed to the managed setter as
                // is.
                var enable = Java.Lang.Object.GetObject<Java.Lang.Boolean>(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetEnableModifyTextGuide(enable));
            }

            [Register("setEnableModifyTextGuide", "(Ljava/lang/Boolean;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetEnableModifyTextGuide_Ljava_lang_Boolean_Handler")]
            public virtual unsafe Insert.InsertInitParams SetEnableModifyTextGuide(Java.Lang.Boolean p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // A null Boolean goes to Java as null, which is distinct from false.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setEnableModifyTextGuide.(Ljava/lang/Boolean;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            private static Delegate GetSetInsertOptions_Lsdk_melrarix_Insert_InsertOptions_Handler()
            {
                if (cb_setInsertOptions_Lsdk_melrarix_Insert_InsertOptions_ == null)
                    cb_setInsertOptions_Lsdk_melrarix_Insert_InsertOptions_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetInsertOptions_Lsdk_melrarix_Insert_InsertOptions_));
                return cb_setInsertOptions_Lsdk_melrarix_Insert_InsertOptions_;
            }

            private static IntPtr n_SetInsertOptions_Lsdk_melrarix_Insert_InsertOptions_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Wraps the InsertOptions argument from Java without taking over its reference.
                var options = Java.Lang.Object.GetObject<Insert.InsertOptions>(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetInsertOptions(options));
            }

            [Register("setInsertOptions", "(Lsdk/insert/io/Insert$InsertOptions;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetInsertOptions_Lsdk_melrarix_Insert_InsertOptions_Handler")]
            public virtual unsafe Insert.InsertInitParams SetInsertOptions(Insert.InsertOptions p0)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // Forwards the options object's handle; the wrapper keeps ownership, so nothing is
                // deleted afterwards.
                args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setInsertOptions.(Lsdk/insert/io/Insert$InsertOptions;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            private static Delegate GetSetUserAttributes_Ljava_util_Map_Handler()
            {
                if (cb_setUserAttributes_Ljava_util_Map_ == null)
                    cb_setUserAttributes_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetUserAttributes_Ljava_util_Map_));
                return cb_setUserAttributes_Ljava_util_Map_;
            }

            private static IntPtr n_SetUserAttributes_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // FromJniHandle with DoNotTransfer wraps Java's Map without releasing it, because
                // the reference belongs to the Java caller.
                IDictionary<string, string> attributes = JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetUserAttributes(attributes));
            }

            [Register("setUserAttributes", "(Ljava/util/Map;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetUserAttributes_Ljava_util_Map_Handler")]
            public virtual unsafe Insert.InsertInitParams SetUserAttributes(IDictionary<string, string> p0)
            {
                // Converts the managed dictionary into a Java Map local reference, which the
                // finally block releases.
                IntPtr nativeP0 = JavaDictionary<string, string>.ToLocalJniHandle(p0);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeP0);
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setUserAttributes.(Ljava/util/Map;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeP0);
                }
            }

            private static Delegate GetSetVisitorId_Ljava_lang_String_Handler()
            {
                if (cb_setVisitorId_Ljava_lang_String_ == null)
                    cb_setVisitorId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_SetVisitorId_Ljava_lang_String_));
                return cb_setVisitorId_Ljava_lang_String_;
            }

            private static IntPtr n_SetVisitorId_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var self = Java.Lang.Object.GetObject<Insert.InsertInitParams>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Reads the Java string argument without taking over its reference.
                string visitorId = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetVisitorId(visitorId));
            }

            [Register("setVisitorId", "(Ljava/lang/String;)Lsdk/insert/io/Insert$InsertInitParams;", "GetSetVisitorId_Ljava_lang_String_Handler")]
            public virtual unsafe Insert.InsertInitParams SetVisitorId(string p0)
            {
                // Same pattern as SetAccountId: a Java string is created for the call and deleted
                // in finally.
                IntPtr nativeP0 = JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(nativeP0);
                    JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("setVisitorId.(Ljava/lang/String;)Lsdk/insert/io/Insert$InsertInitParams;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertInitParams>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(nativeP0);
                }
            }
        }

        /// <summary>
        /// Sealed, with only an internal constructor, so managed code obtains instances from Java
        /// through Builder.Build, Insert.GetInsertOptions or InsertInitParams.InsertOptions. All
        /// its members are read-only getters.
        /// </summary>
        [Register("sdk/insert/io/Insert$InsertOptions", DoNotGenerateAcw = true)]
        public sealed class InsertOptions : Java.Lang.Object
        {
            private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/Insert$InsertOptions", typeof(Insert.InsertOptions));

            internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

            public override JniPeerMembers JniPeerMembers => _members;

            protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

            protected override Type ThresholdType => _members.ManagedPeerType;

            /// <summary>
            /// Runtime wrapping constructor; there is no public way to create an InsertOptions
            /// directly.
            /// </summary>
            internal InsertOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public unsafe bool FragmentIdentificationEnabled
            {
                [Register("getFragmentIdentificationEnabled", "()Z", "")]
                get
                {
                    // InvokeAbstractBooleanMethod makes a plain virtual JNI call on the Java
                    // object; no managed override exists because the class is sealed.
                    return _members.InstanceMethods.InvokeAbstractBooleanMethod("getFragmentIdentificationEnabled.()Z", this, null);
                }
            }

            public unsafe bool IgnoreFirstOnCreate
            {
                [Register("getIgnoreFirstOnCreate", "()Z", "")]
                get
                {
                    // Reads the Java getIgnoreFirstOnCreate result, which SetIgnoreFirstOnCreate
                    // on the Builder writes.
                    return _members.InstanceMethods.InvokeAbstractBooleanMethod("getIgnoreFirstOnCreate.()Z", this, null);
                }
            }

            public unsafe bool IsInitedFromActivity
            {
                [Register("getIsInitedFromActivity", "()Z", "")]
                get
                {
                    // There is no Builder setter for this flag, so its value comes only from the
                    // Java side.
                    return _members.InstanceMethods.InvokeAbstractBooleanMethod("getIsInitedFromActivity.()Z", this, null);
                }
            }

            public unsafe IList<Pair> Pins
            {
                [Register("getPins", "()Ljava/util/List;", "")]
                get
                {
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("getPins.()Ljava/util/List;", this, null);
                    // Wraps the Java list of pins added through AddPinDebugOnly as an IList of
                    // Pair.
                    return JavaList<Pair>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public unsafe bool StrictMode
            {
                [Register("getStrictMode", "()Z", "")]
                get
                {
                    // Reflects the value given to Builder.SetStrictMode.
                    return _members.InstanceMethods.InvokeAbstractBooleanMethod("getStrictMode.()Z", this, null);
                }
            }

            public unsafe ICollection<Java.Lang.Class> Whitelist
            {
                [Register("getWhitelist", "()Ljava/util/Set;", "")]
                get
                {
                    // Wraps the returned java.util.Set as an ICollection of Java Class objects,
                    // matching the type used by SetWhitelistClasses.
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("getWhitelist.()Ljava/util/Set;", this, null);
                    return JavaSet<Java.Lang.Class>.FromJniHandle(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Sealed builder with a public constructor. Each setter sends one value to the Java
            /// builder and returns the builder wrapper from Java, so calls can be chained before
            /// Build.
            /// </summary>
            [Register("sdk/insert/io/Insert$InsertOptions$Builder", DoNotGenerateAcw = true)]
            public sealed class Builder : Java.Lang.Object
            {
                /// <summary>
                /// Lookup table for the nested builder class; keys below are instance method keys.
                /// </summary>
                private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/Insert$InsertOptions$Builder", typeof(Insert.InsertOptions.Builder));

                internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

                public override JniPeerMembers JniPeerMembers => _members;

                protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

                protected override Type ThresholdType => _members.ManagedPeerType;

                /// <summary>
                /// Wrapping constructor used when Java returns a builder, as every setter does.
                /// </summary>
                internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
                {
                }

                /// <summary>
                /// Creates a fresh Java builder through its no-argument constructor.
                /// </summary>
                [Register(".ctor", "()V", "")]
                public unsafe Builder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
                {
                    // Skips creation if a Java object is already attached to this peer.
                    if (Handle != IntPtr.Zero)
                        return;

                    JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                    // The handle must be set before FinishCreateInstance so the peer is registered
                    // while the Java constructor runs.
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("()V", this, null);
                }

                [Register("addPinDebugOnly", "(Ljava/lang/String;[Ljava/lang/String;)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder AddPinDebugOnly(string p0, params string[] p1)
                {
                    IntPtr nativeP0 = JNIEnv.NewString(p0);
                    // Copies the managed string array into a new Java String array local reference
                    // so it can be passed as one argument.
                    IntPtr nativeP1 = JNIEnv.NewArray(p1);
                    try
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[2];
                        args[0] = new JniArgumentValue(nativeP0);
                        args[1] = new JniArgumentValue(nativeP1);
                        JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("addPinDebugOnly.(Ljava/lang/String;[Ljava/lang/String;)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                        return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(nativeP0);
                        // When p1 was given, the Java array contents are copied back into it after
                        // the call, so any change Java made to the elements shows up in the
                        // caller's array. Only then is the array reference released.
                        if (p1 != null)
                        {
                            JNIEnv.CopyArray(nativeP1, p1);
                            JNIEnv.DeleteLocalRef(nativeP1);
                        }
                    }
                }

                /// <summary>
                /// Single-class overload. In C#, a call with exactly one Class argument binds here
                /// rather than to the params overload.
                /// </summary>
                [Register("addWhitelistClass", "(Ljava/lang/Class;)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder AddWhitelistClass(Java.Lang.Class p0)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null class is passed to Java as null; what Java does with it is decided on
                    // that side.
                    args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("addWhitelistClass.(Ljava/lang/Class;)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("addWhitelistClass", "([Ljava/lang/Class;)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder AddWhitelistClass(params Java.Lang.Class[] p0)
                {
                    // Converts the params array into a Java Class array reference.
                    IntPtr nativeP0 = JNIEnv.NewArray<Java.Lang.Class>(p0);
                    try
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(nativeP0);
                        JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("addWhitelistClass.([Ljava/lang/Class;)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                        return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        // As in AddPinDebugOnly, contents are copied back and the reference is
                        // released only when a managed array was supplied.
                        if (p0 != null)
                        {
                            JNIEnv.CopyArray<Java.Lang.Class>(nativeP0, p0);
                            JNIEnv.DeleteLocalRef(nativeP0);
                        }
                    }
                }

                [Register("build", "()Lsdk/insert/io/Insert$InsertOptions;", "")]
                public unsafe Insert.InsertOptions Build()
                {
                    // Asks the Java builder for the finished options and wraps them as
                    // InsertOptions, the only public route to a new options object from managed
                    // code.
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("build.()Lsdk/insert/io/Insert$InsertOptions;", this, null);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("setFirstActivity", "(Landroid/app/Activity;)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder SetFirstActivity(Activity p0)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null Activity is passed as a null Java reference.
                    args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("setFirstActivity.(Landroid/app/Activity;)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("setFragmentIdentificationEnabled", "(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder SetFragmentIdentificationEnabled(bool p0)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A primitive boolean is passed by value, so no reference has to be created or
                    // deleted.
                    args[0] = new JniArgumentValue(p0);
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("setFragmentIdentificationEnabled.(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("setIgnoreFirstOnCreate", "(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder SetIgnoreFirstOnCreate(bool p0)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // Stored by the Java builder and readable later through
                    // InsertOptions.IgnoreFirstOnCreate.
                    args[0] = new JniArgumentValue(p0);
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("setIgnoreFirstOnCreate.(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("setStrictMode", "(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder SetStrictMode(bool p0)
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // Read back through InsertOptions.StrictMode after Build.
                    args[0] = new JniArgumentValue(p0);
                    JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("setStrictMode.(Z)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                    return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }

                [Register("setWhitelistClasses", "(Ljava/util/Set;)Lsdk/insert/io/Insert$InsertOptions$Builder;", "")]
                public unsafe Insert.InsertOptions.Builder SetWhitelistClasses(ICollection<Java.Lang.Class> p0)
                {
                    // Converts the managed collection into a java.util.Set local reference,
                    // released in finally after the call.
                    IntPtr nativeP0 = JavaSet<Java.Lang.Class>.ToLocalJniHandle(p0);
                    try
                    {
                        JniArgumentValue* args = stackalloc JniArgumentValue[1];
                        args[0] = new JniArgumentValue(nativeP0);
                        JniObjectReference result = _members.InstanceMethods.InvokeAbstractObjectMethod("setWhitelistClasses.(Ljava/util/Set;)Lsdk/insert/io/Insert$InsertOptions$Builder;", this, args);
                        return Java.Lang.Object.GetObject<Insert.InsertOptions.Builder>(result.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(nativeP0);
                    }
                }
            }
        }
    }
}
