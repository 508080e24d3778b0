/*
 * Sets the base contract for custom views: a render call plus setters for corner rounding and
 * stroke. Each member is tied through Register to a Java method and to a handler on
 * IInsertCustomViewInvoker.
 */
namespace MelraRix.Views.Custom {

	/// <java-name>
	/// sdk/insert/io/views/custom/InsertCustomView
	/// </java-name>
	[global::Android.Runtime.Register ("sdk/insert/io/views/custom/InsertCustomView", "", "MelraRix.Views.Custom.IInsertCustomViewInvoker")]
	public interface IInsertCustomView : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("renderView", "()V", "GetRenderViewHandler:MelraRix.Views.Custom.IInsertCustomViewInvoker, MelraRix-1.51.51.1680")]
		void RenderView ();


		/// <summary>
		/// The JNI signature ([F)V takes a Java float array, matching the managed float[]; the
		/// interface sets no required length.
		/// </summary>
		[global::Android.Runtime.Register ("setCornerRadii", "([F)V", "GetSetCornerRadii_arrayFHandler:MelraRix.Views.Custom.IInsertCustomViewInvoker, MelraRix-1.51.51.1680")]
		void SetCornerRadii (float[] p0);


		[global::Android.Runtime.Register ("setCornerRadius", "(F)V", "GetSetCornerRadius_FHandler:MelraRix.Views.Custom.IInsertCustomViewInvoker, MelraRix-1.51.51.1680")]
		void SetCornerRadius (float p0);


		/// <summary>
		/// Both stroke setters have the signature (I)V, so the color and the width are each passed
		/// as a plain int.
		/// </summary>
		[global::Android.Runtime.Register ("setStrokeColor", "(I)V", "GetSetStrokeColor_IHandler:MelraRix.Views.Custom.IInsertCustomViewInvoker, MelraRix-1.51.51.1680")]
		void SetStrokeColor (int p0);


		[global::Android.Runtime.Register ("setStrokeWidth", "(I)V", "GetSetStrokeWidth_IHandler:MelraRix.Views.Custom.IInsertCustomViewInvoker, MelraRix-1.51.51.1680")]
		void SetStrokeWidth (int p0);

	}
}
