/*
 * Exposes a Java push-handling class to .NET through JNI. Four string constants mirror fields of
 * the Java class. One shared members table resolves the Java class, and every property and call
 * goes through it. Each static method puts its single argument into a stack-allocated JNI argument
 * array, sending a zero handle for null, and then invokes the Java static method by name and
 * signature. The public constructor creates a Java object only when no handle is attached yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.melrarix']/class[@name='InsertPushHandler']"
	[global::Android.Runtime.Register ("sdk/insert/io/InsertPushHandler", DoNotGenerateAcw=true)]
	public sealed class InsertPushHandler : global::Java.Lang.Object {

		[Register ("NOTIFICATION_CHANNEL_DEFAULT_NAME")]
		public const string NotificationChannelDefaultName = "Notifications";

		[Register ("NOTIFICATION_CHANNEL_ID")]
		public const string NotificationChannelId = "pendo_notification_channel_id";

		[Register ("NOTIFICATION_CORDOVA_JSON_ADDITIONAL_DATA_KEY")]
		public const string NotificationCordovaJsonAdditionalDataKey = "additionalData";

		[Register ("NOTIFICATION_JSON_DATA_KEY")]
		public const string NotificationJsonDataKey = "pinpoint.jsonBody";

		/// <summary>
		/// This members table serves class_ref, the overrides and every method call. It names the
		/// same Java class as the Register attribute above, so member lookups and type mapping
		/// refer to one class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/InsertPushHandler", typeof (InsertPushHandler));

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
		/// Wraps a Java object that already exists. The transfer argument says whether this wrapper
		/// takes over the JNI reference.
		/// </summary>
		internal InsertPushHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe InsertPushHandler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached, returning here keeps a second Java instance from
			// being created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
					// Passing this.GetType() makes the Java object for the actual runtime type.
					// SetHandle takes over the local reference before FinishCreateInstance
					// completes the "()V" construction.
					o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix']/class[@name='InsertPushHandler']/method[@name='createNotificationChannelIfNeeded' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("createNotificationChannelIfNeeded", "(Landroid/content/Context;)V", "")]
		public static unsafe void CreateNotificationChannelIfNeeded (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The lookup key joins the Java method name and its JNI signature with a dot, so
				// both must match the Java declaration.
				_members.StaticMethods.InvokeVoidMethod ("createNotificationChannelIfNeeded.(Landroid/content/Context;)V", __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix']/class[@name='InsertPushHandler']/method[@name='handleInsertPush' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("handleInsertPush", "(Ljava/lang/Object;)V", "")]
		public static unsafe void HandleInsertPush (global::Java.Lang.Object p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is again sent as a zero handle; any Java object fits, since the
				// signature takes java.lang.Object.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.StaticMethods.InvokeVoidMethod ("handleInsertPush.(Ljava/lang/Object;)V", __args);
			} finally {
			}
		}
	}
}
