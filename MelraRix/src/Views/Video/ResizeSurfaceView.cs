using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Video
{
	/// <summary>
	/// <para>Calcule le ratio du SurfaceView en fonction de son fond vidéo et de son texte et le paramètre dans le cadre d'une vidéo ou d'un insert</para>
	/// </summary>
	/// <remarks>
	///  <para>SurfaceView qui calcule son ratio en fonction de sa vidéo ainsi que de son texte</para>
	/// </remarks>
	[global::Android.Runtime.Register ("sdk/insert/io/views/video/ResizeSurfaceView", DoNotGenerateAcw=true)]
	public class ResizeSurfaceView : global::Android.Views.SurfaceView {
		/// <summary>
		/// The hidden base class_ref is replaced so that lookups through this type resolve to the
		/// ResizeSurfaceView Java class rather than to SurfaceView.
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
		/// ThresholdClass and ThresholdType let the binding runtime tell an instance of exactly
		/// this type apart from a managed subclass, whose overrides must then be reached through
		/// virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// The runtime calls this constructor to wrap a Java object that already exists. It must
		/// stay, or instances created on the Java side (for example inflated from XML) cannot get a
		/// managed peer.
		/// </summary>
		protected ResizeSurfaceView (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// <para>Constructeur de ResizeSurfaceView - va utiliser les mêmes paramètres que SurfaceView lors de son initialisation</para>
		/// </summary>
		/// <java-name>
		/// ResizeSurfaceView
		/// </java-name>
		/// <remarks>
		/// <para>Constructeur de ResizeSurfaceView - va utiliser les mêmes paramètres que SurfaceView lors de son initialisation</para>
		/// </remarks>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ResizeSurfaceView (global::Android.Content.Context? p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java peer was already created, for instance through a
			// subclass or during activation from Java. Building a second one would leak it and
			// break the pairing between the two objects.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// GetType() rather than the literal class means a managed subclass gets its own
				// Java wrapper type created, so its overrides are reachable from Java.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// The handle must be set before FinishCreateInstance runs the Java constructor.
				// Any callback into managed code during that constructor then finds this peer
				// instead of creating another.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}
		/// <summary>
		/// <para>Constructeur de ResizeSurfaceView - va utiliser les mêmes paramètres que SurfaceView lors de son initialisation</para>
		/// </summary>
		/// <java-name>
		/// ResizeSurfaceView
		/// </java-name>
		/// <remarks>
		/// <para>Constructeur de ResizeSurfaceView - va utiliser les mêmes paramètres que SurfaceView lors de son initialisation</para>
		/// </remarks>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe ResizeSurfaceView (global::Android.Content.Context? p0, global::Android.Util.IAttributeSet? p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The same guard as the one-argument constructor: an existing peer means there is
			// nothing left to create.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A null attribute set is passed to Java as null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
			}
		}
		
		/// <summary>
		/// This JNI name must match the Register attribute exactly, or the class lookup fails when
		/// the type is first used.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/views/video/ResizeSurfaceView", typeof (ResizeSurfaceView));
	}
}
