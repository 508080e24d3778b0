/*
 * Turns calls on the Java listener interface into .NET event invocations: the constructor creates
 * the Java peer through JNI and keeps a sender, and each callback invokes its handler field, if
 * set, with that sender and arguments wrapping the callback's parameter.
 */
using System;
using Android.Runtime;

namespace MelraRix.Actions
{
	[global::Android.Runtime.Register ("mono/sdk/insert/io/actions/VisualInsertLifecycleListenerImplementor")]
	internal sealed class IVisualInsertLifecycleListenerImplementor : global::Java.Lang.Object, IVisualInsertLifecycleListener {
		object sender;

		public IVisualInsertLifecycleListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/sdk/insert/io/actions/VisualInsertLifecycleListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnCreate (global::MelraRix.Actions.VisualInsert p0)
		{
			// Reading the field once into a local makes the null check and the call use the same
			// delegate.
			EventHandler<CreateEventArgs> __h = OnCreateHandler;
			if (__h != null)
				__h (sender, new CreateEventArgs (p0));
		}
		public void OnDestroy (int p0)
		{
			EventHandler<DestroyEventArgs> __h = OnDestroyHandler;
			if (__h != null)
				__h (sender, new DestroyEventArgs (p0));
		}

		public EventHandler<CreateEventArgs> OnCreateHandler;
		public EventHandler<DestroyEventArgs> OnDestroyHandler;

		internal static bool __IsEmpty (IVisualInsertLifecycleListenerImplementor value)
		{
			// True only when neither handler field is set.
			return value.OnCreateHandler == null && value.OnDestroyHandler == null;
		}
	}
}
