using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace MelraRix.Actions
{

	[global::Android.Runtime.RegisterAttribute ("sdk/insert/io/actions/InsertsManager", DoNotGenerateAcw = true)]
	public sealed class InsertsManager : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java class; both static and instance calls below resolve their
		/// targets through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertsManager", typeof (InsertsManager));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold members name this class itself; being sealed, it has no managed subclass whose
		/// type could differ.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; with no public constructor, instances come from Instance.
		/// </summary>
		internal InsertsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The SparseArray wrapper is not generic: keys are ints, and values come back as
		/// Java.Lang.Object and must be cast, for example to InsertAction.
		/// </summary>
		internal unsafe global::Android.Util.SparseArray Inserts {
			[Register ("getInserts", "()Landroid/util/SparseArray;", "")]
			get {
				const string __id = "getInserts.()Landroid/util/SparseArray;";
				try {
					// Instance call with null arguments; the returned array's local reference is
					// taken over by the wrapper.
					JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='destroyInstance' and count(parameter)=0]"
		[Register ("destroyInstance", "()V", "")]
		public unsafe static void DestroyInstance ()
		{
			const string __id = "destroyInstance.()V";
			try {
				// Static void call with no arguments; it needs no instance.
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		/// <summary>
		/// Each read calls the static Java getInstance again; nothing is cached on the managed
		/// side.
		/// </summary>
		public static unsafe global::MelraRix.Actions.InsertsManager Instance {
			[Register ("getInstance", "()Lsdk/insert/io/actions/InsertsManager;", "")]
			get {
				const string __id = "getInstance.()Lsdk/insert/io/actions/InsertsManager;";
				try {
					JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<MelraRix.Actions.InsertsManager> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Every read crosses into Java, so two reads can return different values; copy it into a
		/// local if one consistent answer is needed.
		/// </summary>
		public static unsafe bool IsActivityDestroyed {
			[Register ("isActivityDestroyed", "()Z", "")]
			get {
				const string __id = "isActivityDestroyed.()Z";
				try {
					// The Z return arrives as a bool, so no reference is made and the finally
					// block frees nothing.
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='getInsert' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getInsert", "(I)Lsdk/insert/io/actions/InsertAction;", "")]
		public unsafe static global::MelraRix.Actions.InsertAction GetInsert (int eventId)
		{
			// Static lookup: (I) takes a Java int, so an id of 42 goes across as the plain number
			// 42, and the method returns an InsertAction object.
			const string __id = "getInsert.(I)Lsdk/insert/io/actions/InsertAction;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// An int goes across as a plain JNI value, so nothing needs freeing afterwards.
				__args [0] = new JniArgumentValue (eventId);
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<MelraRix.Actions.InsertAction> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='init' and count(parameter)=1 and parameter[1][@type='android.util.SparseArray']]"
		[Register ("init", "(Landroid/util/SparseArray;)V", "")]
		public unsafe static void Init (global::Android.Util.SparseArray? inserts)
		{
			// Static, unlike RepopulateInsertsMapping, which takes the same SparseArray type but
			// is called on the instance.
			const string __id = "init.(Landroid/util/SparseArray;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null becomes IntPtr.Zero and reaches Java as null; otherwise the caller's
				// wrapper keeps owning the handle.
				__args [0] = new JniArgumentValue (inserts == null ? IntPtr.Zero : ((global::Java.Lang.Object) inserts).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		public static unsafe bool IsInited {
			[Register ("isInited", "()Z", "")]
			get {
				const string __id = "isInited.()Z";
				try {
					// Another static boolean read; like IsActivityDestroyed, it is fetched from
					// Java on every access.
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='removeInsertFullyDisplayedAfterAnimation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("removeInsertFullyDisplayedAfterAnimation", "(I)V", "")]
		public unsafe void RemoveInsertFullyDisplayedAfterAnimation (int eventId)
		{
			// Instance call taking the same int event id as SetInsertFullyDisplayedAfterAnimation
			// and WasInsertFullyDisplayedAfterAnimation.
			const string __id = "removeInsertFullyDisplayedAfterAnimation.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (eventId);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='removeVisualInsertInitedObservable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeVisualInsertInitedObservable", "(Ljava/lang/String;)V", "")]
		public unsafe static void RemoveVisualInsertInitedObservable (string? alias)
		{
			const string __id = "removeVisualInsertInitedObservable.(Ljava/lang/String;)V";
			// The alias string becomes a local reference owned by this method, freed in finally
			// even if the call throws.
			IntPtr native_alias = JNIEnv.NewString (alias);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_alias);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_alias);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='repopulateInsertsMapping' and count(parameter)=1 and parameter[1][@type='android.util.SparseArray']]"
		[Register ("repopulateInsertsMapping", "(Landroid/util/SparseArray;)V", "")]
		public unsafe void RepopulateInsertsMapping (global::Android.Util.SparseArray? newMapping)
		{
			// Instance method taking a SparseArray; the array is passed by its existing handle, so
			// nothing is freed here.
			const string __id = "repopulateInsertsMapping.(Landroid/util/SparseArray;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (newMapping == null ? IntPtr.Zero : ((global::Java.Lang.Object) newMapping).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runApplicationLaunchInsert' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.InsertEvent']]"
		[Register ("runApplicationLaunchInsert", "(Lsdk/insert/io/events/InsertEvent;)V", "")]
		public unsafe void RunApplicationLaunchInsert (global::MelraRix.Events.InsertEvent? event1)
		{
			// One InsertEvent argument passed by handle; the void return means there is no result
			// to wrap.
			const string __id = "runApplicationLaunchInsert.(Lsdk/insert/io/events/InsertEvent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runClickInsertAction' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("runClickInsertAction", "(Landroid/view/View;)I", "")]
		public unsafe int RunClickInsertAction (global::Android.Views.View? view)
		{
			// The signature ends in I, so Java's int result is returned exactly as received, with
			// no managed mapping applied.
			const string __id = "runClickInsertAction.(Landroid/view/View;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runCustomInsert' and count(parameter)=3 and parameter[1][@type='sdk.melrarix.events.InsertEvent'] and parameter[2][@type='java.util.List&lt;sdk.melrarix.network.responses.TriggerModel&gt;'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("runCustomInsert", "(Lsdk/insert/io/events/InsertEvent;Ljava/util/List;Ljava/util/Map;)V", "")]
		public unsafe void RunCustomInsert (global::MelraRix.Events.InsertEvent? event1, global::System.Collections.Generic.IList<global::MelraRix.Network.Responses.TriggerModel>? triggers, IDictionary<string, string>? customDataMap)
		{
			// Generic types are erased in JNI signatures, so the List of TriggerModel and the
			// String-to-String Map show up here as plain List and Map.
			const string __id = "runCustomInsert.(Lsdk/insert/io/events/InsertEvent;Ljava/util/List;Ljava/util/Map;)V";
			// The triggers list and data map are turned into Java local references owned by this
			// method, which is why the finally block frees both; event1 is passed by its existing
			// handle and is not freed.
			IntPtr native_triggers = global::Android.Runtime.JavaList<global::MelraRix.Network.Responses.TriggerModel>.ToLocalJniHandle (triggers);
			IntPtr native_customDataMap = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (customDataMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				__args [1] = new JniArgumentValue (native_triggers);
				__args [2] = new JniArgumentValue (native_customDataMap);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_triggers);
				JNIEnv.DeleteLocalRef (native_customDataMap);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runCustomInserts' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("runCustomInserts", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public unsafe void RunCustomInserts (string? eventId, IDictionary<string, string>? customDataMap)
		{
			// Here the event id is a string, not the int used by GetInsert and the animation-flag
			// calls, so callers must pass the id in the form this method expects.
			const string __id = "runCustomInserts.(Ljava/lang/String;Ljava/util/Map;)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			// A managed dictionary becomes a Java Map local reference; it is freed in finally
			// along with the id string.
			IntPtr native_customDataMap = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (customDataMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				__args [1] = new JniArgumentValue (native_customDataMap);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
				JNIEnv.DeleteLocalRef (native_customDataMap);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runElementViewInsert' and count(parameter)=3 and parameter[1][@type='sdk.melrarix.events.InsertEvent'] and parameter[2][@type='sdk.melrarix.network.responses.TriggerModel'] and parameter[3][@type='android.view.View']]"
		[Register ("runElementViewInsert", "(Lsdk/insert/io/events/InsertEvent;Lsdk/insert/io/network/responses/TriggerModel;Landroid/view/View;)I", "")]
		public unsafe int RunElementViewInsert (global::MelraRix.Events.InsertEvent? event1, global::MelraRix.Network.Responses.TriggerModel? trigger, global::Android.Views.View? view)
		{
			// Arguments go in signature order event, trigger, view; RunVisualManipulationInsert
			// takes event, view, trigger, so the two slot orders are not interchangeable.
			const string __id = "runElementViewInsert.(Lsdk/insert/io/events/InsertEvent;Lsdk/insert/io/network/responses/TriggerModel;Landroid/view/View;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				__args [1] = new JniArgumentValue (trigger == null ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				__args [2] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				// Returns Java's int result unchanged.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runPreviewInsert' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.InsertEvent']]"
		[Register ("runPreviewInsert", "(Lsdk/insert/io/events/InsertEvent;)V", "")]
		public unsafe void RunPreviewInsert (global::MelraRix.Events.InsertEvent? event1)
		{
			const string __id = "runPreviewInsert.(Lsdk/insert/io/events/InsertEvent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runScreenLeftTrigger' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.network.responses.TriggerModel']]"
		[Register ("runScreenLeftTrigger", "(Lsdk/insert/io/network/responses/TriggerModel;)V", "")]
		public unsafe void RunScreenLeftTrigger (global::MelraRix.Network.Responses.TriggerModel? trigger)
		{
			// Only a TriggerModel is passed; no local references are made, so the finally block
			// frees nothing.
			const string __id = "runScreenLeftTrigger.(Lsdk/insert/io/network/responses/TriggerModel;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (trigger == null ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runScreenViewInsert' and count(parameter)=2 and parameter[1][@type='sdk.melrarix.events.InsertEvent'] and parameter[2][@type='sdk.melrarix.network.responses.TriggerModel']]"
		[Register ("runScreenViewInsert", "(Lsdk/insert/io/events/InsertEvent;Lsdk/insert/io/network/responses/TriggerModel;)I", "")]
		public unsafe int RunScreenViewInsert (global::MelraRix.Events.InsertEvent? event1, global::MelraRix.Network.Responses.TriggerModel? trigger)
		{
			// Takes an event and a trigger and returns Java's int result as is.
			const string __id = "runScreenViewInsert.(Lsdk/insert/io/events/InsertEvent;Lsdk/insert/io/network/responses/TriggerModel;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				__args [1] = new JniArgumentValue (trigger == null ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='runVisualManipulationInsert' and count(parameter)=3 and parameter[1][@type='sdk.melrarix.events.InsertEvent'] and parameter[2][@type='android.view.View'] and parameter[3][@type='sdk.melrarix.network.responses.TriggerModel']]"
		[Register ("runVisualManipulationInsert", "(Lsdk/insert/io/events/InsertEvent;Landroid/view/View;Lsdk/insert/io/network/responses/TriggerModel;)I", "")]
		public unsafe int RunVisualManipulationInsert (global::MelraRix.Events.InsertEvent? event1, global::Android.Views.View? view, global::MelraRix.Network.Responses.TriggerModel? trigger)
		{
			// The view sits in the second slot and the trigger in the third, matching this
			// signature rather than RunElementViewInsert's order.
			const string __id = "runVisualManipulationInsert.(Lsdk/insert/io/events/InsertEvent;Landroid/view/View;Lsdk/insert/io/network/responses/TriggerModel;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				__args [1] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [2] = new JniArgumentValue (trigger == null ? IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='setInsertFullyDisplayedAfterAnimation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setInsertFullyDisplayedAfterAnimation", "(I)V", "")]
		public unsafe void SetInsertFullyDisplayedAfterAnimation (int eventId)
		{
			// Sets the per-id flag that WasInsertFullyDisplayedAfterAnimation reads and
			// RemoveInsertFullyDisplayedAfterAnimation clears, all with the same int event id.
			const string __id = "setInsertFullyDisplayedAfterAnimation.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (eventId);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='setVisualInsertInited' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("setVisualInsertInited", "(Ljava/lang/String;Z)V", "")]
		public unsafe static void SetVisualInsertInited (string? alias, bool isInited)
		{
			// Static and keyed by alias string, the same key RemoveVisualInsertInitedObservable
			// takes; isInited goes across as a primitive Z and cannot be null.
			const string __id = "setVisualInsertInited.(Ljava/lang/String;Z)V";
			IntPtr native_alias = JNIEnv.NewString (alias);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_alias);
				__args [1] = new JniArgumentValue (isInited);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_alias);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertsManager']/method[@name='wasInsertFullyDisplayedAfterAnimation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("wasInsertFullyDisplayedAfterAnimation", "(I)Z", "")]
		public unsafe bool WasInsertFullyDisplayedAfterAnimation (int eventId)
		{
			// Returns the Java boolean for the given int id directly; no object is made for the
			// result.
			const string __id = "wasInsertFullyDisplayedAfterAnimation.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (eventId);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

	}
}
