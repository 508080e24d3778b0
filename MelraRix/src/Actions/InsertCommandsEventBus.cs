// Binding of the Java class sdk.insert.io.actions.InsertCommandsEventBus and its nested Parameter (the binding names it; its generated file was missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertCommandsEventBus']"
	[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandsEventBus", DoNotGenerateAcw=true)]
	public sealed partial class InsertCommandsEventBus : global::Java.Lang.Object {
		/// <summary>
		/// Peer members of the outer class; the nested Parameter declares its own _members, which
		/// hides this one inside Parameter.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandsEventBus", typeof (InsertCommandsEventBus));

		/// <summary>
		/// Handle of the Java class read through _members; new hides the base class member of the
		/// same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Java.Lang.Object goes through these members for field, method and constructor calls
			// on this class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, this lets Java.Lang.Object tell a call on this exact
			// type from one on a managed subclass; the class is sealed, so only the former occurs.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; it is internal, so code outside the assembly cannot
		/// construct one directly.
		/// </summary>
		internal InsertCommandsEventBus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertCommandsEventBus.Parameter']"
		[global::Android.Runtime.Register ("sdk/insert/io/actions/InsertCommandsEventBus$Parameter", DoNotGenerateAcw=true)]
		public sealed partial class Parameter : global::Java.Lang.Object {
			/// <summary>
			/// Java names a nested class Outer$Inner, so Parameter is registered and looked up as
			/// InsertCommandsEventBus$Parameter; within Parameter, _members means this field, not
			/// the outer one.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertCommandsEventBus$Parameter", typeof (Parameter));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Refers to Parameter's own _members, so its JNI calls target the nested Java
				// class.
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
			/// Same ownership rule as the outer constructor: transfer says whether the JNI
			/// reference passed in is taken over.
			/// </summary>
			internal Parameter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
