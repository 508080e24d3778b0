/*
 * Registers a renderer for RoundedFrame that leaves the frame's drawing to FrameRenderer.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using AApplication = Android.App.Application;

[assembly: ExportRenderer(typeof(RoundedFrame), typeof(RoundedFrameRenderer))]
namespace BrideLor.Droid
{
	public class RoundedFrameRenderer : FrameRenderer
	{
		const float CornerRadius = 20;

        public RoundedFrameRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
			base.OnElementChanged(e);
        }

        /// <summary>
        /// This override does not call the base method, so property changes made after creation do
        /// not reach FrameRenderer's own handling.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
    }
}
