/*
 * Binds a Java ImageButton subclass that also implements View.OnClickListener, together with its
 * nested Builder. C# code gets a button either from the public constructor or by creating a
 * Builder, optionally chaining WithMargins, which returns a Builder, and calling Create.
 * RemoveActiveInstances and SetVisibility are static and act through the Java class, not through
 * one button. Every call marshals its arguments into a stack-allocated JniArgumentValue array,
 * dispatches through the class's own _members table by Java name plus JNI signature, and wraps any
 * returned object with TransferLocalRef. The string constants are compile-time values, so C#
 * callers read them without any JNI call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Views.Listener
{
	/// <summary>
	/// <para>Un FloatingListenerButton est un ImageButton qui peut être placé sur n'importe quel FrameLayout de l'application afin d'y voir le statut de l'appareil Insert (connecté, déconnecté, en mode capture de données, etc.)</para>
	/// </summary>
	/// <java-name>
	/// sdk/insert/io/views/listener/FloatingListenerButton
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/listener/FloatingListenerButton", DoNotGenerateAcw=true)]
	public sealed class FloatingListenerButton : global::Android.Widget.ImageButton, global::Android.Views.View.IOnClickListener {
		/// <java-name>
		/// INSERT_CAPTURE_BUTTON_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("INSERT_CAPTURE_BUTTON_DESCRIPTION")]
		public const string InsertCaptureButtonDescription = "insert_capture_button";
		/// <java-name>
		/// INSERT_PAIRED_CONNECTED_BUTTON_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("INSERT_PAIRED_CONNECTED_BUTTON_DESCRIPTION")]
		public const string InsertPairedConnectedButtonDescription = "insert_paired_connected_button";
		/// <java-name>
		/// INSERT_PAIRED_DISCONNECTED_BUTTON_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("INSERT_PAIRED_DISCONNECTED_BUTTON_DESCRIPTION")]
		public const string InsertPairedDisconnectedButtonDescription = "insert_paired_disconnected_button";
		/// <java-name>
		/// INSERT_TEST_MODE_CONNECTED_BUTTON_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("INSERT_TEST_MODE_CONNECTED_BUTTON_DESCRIPTION")]
		public const string InsertTestModeConnectedButtonDescription = "insert_test_mode_connected_button";
		/// <java-name>
		/// INSERT_TEST_MODE_DISCONNECTED_BUTTON_DESCRIPTION
		/// </java-name>
		[global::Android.Runtime.Register ("INSERT_TEST_MODE_DISCONNECTED_BUTTON_DESCRIPTION")]
		public const string InsertTestModeDisconnectedButtonDescription = "insert_test_mode_disconnected_button";
		/// <summary>
		/// JNI handle of the Java button class, resolved through _members.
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
		/// ThresholdClass and ThresholdType give the base ImageButton the Java class and managed
		/// type this wrapper is bound to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Internal, so outside code cannot use it to wrap a raw handle; C# callers go through
		/// Builder.Create or the public constructor.
		/// </summary>
		internal FloatingListenerButton (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// <para>Le constructeur de FloatingListenerButton</para>
		/// </summary>
		/// <java-name>
		/// FloatingListenerButton
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FloatingListenerButton () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, so no second button is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses the no-argument Java constructor, so no Context is passed from C#;
				// SetHandle must adopt the reference before FinishCreateInstance is called with
				// this.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		/// <java-name>
		/// flashFinished
		/// </java-name>
		[global::Android.Runtime.Register ("flashFinished", "()V", "")]
		public unsafe void FlashFinished ()
		{
			try {
				// Forwards to the Java flashFinished with no arguments; any change to the button's
				// state happens on the Java side.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("flashFinished.()V", this, null);
			} finally {
			}
		}
		/// <java-name>
		/// onClick
		/// </java-name>
		[global::Android.Runtime.Register ("onClick", "(Landroid/view/View;)V", "")]
		public unsafe void OnClick (global::Android.Views.View? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The clicked view is passed as its handle, or as zero when p0 is null, in which
				// case the Java onClick receives null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onClick.(Landroid/view/View;)V", this, __args);
			} finally {
			}
		}
		/// <java-name>
		/// setVisibility
		/// </java-name>
		[global::Android.Runtime.Register ("setVisibility", "(Z)V", "")]
		public static unsafe void SetVisibility (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Static, so the flag goes to the Java class rather than to this or any single
				// button; the (Z)V signature makes it a different Java method from the View
				// visibility setter that takes an int.
				__args [0] = new JniArgumentValue (p0);
				_members.StaticMethods.InvokeVoidMethod ("setVisibility.(Z)V", __args);
			} finally {
			}
		}
		/// <java-name>
		/// unsubscribeObservables
		/// </java-name>
		[global::Android.Runtime.Register ("unsubscribeObservables", "()V", "")]
		public unsafe void UnsubscribeObservables ()
		{
			try {
				// Forwards to the Java unsubscribeObservables with no arguments; nothing is passed
				// or returned.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("unsubscribeObservables.()V", this, null);
			} finally {
			}
		}
		
		/// <summary>
		/// Binds the outer Java class name to FloatingListenerButton; Builder keeps a separate
		/// table of the same name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/views/listener/FloatingListenerButton", typeof (FloatingListenerButton));
		/// <summary>
		/// <para>Builder permettant de construire un FloatingListenerButton</para>
		/// </summary>
		/// <java-name>
		/// sdk/insert/io/views/listener/FloatingListenerButton$Builder
		/// </java-name>
		[global::Android.Runtime.Register ("sdk/insert/io/views/listener/FloatingListenerButton$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// JNI handle of the nested Java Builder class, read from Builder's own _members.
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
			/// Lets the runtime wrap an existing Java Builder without creating a new one.
			/// </summary>
			internal Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			/// <summary>
			/// <para>Construit un nouvel objet Builder contenant les propriétés de base pour un FloatingListenerButton vide</para>
			/// </summary>
			/// <java-name>
			/// Builder
			/// </java-name>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java builder is already attached, so none is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Creates an empty Java builder; margins are set afterwards through
					// WithMargins before calling Create.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}
			/// <summary>
			/// <para>Construit une instance du FloatingListenerButton à partir des propriétés courantes dans le Builder.</para>
			/// </summary>
			/// <returns>
			/// <para>Retourne cette instance du FloatingListenerButton que vous venez de construire</para>
			/// </returns>
			/// <java-name>
			/// create
			/// </java-name>
			[global::Android.Runtime.Register ("create", "()Lsdk/insert/io/views/listener/FloatingListenerButton;", "")]
			public unsafe global::MelraRix.Views.Listener.FloatingListenerButton? Create ()
			{
				try {
					// Each call asks the Java create method for a button and wraps the reference
					// it returns; a null Java result becomes null here.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("create.()Lsdk/insert/io/views/listener/FloatingListenerButton;", this, null);
					return global::Java.Lang.Object.GetObject<global::MelraRix.Views.Listener.FloatingListenerButton?> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			/// <summary>
			/// <para> Retire les instances de FloatingListenerButton </para>
			/// </summary>
			/// <java-name>
			/// removeActiveInstances
			/// </java-name>
			[global::Android.Runtime.Register ("removeActiveInstances", "()V", "")]
			public static unsafe void RemoveActiveInstances ()
			{
				try {
					// Static, so it runs without any Builder instance; which buttons count as
					// active is decided on the Java side.
					_members.StaticMethods.InvokeVoidMethod ("removeActiveInstances.()V", null);
				} finally {
				}
			}
			/// <java-name>
			/// withMargins
			/// </java-name>
			[global::Android.Runtime.Register ("withMargins", "(IIII)Lsdk/insert/io/views/listener/FloatingListenerButton$Builder;", "")]
			public unsafe global::MelraRix.Views.Listener.FloatingListenerButton.Builder? WithMargins (int p0, int p1, int p2, int p3)
			{
				try {
					// The four margins go across as Java ints in parameter order p0 to p3,
					// matching (IIII); since all four share one type, swapped arguments still
					// compile and silently move margins.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (p0);
					__args [1] = new JniArgumentValue (p1);
					__args [2] = new JniArgumentValue (p2);
					__args [3] = new JniArgumentValue (p3);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("withMargins.(IIII)Lsdk/insert/io/views/listener/FloatingListenerButton$Builder;", this, __args);
					// The returned Builder allows chaining before Create; whether it is this same
					// builder or another one is decided by the Java side.
					return global::Java.Lang.Object.GetObject<global::MelraRix.Views.Listener.FloatingListenerButton.Builder?> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			
			/// <summary>
			/// Builder's own table, bound to the nested Java class name with its $ separator;
			/// inside Builder this field hides the outer class's _members.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/views/listener/FloatingListenerButton$Builder", typeof (global::MelraRix.Views.Listener.FloatingListenerButton.Builder));
		}
	}
}
