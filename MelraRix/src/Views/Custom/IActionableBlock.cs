/*
 * Declares the managed view of a Java click-listener interface for blocks that carry an action
 * parameter, an element id, a list of InsertCommand actions and a submit string. Each member's
 * Register attribute pairs it with a Java method name and JNI signature, and names the handler on
 * IActionableBlockInvoker that carries calls between .NET and Java.
 */
namespace MelraRix.Views.Custom {

	/// <java-name>
	/// sdk/insert/io/views/custom/ActionableBlock
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/ActionableBlock", "", "MelraRix.Views.Custom.IActionableBlockInvoker")]
	public interface IActionableBlock : global::Android.Views.View.IOnClickListener {

		string ActionParam {
			[global::Android.Runtime.Register ("getActionParam", "()Ljava/lang/String;", "GetGetActionParamHandler:MelraRix.Views.Custom.IActionableBlockInvoker, MelraRix-1.51.51.1680")]
			get;
			[global::Android.Runtime.Register ("setActionParam", "(Ljava/lang/String;)V", "GetSetActionParam_Ljava_lang_String_Handler:MelraRix.Views.Custom.IActionableBlockInvoker, MelraRix-1.51.51.1680")]
			set;
		}


		/// <summary>
		/// This property is read-only, its C# name differs from the Java getter getElementId, and
		/// it returns a Java CharSequence rather than a String.
		/// </summary>
		global::Java.Lang.ICharSequence ElementIdFormatted {
			[global::Android.Runtime.Register ("getElementId", "()Ljava/lang/CharSequence;", "GetGetElementIdHandler:MelraRix.Views.Custom.IActionableBlockInvoker, MelraRix-1.51.51.1680")]
			get;
		}


		[global::Android.Runtime.Register ("setActions", "(Ljava/util/List;)V", "GetSetActions_Ljava_util_List_Handler:MelraRix.Views.Custom.IActionableBlockInvoker, MelraRix-1.51.51.1680")]
		void SetActions (global::System.Collections.Generic.IList<global::MelraRix.Actions.InsertCommand> p0);


		[global::Android.Runtime.Register ("setOnSubmit", "(Ljava/lang/String;)V", "GetSetOnSubmit_Ljava_lang_String_Handler:MelraRix.Views.Custom.IActionableBlockInvoker, MelraRix-1.51.51.1680")]
		void SetOnSubmit (string p0);

	}
}
