/*
 * Wraps a Java object registered under a JNI class name so that managed code can query and change
 * which visual inserts it is showing. The Instance property fetches the shared object through a
 * static Java call. Every other member except GetVisualInsert comes in a set of three: a cached
 * delegate field, a handler factory named in the member's Register attribute, and a static n_
 * callback. When Java calls one of these methods, the callback finds the managed wrapper and runs
 * the virtual member, so a managed subclass can override it. The public member itself forwards to
 * Java through the shared _members table, keyed by a string made of the method name and its JNI
 * signature.
 */
using System;
using Android.Runtime;
using Exception = System.Exception;
using MelraRix;
using Java.Interop;
using Type = System.Type;

namespace MelraRix.Actions;

// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']"
[Register("sdk/insert/io/actions/VisualInsertManager", DoNotGenerateAcw=true)]
public class VisualInsertManager : global::Java.Lang.Object, IVisualInsertLifecycleListener
{
    /// <summary>
    /// One table per class, shared by all instances, that looks up Java methods by their string
    /// keys and performs the calls; every wrapper below depends on it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/VisualInsertManager", typeof (VisualInsertManager));
	/// <summary>
	/// Handle of the Java class that the _members table resolved for the registered name.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Gives the runtime the same shared member table, so base-class calls and this class dispatch
	/// through one lookup.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {
			return _members;
		}
	}

	/// <summary>
	/// The runtime compares this class and ThresholdType with the instance's actual type when it
	/// decides how to dispatch a call.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Managed type that _members was built for, which is VisualInsertManager itself.
	/// </summary>
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Used when the runtime wraps an existing Java object, as the GetObject calls in this file do;
	/// transfer states whether the wrapper takes over the given reference.
	/// </summary>
	protected VisualInsertManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{	
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='getInstance']"
	public static unsafe VisualInsertManager Instance {
		// The empty connector means Java has no callback into managed code for this method, so it
		// cannot be overridden.
		[Register ("getInstance", "()Lsdk/insert/io/actions/VisualInsertManager;", "")]
		get {
			// Key of name plus JNI signature, here taking no arguments and returning the Java
			// class.
			const string __id = "getInstance.()Lsdk/insert/io/actions/VisualInsertManager;";
			try {
				// A static call with no arguments, so null is passed in place of an argument
				// array.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef lets the wrapper own the local reference Java returned, and a
				// null Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
	
	/// <summary>
	/// Starts empty and is filled by the first call to the handler below, after which that same
	/// delegate is reused.
	/// </summary>
	static Delegate cb_isAnyFullScreenInsertShowing;
#pragma warning disable 0169
	/// <summary>
	/// Named as the connector in the Register attribute on IsAnyFullScreenInsertShowing; the
	/// runtime calls it to get the callback it binds to the Java method.
	/// </summary>
	static Delegate GetIsAnyFullScreenInsertShowingHandler ()
	{
		// Two threads arriving together may each build a delegate, but either one wraps the same
		// static method, so the result is the same.
		if (cb_isAnyFullScreenInsertShowing == null)
			cb_isAnyFullScreenInsertShowing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnyFullScreenInsertShowing);
		return cb_isAnyFullScreenInsertShowing;
	}

	/// <summary>
	/// Entry point Java calls: the type _JniMarshal_PP_Z matches the JNI environment, the receiver
	/// and a boolean return.
	/// </summary>
	static bool n_IsAnyFullScreenInsertShowing (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer leaves the reference with Java, since the receiver is only borrowed for
		// the length of this call.
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.IsAnyFullScreenInsertShowing;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='isAnyFullScreenInsertShowing']"
	public virtual unsafe bool IsAnyFullScreenInsertShowing {
		// The third argument ties this getter to the handler above, which is how Java calls reach
		// a managed override.
		[Register ("isAnyFullScreenInsertShowing", "()Z", "GetIsAnyFullScreenInsertShowingHandler")]
		get {
			const string __id = "isAnyFullScreenInsertShowing.()Z";
			try {
				// A virtual call with no arguments; the boolean Java returns is passed straight
				// back.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}
	
	/// <summary>
	/// Callback cache for IsAnyInsertShowing, created the first time it is needed in the same way
	/// as the full-screen variant.
	/// </summary>
	static Delegate cb_isAnyInsertShowing;
#pragma warning disable 0169
	static Delegate GetIsAnyInsertShowingHandler ()
	{
		if (cb_isAnyInsertShowing == null)
			cb_isAnyInsertShowing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAnyInsertShowing);
		return cb_isAnyInsertShowing;
	}

	/// <summary>
	/// Bridges Java calls of isAnyInsertShowing to the managed property, which a subclass can
	/// override.
	/// </summary>
	static bool n_IsAnyInsertShowing (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.IsAnyInsertShowing;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='isAnyInsertShowing']"
	public virtual unsafe bool IsAnyInsertShowing {
		[Register ("isAnyInsertShowing", "()Z", "GetIsAnyInsertShowingHandler")]
		get {
			const string __id = "isAnyInsertShowing.()Z";
			try {
				// Same shape as IsAnyFullScreenInsertShowing, but a different Java method is
				// asked, keyed by its own id.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}
	
	/// <summary>
	/// Cache for the AddVisualInsert callback; PPL_V in the delegate type stands for one object
	/// argument and no return value.
	/// </summary>
	static Delegate cb_addVisualInsert_Lsdk_melrarix_actions_VisualInsert_;
#pragma warning disable 0169
	static Delegate GetAddVisualInsert_Lsdk_melrarix_actions_VisualInsert_Handler ()
	{
		if (cb_addVisualInsert_Lsdk_melrarix_actions_VisualInsert_ == null)
			cb_addVisualInsert_Lsdk_melrarix_actions_VisualInsert_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddVisualInsert_Lsdk_melrarix_actions_VisualInsert_);
		return cb_addVisualInsert_Lsdk_melrarix_actions_VisualInsert_;
	}

	/// <summary>
	/// Wraps both the receiver and the argument without taking ownership, then passes the insert to
	/// the managed method.
	/// </summary>
	static void n_AddVisualInsert_Lsdk_melrarix_actions_VisualInsert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsert> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.AddVisualInsert (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='addVisualInsert' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.VisualInsert']]"
	[Register ("addVisualInsert", "(Lsdk/insert/io/actions/VisualInsert;)V", "GetAddVisualInsert_Lsdk_melrarix_actions_VisualInsert_Handler")]
	public virtual unsafe void AddVisualInsert (global::MelraRix.Actions.VisualInsert? p0)
	{
		const string __id = "addVisualInsert.(Lsdk/insert/io/actions/VisualInsert;)V";
		try {
			// One stack slot per Java parameter; it is freed when the method returns, so it has to
			// stay inside this call.
			var __args = stackalloc JniArgumentValue [1];
			// A null insert is sent to Java as a zero handle, not as an error; otherwise the
			// wrapped object's handle is passed.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the callback of CreateVisualInsert, which takes one object and returns one
	/// (PPL_L).
	/// </summary>
	static Delegate cb_createVisualInsert_Lsdk_melrarix_network_responses_InsertModel_;
#pragma warning disable 0169
	static Delegate GetCreateVisualInsert_Lsdk_melrarix_network_responses_InsertModel_Handler ()
	{
		if (cb_createVisualInsert_Lsdk_melrarix_network_responses_InsertModel_ == null)
			cb_createVisualInsert_Lsdk_melrarix_network_responses_InsertModel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateVisualInsert_Lsdk_melrarix_network_responses_InsertModel_);
		return cb_createVisualInsert_Lsdk_melrarix_network_responses_InsertModel_;
	}

	/// <summary>
	/// Java passes an InsertModel handle and expects a VisualInsert handle back from the managed
	/// method.
	/// </summary>
	static IntPtr n_CreateVisualInsert_Lsdk_melrarix_network_responses_InsertModel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Network.Responses.InsertModel> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle turns the managed result into a local reference Java can use; a null
		// result becomes a zero handle.
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateVisualInsert (p0));
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='createVisualInsert' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.network.responses.InsertModel']]"
	[Register ("createVisualInsert", "(Lsdk/insert/io/network/responses/InsertModel;)Lsdk/insert/io/actions/VisualInsert;", "GetCreateVisualInsert_Lsdk_melrarix_network_responses_InsertModel_Handler")]
	public virtual unsafe global::MelraRix.Actions.VisualInsert? CreateVisualInsert (global::MelraRix.Network.Responses.InsertModel? p0)
	{
		const string __id = "createVisualInsert.(Lsdk/insert/io/network/responses/InsertModel;)Lsdk/insert/io/actions/VisualInsert;";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The model is passed as a handle, or as zero when it is null, the same way
			// AddVisualInsert passes an insert.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Returns the insert Java built, taking over its local reference; it is null when Java
			// returns null.
			return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsert> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='getVisualInsert' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("getVisualInsert", "(I)Lsdk/insert/io/actions/VisualInsert;", "")]
	public unsafe global::MelraRix.Actions.VisualInsert? GetVisualInsert (int p0)
	{
		// JNI signature (I) returning VisualInsert: the int argument travels by value, with no
		// handle conversion.
		const string __id = "getVisualInsert.(I)Lsdk/insert/io/actions/VisualInsert;";
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// A nonvirtual call with no connector to match, so this lookup always runs the Java
			// class's own method.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsert> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the IsInsertShowing callback; PPI_Z means one int argument and a boolean return.
	/// </summary>
	static Delegate cb_isInsertShowing_I;
#pragma warning disable 0169
	static Delegate GetIsInsertShowing_IHandler ()
	{
		if (cb_isInsertShowing_I == null)
			cb_isInsertShowing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_IsInsertShowing_I);
		return cb_isInsertShowing_I;
	}

	/// <summary>
	/// The int from Java is handed to the managed method unchanged.
	/// </summary>
	static bool n_IsInsertShowing_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.IsInsertShowing (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='isInsertShowing' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("isInsertShowing", "(I)Z", "GetIsInsertShowing_IHandler")]
	public virtual unsafe bool IsInsertShowing (int p0)
	{
		const string __id = "isInsertShowing.(I)Z";
		try {
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Asks Java whether the insert for the given int is showing and returns its boolean
			// answer.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the OnCreate callback, built the first time Java binds the method.
	/// </summary>
	static Delegate cb_onCreate_Lsdk_melrarix_actions_VisualInsert_;
#pragma warning disable 0169
	static Delegate GetOnCreate_Lsdk_melrarix_actions_VisualInsert_Handler ()
	{
		if (cb_onCreate_Lsdk_melrarix_actions_VisualInsert_ == null)
			cb_onCreate_Lsdk_melrarix_actions_VisualInsert_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCreate_Lsdk_melrarix_actions_VisualInsert_);
		return cb_onCreate_Lsdk_melrarix_actions_VisualInsert_;
	}

	/// <summary>
	/// Forwards Java's onCreate to the managed OnCreate, so a subclass override sees each created
	/// insert.
	/// </summary>
	static void n_OnCreate_Lsdk_melrarix_actions_VisualInsert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsert> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.OnCreate (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='onCreate' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.VisualInsert']]"
	[Register ("onCreate", "(Lsdk/insert/io/actions/VisualInsert;)V", "GetOnCreate_Lsdk_melrarix_actions_VisualInsert_Handler")]
	public virtual unsafe void OnCreate (global::MelraRix.Actions.VisualInsert? p0)
	{
		const string __id = "onCreate.(Lsdk/insert/io/actions/VisualInsert;)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// A null insert becomes a zero handle here too, which matches the nullable parameter.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the OnDestroy callback; it takes an int argument and returns nothing.
	/// </summary>
	static Delegate cb_onDestroy_I;
#pragma warning disable 0169
	static Delegate GetOnDestroy_IHandler ()
	{
		if (cb_onDestroy_I == null)
			cb_onDestroy_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnDestroy_I);
		return cb_onDestroy_I;
	}

	/// <summary>
	/// Passes the int from Java on to the managed OnDestroy unchanged.
	/// </summary>
	static void n_OnDestroy_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnDestroy (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='onDestroy' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("onDestroy", "(I)V", "GetOnDestroy_IHandler")]
	public virtual unsafe void OnDestroy (int p0)
	{
		const string __id = "onDestroy.(I)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The int is sent by value; this wrapper does no checking of its range.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the RemoveVisualInsert callback, keyed like OnDestroy by one int argument.
	/// </summary>
	static Delegate cb_removeVisualInsert_I;
#pragma warning disable 0169
	static Delegate GetRemoveVisualInsert_IHandler ()
	{
		if (cb_removeVisualInsert_I == null)
			cb_removeVisualInsert_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_RemoveVisualInsert_I);
		return cb_removeVisualInsert_I;
	}

	/// <summary>
	/// Routes Java's removeVisualInsert calls to the managed method, so an override sees every
	/// removal.
	/// </summary>
	static void n_RemoveVisualInsert_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.RemoveVisualInsert (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='removeVisualInsert' and count(parameter)=1 and parameter[1][@type='int']]"
	[Register ("removeVisualInsert", "(I)V", "GetRemoveVisualInsert_IHandler")]
	public virtual unsafe void RemoveVisualInsert (int p0)
	{
		const string __id = "removeVisualInsert.(I)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// The int is passed by value; Java decides what to do with an int that matches no
			// insert.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}
	
	/// <summary>
	/// Cache for the boolean setter's callback; PPZ_V means one boolean argument and no return.
	/// </summary>
	static Delegate cb_setIsFullScreenInsertShowing_Z;
#pragma warning disable 0169
	static Delegate GetSetIsFullScreenInsertShowing_ZHandler ()
	{
		if (cb_setIsFullScreenInsertShowing_Z == null)
			cb_setIsFullScreenInsertShowing_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetIsFullScreenInsertShowing_Z);
		return cb_setIsFullScreenInsertShowing_Z;
	}

	/// <summary>
	/// The boolean comes over from Java already converted and goes straight to the managed setter.
	/// </summary>
	static void n_SetIsFullScreenInsertShowing_Z (IntPtr jnienv, IntPtr native__this, bool p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsertManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.SetIsFullScreenInsertShowing (p0);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='VisualInsertManager']/method[@name='setIsFullScreenInsertShowing' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("setIsFullScreenInsertShowing", "(Z)V", "GetSetIsFullScreenInsertShowing_ZHandler")]
	public virtual unsafe void SetIsFullScreenInsertShowing (bool p0)
	{
		const string __id = "setIsFullScreenInsertShowing.(Z)V";
		try {
			var __args = stackalloc JniArgumentValue [1];
			// Sends the flag to Java, where isAnyFullScreenInsertShowing can later read it.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}
}
