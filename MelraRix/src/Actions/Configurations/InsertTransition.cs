/*
 * Wraps a Java transition-configuration object so managed code can build one and read it through
 * JNI. The public constructor creates the Java object from three strings, an int and a string.
 * Each instance property calls a Java getter and turns the result into a managed string, an int or
 * an enum wrapper. Three nested types wrap Java enums: their static properties read the enum
 * constants from Java static fields, caching only the field IDs, and their Get, ValueOf and Values
 * methods call Java static methods. Every lookup goes through the type's own static JniPeerMembers
 * table, so all names and signature strings must match the Java class exactly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions.Configurations
{
    /// <summary>
    /// Binds this managed type to the Java class named here. DoNotGenerateAcw stops a Java callable
    /// wrapper from being produced, so this type only wraps Java instances and, being sealed,
    /// cannot be subclassed to override Java behaviour.
    /// </summary>
    [global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/InsertTransition", DoNotGenerateAcw=true)]
    public sealed class InsertTransition : global::Java.Lang.Object {

        /// <summary>
        /// Register ties each constant to the Java static field of that name. The C# value,
        /// however, is a compile-time constant copied into every caller, so editing it here changes
        /// nothing on the Java side, and callers built earlier keep the old text.
        /// </summary>
        [Register ("INSERT_NO_DIRECTION_FIELD_VALUE")]
        public const string InsertNoDirectionFieldValue = "noDirection";

        /// <summary>
        /// If the Java field's value ever differs from this literal, managed code using the
        /// constant and Java code using the field would work with different keys.
        /// </summary>
        [Register ("INSERT_TRANSITION_BACKGROUND_ID")]
        public const string InsertTransitionBackgroundId = "backgroundId";

        [Register ("INSERT_TRANSITION_DIRECTION_FIELD")]
        public const string InsertTransitionDirectionField = "direction";

        [Register ("INSERT_TRANSITION_DURATION_FIELD")]
        public const string InsertTransitionDurationField = "duration";

        [Register ("INSERT_TRANSITION_EFFECT_FIELD")]
        public const string InsertTransitionEffectField = "effect";

        /// <summary>
        /// The key text "type" is unrelated to the Type property below, which returns an enum
        /// wrapper rather than a string.
        /// </summary>
        [Register ("INSERT_TRANSITION_TYPE_FIELD")]
        public const string InsertTransitionTypeField = "type";

        /// <summary>
        /// One table per wrapper type, built from the JNI class name when the type is initialised.
        /// It resolves and caches the class, method and field IDs used by every call below, so the
        /// name must match the Java class exactly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertTransition", typeof (InsertTransition));

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the peer table. The new modifier hides the
        /// inherited Java.Lang.Object member, so code in this type resolves against this class
        /// rather than java.lang.Object.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the Java.Lang.Object base this type's table, so inherited members also resolve
        /// against this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base class which Java class and managed type
        /// this wrapper stands for. The base compares them with an instance's actual type when
        /// deciding how to dispatch calls.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one. The transfer value says
        /// whether the wrapper takes over the given reference; with TransferLocalRef, freeing that
        /// local reference becomes the wrapper's job.
        /// </summary>
        internal InsertTransition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/constructor[@name='InsertTransition' and count(parameter)=5]"
        [Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V", "")]
        public unsafe InsertTransition (string? p0, string? p1, string? p2, int p3, string? p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // JNI signature of the Java constructor: three Strings, an int, then a String,
            // returning void. The argument slots below must follow exactly this order and these
            // types.
            const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;)V";

            // If a Java object is already attached to this wrapper, the constructor stops here
            // instead of creating a second Java object.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Each managed string becomes a new JNI local reference to a Java String. The int p3
            // needs no conversion, so only four local references are created, and exactly those
            // four are freed in the finally block.
            var native_p0 = JNIEnv.NewString (p0);
            var native_p1 = JNIEnv.NewString (p1);
            var native_p2 = JNIEnv.NewString (p2);
            var native_p4 = JNIEnv.NewString (p4);
            try {
                // Stack buffer with one JNI argument slot per Java parameter, released when the
                // method returns. The index of each slot must match that parameter's position in
                // __id.
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
                // The int goes into slot 3 by value, between the third and fourth strings, just
                // where the signature places the I.
                __args [3] = new JniArgumentValue (p3);
                __args [4] = new JniArgumentValue (native_p4);
                // StartCreateInstance and FinishCreateInstance together produce and initialise the
                // Java object. SetHandle sits between them so the wrapper owns the new reference
                // before construction finishes. TransferLocalRef hands the returned local
                // reference over to the wrapper.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Runs even if construction throws, so the four local String references are
                // released either way. Deleting a local reference does not affect a Java object
                // that stored the String, since that object holds its own reference.
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
                JNIEnv.DeleteLocalRef (native_p4);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/method[@name='getBackgroundId' and count(parameter)=0]"
        public unsafe string? BackgroundId {
            // Calls the Java getter on this instance every time. The value is never cached on the
            // managed side, so a change made in Java shows up on the next read.
            [Register ("getBackgroundId", "()Ljava/lang/String;", "")]
            get {
                try {
                    // The Abstract invoke variant dispatches virtually through the Java object's
                    // own class. The key is the Java method name joined to its JNI signature with
                    // a dot.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getBackgroundId.()Ljava/lang/String;", this, null);
            		// Converts the returned Java String into a managed string and frees the local
            		// reference; a null Java result gives null.
            		return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/method[@name='getDirection' and count(parameter)=0]"
        public unsafe InsertTransition.InsertTransitionDirection? Direction {
            // Returns a wrapper for the Java enum constant, not its text. To compare two such
            // wrappers, use the nested type's Equals overload, which asks Java.
            [Register ("getDirection", "()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", "")]
            get {
                try {
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDirection.()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", this, null);
            		// GetObject takes over the local reference and wraps it as
            		// InsertTransitionDirection. If the Java getter returns null the property is
            		// null, so callers must check before use.
            		return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/method[@name='getDuration' and count(parameter)=0]"
        public unsafe int Duration {
            [Register ("getDuration", "()I", "")]
            get {
                try {
                    // The primitive int comes back by value, so unlike the object getters there is
                    // no reference to convert or free.
                    var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("getDuration.()I", this, null);
            		return __rm;
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/method[@name='getEffect' and count(parameter)=0]"
        public unsafe InsertTransition.InsertTransitionEffect? Effect {
            [Register ("getEffect", "()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", "")]
            get {
                try {
                    // Follows the same path as Direction, but the result is wrapped as
                    // InsertTransitionEffect.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getEffect.()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", this, null);
            		return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition']/method[@name='getType' and count(parameter)=0]"
        public unsafe InsertTransition.InsertTransitionType? Type {
            [Register ("getType", "()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", "")]
            get {
                try {
                    // Inside this class the bare name Type means this property. That is why
                    // ThresholdType spells out global::System.Type.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getType.()Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", this, null);
            		return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }
        /// <summary>
        /// Wraps a Java enum nested in the transition class; the $ in the JNI name marks the Java
        /// nested class. Instances come only from Java, through the static constant properties,
        /// Get, ValueOf, Values or the outer getter, because the only constructor is internal and
        /// wraps an existing reference.
        /// </summary>
        [global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection", DoNotGenerateAcw=true)]
        public sealed class InsertTransitionDirection : global::Java.Lang.Enum {

            /// <summary>
            /// A separate peer table for the nested Java class. It shadows the outer class's
            /// _members, so every call in this type resolves against the enum class, not the outer
            /// class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection", typeof (InsertTransitionDirection));

            /// <summary>
            /// A nested type can also see the outer class's class_ref. This declaration takes
            /// precedence, so the static field lookups below use the enum class's handle.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Used by GetObject and GetArray to wrap references they receive from Java.
            /// </summary>
            internal InsertTransitionDirection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            /// <summary>
            /// Cached JNI field ID for the Java static BOTTOM field; zero means it has not been
            /// looked up yet. A field ID stays valid while the class is loaded, so one lookup
            /// serves every later read.
            /// </summary>
            static IntPtr BOTTOM_jfieldId;

            [Register ("BOTTOM")]
            public static unsafe InsertTransition.InsertTransitionDirection? Bottom {
                get {
                    // The first access resolves the ID by field name and type signature. If the
                    // lookup throws, the ID stays zero and the next access tries again.
                    if (BOTTOM_jfieldId == IntPtr.Zero)
                        BOTTOM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;");
                    try {
                        // Reads the static field again on every access; only the field ID is
                        // cached, not the constant or its wrapper.
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_jfieldId);
                        // Wraps the local reference and takes ownership of it; a null field value
                        // gives null.
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Same lazy-ID pattern as BOTTOM. Each constant has its own cache field, so looking up
            /// one constant does not resolve the others.
            /// </summary>
            static IntPtr LEFT_jfieldId;

            [Register ("LEFT")]
            public static unsafe InsertTransition.InsertTransitionDirection? Left {
                get {
                    if (LEFT_jfieldId == IntPtr.Zero)
                        LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LEFT", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, LEFT_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for RIGHT, filled on first use of Right.
            /// </summary>
            static IntPtr RIGHT_jfieldId;

            [Register ("RIGHT")]
            public static unsafe InsertTransition.InsertTransitionDirection? Right {
                get {
                    if (RIGHT_jfieldId == IntPtr.Zero)
                        RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RIGHT", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, RIGHT_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for TOP, filled on first use of Top.
            /// </summary>
            static IntPtr TOP_jfieldId;

            [Register ("TOP")]
            public static unsafe InsertTransition.InsertTransitionDirection? Top {
                get {
                    if (TOP_jfieldId == IntPtr.Zero)
                        TOP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, TOP_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionDirection']/method[@name='getDirection' and count(parameter)=0]"
            public unsafe string? Direction {
                // Calls getDirection on the constant itself, which returns a Java String. This
                // differs from the outer class's Direction property, which returns the constant
                // wrapper.
                [Register ("getDirection", "()Ljava/lang/String;", "")]
                get {
                    try {
                        var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDirection.()Ljava/lang/String;", this, null);
                		return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionDirection']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.configurations.InsertTransition.InsertTransitionDirection']]"
            [Register ("equals", "(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;)Z", "")]
            public unsafe bool Equals (InsertTransition.InsertTransitionDirection? p0)
            {
                // This overload takes the wrapper type; it does not override
                // object.Equals(object). A call whose argument is typed as object therefore picks
                // the inherited method instead.
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null argument is not rejected here; it is sent as a null Java reference,
                    // and the Java equals method decides the result.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    // Calls the Java equals that takes the enum type, using virtual dispatch, and
                    // returns its boolean unchanged.
                    var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;)Z", this, __args);
                    return __rm;
                } finally {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionDirection']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", "")]
            public static unsafe InsertTransition.InsertTransitionDirection? Get (string? p0)
            {
                // Converts the lookup string to a Java String local reference, which the finally
                // block frees whether or not the Java call throws. The matching itself is done by
                // the Java static get method.
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // A static invoke passes no instance. The key includes the method name, so Get
                    // and ValueOf reach different Java methods even though their signatures are
                    // identical.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionDirection']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", "")]
            public static unsafe InsertTransition.InsertTransitionDirection? ValueOf (string? p0)
            {
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // The Java enum valueOf matches a constant's declared name exactly. For
                    // example, "TOP" yields the same constant that the Top property reads, while
                    // an unknown name or null makes Java throw rather than return null.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionDirection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionDirection']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", "")]
            public static unsafe InsertTransition.InsertTransitionDirection[]? Values ()
            {
                try {
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection;", null);
                    // Converts the returned Java array into a managed array of wrappers and takes
                    // over its local reference. The Java values() method lists the constants in
                    // declaration order.
                    return (InsertTransition.InsertTransitionDirection[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (InsertTransition.InsertTransitionDirection));
                } finally {
                }
            }

        }
        /// <summary>
        /// Wrapper for the Java effect enum, built like InsertTransitionDirection: its own peer
        /// table, one lazily cached field ID per constant, and static Get, ValueOf and Values that
        /// call the Java enum class.
        /// </summary>
        [global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect", DoNotGenerateAcw=true)]
        public sealed class InsertTransitionEffect : global::Java.Lang.Enum {

            /// <summary>
            /// Peer table for the effect enum class; it shadows the outer table inside this type.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect", typeof (InsertTransitionEffect));

            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            internal InsertTransitionEffect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            /// <summary>
            /// Cached ID for FADE; zero until Fade is first read, then reused for every later read.
            /// </summary>
            static IntPtr FADE_jfieldId;

            [Register ("FADE")]
            public static unsafe InsertTransition.InsertTransitionEffect? Fade {
                get {
                    // The lookup uses the JNI type signature of the effect enum. That signature
                    // must match the Java field's declared type, or the lookup fails.
                    if (FADE_jfieldId == IntPtr.Zero)
                        FADE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FADE", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, FADE_jfieldId);
                        // Wraps the constant and takes over its local reference; each call reads
                        // the field afresh.
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for LAND, independent of the other constants' IDs.
            /// </summary>
            static IntPtr LAND_jfieldId;

            [Register ("LAND")]
            public static unsafe InsertTransition.InsertTransitionEffect? Land {
                get {
                    if (LAND_jfieldId == IntPtr.Zero)
                        LAND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LAND", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, LAND_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for POP, resolved only when Pop is first read.
            /// </summary>
            static IntPtr POP_jfieldId;

            [Register ("POP")]
            public static unsafe InsertTransition.InsertTransitionEffect? Pop {
                get {
                    if (POP_jfieldId == IntPtr.Zero)
                        POP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POP", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, POP_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for SLIDE, resolved only when Slide is first read.
            /// </summary>
            static IntPtr SLIDE_jfieldId;

            [Register ("SLIDE")]
            public static unsafe InsertTransition.InsertTransitionEffect? Slide {
                get {
                    if (SLIDE_jfieldId == IntPtr.Zero)
                        SLIDE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SLIDE", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, SLIDE_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionEffect']/method[@name='getEffect' and count(parameter)=0]"
            public unsafe string? Effect {
                [Register ("getEffect", "()Ljava/lang/String;", "")]
                get {
                    try {
                        // Asks Java for the constant's String form through getEffect and frees the
                        // returned local reference; a null result gives null.
                        var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getEffect.()Ljava/lang/String;", this, null);
                		return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionEffect']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.configurations.InsertTransition.InsertTransitionEffect']]"
            [Register ("equals", "(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;)Z", "")]
            public unsafe bool Equals (InsertTransition.InsertTransitionEffect? p0)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null argument is sent as a null Java reference instead of failing on the
                    // managed side.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;)Z", this, __args);
                    return __rm;
                } finally {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionEffect']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", "")]
            public static unsafe InsertTransition.InsertTransitionEffect? Get (string? p0)
            {
                // The String local reference lives only for the duration of the Java call and is
                // freed in the finally block.
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionEffect']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", "")]
            public static unsafe InsertTransition.InsertTransitionEffect? ValueOf (string? p0)
            {
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // Exact-name match on the Java side: "FADE" gives the constant that Fade
                    // reads, while "fade" makes Java throw, because enum names are case-sensitive.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionEffect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionEffect']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", "")]
            public static unsafe InsertTransition.InsertTransitionEffect[]? Values ()
            {
                try {
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect;", null);
                    // Converts the Java array into managed wrappers in declaration order and takes
                    // over the array's local reference.
                    return (InsertTransition.InsertTransitionEffect[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (InsertTransition.InsertTransitionEffect));
                } finally {
                }
            }

        }
        /// <summary>
        /// Wrapper for the Java transition-type enum, with the same layout as the other two: its
        /// own peer table, cached field IDs for IN and OUT, and static Get, ValueOf and Values.
        /// </summary>
        [global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType", DoNotGenerateAcw=true)]
        public sealed class InsertTransitionType : global::Java.Lang.Enum {

            /// <summary>
            /// Peer table for the type enum class; every call in this nested type resolves through
            /// it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType", typeof (InsertTransitionType));

            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            internal InsertTransitionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            /// <summary>
            /// Cached ID for IN; zero until In is first read.
            /// </summary>
            static IntPtr IN_jfieldId;

            [Register ("IN")]
            public static unsafe InsertTransition.InsertTransitionType? In {
                get {
                    // The first access looks up the field by name and type signature; later
                    // accesses skip straight to reading the field.
                    if (IN_jfieldId == IntPtr.Zero)
                        IN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IN", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, IN_jfieldId);
                        // Wraps the field's current value and takes over the local reference; a
                        // null field gives null.
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionType> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Cached ID for OUT, separate from IN's.
            /// </summary>
            static IntPtr OUT_jfieldId;

            [Register ("OUT")]
            public static unsafe InsertTransition.InsertTransitionType? Out {
                get {
                    if (OUT_jfieldId == IntPtr.Zero)
                        OUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OUT", "Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;");
                    try {
                        var __ret = JNIEnv.GetStaticObjectField (class_ref, OUT_jfieldId);
                        var __rm = global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionType> (__ret, JniHandleOwnership.TransferLocalRef);
                        return __rm;
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionType']/method[@name='getType' and count(parameter)=0]"
            public unsafe string? Type {
                [Register ("getType", "()Ljava/lang/String;", "")]
                get {
                    try {
                        // Here Type is a string obtained from the constant's Java getType, whereas
                        // the outer class's Type property returns this wrapper.
                        var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getType.()Ljava/lang/String;", this, null);
                		return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    } finally {
                    }
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionType']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.configurations.InsertTransition.InsertTransitionType']]"
            [Register ("equals", "(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;)Z", "")]
            public unsafe bool Equals (InsertTransition.InsertTransitionType? p0)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // As in the other wrappers, null is passed to Java as a null reference and
                    // Java's equals gives the answer.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;)Z", this, __args);
                    return __rm;
                } finally {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionType']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", "")]
            public static unsafe InsertTransition.InsertTransitionType? Get (string? p0)
            {
                // Converts the argument to a Java String that is freed after the call, even if
                // Java throws.
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", "")]
            public static unsafe InsertTransition.InsertTransitionType? ValueOf (string? p0)
            {
                var native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // Exact-name match on the Java side: "OUT" gives the same constant as the Out
                    // property, while "out" or an unknown name makes Java throw.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", __args);
                    return global::Java.Lang.Object.GetObject<InsertTransition.InsertTransitionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTransition.InsertTransitionType']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", "")]
            public static unsafe InsertTransition.InsertTransitionType[]? Values ()
            {
                try {
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType;", null);
                    // Converts the Java array into managed wrappers in declaration order, taking
                    // over its local reference.
                    return (InsertTransition.InsertTransitionType[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (InsertTransition.InsertTransitionType));
                } finally {
                }
            }

        }
    }
}
