/*
 * Wraps a Java event object and two Java enums nested in it, so managed code can create the event,
 * read and set its configuration, and read its numeric id and its list of trigger models. Every
 * member forwards to a Java method or field through a static JniPeerMembers cache. Arguments are
 * turned into JNI values before each call, and returned references are wrapped in managed objects
 * after it. EventActions and EventTypes mirror Java enum classes: constants are read as static
 * fields, lookups by string go through static methods, and each constant has one string field that
 * can be read and overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Events {


	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='InsertEvent']"
	[global::Android.Runtime.Register ("sdk/insert/io/events/InsertEvent", DoNotGenerateAcw=true)]
	public sealed class InsertEvent : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class and the method and field lookups for this type. Each __id below is
		/// a member name followed by its JNI signature, and that string is the key looked up in
		/// this cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/InsertEvent", typeof (InsertEvent));

		/// <summary>
		/// Handle of the Java class itself, taken from the same cache; the new modifier hides the
		/// base class's own class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get => _members;
		}

		/// <summary>
		/// Reports the same class handle and managed type as the cache, so the runtime checks calls
		/// on this wrapper against the class bound here.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get => _members.JniPeerType.PeerReference.Handle;
		}

		protected override global::System.Type ThresholdType {
			get => _members.ManagedPeerType;
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an instance that Java hands back; transfer
		/// states whether the wrapper takes over the given reference.
		/// </summary>
		internal InsertEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='InsertEvent']/constructor[@name='InsertEvent' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe InsertEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// A nonzero handle means a Java object is already bound to this wrapper, so returning
			// here avoids creating a second Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for this wrapper's runtime type, matched to the ()V
				// constructor signature.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Binds the new reference to this wrapper before the Java constructor runs, so the
				// Java object can already reach its managed peer; TransferLocalRef hands ownership
				// of the local reference to the wrapper.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object that is already bound; doing this before
				// SetHandle would leave the wrapper without a handle during construction.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		public unsafe global::MelraRix.Events.EventConfiguration? Configuration {
			[Register ("getConfiguration", "()Lsdk/insert/io/events/EventConfiguration;", "")]
			get {
				const string __id = "getConfiguration.()Lsdk/insert/io/events/EventConfiguration;";
				try {
					// Calls getConfiguration through normal virtual dispatch.
					var __o = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// If Java returns null, the handle is zero and GetObject yields null, which
					// the nullable property type allows.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.EventConfiguration> (__o.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setConfiguration", "(Lsdk/insert/io/events/EventConfiguration;)V", "")]
			set {
				const string __id = "setConfiguration.(Lsdk/insert/io/events/EventConfiguration;)V";
				try {
					var __a = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null. A
					// non-null value lends its existing handle, so no local reference has to be
					// freed afterwards.
					__a [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __a);
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only, because only a getter is bound; the Java int is returned unchanged.
		/// </summary>
		public unsafe int Id {
			[Register ("getId", "()I", "")]
			get {
				const string __id = "getId.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		public unsafe global::System.Collections.Generic.IList<global::MelraRix.Network.Responses.TriggerModel>? Triggers {
			[Register ("getTriggers", "()Ljava/util/List;", "")]
			get {
				const string __id = "getTriggers.()Ljava/util/List;";
				try {
					var __o = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Wraps the returned java.util.List as an IList of TriggerModel wrappers. The
					// null-forgiving operator only silences the compiler: a zero handle still
					// comes back as null.
					return global::Android.Runtime.JavaList<global::MelraRix.Network.Responses.TriggerModel>.FromJniHandle (__o.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='InsertEvent.EventActions']"
		[global::Android.Runtime.Register ("sdk/insert/io/events/InsertEvent$EventActions", DoNotGenerateAcw=true)]
		public sealed class EventActions : global::Java.Lang.Enum {

			/// <summary>
			/// A separate cache bound to the nested Java enum class; the $ in the name is how JNI
			/// spells a nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/InsertEvent$EventActions", typeof (EventActions));

			internal static new IntPtr class_ref {
				get => _members.JniPeerType.PeerReference.Handle;
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get => _members;
			}

			protected override IntPtr ThresholdClass {
				get => _members.JniPeerType.PeerReference.Handle;
			}

			protected override global::System.Type ThresholdType {
				get => _members.ManagedPeerType;
			}

			/// <summary>
			/// Constants are never constructed from managed code; this constructor only wraps
			/// constants that Java returns.
			/// </summary>
			internal EventActions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("equals", "(Ljava/lang/String;)Z", "")]
			public unsafe bool Equals (string? p0)
			{
				const string __id = "equals.(Ljava/lang/String;)Z";
				// Calls the enum's own equals(String) overload, not object equality. NewString
				// turns a null argument into a zero handle, which Java sees as null.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __a);
					return __rm;
				} finally {
					// Deletes the temporary Java string even when the call throws, so repeated
					// calls do not pile up local references.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventActions;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventActions Get (string? p0)
			{
				// Static lookup by string through the Java get method. How the string is matched,
				// and what is returned when nothing matches, is decided by the Java method.
				const string __id = "get.(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventActions;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventActions;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventActions ValueOf (string? p0)
			{
				// Uses the standard Java enum valueOf, which needs the exact constant name:
				// "CLICK" gives Click. An unknown name makes Java throw IllegalArgumentException
				// and a null name throws NullPointerException, and both surface here as managed
				// exceptions.
				const string __id = "valueOf.(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventActions;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("values", "()[Lsdk/insert/io/events/InsertEvent$EventActions;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventActions[] Values ()
			{
				const string __id = "values.()[Lsdk/insert/io/events/InsertEvent$EventActions;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Copies the Java array of all constants into a new managed array of wrappers,
					// in the declaration order that values() returns.
					return (global::MelraRix.Events.InsertEvent.EventActions[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Events.InsertEvent.EventActions));
				} finally {
				}
			}

			// The following are fields from: sdk.melrarix.events.InsertEvent/EventActions
			[Register ("action")]
			public string Action {
				get {
					const string __id = "action.Ljava/lang/String;";
					// Reads the instance field directly without calling a Java method; GetString
					// converts the Java string and releases the local reference.
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
				set {
					const string __id = "action.Ljava/lang/String;";
					// Writes the field of this constant. Each enum constant is one shared
					// instance, so every holder of it, in managed code or Java, sees the change.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						// The field now holds its own reference to the string, so the temporary
						// local reference can be freed right after the set.
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			[Register ("APP_LAUNCHED")]
			public static global::MelraRix.Events.InsertEvent.EventActions AppLaunched {
				get {
					const string __id = "APP_LAUNCHED.Lsdk/insert/io/events/InsertEvent$EventActions;";
					// Reads the static field again on every access and wraps the result, with no
					// managed-side caching; the constant getters below follow the same pattern.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("CLICK")]
			public static global::MelraRix.Events.InsertEvent.EventActions Click {
				get {
					const string __id = "CLICK.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("CUSTOM_EVENT")]
			public static global::MelraRix.Events.InsertEvent.EventActions CustomEvent {
				get {
					const string __id = "CUSTOM_EVENT.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("DIRECT_LINK")]
			public static global::MelraRix.Events.InsertEvent.EventActions DirectLink {
				get {
					const string __id = "DIRECT_LINK.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("ELEMENT_VIEW")]
			public static global::MelraRix.Events.InsertEvent.EventActions ElementView {
				get {
					const string __id = "ELEMENT_VIEW.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("ELEMENT_VIEW_INTERNAL")]
			public static global::MelraRix.Events.InsertEvent.EventActions ElementViewInternal {
				get {
					const string __id = "ELEMENT_VIEW_INTERNAL.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("PREVIEW")]
			public static global::MelraRix.Events.InsertEvent.EventActions Preview {
				get {
					const string __id = "PREVIEW.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("SCREEN_LEFT")]
			public static global::MelraRix.Events.InsertEvent.EventActions ScreenLeft {
				get {
					const string __id = "SCREEN_LEFT.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("SCREEN_VIEW")]
			public static global::MelraRix.Events.InsertEvent.EventActions ScreenView {
				get {
					const string __id = "SCREEN_VIEW.Lsdk/insert/io/events/InsertEvent$EventActions;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventActions> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}


		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.events']/class[@name='InsertEvent.EventTypes']"
		[global::Android.Runtime.Register ("sdk/insert/io/events/InsertEvent$EventTypes", DoNotGenerateAcw=true)]
		public sealed class EventTypes : global::Java.Lang.Enum {

			/// <summary>
			/// Same structure as EventActions, but bound to the EventTypes enum class and with a
			/// string field named type instead of action.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/events/InsertEvent$EventTypes", typeof (EventTypes));

			internal static new IntPtr class_ref {
				get => _members.JniPeerType.PeerReference.Handle;
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get => _members;
			}

			protected override IntPtr ThresholdClass {
				get => _members.JniPeerType.PeerReference.Handle;
			}

			protected override global::System.Type ThresholdType {
				get => _members.ManagedPeerType;
			}

			internal EventTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("equals", "(Ljava/lang/String;)Z", "")]
			public unsafe bool Equals (string? p0)
			{
				// Same comparison as EventActions.Equals, made against this enum's Java
				// equals(String) overload.
				const string __id = "equals.(Ljava/lang/String;)Z";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __a);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventTypes;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventTypes Get (string? p0)
			{
				const string __id = "get.(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventTypes;";
				// Static lookup through the Java get method for EventTypes; the temporary string
				// is freed in the finally block, as in the methods above.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventTypes;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventTypes ValueOf (string? p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lsdk/insert/io/events/InsertEvent$EventTypes;";
				// Needs the exact constant name, e.g. "IMAGE_TWEAK" yields ImageTweak; any other
				// name makes Java throw.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __a = stackalloc JniArgumentValue [1];
					__a [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __a);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[Register ("values", "()[Lsdk/insert/io/events/InsertEvent$EventTypes;", "")]
			public static unsafe global::MelraRix.Events.InsertEvent.EventTypes[] Values ()
			{
				const string __id = "values.()[Lsdk/insert/io/events/InsertEvent$EventTypes;";
				try {
					// Returns a new managed array that holds each EventTypes constant.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::MelraRix.Events.InsertEvent.EventTypes[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Events.InsertEvent.EventTypes));
				} finally {
				}
			}

			// The following are fields from: sdk.melrarix.events.InsertEvent/EventTypes
			[Register ("type")]
			public string Type {
				get {
					const string __id = "type.Ljava/lang/String;";
					// Reads the type string of this constant straight from the Java field.
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
				set {
					const string __id = "type.Ljava/lang/String;";
					// Overwrites the type field on the shared constant; the temporary Java string
					// is released once the field holds its own reference.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			[Register ("EMBEDDED_LIST_CELL_TWEAK")]
			public static global::MelraRix.Events.InsertEvent.EventTypes EmbeddedListCellTweak {
				get {
					// Fetches the static field on every read and wraps it; the two getters that
					// follow work the same way.
					const string __id = "EMBEDDED_LIST_CELL_TWEAK.Lsdk/insert/io/events/InsertEvent$EventTypes;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("IMAGE_TWEAK")]
			public static global::MelraRix.Events.InsertEvent.EventTypes ImageTweak {
				get {
					const string __id = "IMAGE_TWEAK.Lsdk/insert/io/events/InsertEvent$EventTypes;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("TEXT_TWEAK")]
			public static global::MelraRix.Events.InsertEvent.EventTypes TextTweak {
				get {
					const string __id = "TEXT_TWEAK.Lsdk/insert/io/events/InsertEvent$EventTypes;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Events.InsertEvent.EventTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}
	}
}
