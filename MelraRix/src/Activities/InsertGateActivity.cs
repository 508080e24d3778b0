/*
 * Binds an existing Java activity class as a managed peer and publishes its string constants. The
 * constants serve as key names, and each is mapped to its Java field by `Register`. The activity
 * is constructed by the public parameterless constructor or wrapped from an existing handle by the
 * internal one.
 */
using System;

using Android.App;
using Android.Content;

using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.Interop;

namespace MelraRix.Activities
{
	/// <summary>
	/// With `DoNotGenerateAcw` set, no Java wrapper class is generated for this type, so it binds
	/// to the named Java class.
	/// </summary>
	[Register ("sdk/insert/io/activities/InsertGateActivity", DoNotGenerateAcw = true)]
	public sealed class InsertGateActivity : Activity
	{
		[Register ("INSERT_ID_KEY")]
		public const string InsertIdKey = "insertId";
		[Register ("INSERT_PUSH_DATA_KEY")]
		public const string InsertPushDataKey = "insertData";
		[Register ("SHOW_INSERT_LINK_KEY")]
		public const string ShowInsertLinkKey = "showInsertLink";
		[Register ("TRIGGER_ID_KEY")]
		public const string TriggerIdKey = "triggerId";

		[Register ("INSERT_GATE_ACTIVITY")]
		public const string InsertGateActivityKey = "InsertGateActivity";

		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/activities/InsertGateActivity", typeof (InsertGateActivity));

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

		internal InsertGateActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe InsertGateActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// The object is made in two steps, with the handle set between them so `this` is bound
			// to the Java object before its constructor finishes.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
