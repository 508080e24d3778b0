// Binding of the Java class sdk.insert.io.actions.configurations.CachingPolicy (the binding names it; its generated file was missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions.Configurations {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.actions.configurations']/class[@name='CachingPolicy']"
	[global::Android.Runtime.Register ("sdk/insert/io/actions/configurations/CachingPolicy", DoNotGenerateAcw=true)]
	public sealed partial class CachingPolicy : global::Java.Lang.Object {
		/// <summary>
		/// Ties the JNI class name to this type; DoNotGenerateAcw tells the build to write no
		/// Android callable wrapper, since the Java class already exists.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/configurations/CachingPolicy", typeof (CachingPolicy));

		/// <summary>
		/// The class handle is read through _members; new hides the base class's class_ref, so
		/// CachingPolicy.class_ref gives this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Java.Lang.Object resolves this class's fields, methods and constructors through the
			// member table returned here.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether the wrapper takes over
		/// the given JNI reference, and being internal it cannot be called from outside the
		/// assembly.
		/// </summary>
		internal CachingPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
