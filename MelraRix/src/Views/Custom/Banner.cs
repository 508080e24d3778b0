/*
 * Wraps a Java Banner object so C# code can create one through its no-argument Java constructor
 * and read its widget name constant. All JNI access goes through the static _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Custom
{
	/// <summary>
	/// <para>Banner peut être utilisé comme component dans AndroidStudio via IntelliJ ou directement par code</para>
	/// </summary>
	/// <java-name>
	/// sdk/insert/io/views/custom/Banner
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/Banner", DoNotGenerateAcw=true)]
	public sealed class Banner : global::Java.Lang.Object {
		/// <java-name>
		/// WIDGET_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("WIDGET_NAME")]
		public const string WidgetName = "melrarix.Banner";
		/// <summary>
		/// JNI handle of the Java Banner class, resolved through _members.
		/// </summary>
		internal new static IntPtr class_ref {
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
		/// Lets the runtime wrap an existing Java Banner instead of creating a new one.
		/// </summary>
		internal Banner (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		/// <java-name>
		/// Banner
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Banner () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this managed peer, so
			// no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance yields the new Java object's reference, SetHandle makes this
				// wrapper own it, and only then is FinishCreateInstance called with this; the
				// steps must keep this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		
		/// <summary>
		/// Binds the Java class name to this managed type for every lookup in the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/views/custom/Banner", typeof (global::MelraRix.Views.Custom.Banner));
	}
}
