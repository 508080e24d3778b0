// Binding of sdk.insert.io.actions.VisualInsertLifecycleListener, the pieces that were missing: the Invoker that wraps a
// Java implementation of the interface, and the event args the Implementor raises.
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {

	[global::Android.Runtime.Register ("sdk/insert/io/actions/VisualInsertLifecycleListener", DoNotGenerateAcw=true)]
	internal partial class IVisualInsertLifecycleListenerInvoker : global::Java.Lang.Object, IVisualInsertLifecycleListener {
		/// <summary>
		/// Peer members of the Java interface, tied to the Invoker type; the InstanceMethods below
		/// find onCreate and onDestroy on the wrapped Java object through them.
		/// </summary>
		static readonly JniPeerMembers _members_sdk_insert_io_actions_VisualInsertLifecycleListener = new XAPeerMembers ("sdk/insert/io/actions/VisualInsertLifecycleListener", typeof (IVisualInsertLifecycleListenerInvoker));

		/// <summary>
		/// A private class handle that ThresholdClass returns; unlike the class bindings, the
		/// Invoker exposes no class_ref.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members_sdk_insert_io_actions_VisualInsertLifecycleListener.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_sdk_insert_io_actions_VisualInsertLifecycleListener; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return java_class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members_sdk_insert_io_actions_VisualInsertLifecycleListener.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that implements the listener so C# code can call it through
		/// IVisualInsertLifecycleListener.
		/// </summary>
		public IVisualInsertLifecycleListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for calls from Java into C#; kept in a static so it is built once and
		/// stays reachable while Java may call through it.
		/// </summary>
		static Delegate cb_onCreate_Lsdk_melrarix_actions_VisualInsert_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the cached one afterwards;
		/// JNINativeWrapper.CreateDelegate wraps n_OnCreate so that a managed exception is turned
		/// into a Java one at the JNI boundary.
		/// </summary>
		static Delegate GetOnCreate_Lsdk_melrarix_actions_VisualInsert_Handler ()
		{
			if (cb_onCreate_Lsdk_melrarix_actions_VisualInsert_ == null)
				cb_onCreate_Lsdk_melrarix_actions_VisualInsert_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCreate_Lsdk_melrarix_actions_VisualInsert_);
			return cb_onCreate_Lsdk_melrarix_actions_VisualInsert_;
		}

		/// <summary>
		/// Entry point when Java calls onCreate: it wraps the receiver and the argument without
		/// taking over their references, and the null-conditional call does nothing when no managed
		/// object is found for the receiver.
		/// </summary>
		static void n_OnCreate_Lsdk_melrarix_actions_VisualInsert_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.IVisualInsertLifecycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.VisualInsert> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this?.OnCreate (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java's onCreate on the wrapped object, passing a null VisualInsert as IntPtr.Zero,
		/// which Java sees as null; the id string is the method name and JNI signature the Java
		/// method is found by.
		/// </summary>
		public unsafe void OnCreate (global::MelraRix.Actions.VisualInsert p0)
		{
			const string __id = "onCreate.(Lsdk/insert/io/actions/VisualInsert;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members_sdk_insert_io_actions_VisualInsertLifecycleListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		static Delegate cb_onDestroy_I;
#pragma warning disable 0169
		static Delegate GetOnDestroy_IHandler ()
		{
			if (cb_onDestroy_I == null)
				cb_onDestroy_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnDestroy_I);
			return cb_onDestroy_I;
		}

		/// <summary>
		/// Follows the same path as n_OnCreate, but the int arrives as a value, so only the
		/// receiver needs wrapping.
		/// </summary>
		static void n_OnDestroy_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MelraRix.Actions.IVisualInsertLifecycleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this?.OnDestroy (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the int by value in the one stack-allocated argument slot; the signature (I)V
		/// means one int and a void return.
		/// </summary>
		public unsafe void OnDestroy (int p0)
		{
			const string __id = "onDestroy.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members_sdk_insert_io_actions_VisualInsertLifecycleListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
	}

	// Event args of IVisualInsertLifecycleListener.OnCreate, raised by its Implementor.
	public partial class CreateEventArgs : global::System.EventArgs {
		/// <summary>
		/// Carries the VisualInsert given to OnCreate, exposed read-only through P0.
		/// </summary>
		public CreateEventArgs (global::MelraRix.Actions.VisualInsert p0)
		{
			this.p0 = p0;
		}

		global::MelraRix.Actions.VisualInsert p0;

		public global::MelraRix.Actions.VisualInsert P0 {
			get { return p0; }
		}
	}

	// Event args of IVisualInsertLifecycleListener.OnDestroy, raised by its Implementor.
	public partial class DestroyEventArgs : global::System.EventArgs {
		/// <summary>
		/// Carries the int given to OnDestroy, read through P0.
		/// </summary>
		public DestroyEventArgs (int p0)
		{
			this.p0 = p0;
		}

		int p0;

		public int P0 {
			get { return p0; }
		}
	}
}
