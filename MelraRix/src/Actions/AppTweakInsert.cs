/*
 * Wraps the Java class sdk/insert/io/actions/AppTweakInsert so managed code can build one from an
 * InsertModel and read its text over JNI. The static member table resolves the class, constructor
 * and method ids from their signature strings. The public constructor asks Java to allocate the
 * object, then takes ownership of the returned reference. Everything else is inherited from
 * InsertAction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {
	[global::Android.Runtime.Register ("sdk/insert/io/actions/AppTweakInsert", DoNotGenerateAcw=true)]
	public class AppTweakInsert : global::MelraRix.Actions.InsertAction {
		/// <summary>
		/// Every JNI lookup in this class goes through this table, so the class name must match the
		/// Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/AppTweakInsert", typeof (AppTweakInsert));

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
		/// Wraps an existing Java reference; transfer decides whether this wrapper owns it.
		/// </summary>
		protected AppTweakInsert (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lsdk/insert/io/network/responses/InsertModel;)V", "")]
		public unsafe AppTweakInsert (global::MelraRix.Network.Responses.InsertModel p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lsdk/insert/io/network/responses/InsertModel;)V", GetType (), __args);
				// The handle must be set before FinishCreateInstance runs the Java constructor
				// against this wrapper; TransferLocalRef hands the local reference to the wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lsdk/insert/io/network/responses/InsertModel;)V", this, __args);
			} finally {
			}
		}

		public unsafe string Text {
			[global::Android.Runtime.Register ("getText", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getText.()Ljava/lang/String;";
				try {
					// Nonvirtual call: the getText declared on this Java class runs, not a
					// subclass override.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
