/*
 * Wraps a Java ElementModel object so managed code can read and write its configuration, events,
 * id, name and screenId fields and call its methods through JNI. Each member finds its Java field
 * or method through the shared static _members table, using a 'name.signature' key, and converts
 * between managed values and JNI references. Object values cross as local references. Getters hand
 * the returned reference to a wrapper, and setters make a temporary local reference that is
 * deleted once the Java field holds the value. The public constructor creates a new Java object,
 * while the internal handle constructor adopts an existing one.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace MelraRix.Network.Responses {

	[global::Android.Runtime.Register ("sdk/insert/io/network/responses/ElementModel", DoNotGenerateAcw=true)]
	public sealed partial class ElementModel : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/field[@name='configuration']"
		[Register ("configuration")]
		public global::MelraRix.Network.Responses.ElementConfigurationModel? Configuration {
			get {
				// The key joins the Java field name and its JNI type descriptor. TransferLocalRef
				// gives the returned local reference to GetObject, so no separate delete is needed
				// here, and a null field gives null.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Network.Responses.ElementConfigurationModel> (_members.InstanceFields.GetObjectValue ("configuration.Lsdk/insert/io/network/responses/ElementConfigurationModel;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A temporary local reference is made so the value can be stored. The Java field
				// keeps its own reference, which is why the finally block can delete this one even
				// if SetValue throws.
				global::System.IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("configuration.Lsdk/insert/io/network/responses/ElementConfigurationModel;", this, new JniObjectReference (local_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/field[@name='events']"
		[Register ("events")]
		public global::System.Collections.IList? Events {
			get {
				// Events is exposed as a non-generic IList, so the item type is not fixed here and
				// callers must cast each item.
				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("events.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				global::System.IntPtr local_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("events.Ljava/util/List;", this, new JniObjectReference (local_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/field[@name='id']"
		[Register ("id")]
		public int Id {
			get {
				// 'I' is the JNI descriptor for int, so this reads a primitive and no reference
				// needs releasing.
				var __v = _members.InstanceFields.GetInt32Value ("id.I", this);
				return __v;
			}
			set {
				try {
					 _members.InstanceFields.SetValue ("id.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/field[@name='name']"
		[Register ("name")]
		public string? Name {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString turns the managed string into a new Java string local reference, which
				// is released in finally after the field is assigned.
				global::System.IntPtr local_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/field[@name='screenId']"
		[Register ("screenId")]
		public int ScreenId {
			get {
				// Same primitive int field access as Id, keyed by screenId.
				var __v = _members.InstanceFields.GetInt32Value ("screenId.I", this);
				return __v;
			}
			set {
				try {
					 _members.InstanceFields.SetValue ("screenId.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Handle of the Java class this wrapper is bound to, taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the Java.Lang.Object base this type's Java class
		/// and managed type, both taken from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java object, and transfer says whether this wrapper takes over the
		/// given reference.
		/// </summary>
		internal ElementModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/constructor[@name='ElementModel' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ElementModel () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached to this instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// SetHandle binds this instance to the returned object and takes over its local
				// reference. FinishCreateInstance acts on this instance, so it must run after the
				// handle is set.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/method[@name='hasScreenStateSensitiveEvents' and count(parameter)=0]"
		public unsafe bool HasScreenStateSensitiveEvents {
			[Register ("hasScreenStateSensitiveEvents", "()Z", "")]
			get {
				try {
					 // Calls the Java method on each read, and the result is not kept on the
					 // managed side.
					 var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("hasScreenStateSensitiveEvents.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/method[@name='copyElement' and count(parameter)=2 and parameter[1][@type='sdk.melrarix.network.responses.ElementModel'] and parameter[2][@type='java.lang.String']]"
		[Register ("copyElement", "(Lsdk/insert/io/network/responses/ElementModel;Ljava/lang/String;)Lsdk/insert/io/network/responses/ElementModel;", "")]
		public static unsafe global::MelraRix.Network.Responses.ElementModel? CopyElement (global::MelraRix.Network.Responses.ElementModel? p0, string? p1)
		{
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Arguments go into a two-slot stack buffer in JNI signature order: first the
				// element's handle, or a null reference when p0 is null, then the new Java string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("copyElement.(Lsdk/insert/io/network/responses/ElementModel;Ljava/lang/String;)Lsdk/insert/io/network/responses/ElementModel;", __args);
				// The result's local reference is handed to the wrapper, and a null Java result
				// gives null.
				return global::Java.Lang.Object.GetObject<global::MelraRix.Network.Responses.ElementModel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string argument was created here, so it is the only reference deleted;
				// p0's handle stays owned by its wrapper.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.network.responses']/class[@name='ElementModel']/method[@name='hasEventsForAction' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.events.InsertEvent.EventActions']]"
		[Register ("hasEventsForAction", "(Lsdk/insert/io/events/InsertEvent$EventActions;)Z", "")]
		public unsafe bool HasEventsForAction (global::MelraRix.Events.InsertEvent.EventActions? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null action is passed as a null Java reference, and the Java method decides
				// how to treat it.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("hasEventsForAction.(Lsdk/insert/io/events/InsertEvent$EventActions;)Z", this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Binds the Java class name to ElementModel, and every field and method key above is
		/// resolved through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/network/responses/ElementModel", typeof (ElementModel));
	}
}
