// Binding of the Java class sdk.insert.io.utilities.script.JavascriptRunner and its nested InsertContext (the binding names it; its generated file was missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Utilities.Script {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.utilities.script']/class[@name='JavascriptRunner']"
	[global::Android.Runtime.Register ("sdk/insert/io/utilities/script/JavascriptRunner", DoNotGenerateAcw=true)]
	public sealed partial class JavascriptRunner : global::Java.Lang.Object {
		/// <summary>
		/// Peer members of the outer Java class; InsertContext below keeps its own, and inside it
		/// _members means that one.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/utilities/script/JavascriptRunner", typeof (JavascriptRunner));

		internal static new IntPtr class_ref {
			get {
				// JNI handle for JavascriptRunner, read through the peer members on each access.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The member table Java.Lang.Object calls this class's Java fields and methods
			// through.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The threshold class and type feed the check in Java.Lang.Object that picks
			// non-virtual JNI calls for managed subclasses; this class is sealed, so it never
			// does.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java JavascriptRunner; transfer says whether the JNI reference passed
		/// in is taken over.
		/// </summary>
		internal JavascriptRunner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.utilities.script']/class[@name='JavascriptRunner.InsertContext']"
		[global::Android.Runtime.Register ("sdk/insert/io/utilities/script/JavascriptRunner$InsertContext", DoNotGenerateAcw=true)]
		public sealed partial class InsertContext : global::Java.Lang.Object {
			/// <summary>
			/// Registered as JavascriptRunner$InsertContext because Java names a nested class by
			/// joining the outer and inner names with a dollar sign; the C# nesting alone tells JNI
			/// nothing.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/utilities/script/JavascriptRunner$InsertContext", typeof (InsertContext));

			internal static new IntPtr class_ref {
				get {
					// Resolves to InsertContext's own table, so this is the nested class's handle,
					// not the outer one.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// InsertContext's class handle serves as the threshold; this class is sealed as
				// well.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Follows the same wrapping rule as the outer constructor, for Java InsertContext
			/// objects.
			/// </summary>
			internal InsertContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
