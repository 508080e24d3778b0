/*
 * Maps a Java type that exposes a type string and a bridge of its own interface type; the Form and
 * Pager variants extend it.
 */
namespace MelraRix.Views.Custom {

	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/ViewBaseScriptBridge", "", "MelraRix.Views.Custom.IViewBaseScriptBridgeInvoker")]
	public interface IViewBaseScriptBridge : global::Android.Runtime.IJavaObject {

		string Type {
			[global::Android.Runtime.Register ("getType", "()Ljava/lang/String;", "GetGetTypeHandler:MelraRix.Views.Custom.IViewBaseScriptBridgeInvoker, MelraRix-1.51.51.1680")]
			get;
		}


		/// <summary>
		/// The getter returns this same interface, so callers get back a bridge they can query in
		/// the same way.
		/// </summary>
		global::MelraRix.Views.Custom.IViewBaseScriptBridge ViewScriptBridge {
			[global::Android.Runtime.Register ("getViewScriptBridge", "()Lsdk/insert/io/views/custom/ViewBaseScriptBridge;", "GetGetViewScriptBridgeHandler:MelraRix.Views.Custom.IViewBaseScriptBridgeInvoker, MelraRix-1.51.51.1680")]
			get;
		}

	}
}
