/*
 * Exposes the Java enum InsertGroup$InsertGroupType to managed code as a class nested in
 * InsertGroup through a partial declaration. The two constants, CONTROL and USER, are read from
 * Java static fields on every access. Name lookups (Get, ValueOf) and the full list (Values) are
 * static Java calls made through one shared JniPeerMembers instance. Each Java reference returned
 * is a local reference handed to GetObject or JNIEnv.GetArray, and string arguments are made into
 * Java strings that are deleted in finally blocks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions.Configurations {
	public sealed partial class InsertGroup
	{
		[Register ("sdk/insert/io/actions/configurations/InsertGroup$InsertGroupType", DoNotGenerateAcw = true)]
		public sealed class InsertGroupType : Java.Lang.Enum
		{
			/// <summary>
			/// The $ in the JNI name is how Java names a nested class (Outer$Inner), and every
			/// static field and method lookup in this type depends on it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertGroup$InsertGroupType", typeof (InsertGroup.InsertGroupType));

			[Register ("CONTROL")]
			public static InsertGroup.InsertGroupType Control {
				get {
					// Nothing is cached, so each get performs a JNI static field read, and
					// GetObject then maps the handle to its managed peer.
					JniObjectReference __v = _members.StaticFields.GetObjectValue ("CONTROL.Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;");
					return GetObject<InsertGroup.InsertGroupType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("USER")]
			public static InsertGroup.InsertGroupType User {
				get {
					JniObjectReference __v = _members.StaticFields.GetObjectValue ("USER.Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;");
					return GetObject<InsertGroup.InsertGroupType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Called by the runtime when a Java enum reference has to be wrapped, as in the
			/// GetObject calls in this type.
			/// </summary>
			internal InsertGroupType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("equals", "(Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;)Z", "")]
			public unsafe bool Equals (InsertGroup.InsertGroupType p0)
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is sent as a zero handle, which Java sees as null, and the cast
				// to object keeps the null test a plain reference comparison.
				__args [0] = new JniArgumentValue ((object) p0 == null ? IntPtr.Zero : p0.Handle);
				// The result comes from the Java equals method, not from managed reference
				// identity.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;)Z", this, __args);
			}

			[Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", "")]
			public static unsafe InsertGroup.InsertGroupType Get (string p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Get is a Java static method separate from valueOf, and which strings it
					// accepts is decided on the Java side.
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", __args);
					return GetObject<InsertGroup.InsertGroupType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", "")]
			public static unsafe InsertGroup.InsertGroupType ValueOf (string p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Java's valueOf matches the exact constant name, so "USER" gives User, and an
					// unknown name raises IllegalArgumentException from Java.
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", __args);
					return GetObject<InsertGroup.InsertGroupType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("values", "()[Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", "")]
			public static unsafe InsertGroup.InsertGroupType[] Values ()
			{
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", null);
				// JNIEnv.GetArray takes the local array reference and builds a managed array of
				// peers in the order the Java enum declares its constants.
				return (InsertGroup.InsertGroupType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (InsertGroup.InsertGroupType));
			}
		}
	}

}
