/*
 * Exposes static methods of a Java class to .NET code, each forwarding to JNI by method name and
 * signature through one shared member table and returning the Java result unchanged. Two read-only
 * properties query boolean state on the Java side, and three void methods trigger Java-side
 * actions; the class keeps no state of its own beyond that table.
 */
using Android.Runtime;
using System;

namespace MelraRix.Actions
{
	[Register ("sdk/insert/io/actions/InsertTapOnManager", DoNotGenerateAcw = true)]
	public sealed class InsertTapOnManager : global::Java.Lang.Object
	{
		/// <summary>
		/// Caches JNI lookups for the Java class; each member below resolves its Java method by
		/// name plus signature, e.g. "()Z" for no arguments returning boolean.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertTapOnManager", typeof (InsertTapOnManager));

		internal static nint class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal InsertTapOnManager (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public unsafe static bool IsTapOnLayoutExist {
			[Register ("isTapOnLayoutExist", "()Z", "")]
			get {
				// Passing null sends no arguments, matching the empty parameter list in the
				// signature.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isTapOnLayoutExist.()Z", null);
				return __ret;
			}
		}

		public unsafe static bool IsTapOnTimeoutExpired {
			[Register ("isTapOnTimeoutExpired", "()Z", "")]
			get {
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isTapOnTimeoutExpired.()Z", null);
				return __ret;
			}
		}
		[Register ("removeSpinnerFromLayout", "()V", "")]
		public unsafe static void RemoveSpinnerFromLayout ()
		{
			_members.StaticMethods.InvokeVoidMethod ("removeSpinnerFromLayout.()V", null);
		}
		[Register ("resetTapOn", "()V", "")]
		public unsafe static void ResetTapOn ()
		{
			_members.StaticMethods.InvokeVoidMethod ("resetTapOn.()V", null);
		}
		[Register ("runTapOnIndication", "()V", "")]
		public unsafe static void RunTapOnIndication ()
		{
			_members.StaticMethods.InvokeVoidMethod ("runTapOnIndication.()V", null);
		}
	}
}
