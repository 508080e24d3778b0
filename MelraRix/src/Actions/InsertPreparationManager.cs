/*
 * Exposes a Java-side singleton to managed code as a thin wrapper that keeps no state of its own.
 * Each member packs its arguments into JNI values, calls the Java method picked by a
 * name-plus-signature key through the shared _members table, and turns any result back into a
 * managed object. Callers get the one Java instance from Instance and then work per event id.
 * FetchImages and FetchImagesForPager hand over lists of image URLs, the getters read back images
 * or a nullable has-images flag, and the setters and RemoveImageSetForInsertId pass per-event
 * changes across. Strings and lists made for a call are released before it returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace MelraRix.Actions
{

	/// <summary>
	/// Links this managed type to the existing Java class at the given JNI path; DoNotGenerateAcw
	/// marks that the Java class already exists, so no Java wrapper class is made for this type.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("sdk/insert/io/actions/InsertPreparationManager", DoNotGenerateAcw = true)]
	public sealed class InsertPreparationManager : global::Java.Lang.Object {
		/// <summary>
		/// Method and field lookup table for the Java class, built once for the type; every call
		/// below finds its Java target here by its __id key, so the class path must name the same
		/// class as the attribute above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/insert/io/actions/InsertPreparationManager", typeof (InsertPreparationManager));

		/// <summary>
		/// Raw JNI class handle, exposed internally so other wrappers can refer to this Java class
		/// without their own lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared lookup table to the Java.Lang.Object base, which uses it for its own
		/// calls on this peer.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members name this class itself; because the class is sealed, no managed
		/// subclass can have a type that differs from them.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells the wrapper whether to take
		/// over, copy or leave the incoming handle. Being internal and the only constructor, it
		/// means managed callers get instances from Instance and never create a new Java object.
		/// </summary>
		internal InsertPreparationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/field[@name='COMMAND_ACTION_DESTINATION']"
		[Register ("COMMAND_ACTION_DESTINATION")]
		public const string CommandActionDestination = (string) "InsertPreparationManager";
		/// <summary>
		/// Each read calls the static Java getInstance again rather than caching a managed copy.
		/// </summary>
		public static unsafe global::MelraRix.Actions.InsertPreparationManager Instance {
			[Register ("getInstance", "()Lsdk/insert/io/actions/InsertPreparationManager;", "")]
			get {
				// The key is the method name, a dot and the JNI signature: "()L...;" reads as no
				// parameters, returning an object of that class.
				const string __id = "getInstance.()Lsdk/insert/io/actions/InsertPreparationManager;";
				try {
					// null is passed for the arguments because getInstance takes none.
					JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// TransferLocalRef lets the wrapper take over the local reference JNI
					// returned, so it is released with the wrapper rather than left in the
					// thread's local reference table.
					return global::Java.Lang.Object.GetObject<MelraRix.Actions.InsertPreparationManager> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='fetchImages' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.ArrayList']]"
		[Register ("fetchImages", "(Ljava/lang/String;Ljava/util/ArrayList;)V", "")]
		public unsafe void FetchImages (string eventId, global::System.Collections.Generic.IList<string>? imagesUrlList)
		{
			// Signature (Ljava/lang/String;Ljava/util/ArrayList;)V reads as a String, then an
			// ArrayList, returning void; __args below must be filled in that same order.
			const string __id = "fetchImages.(Ljava/lang/String;Ljava/util/ArrayList;)V";
			// Creates a Java string as a JNI local reference; it belongs to this method and is
			// freed in the finally block.
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			// Turns the managed list into a Java list handle, also a local reference owned here
			// and freed in the finally block.
			IntPtr native_imagesUrlList = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (imagesUrlList);
			try {
				// Two stack slots, one per Java parameter; they live only for this call, so
				// nothing is left on the heap.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				__args [1] = new JniArgumentValue (native_imagesUrlList);
				// Resolves fetchImages on this object through Java's virtual lookup, then runs it
				// with the two packed arguments.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Runs even when the Java call throws; without these deletes each call would leave
				// two entries in the bounded local reference table, and a long loop of calls could
				// overflow it.
				JNIEnv.DeleteLocalRef (native_eventId);
				JNIEnv.DeleteLocalRef (native_imagesUrlList);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='fetchImagesForPager' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.ArrayList']]"
		[Register ("fetchImagesForPager", "(Ljava/lang/String;Ljava/util/ArrayList;)V", "")]
		public unsafe void FetchImagesForPager (string eventId, global::System.Collections.Generic.IList<string>? imagesUrlList)
		{
			// Same shape and signature as FetchImages; only the method name in the key differs, so
			// the name is what picks the Java target.
			const string __id = "fetchImagesForPager.(Ljava/lang/String;Ljava/util/ArrayList;)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			IntPtr native_imagesUrlList = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (imagesUrlList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				__args [1] = new JniArgumentValue (native_imagesUrlList);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
				JNIEnv.DeleteLocalRef (native_imagesUrlList);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='getHasImages']"
		[Register ("getHasImages", "(Ljava/lang/String;)Ljava/lang/Boolean;", "")]
		public unsafe global::Java.Lang.Boolean? GetHasImages (string? eventId)
		{
			// The return type Ljava/lang/Boolean; is a boxed Boolean, so the result can be null;
			// callers must handle null as a third case, apart from true and false.
			const string __id = "getHasImages.(Ljava/lang/String;)Ljava/lang/Boolean;";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventId);
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps the returned Boolean and takes over its local reference, as Instance does.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='getImages' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getImages", "(Ljava/lang/String;)Ljava/util/ArrayList;", "")]
		public unsafe global::System.Collections.Generic.IList<string>? GetImages (string? eventId)
		{
			// This overload and the JSONObject one share a Java name; the parameter part of the
			// signature in each key is what keeps them apart.
			const string __id = "getImages.(Ljava/lang/String;)Ljava/util/ArrayList;";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventId);
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps the returned Java ArrayList as an IList<string> and takes over its local
				// reference.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='getImages' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("getImages", "(Lorg/json/JSONObject;)Ljava/util/ArrayList;", "")]
		public unsafe global::System.Collections.Generic.IList<string>? GetImages (global::Org.Json.JSONObject? event1)
		{
			// Only an existing Java object is passed, so no local reference is made here and the
			// finally block has nothing to free.
			const string __id = "getImages.(Lorg/json/JSONObject;)Ljava/util/ArrayList;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null becomes IntPtr.Zero, which Java receives as null; otherwise the wrapper's
				// own handle is passed and stays owned by the caller's object.
				__args [0] = new JniArgumentValue (event1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) event1).Handle);
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='prepareInsertImages']"
		[Register ("prepareInsertImages", "(Lsdk/insert/io/actions/InsertAction;)V", "")]
		public unsafe void PrepareInsertImages (global::MelraRix.Actions.InsertAction? insert)
		{
			// Takes an InsertAction; as with the JSONObject overload, its existing handle is
			// passed and nothing needs freeing afterwards.
			const string __id = "prepareInsertImages.(Lsdk/insert/io/actions/InsertAction;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (insert == null ? IntPtr.Zero : ((global::Java.Lang.Object) insert).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='removeImageSetForInsertId']"
		[Register ("removeImageSetForInsertId", "(Ljava/lang/String;)V", "")]
		public unsafe void RemoveImageSetForInsertId (string? eventId)
		{
			// One string argument, freed in finally; the void return means there is no result to
			// convert.
			const string __id = "removeImageSetForInsertId.(Ljava/lang/String;)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_eventId);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='setHasImages']"
		[Register ("setHasImages", "(Ljava/lang/String;Z)V", "")]
		public unsafe void SetHasImages (string? eventId, bool hasImages)
		{
			// The trailing Z in the signature is a primitive boolean, so unlike SetImagesLoaded
			// and SetImagesSet this flag cannot be null.
			const string __id = "setHasImages.(Ljava/lang/String;Z)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				// A bool goes across as a plain JNI value, so there is no reference to free for
				// it.
				__args [1] = new JniArgumentValue (hasImages);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='setImagesLoaded']"
		[Register ("setImagesLoaded", "(Ljava/lang/String;Ljava/lang/Boolean;)V", "")]
		public unsafe void SetImagesLoaded (string? eventId, global::Java.Lang.Boolean? areLoaded)
		{
			// Both parameters are objects here: areLoaded is a boxed Boolean, so passing null
			// sends Java a null that is distinct from false.
			const string __id = "setImagesLoaded.(Ljava/lang/String;Ljava/lang/Boolean;)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				// Same null-to-IntPtr.Zero rule as the other object arguments; the Boolean's
				// handle stays owned by the caller.
				__args [1] = new JniArgumentValue (areLoaded == null ? IntPtr.Zero : ((global::Java.Lang.Object) areLoaded).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/class[@name='InsertPreparationManager']/method[@name='setImagesSet']"
		[Register ("setImagesSet", "(Ljava/lang/String;Ljava/lang/Boolean;)V", "")]
		public unsafe void SetImagesSet (string? eventId, global::Java.Lang.Boolean? areSet)
		{
			// Same pattern as SetImagesLoaded, with a boxed, nullable areSet flag and the string
			// id freed afterwards.
			const string __id = "setImagesSet.(Ljava/lang/String;Ljava/lang/Boolean;)V";
			IntPtr native_eventId = JNIEnv.NewString (eventId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventId);
				__args [1] = new JniArgumentValue (areSet == null ? IntPtr.Zero : ((global::Java.Lang.Object) areSet).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eventId);
			}
		}

	}
}
