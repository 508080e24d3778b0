/*
 * Adds an Answers getter to the script bridge that returns an org.json JSONObject; the $ in the
 * Java name marks a type nested in ViewBaseScriptBridge.
 */
namespace MelraRix.Views.Custom {

	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/ViewBaseScriptBridge$FormScriptBridge", "", "MelraRix.Views.Custom.IViewBaseScriptBridgeFormScriptBridgeInvoker")]
	public interface IViewBaseScriptBridgeFormScriptBridge : global::MelraRix.Views.Custom.IViewBaseScriptBridge {

		global::Org.Json.JSONObject Answers {
			[global::Android.Runtime.Register ("getAnswers", "()Lorg/json/JSONObject;", "GetGetAnswersHandler:MelraRix.Views.Custom.IViewBaseScriptBridgeFormScriptBridgeInvoker, MelraRix-1.51.51.1680")]
			get;
		}

	}
}
