/*
 * Extends the custom-view contract with background rendering from an image URL and a fill type,
 * both passed as Java strings. Because it inherits IInsertCustomView, implementers must also
 * supply the render, corner and stroke members.
 */
namespace MelraRix.Views.Custom {

	/// <java-name>
	/// sdk/insert/io/views/custom/IBackgroundRenderView
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/IBackgroundRenderView", "", "MelraRix.Views.Custom.IBackgroundRenderViewInvoker")]
	public interface IBackgroundRenderView : global::MelraRix.Views.Custom.IInsertCustomView {

		/// <summary>
		/// The signature ()V means no arguments and no return value, so its effect shows only on
		/// the view.
		/// </summary>
		[global::Android.Runtime.Register ("renderBackground", "()V", "GetRenderBackgroundHandler:MelraRix.Views.Custom.IBackgroundRenderViewInvoker, MelraRix-1.51.51.1680")]
		void RenderBackground ();


		[global::Android.Runtime.Register ("setImageBackgroundURL", "(Ljava/lang/String;)V", "GetSetImageBackgroundURL_Ljava_lang_String_Handler:MelraRix.Views.Custom.IBackgroundRenderViewInvoker, MelraRix-1.51.51.1680")]
		void SetImageBackgroundURL (string p0);


		[global::Android.Runtime.Register ("setImageFillType", "(Ljava/lang/String;)V", "GetSetImageFillType_Ljava_lang_String_Handler:MelraRix.Views.Custom.IBackgroundRenderViewInvoker, MelraRix-1.51.51.1680")]
		void SetImageFillType (string p0);

	}
}
