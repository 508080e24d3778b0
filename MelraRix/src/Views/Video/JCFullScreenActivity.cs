/*
 * Wraps a Java Activity subclass for .NET. One shared members table resolves the Java class, and
 * the constructors either adopt an existing Java handle or create a new Java instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Video
{
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.views.video']/class[@name='JCFullScreenActivity']"
	[global::Android.Runtime.Register ("sdk/insert/io/views/video/JCFullScreenActivity", DoNotGenerateAcw=true)]
	public class JCFullScreenActivity : global::Android.App.Activity {

		/// <summary>
		/// This table backs class_ref and the overrides, and it names the same Java class as the
		/// Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/views/video/JCFullScreenActivity", typeof (JCFullScreenActivity));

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
		/// Protected, so subclasses can adopt an existing Java object; the transfer argument
		/// decides who owns the reference.
		/// </summary>
		protected JCFullScreenActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe JCFullScreenActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
					// Using GetType() lets a subclass create a Java object of its own type rather
					// than this base type.
					o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
