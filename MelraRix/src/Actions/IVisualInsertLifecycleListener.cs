using System;
using Android.Runtime;

namespace MelraRix.Actions {
	// Metadata.xml XPath interface reference: path="/api/package[@name='sdk.melrarix.actions']/interface[@name='VisualInsertLifecycleListener']"
	[Register ("sdk/insert/io/actions/VisualInsertLifecycleListener", "", "MelraRix.Actions.IVisualInsertLifecycleListenerInvoker")]
	public interface IVisualInsertLifecycleListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/interface[@name='VisualInsertLifecycleListener']/method[@name='onCreate' and count(parameter)=1 and parameter[1][@type='sdk.melrarix.actions.VisualInsert']]"
		[Register ("onCreate", "(Lsdk/insert/io/actions/VisualInsert;)V", "GetOnCreate_Lsdk_melrarix_actions_VisualInsert_Handler:MelraRix.Actions.IVisualInsertLifecycleListenerInvoker, MelraRix-1.51.51.1680")]
		void OnCreate (global::MelraRix.Actions.VisualInsert p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.actions']/interface[@name='VisualInsertLifecycleListener']/method[@name='onDestroy' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onDestroy", "(I)V", "GetOnDestroy_IHandler:MelraRix.Actions.IVisualInsertLifecycleListenerInvoker, MelraRix-1.51.51.1680")]
		void OnDestroy (int p0);

	}
}
