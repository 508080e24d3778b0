/*
 * Exposes a Java class hierarchy of command actions to C# by forwarding every member to the Java
 * runtime through JNI. The outer type wraps a Java object that carries a string field. Each nested
 * type wraps a Java subclass whose named instances are read from Java static fields on demand. Two
 * nested holders under the global action class add string constants and static factories that
 * return event-bus parameters. Every type keeps a static JniPeerMembers bound to its own Java
 * class name, and all field reads, writes and method calls go through that table. Only those two
 * holders have a public constructor.
 */
using System;
using Android.Runtime;

using System.Collections.Generic;
using Java.Interop;
using Java.Lang;

namespace MelraRix.Actions {

	[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction", DoNotGenerateAcw=true)]
	public partial class InsertCommandAction : global::Java.Lang.Object {

		/// <summary>
		/// Binds this managed type to the Java class by its JNI name. Every field and method lookup
		/// below resolves through this table, so the name string must match the Java class exactly
		/// or those lookups fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction", typeof (InsertCommandAction));

		/// <summary>
		/// Raw JNI handle of the Java class. The new modifier hides the base class_ref, so code in
		/// this type gets its own Java class rather than java.lang.Object's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle comes from the peer type held by _members, so it lives as long as
				// that table and is not released by callers.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overriding JniPeerMembers makes the Java.Lang.Object base route its own JNI calls for
		/// this instance through this class's table instead of the base one.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base class this type's Java class and managed
		/// type, which it compares with an instance's runtime type to tell a plain wrapper from a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			// ManagedPeerType is the typeof argument passed when _members was built, here
			// InsertCommandAction.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. GetObject ends up here when a Java reference is
		/// returned, and transfer says whether the wrapper takes over that reference. It is
		/// protected so the nested subclasses can chain to it.
		/// </summary>
		protected InsertCommandAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Obtains an instance through the Java static method getAction(String) and returns it as a
		/// managed wrapper of the outer type, even when the Java object belongs to a subclass.
		/// </summary>
		[Register ("getAction", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommandAction;", "")]
		public static unsafe global::MelraRix.Actions.InsertCommandAction GetAction (string p0)
		{
			// native_p0 is a local reference this method owns. The finally below frees it whether
			// the call returns or throws, so repeated calls do not fill the JNI local reference
			// table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The argument buffer sits on the stack and needs exactly one slot, because the
				// Java signature takes a single String.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The lookup key joins the method name and its full JNI signature with a dot. If
				// either part differs from the Java method, the lookup fails.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAction.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommandAction;", __args);
				// TransferLocalRef hands the returned local reference to GetObject, which then
				// owns it. That is why only the argument reference is deleted in finally.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Reads the Java static field INSERT_COMMAND_ACTION_ANY on every access. Nothing is cached
		/// on the managed side, so each get is a new JNI field read.
		/// </summary>
		[Register ("INSERT_COMMAND_ACTION_ANY")]
		public static global::MelraRix.Actions.InsertCommandAction InsertCommandActionAny {
			get {
				// A field key is the field name, a dot, then the field's JNI type descriptor,
				// which here is the outer class itself.
				const string __id = "INSERT_COMMAND_ACTION_ANY.Lsdk/insert/io/actions/InsertCommandAction;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Each read yields a fresh local reference, and GetObject takes ownership of it
				// through TransferLocalRef, so no explicit delete follows.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Maps the Java instance field action. Every get and set crosses into Java, so the value
		/// is never held in managed memory and always reflects the Java object's current state.
		/// </summary>
		[Register ("action")]
		public string Action {
			get {
				const string __id = "action.Ljava/lang/String;";
				// Unlike the static reads, InstanceFields takes this so the value is read from the
				// specific Java object behind this wrapper.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// JNIEnv.GetString converts the Java string into a .NET string. With
				// TransferLocalRef it also releases the local reference it was given.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "action.Ljava/lang/String;";
				// The setter creates a temporary Java string, stores its reference into the field,
				// and then frees only its own local reference. The field's reference keeps the
				// string alive on the Java side.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The local handle is wrapped in a JniObjectReference because SetValue for
					// object fields takes that type, not a raw IntPtr.
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandButtonAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandButtonAction : global::MelraRix.Actions.InsertCommandAction.InsertCommandTextAction {

			/// <summary>
			/// InsertCommandButtonAction derives from InsertCommandTextAction rather than straight
			/// from the outer class, so it inherits the Action field through two levels. Its table
			/// resolves the Java nested class, whose name is joined to the outer one with $.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandButtonAction", typeof (InsertCommandButtonAction));

			/// <summary>
			/// Hides InsertCommandTextAction.class_ref in turn, so each level of the hierarchy
			/// reports its own Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Each nested class overrides JniPeerMembers again. Without that, instances would use
			/// the parent's table and resolve members against the wrong Java class.
			/// </summary>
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
			/// The class is sealed, so this constructor only wraps existing Java objects and is
			/// never a chaining point for further subclasses.
			/// </summary>
			internal InsertCommandButtonAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandFormAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Form actions come only from the static fields below. There is no public constructor,
			/// so C# code cannot create new ones.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction", typeof (InsertCommandFormAction));

			internal new static IntPtr class_ref {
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
			/// Chains straight to the outer class's protected constructor; the form subclass adds
			/// no instance state on the managed side.
			/// </summary>
			internal InsertCommandFormAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Reads the Java static field SET_VALUE_FOR_KEY on each access, on the same path as
			/// INSERT_COMMAND_ACTION_ANY but through the form class's table.
			/// </summary>
			[Register ("SET_VALUE_FOR_KEY")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction SetValueForKey {
				get {
					// The descriptor names the nested Java class with $, so the field type is the
					// form subclass, not the outer class.
					const string __id = "SET_VALUE_FOR_KEY.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same read path as SetValueForKey; only the field name before the dot differs.
			/// </summary>
			[Register ("SUBMIT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction Submit {
				get {
					const string __id = "SUBMIT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Update reads the UPDATE field. Within this class the property name hides nothing,
			/// because the outer type has no member of that name.
			/// </summary>
			[Register ("UPDATE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction Update {
				get {
					const string __id = "UPDATE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandFormAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandGlobalAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// The global action class holds the largest set of named actions, plus two nested
			/// classes of string constants and helpers that build lists of event-bus parameters.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction", typeof (InsertCommandGlobalAction));

			internal new static IntPtr class_ref {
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
			/// Reached by GetObject whenever Java hands back an object of this sealed class,
			/// including from each static property below.
			/// </summary>
			internal InsertCommandGlobalAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$InsertInfoConsts", DoNotGenerateAcw=true)]
			public sealed partial class InsertInfoConsts : global::Java.Lang.Object {

				/// <summary>
				/// This Java class sits two levels deep, so its JNI name chains the outer class,
				/// the global action class and its own name with $.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$InsertInfoConsts", typeof (InsertInfoConsts));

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
				/// Used when a Java reference of this class comes back from Java. The public
				/// no-argument constructor below is the path for creating one from C#.
				/// </summary>
				internal InsertInfoConsts (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Creates a new Java instance through its no-argument constructor. The base call
				/// starts with no handle and DoNotTransfer, since there is nothing to own yet.
				/// </summary>
				[Register (".ctor", "()V", "")]
				public unsafe InsertInfoConsts () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// If a handle is already set when the body runs, a Java peer already exists
					// for this wrapper, and creating another would leave two Java objects for one
					// wrapper.
					if (Handle != IntPtr.Zero)
						return;

					try {
						// StartCreateInstance yields the new Java object's local reference for the
						// given managed type, and passing GetType keeps that choice tied to the
						// actual runtime type.
						var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
						// SetHandle takes ownership of the local reference and binds it to this
						// wrapper. It must run before FinishCreateInstance, which works on the
						// handle stored here.
						SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
						// Completes construction with the same ()V signature passed to
						// StartCreateInstance. The two signatures must match.
						_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
					} finally {
					}
				}

				/// <summary>
				/// A const string is copied into every assembly that uses it at compile time. The
				/// Register attribute names the Java field, but callers read this literal, not the
				/// Java field, at run time.
				/// </summary>
				[Register ("EXTERNAL_ENDPOINT_URL")]
				public const string ExternalEndpointUrl = (string) "endpointURL";

				/// <summary>
				/// Like ExternalEndpointUrl, this is a compile-time copy of a Java string constant,
				/// so editing it here does not change what Java code sees.
				/// </summary>
				[Register ("INSERT_ID")]
				public const string InsertId = (string) "internalInsertId";

				/// <summary>
				/// Calls the Java static factory createInsertMetadataParam(int) and wraps the
				/// result as an InsertCommandsEventBus.Parameter.
				/// </summary>
				[Register ("createInsertMetadataParam", "(I)Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;", "")]
				public static unsafe global::MelraRix.Actions.InsertCommandsEventBus.Parameter CreateInsertMetadataParam (int p0)
				{
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The int goes into the argument slot by value, so unlike the string
						// methods this one creates no local reference that needs freeing.
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.StaticMethods.InvokeObjectMethod ("createInsertMetadataParam.(I)Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;", __args);
						// The returned Parameter wrapper takes ownership of the local reference
						// through TransferLocalRef.
						return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}

				/// <summary>
				/// Same call shape as CreateInsertMetadataParam, but the Java method returns a
				/// java.util.List.
				/// </summary>
				[Register ("createInsertMetadataParams", "(I)Ljava/util/List;", "")]
				public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> CreateInsertMetadataParams (int p0)
				{
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.StaticMethods.InvokeObjectMethod ("createInsertMetadataParams.(I)Ljava/util/List;", __args);
						// JavaList<T>.FromJniHandle wraps the returned list as an IList of
						// Parameter wrappers and takes over the returned local reference.
						return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$SendInsertGenericAnalyticsConsts", DoNotGenerateAcw=true)]
			public sealed partial class SendInsertGenericAnalyticsConsts : global::Java.Lang.Object {

				/// <summary>
				/// A second constant holder, sibling of InsertInfoConsts under the global action
				/// class, with its own Java class table.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$SendInsertGenericAnalyticsConsts", typeof (SendInsertGenericAnalyticsConsts));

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
				/// Wrapping path for Java-created instances, matching InsertInfoConsts; the public
				/// constructor below serves C# callers.
				/// </summary>
				internal SendInsertGenericAnalyticsConsts (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Same three-step creation as InsertInfoConsts' constructor, bound to this class's
				/// ()V constructor through this class's table.
				/// </summary>
				[Register (".ctor", "()V", "")]
				public unsafe SendInsertGenericAnalyticsConsts () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					if (Handle != IntPtr.Zero)
						return;

					try {
						var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
						SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
						_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
					} finally {
					}
				}

				/// <summary>
				/// AnalyticsType, DismissedBy and InsertDismissed are compile-time copies of Java
				/// string constants. Consumers embed the values when they compile, so a change here
				/// reaches them only after they are rebuilt.
				/// </summary>
				[Register ("ANALYTICS_TYPE")]
				public const string AnalyticsType = (string) "analyticsType";

				[Register ("DISMISSED_BY")]
				public const string DismissedBy = (string) "dismissBy";

				[Register ("INSERT_DISMISSED")]
				public const string InsertDismissed = (string) "insertDismissed";

				/// <summary>
				/// Converts the string to a Java local reference and calls the Java static
				/// createInsertDismissedAnalyticsParams(String). It then wraps the returned
				/// java.util.List as an IList and frees the argument reference in finally, even if
				/// the call throws.
				/// </summary>
				[Register ("createInsertDismissedAnalyticsParams", "(Ljava/lang/String;)Ljava/util/List;", "")]
				public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> CreateInsertDismissedAnalyticsParams (string p0)
				{
					IntPtr native_p0 = JNIEnv.NewString (p0);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The argument slot stores the handle of the temporary string. That handle
						// stays valid until the finally below deletes it, after the call has
						// returned.
						__args [0] = new JniArgumentValue (native_p0);
						var __rm = _members.StaticMethods.InvokeObjectMethod ("createInsertDismissedAnalyticsParams.(Ljava/lang/String;)Ljava/util/List;", __args);
						return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

			/// <summary>
			/// Each static property in this class reads a Java static field of type
			/// InsertCommandGlobalAction on every access. None of them stores the result, so a
			/// caller that needs the value repeatedly can keep the returned wrapper instead.
			/// </summary>
			[Register ("CHANGE_SCREEN")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction ChangeScreen {
				get {
					// The type descriptor after the dot must be the exact Java field type. Naming
					// the outer class here instead of the nested one would not match the field.
					const string __id = "CHANGE_SCREEN.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same read path as ChangeScreen; only the Java field name changes.
			/// </summary>
			[Register ("DISMISS_INSERT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction DismissInsert {
				get {
					const string __id = "DISMISS_INSERT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("IN_ANIMATION_DONE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction InAnimationDone {
				get {
					const string __id = "IN_ANIMATION_DONE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NOTIFY_CLOSE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction NotifyClose {
				get {
					const string __id = "NOTIFY_CLOSE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// OpenUrl reads the OPEN_URL field and returns just the action object; nothing in this
			/// file carries a URL with it.
			/// </summary>
			[Register ("OPEN_URL")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction OpenUrl {
				get {
					const string __id = "OPEN_URL.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("OUT_ANIMATION_DONE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction OutAnimationDone {
				get {
					const string __id = "OUT_ANIMATION_DONE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// SendAnalytics and the analytics properties after it differ only in the field name
			/// used in the key.
			/// </summary>
			[Register ("SEND_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendAnalytics {
				get {
					const string __id = "SEND_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SEND_APP_GENERIC_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendAppGenericAnalytics {
				get {
					const string __id = "SEND_APP_GENERIC_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SEND_APP_SPECIFIC_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendAppSpecificAnalytics {
				get {
					const string __id = "SEND_APP_SPECIFIC_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SEND_CUSTOM_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendCustomAnalytics {
				get {
					const string __id = "SEND_CUSTOM_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SEND_INSERT_GENERIC_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendInsertGenericAnalytics {
				get {
					const string __id = "SEND_INSERT_GENERIC_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This key has the longest field name in the class. The part before the dot must equal
			/// the Java field name character for character.
			/// </summary>
			[Register ("SEND_INSERT_PARAMETERIZED_GENERIC_ANALYTICS")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction SendInsertParameterizedGenericAnalytics {
				get {
					const string __id = "SEND_INSERT_PARAMETERIZED_GENERIC_ANALYTICS.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// ShowAlert is the last named global action, read from the SHOW_ALERT field.
			/// </summary>
			[Register ("SHOW_ALERT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction ShowAlert {
				get {
					const string __id = "SHOW_ALERT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandGlobalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandPageAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandPageAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Page actions expose a single named instance, VALIDATE, read from Java in the same
			/// way as the other named actions.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandPageAction", typeof (InsertCommandPageAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandPageAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Returns the instance stored in the Java static field VALIDATE, typed as the page
			/// subclass.
			/// </summary>
			[Register ("VALIDATE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandPageAction Validate {
				get {
					const string __id = "VALIDATE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandPageAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandPageAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandPagerAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Pager actions have three named instances, each read from its own Java static field
			/// of type InsertCommandPagerAction.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction", typeof (InsertCommandPagerAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandPagerAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("CHANGE_PAGE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction ChangePage {
				get {
					const string __id = "CHANGE_PAGE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// NextPage reads NEXT_PAGE through the pager class's table, not the outer one, because
			/// the key names the nested class.
			/// </summary>
			[Register ("NEXT_PAGE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction NextPage {
				get {
					const string __id = "NEXT_PAGE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("PREVIOUS_PAGE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction PreviousPage {
				get {
					const string __id = "PREVIOUS_PAGE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandPagerAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioButtonAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandRadioButtonAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Radio button actions have one named instance, read from SELECT.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioButtonAction", typeof (InsertCommandRadioButtonAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandRadioButtonAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The property name Select hides nothing here; it only maps the Java field SELECT.
			/// </summary>
			[Register ("SELECT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandRadioButtonAction Select {
				get {
					const string __id = "SELECT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandRadioButtonAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandRadioButtonAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioGroupAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandRadioGroupAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Radio group actions have one named instance, read from SELECT_RADIO_BUTTON, and a
			/// separate Java class from the radio button actions.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioGroupAction", typeof (InsertCommandRadioGroupAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandRadioGroupAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("SELECT_RADIO_BUTTON")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandRadioGroupAction SelectRadioButton {
				get {
					const string __id = "SELECT_RADIO_BUTTON.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandRadioGroupAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandRadioGroupAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRunnableAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandRunnableAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Runnable actions have one named instance, read from the Java field RUN_JAVA_SCRIPT.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandRunnableAction", typeof (InsertCommandRunnableAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandRunnableAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("RUN_JAVA_SCRIPT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandRunnableAction RunJavaScript {
				get {
					const string __id = "RUN_JAVA_SCRIPT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandRunnableAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandRunnableAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandTextAction", DoNotGenerateAcw=true)]
		public partial class InsertCommandTextAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Not sealed, unlike its siblings, because InsertCommandButtonAction derives from it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandTextAction", typeof (InsertCommandTextAction));

			internal new static IntPtr class_ref {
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
			/// Protected so that InsertCommandButtonAction's constructor can chain through it to
			/// the outer class.
			/// </summary>
			protected InsertCommandTextAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// SET_TEXT is typed as InsertCommandTextAction. Reached through
			/// InsertCommandButtonAction by name, it still returns this type, not a button action.
			/// </summary>
			[Register ("SET_TEXT")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandTextAction SetText {
				get {
					const string __id = "SET_TEXT.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandTextAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandTextAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandVideoAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Video actions have five named instances, each a separate static field read through
			/// this class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction", typeof (InsertCommandVideoAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandVideoAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("PAUSE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction Pause {
				get {
					const string __id = "PAUSE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("PLAY")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction Play {
				get {
					const string __id = "PLAY.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("REWIND")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction Rewind {
				get {
					const string __id = "REWIND.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Seek returns only the action object. Nothing in this binding carries a position with
			/// it.
			/// </summary>
			[Register ("SEEK")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction Seek {
				get {
					const string __id = "SEEK.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Stop is the last video action. Like the others it performs a fresh JNI read each
			/// time it is accessed.
			/// </summary>
			[Register ("STOP")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction Stop {
				get {
					const string __id = "STOP.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandVideoAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertCommandViewGeneralAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// General view actions have four named instances, read from the Java fields ENABLE,
			/// ENABLE_ACTION, SET_BACKGROUND_COLOR and SET_VISIBILITY.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction", typeof (InsertCommandViewGeneralAction));

			internal new static IntPtr class_ref {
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

			internal InsertCommandViewGeneralAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("ENABLE")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction Enable {
				get {
					const string __id = "ENABLE.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// EnableAction and Enable are distinct Java fields and may hold distinct Java objects,
			/// so they are not interchangeable.
			/// </summary>
			[Register ("ENABLE_ACTION")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction EnableAction {
				get {
					const string __id = "ENABLE_ACTION.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SET_BACKGROUND_COLOR")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction SetBackgroundColor {
				get {
					const string __id = "SET_BACKGROUND_COLOR.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("SET_VISIBILITY")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction SetVisibility {
				get {
					const string __id = "SET_VISIBILITY.Lsdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertCommandViewGeneralAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandAction$InsertInternalAction", DoNotGenerateAcw=true)]
		public sealed partial class InsertInternalAction : global::MelraRix.Actions.InsertCommandAction {

			/// <summary>
			/// Internal actions have two named instances, read from IMAGES_SET and PREFETCH_IMAGES.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandAction$InsertInternalAction", typeof (InsertInternalAction));

			internal new static IntPtr class_ref {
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

			internal InsertInternalAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("IMAGES_SET")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertInternalAction ImagesSet {
				get {
					const string __id = "IMAGES_SET.Lsdk/insert/io/actions/InsertCommandAction$InsertInternalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// GetObject receives a fresh local reference on each read and owns it from
					// then on, so no explicit DeleteLocalRef is needed here, unlike with the
					// string arguments earlier.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertInternalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("PREFETCH_IMAGES")]
			public static global::MelraRix.Actions.InsertCommandAction.InsertInternalAction PrefetchImages {
				get {
					const string __id = "PREFETCH_IMAGES.Lsdk/insert/io/actions/InsertCommandAction$InsertInternalAction;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// PrefetchImages follows the same field-read pattern as every static property
					// in this file.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction.InsertInternalAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
