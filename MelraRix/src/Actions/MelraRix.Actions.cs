/*
 * Exposes a set of Java event-type constants to C# by wrapping Java objects, not copying them. The
 * base InsertCommandEventType and ten sealed nested subclasses each surface their Java static
 * fields as static properties, and every property read goes through JNI again. Each class keeps
 * its own static _members table, keyed by a JNI class name, and routes all of its field reads,
 * method calls, class_ref and threshold lookups through that table. The base type adds a readable
 * and writable eventType string and a static GetEventType lookup by string, and AnalyticsEventType
 * adds a static list accessor. No constructor is public, so instances only arise by wrapping
 * handles that Java hands back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {
	/// <summary>
	/// <para>Possible supported analytic or reports event type interaction between MelraRix and the host app.</para>
	/// </summary>
	/// <java-name>
	/// sdk/insert/io/actions/InsertCommandEventType
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType", DoNotGenerateAcw=true)]
	public class InsertCommandEventType : global::Java.Lang.Object {
		/// <summary>
		/// Typed as the base class rather than a nested subclass, matching the Java field type
		/// written in the lookup key below. A key is the field name, a dot, then the JNI type
		/// signature, and both parts must match the Java declaration or the lookup fails at run
		/// time.
		/// </summary>
		[global::Android.Runtime.Register ("INSERT_ANALYTICS_EVENT")]
		public static global::MelraRix.Actions.InsertCommandEventType InsertAnalyticsEvent {
			// No managed cache backs this property, so each access crosses into Java and wraps
			// whatever object the static field holds at that moment.
			get {
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// which takes over releasing it, so this getter must not delete the handle itself.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType> (_members.StaticFields.GetObjectValue (
@"INSERT_ANALYTICS_EVENT.Lsdk/insert/io/actions/InsertCommandEventType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same read pattern as the constant above, for the base class's
		/// INSERT_COMMAND_EVENT_TYPE_ANY field, and likewise typed as the base class.
		/// </summary>
		[global::Android.Runtime.Register ("INSERT_COMMAND_EVENT_TYPE_ANY")]
		public static global::MelraRix.Actions.InsertCommandEventType InsertCommandEventTypeAny {
			get {
				// Resolved through the base class's _members table, so the key names the base Java
				// class in its signature.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType> (_members.StaticFields.GetObjectValue (
@"INSERT_COMMAND_EVENT_TYPE_ANY.Lsdk/insert/io/actions/InsertCommandEventType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertCommandEventType']/field[@name='eventType']"
		[Register ("eventType")]
		public string EventType {
			// Reads the instance field through this object's own handle, so it needs a live Java
			// peer behind the wrapper.
			get {
				// The Java string comes back as a local reference; GetString converts it to a
				// managed string and, because of TransferLocalRef, also releases that reference.
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("eventType.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writing goes through a short-lived Java string: create it, store it in the field,
			// then drop this method's reference to it.
			set {
				// NewString creates a Java string as a local reference owned by this setter; it
				// exists only to be passed into the field write.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					// The Java field keeps its own reference to the string, so the string stays
					// reachable on the Java side after the local reference is deleted below.
					_members.InstanceFields.SetValue ("eventType.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					// Deleting in finally frees the local reference even when the field write
					// throws; without it, repeated sets from one native frame would keep adding
					// entries to the JNI local reference table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Hides the inherited class_ref with new, so code in this class gets the JNI class handle
		/// of InsertCommandEventType itself.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Taken from the peer type recorded in _members, so it names the same Java class
				// as the Register attribute on this type.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Interop runtime this class's member table, so member lookups for objects
		/// of this exact type resolve against the InsertCommandEventType Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				// Returns the shared static table, not a per-instance copy; every instance of this
				// type reports the same one.
				return _members;
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType", DoNotGenerateAcw=true)]
		public sealed class AnalyticsEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// AnalyticsEventType constants are typed with the nested class, and their keys use the
			/// $ form of the nested Java class name. They resolve through this nested class's own
			/// _members, not the outer one.
			/// </summary>
			[global::Android.Runtime.Register ("INSERT_DISMISSED_BACK_BUTTON")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertDismissedBackButton {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_DISMISSED_BACK_BUTTON.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_DISMISSED_STATE_CHANGED")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertDismissedStateChanged {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_DISMISSED_STATE_CHANGED.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_DISMISSED_TIMEOUT")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertDismissedTimeout {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_DISMISSED_TIMEOUT.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_DISPLAYED")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertDisplayed {
				get {
					// For example, InsertDisplayed looks up the key INSERT_DISPLAYED followed by
					// the AnalyticsEventType signature in the AnalyticsEventType table, then wraps
					// the resulting handle as an AnalyticsEventType.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_DISPLAYED.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_NOT_DISPLAYED_CONTROL_GROUP")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertNotDisplayedControlGroup {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_NOT_DISPLAYED_CONTROL_GROUP.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_NOT_DISPLAYED_ERROR")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertNotDisplayedError {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_NOT_DISPLAYED_ERROR.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_NOT_DISPLAYED_NO_CONNECTIVITY")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertNotDisplayedNoConnectivity {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_NOT_DISPLAYED_NO_CONNECTIVITY.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_NOT_DISPLAYED_OUT_OF_CAPPING")]
			public static global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType InsertNotDisplayedOutOfCapping {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AnalyticsEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_NOT_DISPLAYED_OUT_OF_CAPPING.Lsdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same hiding as the outer class_ref, but returns the handle of the nested
			/// AnalyticsEventType Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Overrides the base override, so the runtime sees the nested class's member table for
			/// AnalyticsEventType instances.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// A static _members declared here hides the outer class's field of the same name, so
			/// every unqualified _members inside this nested class refers to the nested Java class.
			/// Removing it would still compile, but it would send these static lookups to the outer
			/// Java class instead.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType", typeof (AnalyticsEventType));

			/// <summary>
			/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
			/// managed type this wrapper level stands for. Both come from the same _members table,
			/// which keeps them consistent with each other.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returns the managed type recorded in _members, which is AnalyticsEventType because
			/// of the typeof passed when the table was built.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a static Java method that returns a java.util.List. Elements are typed as the
			/// base InsertCommandEventType, so callers need a type test to narrow an item to a
			/// subclass.
			/// </summary>
			public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandEventType> AnalyticsEventTypes {
				[global::Android.Runtime.Register ("getAnalyticsEventTypes", "()Ljava/util/List;", "")]
				get {
					// The method key is the Java method name, a dot, then the JNI signature: no
					// parameters and a List return. It must match the Java declaration exactly.
					const string __id = "getAnalyticsEventTypes.()Ljava/util/List;";
					try {
						// A null argument pointer fits here because the signature takes no
						// arguments.
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						// JavaList wraps the returned Java list instead of copying its items into
						// a managed list, so reads go through to Java. TransferLocalRef passes
						// ownership of the list reference to that wrapper.
						return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandEventType>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Internal, so only code in this assembly and the runtime create these, by wrapping a
			/// handle Java returned. The transfer mode tells the base how to treat ownership of
			/// that handle.
			/// </summary>
			internal AnalyticsEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$AppEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$AppEventType", DoNotGenerateAcw=true)]
		public sealed class AppEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// AppEventType constants follow the same read-and-wrap pattern, resolved against the
			/// AppEventType Java class named in this class's own _members.
			/// </summary>
			[global::Android.Runtime.Register ("APP_IN_BACKGROUND")]
			public static global::MelraRix.Actions.InsertCommandEventType.AppEventType AppInBackground {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AppEventType> (_members.StaticFields.GetObjectValue (
	@"APP_IN_BACKGROUND.Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("APP_IN_FOREGROUND")]
			public static global::MelraRix.Actions.InsertCommandEventType.AppEventType AppInForeground {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AppEventType> (_members.StaticFields.GetObjectValue (
	@"APP_IN_FOREGROUND.Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("APP_SESSION_END")]
			public static global::MelraRix.Actions.InsertCommandEventType.AppEventType AppSessionEnd {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AppEventType> (_members.StaticFields.GetObjectValue (
	@"APP_SESSION_END.Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("APP_SESSION_START")]
			public static global::MelraRix.Actions.InsertCommandEventType.AppEventType AppSessionStart {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.AppEventType> (_members.StaticFields.GetObjectValue (
	@"APP_SESSION_START.Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Returns the AppEventType Java class handle, not the base class handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Reports the AppEventType member table for instances of this subclass.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Member table for this nested class. It names the same Java class as the Register
			/// attribute on AppEventType, and every static field key in this class is resolved
			/// against it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$AppEventType", typeof (AppEventType));

			/// <summary>
			/// Same threshold pair as the other classes, taken from this nested class's table.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The class is sealed and the constructor internal, so managed code outside the
			/// assembly cannot create or subclass an AppEventType.
			/// </summary>
			internal AppEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$FormEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$FormEventType", DoNotGenerateAcw=true)]
		public sealed class FormEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Four form constants, each read fresh from Java on access and wrapped as
			/// FormEventType.
			/// </summary>
			[global::Android.Runtime.Register ("ON_INVALID")]
			public static global::MelraRix.Actions.InsertCommandEventType.FormEventType OnInvalid {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.FormEventType> (_members.StaticFields.GetObjectValue (
	@"ON_INVALID.Lsdk/insert/io/actions/InsertCommandEventType$FormEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_SELECTION_CHANGED")]
			public static global::MelraRix.Actions.InsertCommandEventType.FormEventType OnSelectionChanged {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.FormEventType> (_members.StaticFields.GetObjectValue (
	@"ON_SELECTION_CHANGED.Lsdk/insert/io/actions/InsertCommandEventType$FormEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_SUBMIT")]
			public static global::MelraRix.Actions.InsertCommandEventType.FormEventType OnSubmit {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.FormEventType> (_members.StaticFields.GetObjectValue (
	@"ON_SUBMIT.Lsdk/insert/io/actions/InsertCommandEventType$FormEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_VALID")]
			public static global::MelraRix.Actions.InsertCommandEventType.FormEventType OnValid {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.FormEventType> (_members.StaticFields.GetObjectValue (
	@"ON_VALID.Lsdk/insert/io/actions/InsertCommandEventType$FormEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// FormEventType's own table; it hides the outer _members so the keys above resolve
			/// against the FormEventType Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$FormEventType", typeof (FormEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Only reachable by wrapping an existing Java handle; no managed path constructs a new
			/// Java object.
			/// </summary>
			internal FormEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$InsertPreparationEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$InsertPreparationEventType", DoNotGenerateAcw=true)]
		public sealed class InsertPreparationEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// InsertPreparationEventType exposes a single constant. The rest of the class is the
			/// same plumbing every nested type carries.
			/// </summary>
			[global::Android.Runtime.Register ("PREFETCH_IMAGES_END")]
			public static global::MelraRix.Actions.InsertCommandEventType.InsertPreparationEventType PrefetchImagesEnd {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.InsertPreparationEventType> (_members.StaticFields.GetObjectValue (
	@"PREFETCH_IMAGES_END.Lsdk/insert/io/actions/InsertCommandEventType$InsertPreparationEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// Own member table for InsertPreparationEventType, needed even with just one constant
			/// so its key resolves against the right Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$InsertPreparationEventType", typeof (InsertPreparationEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Chains to the protected base constructor, passing the handle and ownership mode
			/// through unchanged.
			/// </summary>
			internal InsertPreparationEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$PagerEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$PagerEventType", DoNotGenerateAcw=true)]
		public sealed class PagerEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Four pager constants, read through the PagerEventType table.
			/// </summary>
			[global::Android.Runtime.Register ("ON_CHANGE_PAGE")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerEventType OnChangePage {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerEventType> (_members.StaticFields.GetObjectValue (
	@"ON_CHANGE_PAGE.Lsdk/insert/io/actions/InsertCommandEventType$PagerEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_FIRST_PAGE")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerEventType OnFirstPage {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerEventType> (_members.StaticFields.GetObjectValue (
	@"ON_FIRST_PAGE.Lsdk/insert/io/actions/InsertCommandEventType$PagerEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_INNER_PAGE")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerEventType OnInnerPage {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerEventType> (_members.StaticFields.GetObjectValue (
	@"ON_INNER_PAGE.Lsdk/insert/io/actions/InsertCommandEventType$PagerEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_LAST_PAGE")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerEventType OnLastPage {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerEventType> (_members.StaticFields.GetObjectValue (
	@"ON_LAST_PAGE.Lsdk/insert/io/actions/InsertCommandEventType$PagerEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// Member table whose class name ends in $PagerEventType, matching the signature suffix
			/// in each key above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$PagerEventType", typeof (PagerEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor, like the other nested types.
			/// </summary>
			internal PagerEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$PagerPageEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$PagerPageEventType", DoNotGenerateAcw=true)]
		public sealed class PagerPageEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Two page-level constants, read through the PagerPageEventType table.
			/// </summary>
			[global::Android.Runtime.Register ("ON_APPEAR")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerPageEventType OnAppear {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerPageEventType> (_members.StaticFields.GetObjectValue (
	@"ON_APPEAR.Lsdk/insert/io/actions/InsertCommandEventType$PagerPageEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_DISAPPEAR")]
			public static global::MelraRix.Actions.InsertCommandEventType.PagerPageEventType OnDisappear {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.PagerPageEventType> (_members.StaticFields.GetObjectValue (
	@"ON_DISAPPEAR.Lsdk/insert/io/actions/InsertCommandEventType$PagerPageEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// PagerPageEventType's own table, distinct from PagerEventType's even though the names
			/// are close.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$PagerPageEventType", typeof (PagerPageEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor.
			/// </summary>
			internal PagerPageEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$SdkEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$SdkEventType", DoNotGenerateAcw=true)]
		public sealed class SdkEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Five SDK-level constants, each wrapped as SdkEventType on every access.
			/// </summary>
			[global::Android.Runtime.Register ("ANIMATION_DONE")]
			public static global::MelraRix.Actions.InsertCommandEventType.SdkEventType AnimationDone {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.SdkEventType> (_members.StaticFields.GetObjectValue (
	@"ANIMATION_DONE.Lsdk/insert/io/actions/InsertCommandEventType$SdkEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("HOST_APP_DEVELOPER_CALL")]
			public static global::MelraRix.Actions.InsertCommandEventType.SdkEventType HostAppDeveloperCall {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.SdkEventType> (_members.StaticFields.GetObjectValue (
	@"HOST_APP_DEVELOPER_CALL.Lsdk/insert/io/actions/InsertCommandEventType$SdkEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INSERT_DISMISSED")]
			public static global::MelraRix.Actions.InsertCommandEventType.SdkEventType InsertDismissed {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.SdkEventType> (_members.StaticFields.GetObjectValue (
	@"INSERT_DISMISSED.Lsdk/insert/io/actions/InsertCommandEventType$SdkEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TIME_OUT")]
			public static global::MelraRix.Actions.InsertCommandEventType.SdkEventType TimeOut {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.SdkEventType> (_members.StaticFields.GetObjectValue (
	@"TIME_OUT.Lsdk/insert/io/actions/InsertCommandEventType$SdkEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TRIGGER_OCCURRED")]
			public static global::MelraRix.Actions.InsertCommandEventType.SdkEventType TriggerOccurred {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.SdkEventType> (_members.StaticFields.GetObjectValue (
	@"TRIGGER_OCCURRED.Lsdk/insert/io/actions/InsertCommandEventType$SdkEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// SdkEventType's member table; keys above must use its $SdkEventType signature.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$SdkEventType", typeof (SdkEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor.
			/// </summary>
			internal SdkEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$TextFieldEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$TextFieldEventType", DoNotGenerateAcw=true)]
		public sealed class TextFieldEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// A single text-field constant, read through the TextFieldEventType table.
			/// </summary>
			[global::Android.Runtime.Register ("ON_TEXT_CHANGED")]
			public static global::MelraRix.Actions.InsertCommandEventType.TextFieldEventType OnTextChanged {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.TextFieldEventType> (_members.StaticFields.GetObjectValue (
	@"ON_TEXT_CHANGED.Lsdk/insert/io/actions/InsertCommandEventType$TextFieldEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// Own table for TextFieldEventType.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$TextFieldEventType", typeof (TextFieldEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor.
			/// </summary>
			internal TextFieldEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$UserEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$UserEventType", DoNotGenerateAcw=true)]
		public sealed class UserEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Five gesture constants, read through the UserEventType table.
			/// </summary>
			[global::Android.Runtime.Register ("PINCH_IN")]
			public static global::MelraRix.Actions.InsertCommandEventType.UserEventType PinchIn {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.UserEventType> (_members.StaticFields.GetObjectValue (
	@"PINCH_IN.Lsdk/insert/io/actions/InsertCommandEventType$UserEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("PINCH_OUT")]
			public static global::MelraRix.Actions.InsertCommandEventType.UserEventType PinchOut {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.UserEventType> (_members.StaticFields.GetObjectValue (
	@"PINCH_OUT.Lsdk/insert/io/actions/InsertCommandEventType$UserEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("SWIPE_LEFT")]
			public static global::MelraRix.Actions.InsertCommandEventType.UserEventType SwipeLeft {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.UserEventType> (_members.StaticFields.GetObjectValue (
	@"SWIPE_LEFT.Lsdk/insert/io/actions/InsertCommandEventType$UserEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("SWIPE_RIGHT")]
			public static global::MelraRix.Actions.InsertCommandEventType.UserEventType SwipeRight {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.UserEventType> (_members.StaticFields.GetObjectValue (
	@"SWIPE_RIGHT.Lsdk/insert/io/actions/InsertCommandEventType$UserEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TAP_ON")]
			public static global::MelraRix.Actions.InsertCommandEventType.UserEventType TapOn {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.UserEventType> (_members.StaticFields.GetObjectValue (
	@"TAP_ON.Lsdk/insert/io/actions/InsertCommandEventType$UserEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// UserEventType's member table; the class name string here and the signature suffix in
			/// each key must agree.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$UserEventType", typeof (UserEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor.
			/// </summary>
			internal UserEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <java-name>
		/// sdk/insert/io/actions/InsertCommandEventType$VideoEventType
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandEventType$VideoEventType", DoNotGenerateAcw=true)]
		public sealed class VideoEventType : global::MelraRix.Actions.InsertCommandEventType {
			/// <summary>
			/// Four video constants, read through the VideoEventType table.
			/// </summary>
			[global::Android.Runtime.Register ("ON_COMPLETE")]
			public static global::MelraRix.Actions.InsertCommandEventType.VideoEventType OnComplete {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.VideoEventType> (_members.StaticFields.GetObjectValue (
	@"ON_COMPLETE.Lsdk/insert/io/actions/InsertCommandEventType$VideoEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_PAUSE")]
			public static global::MelraRix.Actions.InsertCommandEventType.VideoEventType OnPause {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.VideoEventType> (_members.StaticFields.GetObjectValue (
	@"ON_PAUSE.Lsdk/insert/io/actions/InsertCommandEventType$VideoEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_START")]
			public static global::MelraRix.Actions.InsertCommandEventType.VideoEventType OnStart {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.VideoEventType> (_members.StaticFields.GetObjectValue (
	@"ON_START.Lsdk/insert/io/actions/InsertCommandEventType$VideoEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("ON_STOP")]
			public static global::MelraRix.Actions.InsertCommandEventType.VideoEventType OnStop {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType.VideoEventType> (_members.StaticFields.GetObjectValue (
	@"ON_STOP.Lsdk/insert/io/actions/InsertCommandEventType$VideoEventType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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

			/// <summary>
			/// VideoEventType's own member table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType$VideoEventType", typeof (VideoEventType));

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wrapping-only constructor, the last of the nested types.
			/// </summary>
			internal VideoEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <summary>
		/// Base class member table. The base constants, the eventType field and GetEventType all
		/// resolve through it, and each nested class has its own table instead of sharing this one.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandEventType", typeof (InsertCommandEventType));

		/// <summary>
		/// Threshold pair for the base class itself, both taken from the base table.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type here is InsertCommandEventType, from the typeof given to the base
		/// table.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected rather than internal so the nested subclasses can chain to it; it just
		/// forwards the handle and ownership mode to Java.Lang.Object.
		/// </summary>
		protected InsertCommandEventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertCommandEventType']/method[@name='getEventType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getEventType", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommandEventType;", "")]
		public static unsafe global::MelraRix.Actions.InsertCommandEventType GetEventType (string p0)
		{
			// Key for the static getEventType method: one String parameter and a base-type return.
			const string __id = "getEventType.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommandEventType;";
			// Converts the managed string into a Java string local reference that this method owns
			// and must release.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				// One stack-allocated argument slot matches the single parameter in the signature.
				// The memory is gone when the method returns, which is why the method is marked
				// unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Calls the Java static method through the base class table; the result arrives as
				// a local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wrapped under the declared base return type, with TransferLocalRef passing
				// ownership of the result reference to the wrapper.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases only the argument string, whether or not the call threw; the result
				// reference now belongs to the wrapper above.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
