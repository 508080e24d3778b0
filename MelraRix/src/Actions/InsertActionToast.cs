/*
 * Wraps a Java action that builds an Android Toast from a text and a length taken from the nested
 * ToastLength enum. The constructor creates the Java object, and GetToast asks Java to build the
 * Toast for a given Context. A managed subclass can override GetToast and have Java call it back
 * through the registered handler. ToastLength mirrors a Java enum whose constants also carry an
 * int field that can be changed.
 */
using System;
using Android.Runtime;
using Java.Interop;

using AndroidToast = Android.Widget.Toast;
using Android.Content;

namespace MelraRix.Actions {
	[Register("sdk/insert/io/actions/InsertActionToast", DoNotGenerateAcw = true)]
	public class InsertActionToast : InsertAction {

		/// <summary>
		/// This class has its own member table, so keys here resolve against the toast class rather
		/// than against InsertAction.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/actions/InsertActionToast", typeof(InsertActionToast));

		private static Delegate cb_getToast_Landroid_content_Context_;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance for the runtime and does not create a new toast action.
		/// </summary>
		protected InsertActionToast(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Ljava/lang/String;Lsdk/insert/io/actions/InsertActionToast$ToastLength;)V", "")]
		public unsafe InsertActionToast(string text, ToastLength length)
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Ljava/lang/String;Lsdk/insert/io/actions/InsertActionToast$ToastLength;)V";

			// Skips creation when the runtime has already bound a Java object to this peer.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr nativeText = JNIEnv.NewString(text);
			try
			{
				// Two argument slots in the order of the Java signature: the text, then the length
				// constant or a Java null.
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(nativeText);
				args[1] = new JniArgumentValue(length == null ? IntPtr.Zero : length.Handle);
				JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
				SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			}
			finally
			{
				// Only the temporary string reference is deleted here. The length handle belongs
				// to its ToastLength wrapper.
				JNIEnv.DeleteLocalRef(nativeText);
			}
		}

		/// <summary>
		/// Built once on first use and handed to the runtime through the third Register argument of
		/// GetToast, so Java calls reach managed overrides.
		/// </summary>
		private static Delegate GetGetToast_Landroid_content_Context_Handler()
		{
			if (cb_getToast_Landroid_content_Context_ == null)
				cb_getToast_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_GetToast_Landroid_content_Context_));
			return cb_getToast_Landroid_content_Context_;
		}

		/// <summary>
		/// Both incoming handles are looked up without taking ownership, since Java still holds
		/// them. The Toast from the managed GetToast goes back to Java as a new local reference.
		/// </summary>
		private static IntPtr n_GetToast_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var self = GetObject<InsertActionToast>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var context = GetObject<Context>(native_context, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(self.GetToast(context));
		}

		[Register("getToast", "(Landroid/content/Context;)Landroid/widget/Toast;", "GetGetToast_Landroid_content_Context_Handler")]
		public virtual unsafe AndroidToast GetToast(Context context)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : context.Handle);
			// A virtual call, so a Java or managed override of getToast runs. A null context is
			// passed as a Java null.
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getToast.(Landroid/content/Context;)Landroid/widget/Toast;", this, args);
			return GetObject<AndroidToast>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register("sdk/insert/io/actions/InsertActionToast$ToastLength", DoNotGenerateAcw = true)]
		public sealed class ToastLength : Java.Lang.Enum {

			private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/actions/InsertActionToast$ToastLength", typeof(ToastLength));

			[Register("LONG")]
			public static ToastLength Long
			{
				get { return GetObject<ToastLength>(_members.StaticFields.GetObjectValue("LONG.Lsdk/insert/io/actions/InsertActionToast$ToastLength;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("SHORT")]
			public static ToastLength Short
			{
				get { return GetObject<ToastLength>(_members.StaticFields.GetObjectValue("SHORT.Lsdk/insert/io/actions/InsertActionToast$ToastLength;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Reads and writes the Java instance field directly. Each enum constant is one shared
			/// Java object, so setting Length on a constant changes it for every user of that
			/// constant.
			/// </summary>
			[Register("length")]
			public int Length
			{
				get { return _members.InstanceFields.GetInt32Value("length.I", this); }
				set { _members.InstanceFields.SetValue("length.I", this, value); }
			}

			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so ToastLength values come only from the Java constants.
			/// </summary>
			internal ToastLength(IntPtr javaReference, JniHandleOwnership transfer)
				: base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Standard Java enum lookup, which throws for a name matching no constant. The name
			/// string is freed in finally as in the other methods.
			/// </summary>
			[Register("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionToast$ToastLength;", "")]
			public static unsafe ToastLength ValueOf(string name)
			{
				IntPtr nativeName = JNIEnv.NewString(name);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeName);
					JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionToast$ToastLength;", args);
					return GetObject<ToastLength>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(nativeName);
				}
			}

			[Register("values", "()[Lsdk/insert/io/actions/InsertActionToast$ToastLength;", "")]
			public static ToastLength[] Values()
			{
				// Copies the Java array of constants into a managed array and releases the Java
				// reference.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lsdk/insert/io/actions/InsertActionToast$ToastLength;", null);
				return (ToastLength[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(ToastLength));
			}
		}
	}
}
