/*
 * Builds, in code, the view tree for one approval step row of the workflow view, where the bound
 * item's ApprovedState decides which icon and which message block are shown. Every state icon and
 * message block starts hidden. Data triggers bound to ApprovedState set IsVisible to true only
 * while the state matches, so the row switches between its approved, denied and waiting forms
 * without code-behind. The private helpers build the state icons, the triggers and a font name
 * chosen per platform. LoadDataTemplate returns a new tree on each call.
 */
namespace BrideLor
{
	using BrideLor.Helpers;
	using System;

	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using FFImageLoading.Svg.Forms;

	public partial class WorkflowView : ITapLock
	{
		private sealed class ApprovalStepTemplate
		{
			/// <summary>
			/// Returns an outer vertical stack holding one horizontal row: the three state icons
			/// first, then the approved/denied block and the waiting block, which sit side by side
			/// in that row.
			/// </summary>
			internal object LoadDataTemplate () {
				StackLayout stackLayout = new StackLayout ();
				stackLayout.SetValue (StackLayout.OrientationProperty, StackOrientation.Vertical);
				stackLayout.SetValue (Element.AutomationIdProperty, "ApproveDeniedOrPendingLine");

				StackLayout stackLayout1 = new StackLayout ();
				stackLayout1.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);

				// The third argument is the icon height while its state is active, so for example
				// the waiting icon becomes 16 by 16 and the denied icon 16 by 11.
				stackLayout1.Children.Add (CreateStateImage ("check_green.svg", ApprovedType.Approved, 13.0));
				stackLayout1.Children.Add (CreateStateImage ("ellipsis_gray.svg", ApprovedType.Waiting, 16.0));
				stackLayout1.Children.Add (CreateStateImage ("close_clear_red.svg", ApprovedType.Denied, 11.0));

				StackLayout stackLayout2 = new StackLayout ();
				stackLayout2.StyleId = "ApprovedDeniedMessage";
				stackLayout2.SetValue (Element.AutomationIdProperty, "ApproveDeniedMessage");
				stackLayout2.SetValue (StackLayout.OrientationProperty, StackOrientation.Vertical);
				// Hidden by default; the two triggers below make it visible only for Approved or
				// Denied, so Waiting or any other state leaves it hidden.
				stackLayout2.SetValue (VisualElement.IsVisibleProperty, false);
				stackLayout2.Triggers.Add (ShowWhen (typeof (StackLayout), ApprovedType.Approved));
				stackLayout2.Triggers.Add (ShowWhen (typeof (StackLayout), ApprovedType.Denied));

				StackLayout stackLayout3 = new StackLayout ();
				stackLayout3.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);

				Label label = new Label ();
				label.SetValue (Element.AutomationIdProperty, "FullName");
				label.SetDynamicResource (VisualElement.StyleProperty, "DetailsData");
				label.SetBinding (Label.TextProperty, new Binding ("FullName"));
				label.SetValue (Label.FontFamilyProperty, BookFontFamily ());
				stackLayout3.Children.Add (label);

				Label label1 = new Label ();
				label1.SetValue (Element.AutomationIdProperty, "RoleName");
				label1.SetDynamicResource (VisualElement.StyleProperty, "DetailsData");
				// The format wraps the role in parentheses after the name, so "Manager" is shown
				// as " (Manager)".
				label1.SetBinding (Label.TextProperty, new Binding ("RoleName", stringFormat: " ({0})"));
				stackLayout3.Children.Add (label1);

				stackLayout2.Children.Add (stackLayout3);

				Label label2 = new Label ();
				label2.SetValue (Element.AutomationIdProperty, "ApprovedOrDeniedDate");
				label2.SetDynamicResource (VisualElement.StyleProperty, "DetailsLabel");
				label2.SetValue (Label.TextColorProperty, AppConstants.ColorGray3);
				label2.SetBinding (Label.TextProperty, new Binding ("DisplayDateApprovedOrDenied"));
				stackLayout2.Children.Add (label2);

				stackLayout1.Children.Add (stackLayout2);

				StackLayout stackLayout4 = new StackLayout ();
				stackLayout4.SetValue (VisualElement.IsVisibleProperty, false);
				stackLayout4.SetValue (Element.AutomationIdProperty, "WaitingMessage");
				// Shown only for Waiting, so it never shows at the same time as the
				// approved/denied block.
				stackLayout4.Triggers.Add (ShowWhen (typeof (StackLayout), ApprovedType.Waiting));

				Label label3 = new Label ();
				label3.SetValue (Element.AutomationIdProperty, "WaitingData");
				label3.SetDynamicResource (VisualElement.StyleProperty, "DetailsData");
				label3.SetBinding (Label.TextProperty, new Binding ("RoleName", stringFormat: "Waiting on {0}"));
				label3.SetValue (Label.FontFamilyProperty, BookFontFamily ());
				stackLayout4.Children.Add (label3);

				stackLayout1.Children.Add (stackLayout4);

				stackLayout.Children.Add (stackLayout1);
				return stackLayout;
			}

			/// <summary>
			/// Makes a 24 by 24 icon that stays hidden until ApprovedState equals state; the
			/// trigger then shows it at 16 wide and triggeredHeight tall.
			/// </summary>
			private static SvgCachedImage CreateStateImage (string resource, ApprovedType state, double triggeredHeight)
			{
				SvgCachedImage svgCachedImage = new SvgCachedImage ();
				svgCachedImage.SetValue (Element.AutomationIdProperty, "ApprovedStateImage");
				svgCachedImage.SetValue (VisualElement.WidthRequestProperty, 24.0);
				svgCachedImage.SetValue (VisualElement.HeightRequestProperty, 24.0);
				svgCachedImage.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				svgCachedImage.SetValue (View.VerticalOptionsProperty, LayoutOptions.Start);
				svgCachedImage.SetValue (VisualElement.IsVisibleProperty, false);
				// Runs the markup extension directly with no service provider to turn the resource
				// name into an ImageSource.
				svgCachedImage.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = resource }).ProvideValue (null);

				DataTrigger dataTrigger = ShowWhen (typeof (SvgCachedImage), state);
				// These setters join the visibility setter on the same trigger, so the resize
				// applies only while the state matches.
				dataTrigger.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 16.0 });
				dataTrigger.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = triggeredHeight });
				svgCachedImage.Triggers.Add (dataTrigger);
				return svgCachedImage;
			}

			/// <summary>
			/// Creates a trigger for the given target type that compares the bound ApprovedState
			/// with state and sets IsVisible to true on a match.
			/// </summary>
			private static DataTrigger ShowWhen (Type targetType, ApprovedType state)
			{
				return new DataTrigger (targetType) {
					Binding = new Binding ("ApprovedState"),
					Value = state,
					Setters = {
						new Setter {
							Property = VisualElement.IsVisibleProperty,
							Value = true,
						},
					},
				};
			}

			private static string BookFontFamily ()
			{
				// Platforms other than Android and iOS get null, which leaves the label on its
				// default font.
				switch (Device.RuntimePlatform) {
					case Device.Android:
						return "sans-serif-book";
					case Device.iOS:
						return "GrapheinPro-Book";
					default:
						return null;
				}
			}
		}
	}
}
