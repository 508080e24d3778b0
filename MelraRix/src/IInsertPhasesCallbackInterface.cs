using Android.Runtime;

namespace MelraRix {
	// Metadata.xml XPath interface reference: path="/api/package[@name='sdk.melrarix']/interface[@name='InsertPhasesCallbackInterface']"
	[global::Android.Runtime.Register ("sdk/insert/io/InsertPhasesCallbackInterface", "", "MelraRix.IInsertPhasesCallbackInterfaceInvoker")]
	public interface IInsertPhasesCallbackInterface : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix']/interface[@name='InsertPhasesCallbackInterface']/method[@name='onInitComplete' and count(parameter)=0]"
		[Register ("onInitComplete", "()V", "GetOnInitCompleteHandler:MelraRix.IInsertPhasesCallbackInterfaceInvoker, MelraRix-1.51.51.1680")]
		void OnInitComplete ();

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix']/interface[@name='InsertPhasesCallbackInterface']/method[@name='onInitFailed' and count(parameter)=0]"
		[Register ("onInitFailed", "()V", "GetOnInitFailedHandler:MelraRix.IInsertPhasesCallbackInterfaceInvoker, MelraRix-1.51.51.1680")]
		void OnInitFailed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix']/interface[@name='InsertPhasesCallbackInterface']/method[@name='onInitStarted' and count(parameter)=0]"
		[Register ("onInitStarted", "()V", "GetOnInitStartedHandler:MelraRix.IInsertPhasesCallbackInterfaceInvoker, MelraRix-1.51.51.1680")]
		void OnInitStarted ();

	}
}
