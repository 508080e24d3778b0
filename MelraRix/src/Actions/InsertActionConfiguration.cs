/*
 * Exposes a Java configuration object to C#: every property and method forwards to a Java member
 * through the shared JniPeerMembers table. Each member is addressed by a "name.signature" string
 * that must match the Java declaration exactly. Values live on the Java object, and the wrapper
 * holds only a handle, so nothing is cached between calls. Object results come back as local
 * references; GetObject wraps each one in a managed peer and releases the reference. InsertDelay
 * is the one member Java can call back into, so a managed subclass can override it. The nested
 * InsertMode mirrors a Java enum in the same way.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions
{
	/// <summary>
	/// Binds this class to the Java class named here. DoNotGenerateAcw means no Java wrapper class
	/// is produced for this type, so that Java class must already be present at runtime.
	/// </summary>
	[Register("sdk/insert/io/actions/InsertActionConfiguration", DoNotGenerateAcw = true)]
	public class InsertActionConfiguration : Java.Lang.Object
	{
		/// <summary>
		/// These key constants are copies of Java static fields, each named in its Register
		/// attribute. Callers get the literal values inlined at compile time, so they stay correct
		/// only while they equal the Java side.
		/// </summary>
		[Register("INSERT_CACHING_POLICY")]
		public const string InsertCachingPolicy = "cachingPolicy";

		[Register("INSERT_SCREEN_CONTENT")]
		public const string InsertScreenContent = "content";

		[Register("INSERT_SCREEN_ID")]
		public const string InsertScreenId = "id";

		[Register("INSERT_SCREEN_WIDGET")]
		public const string InsertScreenWidget = "widget";

		[Register("INSERT_SCREEN_WIDGET_PROPERTIES")]
		public const string InsertScreenWidgetProperties = "properties";

		[Register("INSERT_TRANSITION")]
		public const string InsertTransition = "transition";

		[Register("MULTIPLE_SHOWS")]
		public const string MultipleShows = "multiple";

		/// <summary>
		/// Resolves the Java class and caches member IDs. Every call below goes through this table
		/// by its "name.signature" key, so a mistyped key shows up only when that member is used.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/actions/InsertActionConfiguration", typeof(InsertActionConfiguration));

		/// <summary>
		/// Holds the delegate Java uses to call a managed override of getInsertDelay.
		/// GetGetInsertDelayHandler creates it on first need.
		/// </summary>
		private static Delegate cb_getInsertDelay;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer argument
		/// says whether the wrapper takes over the given reference.
		/// </summary>
		protected InsertActionConfiguration(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public InsertActionConfiguration()
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";

			// A handle is already set when the Java side created the object first and the runtime
			// built this peer for it. Returning here avoids making a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split into steps. StartCreateInstance yields the Java object for the
			// runtime type, so a managed subclass gets its own counterpart. SetHandle adopts the
			// local reference as one this wrapper owns. FinishCreateInstance completes
			// construction, so both calls must use the same signature.
			JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
			SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, null);
		}

		public global::MelraRix.Actions.Configurations.CachingPolicy CachingPolicy
		{
			[Register("getCachingPolicy", "()Lsdk/insert/io/actions/configurations/CachingPolicy;", "")]
			get
			{
				// The nonvirtual call runs this class's Java implementation even when the Java
				// object's class overrides getCachingPolicy. A Java null becomes a C# null.
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getCachingPolicy.()Lsdk/insert/io/actions/configurations/CachingPolicy;", this, null);
				return GetObject<global::MelraRix.Actions.Configurations.CachingPolicy>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The Has and Is flags are read from Java on every access, with one JNI call per read and
		/// no caching.
		/// </summary>
		public bool HasBannerView
		{
			[Register("hasBannerView", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("hasBannerView.()Z", this, null); }
		}

		public bool HasImageView
		{
			[Register("hasImageView", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("hasImageView.()Z", this, null); }
		}

		public bool HasTooltipView
		{
			[Register("hasTooltipView", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("hasTooltipView.()Z", this, null); }
		}

		public bool HasVideoView
		{
			[Register("hasVideoView", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("hasVideoView.()Z", this, null); }
		}

		/// <summary>
		/// The runtime finds this method through the third Register argument of InsertDelay when a
		/// managed subclass overrides it. The delegate is built once and reused.
		/// </summary>
		private static Delegate GetGetInsertDelayHandler()
		{
			if (cb_getInsertDelay == null)
				cb_getInsertDelay = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetInsertDelay));
			return cb_getInsertDelay;
		}

		/// <summary>
		/// Java calls to getInsertDelay on a managed subclass arrive here. The method looks up the
		/// peer without taking ownership of the Java this pointer and runs the possibly overridden
		/// property. It then hands Java a new local reference to the result.
		/// </summary>
		private static IntPtr n_GetInsertDelay(IntPtr jnienv, IntPtr native__this)
		{
			var self = GetObject<InsertActionConfiguration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(self.InsertDelay);
		}

		/// <summary>
		/// Unlike the other getters, this one is virtual and uses a virtual Java call, so overrides
		/// on either side take effect.
		/// </summary>
		public virtual global::MelraRix.Actions.Configurations.InsertTypeValue InsertDelay
		{
			[Register("getInsertDelay", "()Lsdk/insert/io/actions/configurations/InsertTypeValue;", "GetGetInsertDelayHandler")]
			get
			{
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getInsertDelay.()Lsdk/insert/io/actions/configurations/InsertTypeValue;", this, null);
				return GetObject<global::MelraRix.Actions.Configurations.InsertTypeValue>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public bool IsChangeText
		{
			[Register("isChangeText", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("isChangeText.()Z", this, null); }
		}

		public bool IsMultipleShows
		{
			[Register("isMultipleShows", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("isMultipleShows.()Z", this, null); }
		}

		public InsertMode Mode
		{
			[Register("getMode", "()Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", "")]
			get
			{
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getMode.()Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", this, null);
				return GetObject<InsertMode>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public int Priority
		{
			[Register("getPriority", "()I", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualInt32Method("getPriority.()I", this, null); }
		}

		public global::MelraRix.Actions.Configurations.InsertTypeValue Timeout
		{
			[Register("getTimeout", "()Lsdk/insert/io/actions/configurations/InsertTypeValue;", "")]
			get
			{
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getTimeout.()Lsdk/insert/io/actions/configurations/InsertTypeValue;", this, null);
				return GetObject<global::MelraRix.Actions.Configurations.InsertTypeValue>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register("getTransition", "(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition;", "")]
		public unsafe global::MelraRix.Actions.Configurations.InsertTransition GetTransition(string name)
		{
			// The Java string is a local reference owned by this call. The finally block deletes
			// it even when the Java method throws, so repeated calls do not fill the local
			// reference table.
			IntPtr nativeName = JNIEnv.NewString(name);
			try
			{
				// One argument slot on the stack, passed by pointer to the JNI invocation.
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(nativeName);
				JniObjectReference result = _members.InstanceMethods.InvokeNonvirtualObjectMethod("getTransition.(Ljava/lang/String;)Lsdk/insert/io/actions/configurations/InsertTransition;", this, args);
				return GetObject<global::MelraRix.Actions.Configurations.InsertTransition>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeName);
			}
		}

		[Register("matchMainWidgetName", "(Ljava/lang/String;)Z", "")]
		public unsafe bool MatchMainWidgetName(string widgetName)
		{
			// Same string handling as GetTransition. Only a boolean comes back, so no result
			// reference needs wrapping.
			IntPtr nativeWidgetName = JNIEnv.NewString(widgetName);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(nativeWidgetName);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("matchMainWidgetName.(Ljava/lang/String;)Z", this, args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeWidgetName);
			}
		}

		/// <summary>
		/// Managed mirror of a Java enum nested in the configuration class. Its constants are Java
		/// objects that are fetched, not defined, here.
		/// </summary>
		[Register("sdk/insert/io/actions/InsertActionConfiguration$InsertMode", DoNotGenerateAcw = true)]
		public sealed class InsertMode : Java.Lang.Enum
		{
			private static readonly JniPeerMembers _members = new XAPeerMembers("sdk/insert/io/actions/InsertActionConfiguration$InsertMode", typeof(InsertMode));

			/// <summary>
			/// Each access reads the Java static field again and wraps the result through
			/// GetObject.
			/// </summary>
			[Register("BLOCKING")]
			public static InsertMode Blocking
			{
				get { return GetObject<InsertMode>(_members.StaticFields.GetObjectValue("BLOCKING.Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[Register("NON_BLOCKING")]
			public static InsertMode NonBlocking
			{
				get { return GetObject<InsertMode>(_members.StaticFields.GetObjectValue("NON_BLOCKING.Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;").Handle, JniHandleOwnership.TransferLocalRef); }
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
			/// Internal, so instances arise only by wrapping existing Java constants.
			/// </summary>
			internal InsertMode(IntPtr javaReference, JniHandleOwnership transfer)
				: base(javaReference, transfer)
			{
			}

			[Register("equals", "(Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;)Z", "")]
			public unsafe bool Equals(InsertMode other)
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null argument is sent as a Java null, and the Java method decides the result.
				args[0] = new JniArgumentValue(other == null ? IntPtr.Zero : other.Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod("equals.(Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;)Z", this, args);
			}

			/// <summary>
			/// Get and ValueOf are both static lookups by name and differ only in which Java method
			/// they call.
			/// </summary>
			[Register("get", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", "")]
			public static unsafe InsertMode Get(string name)
			{
				IntPtr nativeName = JNIEnv.NewString(name);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeName);
					JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("get.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", args);
					return GetObject<InsertMode>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(nativeName);
				}
			}

			/// <summary>
			/// ValueOf is the standard Java enum method, which throws for a name that matches no
			/// constant.
			/// </summary>
			[Register("valueOf", "(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", "")]
			public static unsafe InsertMode ValueOf(string name)
			{
				IntPtr nativeName = JNIEnv.NewString(name);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(nativeName);
					JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", args);
					return GetObject<InsertMode>(result.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(nativeName);
				}
			}

			[Register("values", "()[Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", "")]
			public static InsertMode[] Values()
			{
				// GetArray copies the Java array into a managed array of wrappers and releases the
				// Java reference.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lsdk/insert/io/actions/InsertActionConfiguration$InsertMode;", null);
				return (InsertMode[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(InsertMode));
			}
		}
	}
}
