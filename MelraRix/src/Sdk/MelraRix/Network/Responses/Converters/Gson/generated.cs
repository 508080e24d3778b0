/*
 * Wraps one Java class, registered under a converters/gson path, as a managed peer, and tells the
 * runtime how Java class names in the sdk/insert/io packages map to managed types. The wrapper
 * exposes the Java class's static UTF_8 charset field. It sends all of its JNI member access
 * through one shared XAPeerMembers instance, keyed by the Java class name. __TypeRegistrations
 * gives TypeManager a list of package prefixes, each paired with a converter. When a managed type
 * is needed for a Java class name, that package's converter builds its name table on first use,
 * finds the entry and resolves the managed name with Type.GetType. Each table stays null until its
 * first lookup and is reused after that.
 */
using System;
using Android.Runtime;

namespace Sdk.MelraRix.Network.Responses.Converters.Gson {
	/// <summary>
	/// Ties this managed class to the Java class with that JNI name. DoNotGenerateAcw=true means no
	/// Android Callable Wrapper is emitted for it, so the Java class has to come from elsewhere in
	/// the app and this type only wraps its instances. The Java class takes one type parameter T,
	/// as stated below. The managed class is not generic, so T appears in no managed signature.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/converters/gson/InsertGsonRequestBodyConverter", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public sealed class InsertGsonRequestBodyConverter : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses.converters.gson']/class[@name='InsertGsonRequestBodyConverter']/field[@name='UTF_8']"
		[Register ("UTF_8")]
		public static global::Java.Nio.Charset.Charset Utf8 {
			// Each read of this property goes through JNI to the Java static field. The string
			// names the field and then gives its JNI type descriptor, java.nio.charset.Charset.
			// Both parts must match the Java field, or the lookup fails at run time instead of
			// returning a value.
			get {
				// TransferLocalRef hands the local reference from GetObjectValue to the returned
				// wrapper, which takes ownership of it. This getter therefore does not release the
				// reference itself, and repeated reads do not pile up local references.
				return global::Java.Lang.Object.GetObject<global::Java.Nio.Charset.Charset> (_members.StaticFields.GetObjectValue ("UTF_8.Ljava/nio/charset/Charset;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		// Raw JNI class handle for the wrapped Java class. It is taken from the same _members as
		// every other member here, so it always refers to the class named in the Register
		// attribute.
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Base Java.Lang.Object code uses this to find fields and methods. Returning the static
		// _members makes every instance share one per-class set of member lookups instead of
		// building its own.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// ThresholdClass and ThresholdType both report this class itself. Base-class code compares
		// them with an instance's actual class and type. The class is sealed and has no managed
		// subclass, so an instance's runtime type is always this one.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// Managed counterpart of ThresholdClass, taken from the same _members so the two always
		// describe the same type.
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Created once, when the type is first used. The JNI name here is the same string as in
		// the Register attribute, and the two must change together. If they differ, member lookups
		// and the type registration point at different Java classes.
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("sdk/insert/io/network/responses/converters/gson/InsertGsonRequestBodyConverter", typeof (InsertGsonRequestBodyConverter));
		// This constructor must be available to activate instances for (at least) the following reasons:
		//   - So the debugger can create proxy instances.
		//   - So that third-party libraries would have some way to create "wrapper" instances.
		internal InsertGsonRequestBodyConverter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
namespace Java.Interop {
	/// <summary>Acts as a placeholder for the JNI-name-to-CLR-type mapping for package 'sdk.melrarix'</summary>
	internal class __TypeRegistrations {
		/// <summary>
		/// One name table per Java package. Each field stays null until its lookup method first
		/// runs. Each entry has the form javaName:managedName. A nested Java class is written with
		/// '$' and a nested managed type with '/'.
		/// </summary>
		static string[]? package_sdk_melrarix_actions_mappings;
		static string[]? package_sdk_melrarix_actions_configurations_mappings;
		static string[]? package_sdk_melrarix_actions_handlers_mappings;
		static string[]? package_sdk_melrarix_actions_visual_manipulation_mappings;
		static string[]? package_sdk_melrarix_activities_mappings;
		static string[]? package_sdk_melrarix_events_mappings;
		static string[]? package_sdk_melrarix_mappings;
		static string[]? package_sdk_melrarix_listeners_mappings;
		static string[]? package_sdk_melrarix_listeners_views_mappings;
		static string[]? package_sdk_melrarix_logging_mappings;
		static string[]? package_sdk_melrarix_network_mappings;
		static string[]? package_sdk_melrarix_network_interfaces_mappings;
		static string[]? package_sdk_melrarix_network_responses_mappings;
		static string[]? package_sdk_melrarix_network_responses_validators_mappings;
		static string[]? package_sdk_melrarix_utilities_script_mappings;
		static string[]? package_sdk_melrarix_views_custom_mappings;
		static string[]? package_sdk_melrarix_views_inserts_mappings;
		static string[]? package_sdk_melrarix_views_listener_mappings;
		static string[]? package_sdk_melrarix_views_video_mappings;
		/// <summary>
		/// Registers every Java package prefix with TypeManager, together with the converter that
		/// resolves class names in that package. Only the prefix list and the delegates are built
		/// here. No name table is filled until a converter is first called.
		/// </summary>
		public static void RegisterPackages ()
		{
			// The two arrays are matched by position: the package name at index i is resolved only
			// by converter i. Adding, removing or reordering a package means editing both arrays
			// in step. Otherwise a package's classes are looked up in another package's table and
			// come back unresolved. For example, "sdk/insert/io" is at index 6 and must stay
			// paired with lookup_sdk_melrarix_package.
			global::Java.Interop.TypeManager.RegisterPackages(
				new string[]{"sdk/insert/io/actions", "sdk/insert/io/actions/configurations", "sdk/insert/io/actions/handlers", "sdk/insert/io/actions/visual_manipulation", "sdk/insert/io/activities", "sdk/insert/io/events", "sdk/insert/io", "sdk/insert/io/listeners", "sdk/insert/io/listeners/views", "sdk/insert/io/logging", "sdk/insert/io/network", "sdk/insert/io/network/interfaces", "sdk/insert/io/network/responses", "sdk/insert/io/network/responses/validators", "sdk/insert/io/utilities/script", "sdk/insert/io/views/custom", "sdk/insert/io/views/inserts", "sdk/insert/io/views/listener", "sdk/insert/io/views/video"},
				new global::System.Converter<string, global::System.Type>[]{
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_actions_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_actions_configurations_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_actions_handlers_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_actions_visual_manipulation_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_activities_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_events_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_listeners_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_listeners_views_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_logging_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_network_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_network_interfaces_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_network_responses_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_network_responses_validators_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_utilities_script_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_views_custom_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_views_inserts_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_views_listener_package),
					new global::System.Converter<string, global::System.Type>(lookup_sdk_melrarix_views_video_package),
				}
			);
		}

		/// <summary>
		/// Shared by every converter. LookupTypeMapping searches the given table for the exact Java
		/// name and returns the managed name after the colon. For example,
		/// "sdk/insert/io/activities/InsertGateActivity" in the activities table yields
		/// "MelraRix.Activities.InsertGateActivity", which is then passed to Type.GetType.
		/// </summary>
		static global::System.Type? Lookup (string[]? mappings, string javaType)
		{
			string t = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no entry ends here with null, so the caller sees that there is no
			// managed type rather than an exception.
			if (t is null)
				return null;
			// Type.GetType with a name that has no assembly part searches only the calling
			// assembly and the core library. It returns null rather than throwing when no such
			// type is found, so a listed but unloadable name also yields null.
			return global::System.Type.GetType (t);
		}

		/// <summary>
		/// Converter for the sdk/insert/io/actions prefix. klass is a full JNI name such as
		/// "sdk/insert/io/actions/InsertCommand$Builder", which maps to the nested managed type
		/// MelraRix.Actions.InsertCommand/Builder.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_actions_package (string klass)
		{
			// The table is built on the first call and kept in the static field, and later calls
			// reuse it. Two threads making the first call together may each build an array. Both
			// arrays hold the same entries, so whichever assignment wins, lookups give the same
			// result.
			if (package_sdk_melrarix_actions_mappings is null) {
				// Nesting can go several levels deep.
				// InsertCommandAction$InsertCommandGlobalAction$InsertInfoConsts becomes
				// InsertCommandAction/InsertCommandGlobalAction/InsertInfoConsts. A class left out
				// of this list resolves to null even though its package is registered.
				package_sdk_melrarix_actions_mappings = new string[] {
					"sdk/insert/io/actions/AppCommandHandler:MelraRix.Actions.AppCommandHandler",
					"sdk/insert/io/actions/AppTweakInsert:MelraRix.Actions.AppTweakInsert",
					"sdk/insert/io/actions/ElementBoundAction:MelraRix.Actions.ElementBoundAction",
					"sdk/insert/io/actions/InsertAction:MelraRix.Actions.InsertAction",
					"sdk/insert/io/actions/InsertAction$InsertActions:MelraRix.Actions.InsertAction/InsertActions",
					"sdk/insert/io/actions/InsertActionConfiguration:MelraRix.Actions.InsertActionConfiguration",
					"sdk/insert/io/actions/InsertActionConfiguration$InsertMode:MelraRix.Actions.InsertActionConfiguration/InsertMode",
					"sdk/insert/io/actions/InsertActionToast:MelraRix.Actions.InsertActionToast",
					"sdk/insert/io/actions/InsertActionToast$ToastLength:MelraRix.Actions.InsertActionToast/ToastLength",
					"sdk/insert/io/actions/InsertCommand:MelraRix.Actions.InsertCommand",
					"sdk/insert/io/actions/InsertCommand$Builder:MelraRix.Actions.InsertCommand/Builder",
					"sdk/insert/io/actions/InsertCommand$InsertCommandScope:MelraRix.Actions.InsertCommand/InsertCommandScope",
					"sdk/insert/io/actions/InsertCommandAction:MelraRix.Actions.InsertCommandAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandButtonAction:MelraRix.Actions.InsertCommandAction/InsertCommandButtonAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandFormAction:MelraRix.Actions.InsertCommandAction/InsertCommandFormAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction:MelraRix.Actions.InsertCommandAction/InsertCommandGlobalAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$InsertInfoConsts:MelraRix.Actions.InsertCommandAction/InsertCommandGlobalAction/InsertInfoConsts",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandGlobalAction$SendInsertGenericAnalyticsConsts:MelraRix.Actions.InsertCommandAction/InsertCommandGlobalAction/SendInsertGenericAnalyticsConsts",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandPageAction:MelraRix.Actions.InsertCommandAction/InsertCommandPageAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandPagerAction:MelraRix.Actions.InsertCommandAction/InsertCommandPagerAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioButtonAction:MelraRix.Actions.InsertCommandAction/InsertCommandRadioButtonAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandRadioGroupAction:MelraRix.Actions.InsertCommandAction/InsertCommandRadioGroupAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandRunnableAction:MelraRix.Actions.InsertCommandAction/InsertCommandRunnableAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandTextAction:MelraRix.Actions.InsertCommandAction/InsertCommandTextAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandVideoAction:MelraRix.Actions.InsertCommandAction/InsertCommandVideoAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertCommandViewGeneralAction:MelraRix.Actions.InsertCommandAction/InsertCommandViewGeneralAction",
					"sdk/insert/io/actions/InsertCommandAction$InsertInternalAction:MelraRix.Actions.InsertCommandAction/InsertInternalAction",
					"sdk/insert/io/actions/InsertCommandDispatcher:MelraRix.Actions.InsertCommandDispatcher",
					"sdk/insert/io/actions/InsertCommandDispatcher$PredefinedCommands:MelraRix.Actions.InsertCommandDispatcher/PredefinedCommands",
					"sdk/insert/io/actions/InsertCommandEventType:MelraRix.Actions.InsertCommandEventType",
					"sdk/insert/io/actions/InsertCommandEventType$AnalyticsEventType:MelraRix.Actions.InsertCommandEventType/AnalyticsEventType",
					"sdk/insert/io/actions/InsertCommandEventType$AppEventType:MelraRix.Actions.InsertCommandEventType/AppEventType",
					"sdk/insert/io/actions/InsertCommandEventType$FormEventType:MelraRix.Actions.InsertCommandEventType/FormEventType",
					"sdk/insert/io/actions/InsertCommandEventType$InsertPreparationEventType:MelraRix.Actions.InsertCommandEventType/InsertPreparationEventType",
					"sdk/insert/io/actions/InsertCommandEventType$PagerEventType:MelraRix.Actions.InsertCommandEventType/PagerEventType",
					"sdk/insert/io/actions/InsertCommandEventType$PagerPageEventType:MelraRix.Actions.InsertCommandEventType/PagerPageEventType",
					"sdk/insert/io/actions/InsertCommandEventType$SdkEventType:MelraRix.Actions.InsertCommandEventType/SdkEventType",
					"sdk/insert/io/actions/InsertCommandEventType$TextFieldEventType:MelraRix.Actions.InsertCommandEventType/TextFieldEventType",
					"sdk/insert/io/actions/InsertCommandEventType$UserEventType:MelraRix.Actions.InsertCommandEventType/UserEventType",
					"sdk/insert/io/actions/InsertCommandEventType$VideoEventType:MelraRix.Actions.InsertCommandEventType/VideoEventType",
					"sdk/insert/io/actions/InsertCommandParameterInjector:MelraRix.Actions.InsertCommandParameterInjector",
					"sdk/insert/io/actions/InsertCommandsAnalytics:MelraRix.Actions.InsertCommandsAnalytics",
					"sdk/insert/io/actions/InsertCommandsEventBus:MelraRix.Actions.InsertCommandsEventBus",
					"sdk/insert/io/actions/InsertCommandsEventBus$Parameter:MelraRix.Actions.InsertCommandsEventBus/Parameter",
					"sdk/insert/io/actions/InsertContentDescriptionManager:MelraRix.Actions.InsertContentDescriptionManager",
					"sdk/insert/io/actions/InsertPreparationManager:MelraRix.Actions.InsertPreparationManager",
					"sdk/insert/io/actions/InsertsChooser:MelraRix.Actions.InsertsChooser",
					"sdk/insert/io/actions/InsertsManager:MelraRix.Actions.InsertsManager",
					"sdk/insert/io/actions/InsertTapOnManager:MelraRix.Actions.InsertTapOnManager",
					"sdk/insert/io/actions/VisualAnimationManager:MelraRix.Actions.VisualAnimationManager",
					"sdk/insert/io/actions/VisualInsert:MelraRix.Actions.VisualInsert",
					"sdk/insert/io/actions/VisualInsert$VisualInsertType:MelraRix.Actions.VisualInsert/VisualInsertType",
					"sdk/insert/io/actions/VisualInsertManager:MelraRix.Actions.VisualInsertManager"
				};
			}
			// The field is filled by this point, since the branch above has just built the table
			// if it was still null.
			return Lookup (package_sdk_melrarix_actions_mappings, klass);
		}

		/// <summary>
		/// Converter for sdk/insert/io/actions/configurations. InsertTransition and its three
		/// nested classes each need their own entry, because a lookup matches only one exact Java
		/// name and never falls back to an outer class.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_actions_configurations_package (string klass)
		{
			if (package_sdk_melrarix_actions_configurations_mappings is null) {
				package_sdk_melrarix_actions_configurations_mappings = new string[] {
					"sdk/insert/io/actions/configurations/CachingPolicy:MelraRix.Actions.Configurations.CachingPolicy",
					"sdk/insert/io/actions/configurations/InsertCapping:MelraRix.Actions.Configurations.InsertCapping",
					"sdk/insert/io/actions/configurations/InsertGroup:MelraRix.Actions.Configurations.InsertGroup",
					"sdk/insert/io/actions/configurations/InsertGroup$InsertGroupType:MelraRix.Actions.Configurations.InsertGroup/InsertGroupType",
					"sdk/insert/io/actions/configurations/InsertTransition:MelraRix.Actions.Configurations.InsertTransition",
					"sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionDirection:MelraRix.Actions.Configurations.InsertTransition/InsertTransitionDirection",
					"sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionEffect:MelraRix.Actions.Configurations.InsertTransition/InsertTransitionEffect",
					"sdk/insert/io/actions/configurations/InsertTransition$InsertTransitionType:MelraRix.Actions.Configurations.InsertTransition/InsertTransitionType",
					"sdk/insert/io/actions/configurations/InsertTypeValue:MelraRix.Actions.Configurations.InsertTypeValue"
				};
			}
			return Lookup (package_sdk_melrarix_actions_configurations_mappings, klass);
		}

		/// <summary>
		/// Two-entry table using the same lazy pattern. For example,
		/// sdk/insert/io/actions/handlers/InsertGlobalCommandHandler maps to
		/// MelraRix.Actions.Handlers.InsertGlobalCommandHandler.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_actions_handlers_package (string klass)
		{
			if (package_sdk_melrarix_actions_handlers_mappings is null) {
				package_sdk_melrarix_actions_handlers_mappings = new string[] {
					"sdk/insert/io/actions/handlers/InsertCommandViewHandlerUtility:MelraRix.Actions.Handlers.InsertCommandViewHandlerUtility",
					"sdk/insert/io/actions/handlers/InsertGlobalCommandHandler:MelraRix.Actions.Handlers.InsertGlobalCommandHandler"
				};
			}
			return Lookup (package_sdk_melrarix_actions_handlers_mappings, klass);
		}

		/// <summary>
		/// The Java package segment visual_manipulation becomes the managed namespace segment
		/// VisualManipulation. Managed names here therefore cannot be made by copying the Java
		/// path, and each entry has to be written out as it stands.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_actions_visual_manipulation_package (string klass)
		{
			if (package_sdk_melrarix_actions_visual_manipulation_mappings is null) {
				package_sdk_melrarix_actions_visual_manipulation_mappings = new string[] {
					"sdk/insert/io/actions/visual_manipulation/ChangeTextAction:MelraRix.Actions.VisualManipulation.ChangeTextAction"
				};
			}
			return Lookup (package_sdk_melrarix_actions_visual_manipulation_mappings, klass);
		}

		/// <summary>
		/// Single-entry table, so any class name other than InsertGateActivity under this prefix
		/// yields null.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_activities_package (string klass)
		{
			if (package_sdk_melrarix_activities_mappings is null) {
				package_sdk_melrarix_activities_mappings = new string[] {
					"sdk/insert/io/activities/InsertGateActivity:MelraRix.Activities.InsertGateActivity"
				};
			}
			return Lookup (package_sdk_melrarix_activities_mappings, klass);
		}

		/// <summary>
		/// ConditionParam is listed twice: once nested in ConditionData as
		/// ConditionData$ConditionParam, and once as a top-level class. These are distinct Java
		/// names, so they are distinct keys that map to distinct managed types.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_events_package (string klass)
		{
			if (package_sdk_melrarix_events_mappings is null) {
				package_sdk_melrarix_events_mappings = new string[] {
					"sdk/insert/io/events/ActivityModel:MelraRix.Events.ActivityModel",
					"sdk/insert/io/events/ConditionData:MelraRix.Events.ConditionData",
					"sdk/insert/io/events/ConditionData$ConditionParam:MelraRix.Events.ConditionData/ConditionParam",
					"sdk/insert/io/events/ConditionData$ConditionType:MelraRix.Events.ConditionData/ConditionType",
					"sdk/insert/io/events/ConditionData$Operator:MelraRix.Events.ConditionData/Operator",
					"sdk/insert/io/events/ConditionParam:MelraRix.Events.ConditionParam",
					"sdk/insert/io/events/DirectLinkEventManager:MelraRix.Events.DirectLinkEventManager",
					"sdk/insert/io/events/EventConfiguration:MelraRix.Events.EventConfiguration",
					"sdk/insert/io/events/EventsManager:MelraRix.Events.EventsManager",
					"sdk/insert/io/events/EventsManager$EventsManagerNotReadyException:MelraRix.Events.EventsManager/EventsManagerNotReadyException",
					"sdk/insert/io/events/InsertEvent:MelraRix.Events.InsertEvent",
					"sdk/insert/io/events/InsertEvent$EventActions:MelraRix.Events.InsertEvent/EventActions",
					"sdk/insert/io/events/InsertEvent$EventTypes:MelraRix.Events.InsertEvent/EventTypes",
					"sdk/insert/io/events/PassiveTriggersListener:MelraRix.Events.PassiveTriggersListener",
					"sdk/insert/io/events/ScreenDisplayDurationManager:MelraRix.Events.ScreenDisplayDurationManager",
					"sdk/insert/io/events/TriggerPreference:MelraRix.Events.TriggerPreference",
					"sdk/insert/io/events/TriggerPreference$EventPreferenceOperator:MelraRix.Events.TriggerPreference/EventPreferenceOperator",
					"sdk/insert/io/events/TriggerPreference$EventPreferenceType:MelraRix.Events.TriggerPreference/EventPreferenceType",
					"sdk/insert/io/events/TriggerPreference$EventPreferenceValueType:MelraRix.Events.TriggerPreference/EventPreferenceValueType"
				};
			}
			return Lookup (package_sdk_melrarix_events_mappings, klass);
		}

		/// <summary>
		/// Covers the root prefix sdk/insert/io itself. This table holds only classes that sit
		/// directly in that package, while classes in subpackages are listed in the other tables.
		/// InsertOptions$Builder shows two levels of nesting: Insert/InsertOptions/Builder.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_package (string klass)
		{
			if (package_sdk_melrarix_mappings is null) {
				package_sdk_melrarix_mappings = new string[] {
					"sdk/insert/io/Insert:MelraRix.Insert",
					"sdk/insert/io/Insert$InsertInitParams:MelraRix.Insert/InsertInitParams",
					"sdk/insert/io/Insert$InsertOptions:MelraRix.Insert/InsertOptions",
					"sdk/insert/io/Insert$InsertOptions$Builder:MelraRix.Insert/InsertOptions/Builder",
					"sdk/insert/io/InsertPushHandler:MelraRix.InsertPushHandler"
				};
			}
			return Lookup (package_sdk_melrarix_mappings, klass);
		}

		/// <summary>
		/// Single-entry table for sdk/insert/io/listeners. The views subpackage has its own prefix
		/// and converter below.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_listeners_package (string klass)
		{
			if (package_sdk_melrarix_listeners_mappings is null) {
				package_sdk_melrarix_listeners_mappings = new string[] {
					"sdk/insert/io/listeners/ActivityLifeCycleListener:MelraRix.Listeners.ActivityLifeCycleListener"
				};
			}
			return Lookup (package_sdk_melrarix_listeners_mappings, klass);
		}

		/// <summary>
		/// Every entry here sits under listeners/views. Each entry maps a Java class name to a
		/// managed type of the same simple name in MelraRix.Listeners.Views.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_listeners_views_package (string klass)
		{
			if (package_sdk_melrarix_listeners_views_mappings is null) {
				package_sdk_melrarix_listeners_views_mappings = new string[] {
					"sdk/insert/io/listeners/views/HierarchyTreeChangeListener:MelraRix.Listeners.Views.HierarchyTreeChangeListener",
					"sdk/insert/io/listeners/views/InsertOnClickListener:MelraRix.Listeners.Views.InsertOnClickListener",
					"sdk/insert/io/listeners/views/InsertOnHierarchyChangeListener:MelraRix.Listeners.Views.InsertOnHierarchyChangeListener",
					"sdk/insert/io/listeners/views/InsertOnItemClickListener:MelraRix.Listeners.Views.InsertOnItemClickListener",
					"sdk/insert/io/listeners/views/InsertOnTouchListener:MelraRix.Listeners.Views.InsertOnTouchListener"
				};
			}
			return Lookup (package_sdk_melrarix_listeners_views_mappings, klass);
		}

		/// <summary>
		/// InsertLogger$Tree maps to the nested managed type InsertLogger/Tree. Looking up
		/// InsertLogger alone returns the outer type.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_logging_package (string klass)
		{
			if (package_sdk_melrarix_logging_mappings is null) {
				package_sdk_melrarix_logging_mappings = new string[] {
					"sdk/insert/io/logging/InsertLogger:MelraRix.Logging.InsertLogger",
					"sdk/insert/io/logging/InsertLogger$Tree:MelraRix.Logging.InsertLogger/Tree"
				};
			}
			return Lookup (package_sdk_melrarix_logging_mappings, klass);
		}

		/// <summary>
		/// The Java class SetupAction maps to the managed name SetupActions. Because the two names
		/// differ, the managed side must be copied as it stands and not derived from the Java name.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_network_package (string klass)
		{
			if (package_sdk_melrarix_network_mappings is null) {
				package_sdk_melrarix_network_mappings = new string[] {
					"sdk/insert/io/network/InsertRPC:MelraRix.Network.InsertRPC",
					"sdk/insert/io/network/InsertRPC$InsertRPCEnum:MelraRix.Network.InsertRPC/InsertRPCEnum",
					"sdk/insert/io/network/SetupAction:MelraRix.Network.SetupActions"
				};
			}
			return Lookup (package_sdk_melrarix_network_mappings, klass);
		}

		/// <summary>
		/// Only the nested GetAuthToken$GetAuthTokenResponse is listed. Its managed name is a
		/// single flattened type name, GetAuthTokenGetAuthTokenResponse, not a nested one. A lookup
		/// of the outer GetAuthToken class yields null.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_network_interfaces_package (string klass)
		{
			if (package_sdk_melrarix_network_interfaces_mappings is null) {
				package_sdk_melrarix_network_interfaces_mappings = new string[] {
					"sdk/insert/io/network/interfaces/GetAuthToken$GetAuthTokenResponse:MelraRix.Network.Interfaces.GetAuthTokenGetAuthTokenResponse",
					"sdk/insert/io/network/interfaces/HttpLoggingInterceptor:MelraRix.Network.Interfaces.HttpLoggingInterceptor"
				};
			}
			return Lookup (package_sdk_melrarix_network_interfaces_mappings, klass);
		}

		/// <summary>
		/// Fourteen entries. TriggerModel$Conditions is the only nested class, and it maps to
		/// TriggerModel/Conditions.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_network_responses_package (string klass)
		{
			if (package_sdk_melrarix_network_responses_mappings is null) {
				package_sdk_melrarix_network_responses_mappings = new string[] {
					"sdk/insert/io/network/responses/AuthTokenErrorResponse:MelraRix.Network.Responses.AuthTokenErrorResponse",
					"sdk/insert/io/network/responses/ConfigurationModel:MelraRix.Network.Responses.ConfigurationModel",
					"sdk/insert/io/network/responses/ElementConfigurationModel:MelraRix.Network.Responses.ElementConfigurationModel",
					"sdk/insert/io/network/responses/ElementModel:MelraRix.Network.Responses.ElementModel",
					"sdk/insert/io/network/responses/InitModel:MelraRix.Network.Responses.InitModel",
					"sdk/insert/io/network/responses/InsertModel:MelraRix.Network.Responses.InsertModel",
					"sdk/insert/io/network/responses/InsertRefModel:MelraRix.Network.Responses.InsertRefModel",
					"sdk/insert/io/network/responses/KillSwitchModel:MelraRix.Network.Responses.KillSwitchModel",
					"sdk/insert/io/network/responses/ScreenIdentificationData:MelraRix.Network.Responses.ScreenIdentificationData",
					"sdk/insert/io/network/responses/ScreenModel:MelraRix.Network.Responses.ScreenModel",
					"sdk/insert/io/network/responses/TriggerConfigurationModel:MelraRix.Network.Responses.TriggerConfigurationModel",
					"sdk/insert/io/network/responses/TriggerModel:MelraRix.Network.Responses.TriggerModel",
					"sdk/insert/io/network/responses/TriggerModel$Conditions:MelraRix.Network.Responses.TriggerModel/Conditions",
					"sdk/insert/io/network/responses/ViewConditionsModel:MelraRix.Network.Responses.ViewConditionsModel"
				};
			}
			return Lookup (package_sdk_melrarix_network_responses_mappings, klass);
		}

		/// <summary>
		/// The Java package is network/responses/validators, but the managed namespace is
		/// MelraRix.Network.Validators, without the Responses segment. Entries here must keep that
		/// managed name exactly.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_network_responses_validators_package (string klass)
		{
			if (package_sdk_melrarix_network_responses_validators_mappings is null) {
				package_sdk_melrarix_network_responses_validators_mappings = new string[] {
					"sdk/insert/io/network/responses/validators/JsonWebTokenValidator:MelraRix.Network.Validators.JsonWebTokenValidator"
				};
			}
			return Lookup (package_sdk_melrarix_network_responses_validators_mappings, klass);
		}

		/// <summary>
		/// Both outer classes, InsertNativeBridge and JavascriptRunner, and one nested class of
		/// each are listed. Each of the four Java names therefore resolves on its own.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_utilities_script_package (string klass)
		{
			if (package_sdk_melrarix_utilities_script_mappings is null) {
				package_sdk_melrarix_utilities_script_mappings = new string[] {
					"sdk/insert/io/utilities/script/InsertNativeBridge:MelraRix.Utilities.Script.InsertNativeBridge",
					"sdk/insert/io/utilities/script/InsertNativeBridge$InsertNativeBridgeJSFunctions:MelraRix.Utilities.Script.InsertNativeBridge/InsertNativeBridgeJSFunctions",
					"sdk/insert/io/utilities/script/JavascriptRunner:MelraRix.Utilities.Script.JavascriptRunner",
					"sdk/insert/io/utilities/script/JavascriptRunner$InsertContext:MelraRix.Utilities.Script.JavascriptRunner/InsertContext"
				};
			}
			return Lookup (package_sdk_melrarix_utilities_script_mappings, klass);
		}

		/// <summary>
		/// Two nested Java classes map to flattened managed names, ActionableBlockOnSubmitAction
		/// and ViewBaseScriptBridgeViewBaseScriptBridgeUtils. MarginDrawable$Builder stays nested
		/// as MarginDrawable/Builder. Neither ActionableBlock nor ViewBaseScriptBridge has an entry
		/// of its own, so a lookup of either yields null.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_views_custom_package (string klass)
		{
			if (package_sdk_melrarix_views_custom_mappings is null) {
				package_sdk_melrarix_views_custom_mappings = new string[] {
					"sdk/insert/io/views/custom/ActionableBlock$OnSubmitAction:MelraRix.Views.Custom.ActionableBlockOnSubmitAction",
					"sdk/insert/io/views/custom/Banner:MelraRix.Views.Custom.Banner",
					"sdk/insert/io/views/custom/InsertCircularCloseButton:MelraRix.Views.Custom.InsertCircularCloseButton",
					"sdk/insert/io/views/custom/InsertCompoundButton:MelraRix.Views.Custom.InsertCompoundButton",
					"sdk/insert/io/views/custom/InsertEditText:MelraRix.Views.Custom.InsertEditText",
					"sdk/insert/io/views/custom/InsertForm:MelraRix.Views.Custom.InsertForm",
					"sdk/insert/io/views/custom/InsertLinearLayout:MelraRix.Views.Custom.InsertLinearLayout",
					"sdk/insert/io/views/custom/InsertRadioButton:MelraRix.Views.Custom.InsertRadioButton",
					"sdk/insert/io/views/custom/MarginDrawable:MelraRix.Views.Custom.MarginDrawable",
					"sdk/insert/io/views/custom/MarginDrawable$Builder:MelraRix.Views.Custom.MarginDrawable/Builder",
					"sdk/insert/io/views/custom/TooltipAction:MelraRix.Views.Custom.TooltipAction",
					"sdk/insert/io/views/custom/ViewBaseScriptBridge$ViewBaseScriptBridgeUtils:MelraRix.Views.Custom.ViewBaseScriptBridgeViewBaseScriptBridgeUtils",
					"sdk/insert/io/views/custom/VisualActionButton:MelraRix.Views.Custom.VisualActionButton"
				};
			}
			return Lookup (package_sdk_melrarix_views_custom_mappings, klass);
		}

		/// <summary>
		/// Single-entry table. Only VisualInsertLayout resolves under sdk/insert/io/views/inserts.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_views_inserts_package (string klass)
		{
			if (package_sdk_melrarix_views_inserts_mappings is null) {
				package_sdk_melrarix_views_inserts_mappings = new string[] {
					"sdk/insert/io/views/inserts/VisualInsertLayout:MelraRix.Views.Inserts.VisualInsertLayout"
				};
			}
			return Lookup (package_sdk_melrarix_views_inserts_mappings, klass);
		}

		/// <summary>
		/// views/listener is a different prefix from listeners/views above. Each has its own
		/// converter and table, so a class must be listed under the package it really lives in.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_views_listener_package (string klass)
		{
			if (package_sdk_melrarix_views_listener_mappings is null) {
				package_sdk_melrarix_views_listener_mappings = new string[] {
					"sdk/insert/io/views/listener/FloatingListenerButton:MelraRix.Views.Listener.FloatingListenerButton",
					"sdk/insert/io/views/listener/FloatingListenerButton$Builder:MelraRix.Views.Listener.FloatingListenerButton/Builder"
				};
			}
			return Lookup (package_sdk_melrarix_views_listener_mappings, klass);
		}

		/// <summary>
		/// Three entries for sdk/insert/io/views/video, all top-level classes mapped into
		/// MelraRix.Views.Video.
		/// </summary>
		static global::System.Type? lookup_sdk_melrarix_views_video_package (string klass)
		{
			if (package_sdk_melrarix_views_video_mappings is null) {
				package_sdk_melrarix_views_video_mappings = new string[] {
					"sdk/insert/io/views/video/JCFullScreenActivity:MelraRix.Views.Video.JCFullScreenActivity",
					"sdk/insert/io/views/video/JCVideoPlayer:MelraRix.Views.Video.JCVideoPlayer",
					"sdk/insert/io/views/video/ResizeSurfaceView:MelraRix.Views.Video.ResizeSurfaceView"
				};
			}
			// Returns null for any Java name in this package other than the three listed.
			return Lookup (package_sdk_melrarix_views_video_mappings, klass);
		}
	}
}
