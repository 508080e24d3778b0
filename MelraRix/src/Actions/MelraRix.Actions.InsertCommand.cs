/*
 * Wraps a Java command class for C# code through JNI. Each constructor, property and method turns
 * its arguments into JNI values and calls the matching Java member through the static peer-member
 * table `_members`. It then wraps the returned reference back into a managed object, list or
 * string. The nested Builder makes commands through chained setter calls that end in Build, and it
 * also sends Java calls to its virtual methods back into managed code through cached delegates.
 * The nested scope type mirrors a Java enum whose constants are read from Java static fields on
 * each access. Local references made for arguments are freed in finally blocks, and the wrappers
 * consume the returned references.
 */
#pragma warning disable 1591

namespace MelraRix.Actions {
	using System;
	using System.Collections.Generic;
	using Android.Runtime;
	using Java.Interop;

	/// <summary>
	/// The Register attribute binds this managed type to the named Java class, and DoNotGenerateAcw
	/// means no Java wrapper class is produced for it, so the Java class itself must already be
	/// present at run time.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommand", DoNotGenerateAcw=true)]
	public sealed class InsertCommand : global::Java.Lang.Object {


		/// <summary>
		/// C# const values are copied into every calling assembly at compile time, so changing any
		/// of these three strings only takes effect in callers once they are rebuilt; the Register
		/// attribute ties each one to the Java static field of the same upper-case name.
		/// </summary>
		[global::Android.Runtime.Register ("COMMAND_STRING_ANY")]
		public const string CommandStringAny = (string) "any";

		[global::Android.Runtime.Register ("INSERT_COMMANDS_SERIALIZED_NAME")]
		public const string InsertCommandsSerializedName = (string) "actions";

		[global::Android.Runtime.Register ("INSERT_COMMAND_SERIALIZED_NAME_EVENT_TYPE")]
		public const string InsertCommandSerializedNameEventType = (string) "eventType";
		/// <summary>
		/// Returns the JNI class reference held by `_members`, so every use of class_ref resolves
		/// to the same Java class that the instance and static calls below use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object machinery this class's peer-member table, so that
		/// base-class calls resolve methods against this Java class and not against
		/// java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports the Java class and managed type that `_members` was
		/// built for; the base class compares these with the runtime type when it decides how to
		/// dispatch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object reference without constructing a new Java object;
		/// `transfer` says whether the wrapper takes over the reference or only borrows it.
		/// </summary>
		internal InsertCommand (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the single peer-member table for this Java class; every constructor, getter and
		/// method below looks up its JNI method by the "name.signature" id string through this
		/// field.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommand", typeof (InsertCommand));
		/// <summary>
		/// The JNI signature must match the Java constructor exactly: the three Ljava/lang/String;
		/// entries carry p0 to p2, the next three object types carry p3 to p5, Ljava/util/List;
		/// carries p6, and the trailing V marks a void return.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;Ljava/util/List;)V", "")]
		public unsafe InsertCommand (string p0, string p1, string p2, global::MelraRix.Actions.InsertCommandAction p3, global::MelraRix.Actions.InsertCommandEventType p4, global::MelraRix.Actions.InsertCommand.InsertCommandScope p5, global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p6)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists and this managed peer is
			// being attached to it, so creating a second Java object here would orphan one of
			// them.
			if (Handle != IntPtr.Zero)
				return;

			// Each string argument becomes a JNI local reference that must be deleted in the
			// finally block below, whether or not construction succeeds.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString (p2);
			// The managed list is turned into a Java list reference, because the Java constructor
			// takes a java.util.List and not a managed collection.
			IntPtr native_p6 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p6);
			try {
				// Seven stack slots, one per Java parameter, filled in signature order; the slot
				// order must match the signature string, or the Java constructor receives
				// mismatched arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Object arguments pass their existing handle, which this call borrows and does
				// not delete; a null argument becomes IntPtr.Zero, which Java sees as null.
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				__args [6] = new JniArgumentValue (native_p6);
				// StartCreateInstance allocates the Java object, and the handle is then attached
				// to this managed peer before FinishCreateInstance runs the Java constructor body,
				// so the peer is already registered if Java calls back during construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;Ljava/util/List;)V", GetType (), __args);
				// TransferLocalRef makes this wrapper take over the local reference returned by
				// StartCreateInstance, so that reference must not be deleted separately.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;Ljava/util/List;)V", this, __args);
			} finally {
				// Only the four references created above are deleted; the handles of p3 to p5
				// belong to their own wrappers and stay valid.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
			}
		}

		/// <summary>
		/// Same Java constructor shape as above, but the last parameter is a Java array ([L...;) of
		/// Parameter and not a List. Because of `params`, a call with no trailing arguments passes
		/// an empty array, so p6 is then non-null.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;[Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)V", "")]
		public unsafe InsertCommand (string p0, string p1, string p2, global::MelraRix.Actions.InsertCommandAction p3, global::MelraRix.Actions.InsertCommandEventType p4, global::MelraRix.Actions.InsertCommand.InsertCommandScope p5, params global::MelraRix.Actions.InsertCommandsEventBus.Parameter[] p6)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString (p2);
			// The managed array is turned into a Java array reference, which is released, after a
			// copy-back, in the finally block.
			IntPtr native_p6 = global::Android.Runtime.JNIEnv.NewArray (p6);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				__args [6] = new JniArgumentValue (native_p6);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;[Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;[Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				// For a non-null p6, the Java array's elements are copied back into the caller's
				// managed array after the call, so any element the Java side replaced shows up in
				// p6; the local reference is then deleted.
				if (p6 != null) {
					// A zero handle means no Java array exists to copy from, so the copy-back is
					// skipped and only the delete runs.
					if (native_p6 != IntPtr.Zero)
						global::Android.Runtime.JNIEnv.CopyArray (native_p6, p6);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
				}
			}
		}

		/// <summary>
		/// Each read calls the Java getter afresh and wraps the returned reference; the Java object
		/// keeps no managed-side cache here.
		/// </summary>
		public unsafe global::MelraRix.Actions.InsertCommandAction Action {
			[global::Android.Runtime.Register ("getAction", "()Lsdk/insert/io/actions/InsertCommandAction;", "")]
			get {
				// The id string is "javaName.jniSignature"; `_members` uses it as the key for
				// finding and caching the Java method ID, so it must match the Register attribute
				// above exactly.
				const string __id = "getAction.()Lsdk/insert/io/actions/InsertCommandAction;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// takes ownership of it; a null Java result comes back as a null managed
					// reference.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads and writes the command's script context on the Java object; the getter wraps the
		/// returned reference, and the setter passes the value's handle through.
		/// </summary>
		public unsafe global::MelraRix.Utilities.Script.JavascriptRunner.InsertContext Context {
			[global::Android.Runtime.Register ("getContext", "()Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;", "")]
			get {
				const string __id = "getContext.()Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Utilities.Script.JavascriptRunner.InsertContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setContext", "(Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)V", "")]
			set {
				const string __id = "setContext.(Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Setting null passes IntPtr.Zero, so the Java setter receives null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java string result is turned into a managed string; the local reference is taken
		/// over by the conversion, so no separate delete is needed.
		/// </summary>
		public unsafe string DestinationId {
			[global::Android.Runtime.Register ("getDestinationId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getDestinationId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads the event type from the Java getter on every access and wraps the returned
		/// reference as an InsertCommandEventType.
		/// </summary>
		public unsafe global::MelraRix.Actions.InsertCommandEventType EventType {
			[global::Android.Runtime.Register ("getEventType", "()Lsdk/insert/io/actions/InsertCommandEventType;", "")]
			get {
				const string __id = "getEventType.()Lsdk/insert/io/actions/InsertCommandEventType;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandEventType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The getter wraps the java.util.List that the Java getter returns as a managed IList of
		/// Parameter.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> Parameters {
			[global::Android.Runtime.Register ("getParameters", "()Ljava/util/List;", "")]
			get {
				const string __id = "getParameters.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setParameters", "(Ljava/util/List;)V", "")]
			set {
				const string __id = "setParameters.(Ljava/util/List;)V";
				// Only the setter creates a reference of its own, so only the setter has a finally
				// that deletes it.
				IntPtr native_value = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads the scope from the Java getter; the result is one of the InsertCommandScope enum
		/// values defined below, or null if Java returns null.
		/// </summary>
		public unsafe global::MelraRix.Actions.InsertCommand.InsertCommandScope Scope {
			[global::Android.Runtime.Register ("getScope", "()Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;", "")]
			get {
				const string __id = "getScope.()Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Like DestinationId, each read calls the Java getter and turns the result into a new
		/// managed string.
		/// </summary>
		public unsafe string SourceId {
			[global::Android.Runtime.Register ("getSourceId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSourceId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Passes the parameter's existing handle to the Java method; no local reference is
		/// created, so the finally block has nothing to release.
		/// </summary>
		[global::Android.Runtime.Register ("addParameter", "(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)V", "")]
		public unsafe void AddParameter (global::MelraRix.Actions.InsertCommandsEventBus.Parameter p0)
		{
			const string __id = "addParameter.(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Static: the call goes through `_members.StaticMethods` with no instance, passing the
		/// JSONObject's handle and wrapping the returned Java List of commands as a managed IList.
		/// </summary>
		[global::Android.Runtime.Register ("commandFactory", "(Lorg/json/JSONObject;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> CommandFactory (global::Org.Json.JSONObject p0)
		{
			const string __id = "commandFactory.(Lorg/json/JSONObject;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// The JNI signature starts with Z, a Java boolean, so p0 is passed as a primitive value
		/// and p1 as an object handle; this overload takes two arguments and is separate from
		/// object.Equals.
		/// </summary>
		[global::Android.Runtime.Register ("equals", "(ZLsdk/insert/io/actions/InsertCommand;)Z", "")]
		public unsafe bool Equals (bool p0, global::MelraRix.Actions.InsertCommand p1)
		{
			const string __id = "equals.(ZLsdk/insert/io/actions/InsertCommand;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A boolean result needs no reference handling and is returned as it stands.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Passes the JSONArray's handle to the static Java method and wraps the returned List as
		/// an IList of InsertCommand.
		/// </summary>
		[global::Android.Runtime.Register ("getInsertCommands", "(Lorg/json/JSONArray;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> GetInsertCommands (global::Org.Json.JSONArray p0)
		{
			const string __id = "getInsertCommands.(Lorg/json/JSONArray;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// This overload takes the commands as a managed list, so both list arguments are turned
		/// into new Java lists; the context is passed by its existing handle.
		/// </summary>
		[global::Android.Runtime.Register ("getInsertCommandsWithParameters", "(Ljava/util/List;Ljava/util/List;Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> GetInsertCommandsWithParameters (global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> p0, global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p1, global::MelraRix.Utilities.Script.JavascriptRunner.InsertContext p2)
		{
			const string __id = "getInsertCommandsWithParameters.(Ljava/util/List;Ljava/util/List;Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)Ljava/util/List;";
			// Both converted lists are local references made by this method and are deleted
			// together in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.ToLocalJniHandle (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Here p0 is already a Java JSONArray, so its handle is only borrowed; only the converted
		/// parameter list is a new local reference that this method must delete.
		/// </summary>
		[global::Android.Runtime.Register ("getInsertCommandsWithParameters", "(Lorg/json/JSONArray;Ljava/util/List;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> GetInsertCommandsWithParameters (global::Org.Json.JSONArray p0, global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p1)
		{
			const string __id = "getInsertCommandsWithParameters.(Lorg/json/JSONArray;Ljava/util/List;)Ljava/util/List;";
			IntPtr native_p1 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Deleting this borrowed handle would invalidate the caller's JSONArray wrapper,
				// so it is passed without conversion and left alone afterwards.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Same as the two-argument JSONArray overload, with a script context added as a third
		/// borrowed handle; again only native_p1 is released.
		/// </summary>
		[global::Android.Runtime.Register ("getInsertCommandsWithParameters", "(Lorg/json/JSONArray;Ljava/util/List;Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> GetInsertCommandsWithParameters (global::Org.Json.JSONArray p0, global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p1, global::MelraRix.Utilities.Script.JavascriptRunner.InsertContext p2)
		{
			const string __id = "getInsertCommandsWithParameters.(Lorg/json/JSONArray;Ljava/util/List;Lsdk/insert/io/utilities/script/JavascriptRunner$InsertContext;)Ljava/util/List;";
			IntPtr native_p1 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommand>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Sends a string key to the Java instance method and returns its string result; the key's
		/// local reference is freed in finally, and the result reference is consumed by GetString.
		/// </summary>
		[global::Android.Runtime.Register ("getParamValueFromCommand", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string GetParamValueFromCommand (string p0)
		{
			const string __id = "getParamValueFromCommand.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Takes any number of Android Pair objects and passes them as one Java array; the boolean
		/// result comes back as a primitive value.
		/// </summary>
		[global::Android.Runtime.Register ("hasParameters", "([Landroid/util/Pair;)Z", "")]
		public unsafe bool HasParameters (params global::Android.Util.Pair[] p0)
		{
			const string __id = "hasParameters.([Landroid/util/Pair;)Z";
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// As in the array constructor, elements of the Java array are copied back into p0
				// before the reference is released, and only when p0 is non-null.
				if (p0 != null) {
					if (native_p0 != IntPtr.Zero)
						global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Returns the Java method's boolean result for removing the given parameter; the argument
		/// handle is borrowed, so nothing is released.
		/// </summary>
		[global::Android.Runtime.Register ("removeParameter", "(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)Z", "")]
		public unsafe bool RemoveParameter (global::MelraRix.Actions.InsertCommandsEventBus.Parameter p0)
		{
			const string __id = "removeParameter.(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Unlike the sealed outer class, Builder can be subclassed: its setters and Build are
		/// virtual, and each has a cached native callback, so a managed override can also be
		/// reached when Java code calls that method.
		/// </summary>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommand$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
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
			/// Protected, so subclasses and the runtime can wrap an existing Java builder without
			/// constructing a new one.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// A separate peer-member table bound to the nested Java class name with its $
			/// separator; Builder methods must use this table and not the outer class's.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommand$Builder", typeof (Builder));

			/// <summary>
			/// Takes the two objects the Java builder needs at construction time; the other command
			/// fields are supplied through the setters and then Build.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;)V", "")]
			public unsafe Builder (global::MelraRix.Actions.InsertCommandAction p0, global::MelraRix.Actions.InsertCommandEventType p1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// As in the outer constructors, an existing handle means Java already created the
				// object, so construction is skipped.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsdk/insert/io/actions/InsertCommandAction;Lsdk/insert/io/actions/InsertCommandEventType;)V", this, __args);
				} finally {
				}
			}

			/// <summary>
			/// Caches the delegate that serves Java calls to addParameter, so it is built once and
			/// reused on later lookups.
			/// </summary>
			static Delegate cb_addParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_;
#pragma warning disable 0169
			/// <summary>
			/// The handler method is named as the third argument of the Register attribute on
			/// AddParameter. Warning 0169 is silenced around it and around the n_ callback because
			/// nothing in the C# code calls them directly.
			/// </summary>
			static Delegate GetAddParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_Handler ()
			{
				// Lazy creation: the first lookup builds the delegate from the static callback,
				// and later lookups return the cached one.
				if (cb_addParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_ == null)
					cb_addParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_);
				return cb_addParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_;
			}

			/// <summary>
			/// Entry point for Java calls: jnienv and native__this come from the JNI frame, and the
			/// result must be returned as a raw reference.
			/// </summary>
			static IntPtr n_AddParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// DoNotTransfer: both references belong to the Java caller's frame, so wrapping
				// them must not delete them.
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::MelraRix.Actions.InsertCommandsEventBus.Parameter p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> (native_p0, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual method, so a subclass override runs, then turns the returned
				// managed Builder into a local reference that Java receives as the return value.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddParameter (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The return type lets calls be chained, for example new Builder(a,
			/// t).AddParameter(x).SetScope(s).Build().
			/// </summary>
			[global::Android.Runtime.Register ("addParameter", "(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)Lsdk/insert/io/actions/InsertCommand$Builder;", "GetAddParameter_Lsdk_melrarix_actions_InsertCommandsEventBus_Parameter_Handler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand.Builder AddParameter (global::MelraRix.Actions.InsertCommandsEventBus.Parameter p0)
			{
				const string __id = "addParameter.(Lsdk/insert/io/actions/InsertCommandsEventBus$Parameter;)Lsdk/insert/io/actions/InsertCommand$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// InvokeVirtualObjectMethod is used here, in place of the abstract form used
					// in the outer class, so Java's addParameter is dispatched with the threshold
					// type and class in mind for subclassed builders.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for Java calls to build; it is created on first lookup by
			/// GetBuildHandler.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Wraps the Java builder without taking ownership, runs the possibly overridden Build,
			/// and hands the resulting command back to Java as a local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Produces the command from whatever was set on the Java builder; the returned
			/// reference is taken over by the new InsertCommand wrapper.
			/// </summary>
			[global::Android.Runtime.Register ("build", "()Lsdk/insert/io/actions/InsertCommand;", "GetBuildHandler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand Build ()
			{
				const string __id = "build.()Lsdk/insert/io/actions/InsertCommand;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for Java calls to setDestinationId, built lazily by the handler
			/// below.
			/// </summary>
			static Delegate cb_setDestinationId_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetDestinationId_Ljava_lang_String_Handler ()
			{
				if (cb_setDestinationId_Ljava_lang_String_ == null)
					cb_setDestinationId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetDestinationId_Ljava_lang_String_);
				return cb_setDestinationId_Ljava_lang_String_;
			}

			static IntPtr n_SetDestinationId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The incoming Java string is borrowed from the caller, so it is read without
				// being deleted.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDestinationId (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Sends the id to the Java builder and wraps the builder it returns; the string's
			/// local reference is freed after the call.
			/// </summary>
			[global::Android.Runtime.Register ("setDestinationId", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$Builder;", "GetSetDestinationId_Ljava_lang_String_Handler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand.Builder SetDestinationId (string p0)
			{
				const string __id = "setDestinationId.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$Builder;";
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Cached delegate for Java calls to setParameters, built lazily by the handler below.
			/// </summary>
			static Delegate cb_setParameters_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetParameters_Ljava_util_List_Handler ()
			{
				if (cb_setParameters_Ljava_util_List_ == null)
					cb_setParameters_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetParameters_Ljava_util_List_);
				return cb_setParameters_Ljava_util_List_;
			}

			static IntPtr n_SetParameters_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The incoming Java list is wrapped as a managed IList without taking ownership of
				// the caller's reference.
				global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p0 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetParameters (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Converts the managed list to a Java list, calls the Java setter, and deletes that
			/// converted reference once the call returns.
			/// </summary>
			[global::Android.Runtime.Register ("setParameters", "(Ljava/util/List;)Lsdk/insert/io/actions/InsertCommand$Builder;", "GetSetParameters_Ljava_util_List_Handler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand.Builder SetParameters (global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter> p0)
			{
				const string __id = "setParameters.(Ljava/util/List;)Lsdk/insert/io/actions/InsertCommand$Builder;";
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Cached delegate for Java calls to setScope, built lazily by the handler below.
			/// </summary>
			static Delegate cb_setScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_;
#pragma warning disable 0169
			static Delegate GetSetScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_Handler ()
			{
				if (cb_setScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_ == null)
					cb_setScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_);
				return cb_setScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_;
			}

			/// <summary>
			/// Wraps the builder and the scope argument as borrowed references, calls SetScope, and
			/// returns the resulting builder to Java.
			/// </summary>
			static IntPtr n_SetScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::MelraRix.Actions.InsertCommand.InsertCommandScope p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetScope (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// The scope is passed by its existing enum handle, so no reference is created or freed
			/// here.
			/// </summary>
			[global::Android.Runtime.Register ("setScope", "(Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;)Lsdk/insert/io/actions/InsertCommand$Builder;", "GetSetScope_Lsdk_melrarix_actions_InsertCommand_InsertCommandScope_Handler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand.Builder SetScope (global::MelraRix.Actions.InsertCommand.InsertCommandScope p0)
			{
				const string __id = "setScope.(Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;)Lsdk/insert/io/actions/InsertCommand$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached delegate for Java calls to setSourceId, built lazily by the handler below.
			/// </summary>
			static Delegate cb_setSourceId_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetSourceId_Ljava_lang_String_Handler ()
			{
				if (cb_setSourceId_Ljava_lang_String_ == null)
					cb_setSourceId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetSourceId_Ljava_lang_String_);
				return cb_setSourceId_Ljava_lang_String_;
			}

			/// <summary>
			/// Mirrors the destination-id callback: borrow the string, call the virtual setter, and
			/// return its builder as a local reference.
			/// </summary>
			static IntPtr n_SetSourceId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MelraRix.Actions.InsertCommand.Builder __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetSourceId (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Same flow as SetDestinationId, but for the source id; the string's local reference
			/// is deleted after the call.
			/// </summary>
			[global::Android.Runtime.Register ("setSourceId", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$Builder;", "GetSetSourceId_Ljava_lang_String_Handler")]
			public virtual unsafe global::MelraRix.Actions.InsertCommand.Builder SetSourceId (string p0)
			{
				const string __id = "setSourceId.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$Builder;";
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Mirrors the nested Java enum; it derives from Java.Lang.Enum, so Java enum identity and
		/// ordinal rules apply to its values.
		/// </summary>
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommand$InsertCommandScope", DoNotGenerateAcw=true)]
		public sealed class InsertCommandScope : global::Java.Lang.Enum {
			/// <summary>
			/// Peer-member table for the enum class, used for reading its static fields and for
			/// calling its static and instance methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommand$InsertCommandScope", typeof (InsertCommandScope));


			[global::Android.Runtime.Register ("ALWAYS")]
			public static global::MelraRix.Actions.InsertCommand.InsertCommandScope Always {
				get {
					// Each access reads the Java static field again and wraps the result, so the
					// getter performs a JNI call every time.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (_members.StaticFields.GetObjectValue ("ALWAYS.Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Read the same way as Always: the Java static field is fetched on each access through
			/// `_members.StaticFields`.
			/// </summary>
			[global::Android.Runtime.Register ("INSERT_COMMAND_SCOPE_ANY")]
			public static global::MelraRix.Actions.InsertCommand.InsertCommandScope InsertCommandScopeAny {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (_members.StaticFields.GetObjectValue ("INSERT_COMMAND_SCOPE_ANY.Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Read the same way as Always, from the Java static field registered as
			/// ONCE_PER_SESSION.
			/// </summary>
			[global::Android.Runtime.Register ("ONCE_PER_SESSION")]
			public static global::MelraRix.Actions.InsertCommand.InsertCommandScope OncePerSession {
				get {
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (_members.StaticFields.GetObjectValue ("ONCE_PER_SESSION.Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// The enum's own class reference, taken from its peer-member table and not from the
			/// outer class's.
			/// </summary>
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
			/// Lets the runtime wrap a Java enum constant that already exists; Java enum values
			/// cannot be constructed from C#.
			/// </summary>
			internal InsertCommandScope (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}


			/// <summary>
			/// Calls the Java equals overload that takes a scope, passing the other value's handle,
			/// or Java null for a null argument.
			/// </summary>
			[global::Android.Runtime.Register ("equals", "(Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;)Z", "")]
			public unsafe bool Equals (global::MelraRix.Actions.InsertCommand.InsertCommandScope p0)
			{
				const string __id = "equals.(Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Static lookup from a string to a scope done by the Java method; the key's local
			/// reference is freed in finally whether or not the call throws.
			/// </summary>
			[global::Android.Runtime.Register ("getScope", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;", "")]
			public static unsafe global::MelraRix.Actions.InsertCommand.InsertCommandScope GetScope (string p0)
			{
				const string __id = "getScope.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;";
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Java's standard valueOf for enums: for example, ValueOf("ALWAYS") returns the same
			/// constant as Always, while a name that matches no constant makes Java throw
			/// IllegalArgumentException.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;", "")]
			public static unsafe global::MelraRix.Actions.InsertCommand.InsertCommandScope ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;";
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.InsertCommand.InsertCommandScope> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Java's values() returns a new array of all constants in declaration order; GetArray
			/// turns it into a managed InsertCommandScope array.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;", "")]
			public static unsafe global::MelraRix.Actions.InsertCommand.InsertCommandScope[] Values ()
			{
				const string __id = "values.()[Lsdk/insert/io/actions/InsertCommand$InsertCommandScope;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray takes the array reference over and builds a managed array of the
					// element type given; the cast is needed because GetArray returns a plain
					// Array.
					return (MelraRix.Actions.InsertCommand.InsertCommandScope[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (MelraRix.Actions.InsertCommand.InsertCommandScope));
				} finally {
				}
			}

		}
	}
}
#pragma warning restore 1591
