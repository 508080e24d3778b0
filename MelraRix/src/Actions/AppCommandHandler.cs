/*
 * Exposes a Java singleton command handler to managed code. The static peer-member table binds
 * this type to its Java class. `Instance` calls the Java static `getInstance` and wraps the
 * result. `AddParamsAndDispatch` marshals an event type and a parameter list into JNI arguments
 * and invokes the Java instance method on that object.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using MelraRix.Activities;
using Java.Interop;

namespace MelraRix.Actions
{
	[Register ("sdk/insert/io/actions/AppCommandHandler", DoNotGenerateAcw = true)]
	public sealed class AppCommandHandler : Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/AppCommandHandler", typeof (AppCommandHandler));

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

		internal AppCommandHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static unsafe AppCommandHandler Instance {
			[Register ("getInstance", "()Lsdk/insert/io/actions/AppCommandHandler;", "")]
			get {
				JniObjectReference reference = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lsdk/insert/io/actions/AppCommandHandler;", null);
				// TransferLocalRef hands the local reference from the call to the wrapper, so it
				// is not deleted here.
				return Java.Lang.Object.GetObject<AppCommandHandler> (reference.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("addParamsAndDispatch", "(Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;Ljava/util/List;)V", "")]
		public unsafe void AddParamsAndDispatch (InsertCommandEventType.AppEventType p0, IList<InsertCommandsEventBus.Parameter> p1)
		{
			// The managed list is copied into a Java list held by a local reference, which this
			// method owns.
			IntPtr listHandle = JavaList<InsertCommandsEventBus.Parameter>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [2];
				// A null event type is passed to Java as a null reference.
				args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				args [1] = new JniArgumentValue (listHandle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addParamsAndDispatch.(Lsdk/insert/io/actions/InsertCommandEventType$AppEventType;Ljava/util/List;)V", this, args);
			} finally {
				// Runs in `finally` so the list reference is released even when the Java call
				// throws.
				JNIEnv.DeleteLocalRef (listHandle);
			}
		}
	}
}
