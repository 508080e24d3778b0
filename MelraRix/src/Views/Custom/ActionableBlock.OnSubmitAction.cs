/*
 * Exposes a Java enum of submit actions to C#: its two constants, CHANGE_SCREEN and CLOSE, and its
 * static valueOf and values methods. Every member goes through the shared _members table, which
 * finds the Java field or method from its name plus its JNI signature. Each Java reference that
 * comes back is wrapped with GetObject or GetArray using TransferLocalRef, so the wrapper takes
 * over the local reference rather than leaving it for the caller to release.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Custom
{
	/// <summary>
	/// <para>ActionBlock est la View qui se trouve dans un Insert visuel de type ACTIONABLE_BLOCK.
	///          Come indiqué dans le JSON d'un ActionBlock, il peut changer d'écran ou fermer l'insert. L'action est identifié par 'onSubmitAction'</para>
	/// </summary>
	/// <java-name>
	/// sdk/insert/io/views/custom/ActionableBlock$OnSubmitAction
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/ActionableBlock$OnSubmitAction", DoNotGenerateAcw=true)]
	public sealed class ActionableBlockOnSubmitAction : global::Java.Lang.Enum {
		/// <java-name>
		/// CHANGE_SCREEN
		/// </java-name>
		[global::Android.Runtime.Register ("CHANGE_SCREEN")]
		public static global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction? ChangeScreen {
			get {
				// The field id is the Java field name, a dot, then its JNI type descriptor; a typo
				// here is not caught when building and only fails when the lookup runs.
				const string __id = "CHANGE_SCREEN.Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Each read goes back to Java for the static field and wraps the local reference
				// it returns.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <java-name>
		/// CLOSE
		/// </java-name>
		[global::Android.Runtime.Register ("CLOSE")]
		public static global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction? Close {
			get {
				const string __id = "CLOSE.Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// JNI handle of the Java enum class, taken from the shared _members table.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class and managed type
		/// this wrapper is bound to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Used by the runtime to wrap a Java enum value that already exists; transfer says whether
		/// the wrapper takes over that reference.
		/// </summary>
		internal ActionableBlockOnSubmitAction (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <java-name>
		/// valueOf
		/// </java-name>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;", "")]
		public static unsafe global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction? ValueOf (string? p0)
		{
			// NewString copies p0 into a new Java string local reference, which the finally block
			// deletes whether valueOf returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java enum valueOf matches names exactly, so "CLOSE" yields the Close constant
				// while "close" or an unknown name makes the Java side throw.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;", __args);
				return global::Java.Lang.Object.GetObject<global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		/// <java-name>
		/// values
		/// </java-name>
		[global::Android.Runtime.Register ("values", "()[Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;", "")]
		public static unsafe global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction?[]? Values ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lsdk/insert/io/views/custom/ActionableBlock$OnSubmitAction;", null);
				// Java values returns a fresh array in declaration order; GetArray turns it into a
				// managed array of wrappers typed as this class.
				return (global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction));
			} finally {
			}
		}
		
		/// <summary>
		/// Built once for the type; binds the Java class name, with its $ nested-class separator,
		/// to this managed type so every member above can resolve its lookups.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/views/custom/ActionableBlock$OnSubmitAction", typeof (global::MelraRix.Views.Custom.ActionableBlockOnSubmitAction));
	}
}
