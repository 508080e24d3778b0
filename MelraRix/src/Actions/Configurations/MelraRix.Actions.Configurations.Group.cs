/*
 * Wraps a Java object of class sdk/insert/io/actions/configurations/InsertGroup as a .NET peer, so
 * managed code can create one, read and set its group id, read its group type and set its type
 * from a string. All members share one static JniPeerMembers instance. That instance resolves the
 * Java class, and each accessor finds its Java method through it by a name-plus-signature string.
 * String arguments become Java local references that are deleted after every call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions.Configurations {
	[Register ("sdk/insert/io/actions/configurations/InsertGroup", DoNotGenerateAcw = true)]
	public sealed partial class InsertGroup : Java.Lang.Object
	{
		/// <summary>
		/// The JNI type name must match the Java class exactly, because class_ref, ThresholdClass
		/// and every method call resolve through this one shared instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/InsertGroup", typeof (InsertGroup));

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

		/// <summary>
		/// Runtime wrapping path for an existing Java object; transfer decides whether this peer
		/// takes over the passed reference.
		/// </summary>
		internal InsertGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe InsertGroup () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when a subclass or the runtime attached a Java object, and
			// creating another here would replace it.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance uses the "()V" Java constructor, and SetHandle takes over its
			// local reference before FinishCreateInstance, which works on this peer and so needs
			// the handle set first.
			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public unsafe int GroupId {
			[Register ("getGroupId", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeNonvirtualInt32Method ("getGroupId.()I", this, null);
			}
			[Register ("setGroupId", "(I)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setGroupId.(I)V", this, __args);
			}
		}

		public unsafe InsertGroup.InsertGroupType GroupType {
			[Register ("getGroupType", "()Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", "")]
			get {
				JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getGroupType.()Lsdk/insert/io/actions/configurations/InsertGroup$InsertGroupType;", this, null);
				// GetObject takes ownership of the returned local reference and maps it to a
				// managed InsertGroupType peer.
				return GetObject<InsertGroup.InsertGroupType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("setType", "(Ljava/lang/String;)V", "")]
		public unsafe void SetType (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setType.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting in finally frees the Java string even when the Java call throws, so
				// repeated calls do not build up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}

}
