using System;
using Android.Runtime;

namespace MelraRix.Utilities {
	// Metadata.xml XPath interface reference: path="/api/package[@name='sdk.melrarix.utilities']/interface[@name='InsertProfiler']"
	[Register ("sdk/insert/io/utilities/InsertProfiler", "", "MelraRix.Utilities.IInsertProfilerInvoker")]
	public interface IInsertProfiler : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.utilities']/interface[@name='InsertProfiler']/method[@name='getStats' and count(parameter)=0]"
		[Register ("getStats", "()[Ljava/lang/String;", "GetGetStatsHandler:MelraRix.Utilities.IInsertProfilerInvoker, MelraRix-1.51.51.1680")]
		string[] GetStats ();

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.melrarix.utilities']/interface[@name='InsertProfiler']/method[@name='mark' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("mark", "(Ljava/lang/String;)V", "GetMark_Ljava_lang_String_Handler:MelraRix.Utilities.IInsertProfilerInvoker, MelraRix-1.51.51.1680")]
		void Mark (string p0);

	}
}
