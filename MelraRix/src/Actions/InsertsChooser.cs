/*
 * Wraps a Java singleton whose single instance method takes a list of event ids and returns the
 * InsertAction objects chosen for them. Callers get the object through Instance, while Init is a
 * static call with no arguments. ChooseInserts converts the id list to a Java list for the call,
 * frees it afterwards and wraps the returned Java list as a managed IList.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions
{

	[global::Android.Runtime.RegisterAttribute ("sdk/insert/io/actions/InsertsChooser", DoNotGenerateAcw = true)]
	public sealed class InsertsChooser : global::Java.Lang.Object {
		/// <summary>
		/// Shared lookup table for the Java class; every call below resolves its target through it
		/// by the key string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertsChooser", typeof (InsertsChooser));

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
		/// Wraps an existing Java object; being the only constructor, it leaves Instance as the way
		/// managed code gets this object.
		/// </summary>
		internal InsertsChooser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsChooser']/method[@name='chooseInserts']"
		[Register ("chooseInserts", "(Ljava/util/List;)Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertAction>? ChooseInserts (global::System.Collections.Generic.IList<global::Java.Lang.Integer>? eventsIds)
		{
			// Signature (Ljava/util/List;)Ljava/util/List; takes one List and returns one; element
			// types are not part of a JNI signature.
			const string __id = "chooseInserts.(Ljava/util/List;)Ljava/util/List;";
			// The ids must already be Java.Lang.Integer objects, because a Java List holds boxed
			// integers, not raw ints.
			IntPtr native_eventsIds = global::Android.Runtime.JavaList<global::Java.Lang.Integer>.ToLocalJniHandle (eventsIds);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventsIds);
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps the returned list with InsertAction elements and takes over its local
				// reference.
				return global::Android.Runtime.JavaList<global::MelraRix.Actions.InsertAction>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventsIds);
			}
		}

		public static unsafe global::MelraRix.Actions.InsertsChooser Instance {
			[Register ("getInstance", "()Lsdk/insert/io/actions/InsertsChooser;", "")]
			get {
				const string __id = "getInstance.()Lsdk/insert/io/actions/InsertsChooser;";
				try {
					// Static call with null arguments, since getInstance takes none.
					JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<MelraRix.Actions.InsertsChooser> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsChooser']/method[@name='init' and count(parameter)=0]"
		[Register ("init", "()V", "")]
		public unsafe static void Init ()
		{
			const string __id = "init.()V";
			try {
				// Static as well, so no instance is needed before calling it.
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

	}
}
