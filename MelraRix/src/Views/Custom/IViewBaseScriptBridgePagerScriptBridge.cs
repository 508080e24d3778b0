/*
 * Adds a page-number getter to the script bridge, again as a nested Java type. It returns a boxed
 * java.lang.Integer, which can be null, unlike a C# int.
 */
namespace MelraRix.Views.Custom {

	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/ViewBaseScriptBridge$PagerScriptBridge", "", "MelraRix.Views.Custom.IViewBaseScriptBridgePagerScriptBridgeInvoker")]
	public interface IViewBaseScriptBridgePagerScriptBridge : global::MelraRix.Views.Custom.IViewBaseScriptBridge {

		global::Java.Lang.Integer PageNumber {
			[global::Android.Runtime.Register ("getPageNumber", "()Ljava/lang/Integer;", "GetGetPageNumberHandler:MelraRix.Views.Custom.IViewBaseScriptBridgePagerScriptBridgeInvoker, MelraRix-1.51.51.1680")]
			get;
		}

	}
}
