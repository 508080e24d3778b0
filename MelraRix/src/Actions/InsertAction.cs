/*
 * Wraps the Java InsertAction so managed code can read an action's id, configuration, group,
 * delay, capping state and command list, and can compare, hash and print it through Java. A static
 * factory turns an InsertModel into an action object, and AppTweakInsert derives from this class.
 * The nested InsertActions wraps a Java enum whose constants carry a type string and can be looked
 * up by string. Almost every member forwards to Java with a nonvirtual call. InsertDelay and the
 * InsertGroup setter are dispatched virtually, and InsertDelay also has a callback that lets Java
 * reach a managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {
	[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertAction", DoNotGenerateAcw=true)]
	public class InsertAction : global::Java.Lang.Object, global::Java.Lang.IComparable {
		/// <summary>
		/// C# constants are built into every caller, so a change here does not change the Java
		/// class's values.
		/// </summary>
		[global::Android.Runtime.Register ("INSERT_CAPPING")]
		public const string InsertCapping = "capping";

		[global::Android.Runtime.Register ("INSERT_CONFIGURATION")]
		public const string InsertConfiguration = "configuration";

		[global::Android.Runtime.Register ("INSERT_INSERT_DELAY")]
		public const string InsertInsertDelay = "insertDelay";

		/// <summary>
		/// Mirrors the Java NO_ID constant; compare with this name rather than repeating -1.
		/// </summary>
		[global::Android.Runtime.Register ("NO_ID")]
		public const int NoId = -1;

		/// <summary>
		/// Reads and writes the Java field directly, so any logic in Java accessors is bypassed.
		/// </summary>
		[global::Android.Runtime.Register ("capping")]
		protected global::MelraRix.Actions.Configurations.InsertCapping? Capping {
			get {
				// A null Java field yields null here.
				return Java.Lang.Object.GetObject<global::MelraRix.Actions.Configurations.InsertCapping> (_members.InstanceFields.GetObjectValue ("capping.Lsdk/insert/io/actions/configurations/InsertCapping;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local reference made here exists only for the SetValue call and is deleted
				// in finally once the Java field holds the object.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("capping.Lsdk/insert/io/actions/configurations/InsertCapping;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Keyed by the Java class name; every field, method and constructor lookup below depends
		/// on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertAction", typeof (InsertAction));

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
		/// Wraps an existing Java reference, for example one returned by InsertActionFactory.
		/// </summary>
		protected InsertAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Public constructor taking one int; its meaning is decided by the Java constructor.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(I)V", "")]
		public unsafe InsertAction (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer already exists, so construction is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
				// SetHandle must come between StartCreateInstance and FinishCreateInstance so the
				// Java constructor runs on a handle this wrapper already owns.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Protected so only subclasses can call it; the string and model are passed through to
		/// Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lsdk/insert/io/network/responses/InsertModel;)V", "")]
		protected unsafe InsertAction (string p0, global::MelraRix.Network.Responses.InsertModel p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Creates a Java string as a local reference; the finally block deletes it whether
			// construction succeeds or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null model becomes a null Java reference.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lsdk/insert/io/network/responses/InsertModel;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lsdk/insert/io/network/responses/InsertModel;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		public unsafe global::System.Collections.Generic.IList<InsertCommand>? Actions {
			[global::Android.Runtime.Register ("getActions", "()Ljava/util/List;", "")]
			get {
				const string __id = "getActions.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// The Java list is exposed as an IList of InsertCommand wrappers.
					return JavaList<InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe global::MelraRix.Actions.InsertActionConfiguration? Configuration {
			[global::Android.Runtime.Register ("getConfiguration", "()Lsdk/insert/io/actions/InsertActionConfiguration;", "")]
			get {
				const string __id = "getConfiguration.()Lsdk/insert/io/actions/InsertActionConfiguration;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertActionConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// An int, unlike the string Id on ElementBoundAction.
		/// </summary>
		public unsafe int Id {
			[global::Android.Runtime.Register ("getId", "()I", "")]
			get {
				const string __id = "getId.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached so the marshalling delegate is built once, on the first request for the handler.
		/// </summary>
		static Delegate cb_getInsertDelay;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the name given in the Register attribute on the InsertDelay getter, so
		/// renaming it breaks that link.
		/// </summary>
		static Delegate GetGetInsertDelayHandler ()
		{
			if (cb_getInsertDelay == null)
				cb_getInsertDelay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetInsertDelay);
			return cb_getInsertDelay;
		}

		/// <summary>
		/// Entry point when Java calls getInsertDelay: finds the managed peer without taking
		/// ownership of the reference, then reads the virtual property, so a managed override
		/// supplies the value.
		/// </summary>
		static long n_GetInsertDelay (IntPtr jnienv, IntPtr native__this)
		{
			global::MelraRix.Actions.InsertAction __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.InsertDelay;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual, so a managed subclass may override it; the base getter makes a virtual Java
		/// call.
		/// </summary>
		public virtual unsafe long InsertDelay {
			[global::Android.Runtime.Register ("getInsertDelay", "()J", "GetGetInsertDelayHandler")]
			get {
				const string __id = "getInsertDelay.()J";
				try {
					// Java long maps directly to C# long; no unit conversion happens here.
					long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// The getter is nonvirtual but the setter calls Java virtually, so a Java override of
		/// setInsertGroup is honoured on write.
		/// </summary>
		public unsafe global::MelraRix.Actions.Configurations.InsertGroup? InsertGroup {
			[global::Android.Runtime.Register ("getInsertGroup", "()Lsdk/insert/io/actions/configurations/InsertGroup;", "")]
			get {
				const string __id = "getInsertGroup.()Lsdk/insert/io/actions/configurations/InsertGroup;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.Configurations.InsertGroup> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setInsertGroup", "(Lsdk/insert/io/actions/configurations/InsertGroup;)V", "GetSetInsertGroup_Lsdk_melrarix_actions_configurations_InsertGroup_Handler")]
			set {
				const string __id = "setInsertGroup.(Lsdk/insert/io/actions/configurations/InsertGroup;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Assigning null passes a null Java reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		public unsafe bool IsOutOfCappingForSession {
			[global::Android.Runtime.Register ("isOutOfCappingForSession", "()Z", "")]
			get {
				const string __id = "isOutOfCappingForSession.()Z";
				try {
					// Answered entirely by Java; no capping data is kept on the managed side.
					bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		public unsafe global::MelraRix.Actions.InsertAction.InsertActions? Type {
			[global::Android.Runtime.Register ("getType", "()Lsdk/insert/io/actions/InsertAction$InsertActions;", "")]
			get {
				const string __id = "getType.()Lsdk/insert/io/actions/InsertAction$InsertActions;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		[global::Android.Runtime.Register ("canConsumeOne", "()Z", "")]
		public unsafe bool CanConsumeOne ()
		{
			const string __id = "canConsumeOne.()Z";
			try {
				// The managed wrapper keeps no count; each call reads Java's current state.
				bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Implements Java.Lang.IComparable by forwarding p0's handle to Java compareTo; null
		/// becomes a null reference.
		/// </summary>
		[global::Android.Runtime.Register ("compareTo", "(Lsdk/insert/io/actions/InsertAction;)I", "")]
		public unsafe int CompareTo (global::Java.Lang.Object p0)
		{
			const string __id = "compareTo.(Lsdk/insert/io/actions/InsertAction;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("consumeOne", "()Z", "")]
		public unsafe bool ConsumeOne ()
		{
			const string __id = "consumeOne.()Z";
			try {
				// Returns Java's boolean result as is.
				bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("didCacheExpire", "()Z", "")]
		public unsafe bool DidCacheExpire ()
		{
			const string __id = "didCacheExpire.()Z";
			try {
				// Forwarded to Java; the managed side caches nothing.
				bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Sealed, so subclasses cannot change equality; Java equals decides it.
		/// </summary>
		[global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public sealed override unsafe bool Equals (global::Java.Lang.Object? p0)
		{
			const string __id = "equals.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Sealed and taken from Java hashCode, so it agrees with Equals as long as the Java pair
		/// agrees.
		/// </summary>
		[global::Android.Runtime.Register ("hashCode", "()I", "")]
		public sealed override unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Static factory: passes the model to Java and wraps whatever action it returns, giving
		/// null when Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("insertActionFactory", "(Lsdk/insert/io/network/responses/InsertModel;)Lsdk/insert/io/actions/InsertAction;", "")]
		public static unsafe global::MelraRix.Actions.InsertAction? InsertActionFactory (global::MelraRix.Network.Responses.InsertModel p0)
		{
			const string __id = "insertActionFactory.(Lsdk/insert/io/network/responses/InsertModel;)Lsdk/insert/io/actions/InsertAction;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Sealed; the text comes from Java toString.
		/// </summary>
		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override unsafe string? ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Wraps the Java enum InsertAction$InsertActions; each constant is reached through a
		/// static property.
		/// </summary>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertAction$InsertActions", DoNotGenerateAcw=true)]
		public sealed class InsertActions : global::Java.Lang.Enum {
			[global::Android.Runtime.Register ("APP_TWEAK")]
			public static global::MelraRix.Actions.InsertAction.InsertActions AppTweak {
				get {
					// Each access reads the static Java field again and looks up its wrapper.
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (_members.StaticFields.GetObjectValue ("APP_TWEAK.Lsdk/insert/io/actions/InsertAction$InsertActions;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TOAST")]
			public static global::MelraRix.Actions.InsertAction.InsertActions Toast {
				get {
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (_members.StaticFields.GetObjectValue ("TOAST.Lsdk/insert/io/actions/InsertAction$InsertActions;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("VISUAL")]
			public static global::MelraRix.Actions.InsertAction.InsertActions Visual {
				get {
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (_members.StaticFields.GetObjectValue ("VISUAL.Lsdk/insert/io/actions/InsertAction$InsertActions;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// A public read and write on a field of an enum constant; constants are shared, so a
			/// write is seen by every holder of that constant.
			/// </summary>
			[global::Android.Runtime.Register ("type")]
			public string? Type {
				get {
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("type.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The new Java string is deleted in finally after the field is set.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("type.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// Nested Java classes are named with a dollar sign, and this table must use that name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertAction$InsertActions", typeof (InsertActions));

			internal static IntPtr class_ref {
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
			/// Internal, so instances come only from wrapping Java constants.
			/// </summary>
			internal InsertActions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("equals", "(Lsdk/insert/io/actions/InsertAction$InsertActions;)Z", "")]
			public unsafe bool Equals (global::MelraRix.Actions.InsertAction.InsertActions? p0)
			{
				const string __id = "equals.(Lsdk/insert/io/actions/InsertAction$InsertActions;)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Typed overload; a null argument becomes a null Java reference.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// A lookup by string declared on the enum itself; its matching rule is in Java, unlike
			/// ValueOf.
			/// </summary>
			[global::Android.Runtime.Register ("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertAction$InsertActions;", "")]
			public static unsafe global::MelraRix.Actions.InsertAction.InsertActions Get (string p0)
			{
				const string __id = "get.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertAction$InsertActions;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Standard Java enum lookup by exact constant name, such as "TOAST"; Java throws
			/// IllegalArgumentException for an unknown name.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertAction$InsertActions;", "")]
			public static unsafe global::MelraRix.Actions.InsertAction.InsertActions ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertAction$InsertActions;";
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertAction.InsertActions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleted even if the lookup throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lsdk/insert/io/actions/InsertAction$InsertActions;", "")]
			public static unsafe global::MelraRix.Actions.InsertAction.InsertActions[] Values ()
			{
				const string __id = "values.()[Lsdk/insert/io/actions/InsertAction$InsertActions;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Java values() returns the constants in declaration order; each is wrapped as
					// an InsertActions element.
					return (InsertAction.InsertActions[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Actions.InsertAction.InsertActions));
				} finally {
				}
			}

		}

	}
}
