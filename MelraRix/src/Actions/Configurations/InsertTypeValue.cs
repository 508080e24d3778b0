/*
 * Wraps a Java object with a string field and an int field, reading and writing those fields
 * directly through JNI rather than through accessor methods. The no-argument constructor creates
 * the Java object. After that, every property get or set crosses into Java, so the managed side
 * never holds its own copy of either value.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions.Configurations
{
    [global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/InsertTypeValue", DoNotGenerateAcw=true)]
    public sealed class InsertTypeValue : global::Java.Lang.Object {
        /// <summary>
        /// Peer table that resolves and caches the class and field IDs used by the properties
        /// below.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertTypeValue", typeof (InsertTypeValue));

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
        /// Wraps an existing Java object; GetObject uses it when Java hands one back.
        /// </summary>
        internal InsertTypeValue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [Register ("type")]
        public string? Type {
            get {
                // The key is the field name joined to its JNI type with a dot. GetObjectValue
                // reads the Java field and returns a local reference.
                const string __id = "type.Ljava/lang/String;";
        		var __v = _members.InstanceFields.GetObjectValue (__id, this);
        		// Converts that reference to a managed string and frees it; a null field gives
        		// null.
        		return Android.Runtime.JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "type.Ljava/lang/String;";
                // Creates a Java String local reference for the new value. The field keeps its own
                // reference once set, so the local one is freed in the finally block.
                var native_value = JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register ("value")]
        public int Value {
            get {
                const string __id = "value.I";
        		// Reads the int field by value, so there is no reference to convert or release.
        		var __v = _members.InstanceFields.GetInt32Value (__id, this);
        		return __v;
            }
            set {
                const string __id = "value.I";
                try {
                    _members.InstanceFields.SetValue (__id, this, value);
                } finally {
                }
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='InsertTypeValue']/constructor[@name='InsertTypeValue' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe InsertTypeValue () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java object is already attached, no second one is created.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            try {
                // "()V" is the no-argument constructor, so there are no argument slots to pass.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

    }
}
