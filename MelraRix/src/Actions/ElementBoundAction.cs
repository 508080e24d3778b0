/*
 * Exposes the Java abstract class ElementBoundAction to managed code, giving access to its string
 * id through a nonvirtual JNI call. The internal invoker subclass gives the runtime a concrete
 * managed type to build when a Java object of this abstract class must be wrapped.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {
	[global::Android.Runtime.Register ("sdk/insert/io/actions/ElementBoundAction", DoNotGenerateAcw=true)]
	public abstract class ElementBoundAction : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the Java class name; every lookup in this class depends on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/ElementBoundAction", typeof (ElementBoundAction));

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
		/// The only constructor, so managed code cannot create this object itself and wraps Java
		/// references instead.
		/// </summary>
		protected ElementBoundAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe string Id {
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getId.()Ljava/lang/String;";
				try {
					// Nonvirtual call, so Java's own getId runs; the local reference is released
					// after conversion.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}

	/// <summary>
	/// Registered under the same Java name as the abstract class so the runtime can map that Java
	/// class to this concrete wrapper.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/insert/io/actions/ElementBoundAction", DoNotGenerateAcw=true)]
	internal class ElementBoundActionInvoker : global::MelraRix.Actions.ElementBoundAction {

		public ElementBoundActionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		/// <summary>
		/// A separate table keyed to the invoker type, so ThresholdType reports the invoker rather
		/// than the abstract class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/ElementBoundAction", typeof (ElementBoundActionInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}

}
