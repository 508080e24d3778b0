/*
 * Exposes a Java condition class and its nested types to managed code over JNI. ConditionData
 * reads a type, an operator and an array of parameters from its Java object; the nested
 * ConditionParam is a Java inner class, so creating one needs an outer ConditionData instance, and
 * it reads a type and a value string. ConditionType and Operator wrap Java enums: their constants
 * are read as static fields, and lookup and listing go through static methods. Each wrapper keeps
 * one static JniPeerMembers bound to a Java class name, and every call passes through it as a
 * "name.signature" string. Getters whose Register attribute names a handler also have a static
 * callback path (handler, then n_ method), so that calls made from Java reach a managed override.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Events {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/ConditionData", DoNotGenerateAcw=true)]
	public class ConditionData : global::Java.Lang.Object {

		/// <summary>
		/// Register maps this constant to the Java field NUMBER_VALUE; being a C# const, the string
		/// is copied into callers at build time rather than read from Java.
		/// </summary>
		[Register ("NUMBER_VALUE")]
		public const string NumberValue = "number";

		/// <summary>
		/// Same pattern as NumberValue: mirrors the Java field STRING_VALUE, and the value is fixed
		/// at build time.
		/// </summary>
		[Register ("STRING_VALUE")]
		public const string StringValue = "string";

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionParam']"
		[global::Android.Runtime.Register ("sdk/insert/io/events/ConditionData$ConditionParam", DoNotGenerateAcw=true)]
		public class ConditionParam : global::Java.Lang.Object {


			/// <summary>
			/// Binds this wrapper to the Java class named here, with '$' marking the inner class;
			/// every field, method and constructor lookup below is resolved against this class by
			/// its name and signature string.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ConditionData$ConditionParam", typeof (ConditionParam));

			/// <summary>
			/// 'new' hides the outer type's class_ref, so each nested wrapper exposes the handle of
			/// its own Java class rather than its parent's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returning the per-class members object makes base-class helpers resolve methods
			/// against this Java class instead of the base Java.Lang.Object.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType tell the runtime which class and type level this
			/// wrapper represents, which affects how virtual calls are dispatched for managed
			/// subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference; transfer decides whether this wrapper takes over,
			/// copies or ignores the ownership of that JNI reference.
			/// </summary>
			protected ConditionParam (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionParam']/constructor[@name='ConditionData.ConditionParam' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.ConditionData']]"
			[Register (".ctor", "(Lsdk/insert/io/events/ConditionData;)V", "")]
			public unsafe ConditionParam (global::MelraRix.Events.ConditionData __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The JNI constructor signature takes the outer instance as its only argument; for
				// example, with DeclaringType ConditionData it becomes
				// "(Lsdk/insert/io/events/ConditionData;)V".
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				
				// A non-zero Handle means the Java object already exists (for instance, it was
				// created from the Java side and is now being bound), so no second Java instance
				// is made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One stack slot holds the single constructor argument; stackalloc memory
					// needs no cleanup, which is why the finally block is empty.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null outer instance is passed as a null Java reference, leaving the Java
					// constructor to decide whether that is allowed.
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// Passing GetType() lets a managed subclass cause its own Java-callable type
					// to be instantiated instead of the plain ConditionParam class.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					// The local reference returned by the constructor call is handed to this
					// object, which takes ownership of it.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// The second phase runs the Java constructor with the same signature and
					// arguments once the handle is attached, so it must come after SetHandle.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
				}
			}

			/// <summary>
			/// Callback delegates are created lazily and cached, so repeated native registrations
			/// reuse the same delegate instance.
			/// </summary>
			static Delegate cb_getType;
			static Delegate cb_getValue;

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionParam']/method[@name='getType' and count(parameter)=0]"
			public virtual unsafe string Type {
				// The third Register argument names GetGetTypeHandler as the connector the runtime
				// uses when a managed subclass overrides this getter.
				[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
				get {
					try {
						// Dispatches virtually through JNI, so a Java subclass override of getType
						// is honoured; a null result gives a zero handle.
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getType.()Ljava/lang/String;", this, null);
						// Converts the Java string to a managed string and releases the local
						// reference; a null Java string comes back as null.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Supplies the delegate that Java-to-managed calls of getType are routed through; it
			/// is only reached via the connector name in the Register attribute.
			/// </summary>
			static Delegate GetGetTypeHandler ()
			{
				// The null check creates the delegate once; after that, the cached instance is
				// returned.
				if (cb_getType == null)
					cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetType);
				return cb_getType;
			}

			/// <summary>
			/// Called from Java with the JNI environment and the Java 'this'; it finds or creates
			/// the managed peer and returns the value of its managed Type.
			/// </summary>
			static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer leaves the caller's reference untouched, because the JNI runtime
				// owns native__this for the duration of the call.
				var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed string is turned into a new Java string reference that is handed
				// back to the Java caller as the method result.
				return JNIEnv.NewString (__this.Type);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionParam']/method[@name='getValue' and count(parameter)=0]"
			public virtual unsafe string Value {
				// Mirrors Type: a virtual getValue call in one direction and the
				// GetGetValueHandler connector in the other.
				[Register ("getValue", "()Ljava/lang/String;", "GetGetValueHandler")]
				get {
					try {
						// Virtual dispatch through the same members object; the method is
						// identified by name and descriptor together.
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
			/// The Java-to-managed entry for getValue: it resolves the peer for native__this and
			/// returns its managed Value as a new Java string.
			/// </summary>
			static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionParam> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Value);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']"
		[global::Android.Runtime.Register ("sdk/insert/io/events/ConditionData$ConditionType", DoNotGenerateAcw=true)]
		public sealed class ConditionType : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/field[@name='ELEMENT_INFO']"
			[Register ("ELEMENT_INFO")]
			public static global::MelraRix.Events.ConditionData.ConditionType ElementInfo {
				get {
					// Every read fetches the Java static field again and maps it to a managed
					// peer, so a stored result is only as fresh as the moment it was read; the
					// other constants below follow the same pattern.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionType> (_members.StaticFields.GetObjectValue ("ELEMENT_INFO.Lsdk/insert/io/events/ConditionData$ConditionType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/field[@name='SCRIPT']"
			[Register ("SCRIPT")]
			public static global::MelraRix.Events.ConditionData.ConditionType Script {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionType> (_members.StaticFields.GetObjectValue ("SCRIPT.Lsdk/insert/io/events/ConditionData$ConditionType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/field[@name='SHARED_PREFERENCE']"
			[Register ("SHARED_PREFERENCE")]
			public static global::MelraRix.Events.ConditionData.ConditionType SharedPreference {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionType> (_members.StaticFields.GetObjectValue ("SHARED_PREFERENCE.Lsdk/insert/io/events/ConditionData$ConditionType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This enum wrapper is bound to the Java ConditionType class; its static-field reads
			/// and static-method calls all resolve through this object.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ConditionData$ConditionType", typeof (ConditionType));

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
			/// The constructor is internal, so managed code outside the assembly obtains instances
			/// only through the static properties, Get, ValueOf or Values.
			/// </summary>
			internal ConditionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.ConditionData.ConditionType']]"
			[Register ("equals", "(Lsdk/insert/io/events/ConditionData$ConditionType;)Z", "")]
			public unsafe bool Equals (global::MelraRix.Events.ConditionData.ConditionType p0)
			{
				// The finally block is empty because the only resource is the stack slot for the
				// argument.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null argument becomes a null Java reference, so the Java equals receives
					// null rather than throwing on the managed side.
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The boolean result comes straight from the Java equals with the
					// ConditionType-typed signature; this overload differs from
					// Object.Equals(object).
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/events/ConditionData$ConditionType;)Z", this, __args);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$ConditionType;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.ConditionType Get (string p0)
			{
				// Creates a Java string local reference for the argument; the finally block
				// deletes it even if the call throws.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// The Java static method get resolves the enum constant from the string; how
					// unknown input is handled is decided on the Java side.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$ConditionType;", __args);
					// A null Java result maps to null; otherwise the local reference passes to the
					// existing or new managed peer.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releasing the argument reference keeps the JNI local reference table from
					// growing when this is called repeatedly.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$ConditionType;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.ConditionType ValueOf (string p0)
			{
				// Same reference handling as Get: create a Java string, call the method, then
				// delete the reference in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// This calls the Java enum's valueOf for the given name; the Java side decides
					// how names that match no constant are treated.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$ConditionType;", __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.ConditionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.ConditionType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lsdk/insert/io/events/ConditionData$ConditionType;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.ConditionType[] Values ()
			{
				try {
					// The Java values() method returns the constants in declaration order as a
					// Java array.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/events/ConditionData$ConditionType;", null);
					// JNIEnv.GetArray copies the Java array into a new managed array of peers and
					// releases the local reference, so changes made to the returned array never
					// reach Java.
					return (global::MelraRix.Events.ConditionData.ConditionType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Events.ConditionData.ConditionType));
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']"
		[global::Android.Runtime.Register ("sdk/insert/io/events/ConditionData$Operator", DoNotGenerateAcw=true)]
		public sealed class Operator : global::Java.Lang.Enum {
			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='CONTAINS']"
			[Register ("CONTAINS")]
			public static global::MelraRix.Events.ConditionData.Operator Contains {
				get {
					// Like the ConditionType constants, each Operator constant is read from its
					// Java static field on every access and returned as the matching managed peer.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("CONTAINS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='ENDS_WITH']"
			[Register ("ENDS_WITH")]
			public static global::MelraRix.Events.ConditionData.Operator EndsWith {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("ENDS_WITH.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='EXISTS']"
			[Register ("EXISTS")]
			public static global::MelraRix.Events.ConditionData.Operator Exists {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("EXISTS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='GREATER_THAN']"
			[Register ("GREATER_THAN")]
			public static global::MelraRix.Events.ConditionData.Operator GreaterThan {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("GREATER_THAN.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='GREATER_THAN_OR_EQUALS']"
			[Register ("GREATER_THAN_OR_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator GreaterThanOrEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("GREATER_THAN_OR_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='LESS_THAN']"
			[Register ("LESS_THAN")]
			public static global::MelraRix.Events.ConditionData.Operator LessThan {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("LESS_THAN.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='LESS_THAN_OR_EQUALS']"
			[Register ("LESS_THAN_OR_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator LessThanOrEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("LESS_THAN_OR_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='NOT_CONTAINS']"
			[Register ("NOT_CONTAINS")]
			public static global::MelraRix.Events.ConditionData.Operator NotContains {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("NOT_CONTAINS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='NOT_EXISTS']"
			[Register ("NOT_EXISTS")]
			public static global::MelraRix.Events.ConditionData.Operator NotExists {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("NOT_EXISTS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='NUM_EQUALS']"
			[Register ("NUM_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator NumEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("NUM_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='NUM_NOT_EQUALS']"
			[Register ("NUM_NOT_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator NumNotEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("NUM_NOT_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='STARTS_WITH']"
			[Register ("STARTS_WITH")]
			public static global::MelraRix.Events.ConditionData.Operator StartsWith {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("STARTS_WITH.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='STR_EQUALS']"
			[Register ("STR_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator StrEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("STR_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/field[@name='STR_NOT_EQUALS']"
			[Register ("STR_NOT_EQUALS")]
			public static global::MelraRix.Events.ConditionData.Operator StrNotEquals {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (_members.StaticFields.GetObjectValue ("STR_NOT_EQUALS.Lsdk/insert/io/events/ConditionData$Operator;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Binds the Operator enum wrapper to its Java class; its constants and its static and
			/// instance calls all resolve through this members object.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ConditionData$Operator", typeof (Operator));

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
			/// Internal constructor: instances come only from the constant properties or the lookup
			/// methods.
			/// </summary>
			internal Operator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.ConditionData.Operator']]"
			[Register ("equals", "(Lsdk/insert/io/events/ConditionData$Operator;)Z", "")]
			public unsafe bool Equals (global::MelraRix.Events.ConditionData.Operator p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null argument is passed as a null Java reference, and the comparison
					// itself takes place in Java.
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("equals.(Lsdk/insert/io/events/ConditionData$Operator;)Z", this, __args);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$Operator;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.Operator Get (string p0)
			{
				// The Java string argument is a local reference, released in finally whether or
				// not get succeeds.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$Operator;", __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed after the call, because the JNI runtime does not release local
					// references created here until control returns to Java.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$Operator;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.Operator ValueOf (string p0)
			{
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/events/ConditionData$Operator;", __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData.Operator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData.Operator']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lsdk/insert/io/events/ConditionData$Operator;", "")]
			public static unsafe global::MelraRix.Events.ConditionData.Operator[] Values ()
			{
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/events/ConditionData$Operator;", null);
					// The Java array is copied into a managed Operator[]; an empty Java array
					// gives an empty managed array.
					return (global::MelraRix.Events.ConditionData.Operator[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Events.ConditionData.Operator));
				} finally {
				}
			}

		}

		/// <summary>
		/// Members object for the outer ConditionData Java class; the nested wrappers each keep
		/// their own.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/ConditionData", typeof (ConditionData));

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
		/// Used by the runtime to wrap an existing Java ConditionData; protected so that subclasses
		/// can chain to it.
		/// </summary>
		protected ConditionData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegates for the getOperator and getParameters callbacks, created on first
		/// request by their handler methods.
		/// </summary>
		static Delegate cb_getOperator;
		static Delegate cb_getParameters;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData']/constructor[@name='ConditionData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ConditionData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, for example when the peer is
			// being built for an object Java created.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// The no-argument Java constructor is started for the runtime type, so subclasses
				// map to their own Java-callable type.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Ownership of the new local reference moves to this object before the constructor
				// call is finished.
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the two-step creation; calling it before SetHandle would leave the
				// Java constructor without a target object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// This cache is separate from ConditionParam's field of the same name, because each class
		/// has its own static storage.
		/// </summary>
		static Delegate cb_getType;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData']/method[@name='getType' and count(parameter)=0]"
		public virtual unsafe string Type {
			// The connector name links Java calls of getType to GetGetTypeHandler when a managed
			// subclass overrides Type.
			[Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getType.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Creates the getType callback delegate on first use and returns the cached one
		/// afterwards.
		/// </summary>
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetType);
			return cb_getType;
		}

		/// <summary>
		/// Receives the Java call, finds the managed peer without taking over the reference, and
		/// returns its Type as a new Java string.
		/// </summary>
		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Type);
		}

		/// <summary>
		/// Handler for getOperator; it is referenced by name from the Register attribute on
		/// GetOperator rather than called directly.
		/// </summary>
		static Delegate GetGetOperatorHandler ()
		{
			if (cb_getOperator == null)
				cb_getOperator = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOperator);
			return cb_getOperator;
		}

		/// <summary>
		/// Bridges a Java call of getOperator to the managed virtual GetOperator, so overrides in
		/// managed subclasses apply.
		/// </summary>
		static IntPtr n_GetOperator (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The operator travels as a plain string, not as an Operator enum peer, matching the
			// Java method's String return type.
			return JNIEnv.NewString (__this.GetOperator ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData']/method[@name='getOperator' and count(parameter)=0]"
		[Register ("getOperator", "()Ljava/lang/String;", "GetGetOperatorHandler")]
		public virtual unsafe string GetOperator ()
		{
			// Reads the operator string through a virtual JNI call; a null Java result gives null.
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getOperator.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the getParameters callback delegate in the same way as the other handlers.
		/// </summary>
		static Delegate GetGetParametersHandler ()
		{
			if (cb_getParameters == null)
				cb_getParameters = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetParameters);
			return cb_getParameters;
		}

		/// <summary>
		/// Bridges a Java call of getParameters to the managed override and returns a Java array
		/// built from its result.
		/// </summary>
		static IntPtr n_GetParameters (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Events.ConditionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewArray builds a new Java array from the managed ConditionParam array; each
			// element passes as its Java handle.
			return JNIEnv.NewArray<global::MelraRix.Events.ConditionData.ConditionParam> (__this.GetParameters ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='ConditionData']/method[@name='getParameters' and count(parameter)=0]"
		[Register ("getParameters", "()[Lsdk/insert/io/events/ConditionData$ConditionParam;", "GetGetParametersHandler")]
		public virtual unsafe global::MelraRix.Events.ConditionData.ConditionParam[] GetParameters ()
		{
			// A virtual call to getParameters; the result is a Java array of the nested
			// ConditionParam type, not of the top-level class of the same name.
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getParameters.()[Lsdk/insert/io/events/ConditionData$ConditionParam;", this, null);
				// Copies the elements into a new managed array of peers and releases the local
				// reference; a null Java array maps to null.
				return (global::MelraRix.Events.ConditionData.ConditionParam[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Events.ConditionData.ConditionParam));
			} finally {
			}
		}

	}
}
