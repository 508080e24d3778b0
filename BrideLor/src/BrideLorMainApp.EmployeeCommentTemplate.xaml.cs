/*
 * Builds, in code, a vertical stack of two labels that serves as the template for one time-card
 * comment entry. The first label has no text of its own. Data triggers on the bound Source value
 * give it a localized heading for "Employee" or "Reviewer". The second label shows the bound
 * Comment between literal quote marks. Both styles are looked up in the application's Resources,
 * so those keys must exist before this method is called.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrideLor.Helpers;

namespace BrideLor
{
	public partial class BrideLorMainApp : Application
	{
		/// <summary>
		/// Returns object so it can act as a data template's load function; each call builds a new,
		/// unshared view tree.
		/// </summary>
		object LoadDataTemplate ()
		{
            var templateView = new StackLayout();
			templateView.AutomationId = "EmployeeCommentTemplate";
			templateView.Spacing = 0;
			templateView.Orientation = StackOrientation.Vertical;
            var lblTimeCardCommentSourceTemplate = new Label();
			lblTimeCardCommentSourceTemplate.StyleId = "Source";
			lblTimeCardCommentSourceTemplate.AutomationId = "Source";
			lblTimeCardCommentSourceTemplate.VerticalOptions = LayoutOptions.Start;
            lblTimeCardCommentSourceTemplate.Style = (Style)Resources["DarkFontTCDescription"];
            lblTimeCardCommentSourceTemplate.FontSize = AppConstants.Font15;
            // On iOS the label gets 5 extra units of top margin; on both platforms it keeps 12
            // below.
            lblTimeCardCommentSourceTemplate.Margin = new OnPlatform<Thickness> {
				Platforms = {
					new On {
						Platform = new List<string> { "iOS" },
						Value = new Thickness(0, 5, 0, 12)
					},
					new On {
						Platform = new List<string> { "Android" },
						Value = new Thickness(0, 0, 0, 12)
					}
				}
			};

            // If Source matches neither trigger value, no setter applies and the label keeps no
            // text.
            var employeeTrigger = new DataTrigger(typeof(Label));
			employeeTrigger.Binding = new Binding("Source");
			employeeTrigger.Value = "Employee";
            var employeeSetter = new Setter();
			employeeSetter.Property = Label.TextProperty;
            // Casting to IMarkupExtension and calling ProvideValue with null resolves the string
            // once, so the heading is fixed when the template is built.
            employeeSetter.Value = ((IMarkupExtension)new StringResourceExtension
			{
				Text = "lblEmpNotes"
			}).ProvideValue (null);
            employeeTrigger.Setters.Add(employeeSetter);
            lblTimeCardCommentSourceTemplate.Triggers.Add(employeeTrigger);
            var reviewerTrigger = new DataTrigger(typeof(Label));
			reviewerTrigger.Binding = new Binding("Source");
			reviewerTrigger.Value = "Reviewer";
            var reviewerSetter = new Setter();
			reviewerSetter.Property = Label.TextProperty;
            reviewerSetter.Value = ((IMarkupExtension)new StringResourceExtension
			{
				Text = "lblManagerNotes"
			}).ProvideValue (null);
            reviewerTrigger.Setters.Add(reviewerSetter);
            lblTimeCardCommentSourceTemplate.Triggers.Add(reviewerTrigger);
            templateView.Children.Add(lblTimeCardCommentSourceTemplate);
            var lblTimeCardCommentCommentTemplate = new Label();
			lblTimeCardCommentCommentTemplate.StyleId = "Comment";
			lblTimeCardCommentCommentTemplate.AutomationId = "Comment";
			lblTimeCardCommentCommentTemplate.HorizontalOptions = LayoutOptions.FillAndExpand;
			lblTimeCardCommentCommentTemplate.VerticalOptions = LayoutOptions.Center;
            lblTimeCardCommentCommentTemplate.Style = (Style)Resources["Gray2_Font14_Light"];
            lblTimeCardCommentCommentTemplate.Margin = new OnPlatform<Thickness> {
				Platforms = {
					new On {
						Platform = new List<string> { "iOS" },
						Value = new Thickness(10, 0, 0, 10)
					},
					new On {
						Platform = new List<string> { "Android" },
						Value = new Thickness(10, 0, 0, 10)
					}
				}
			};
            // Three spans give quote, bound Comment and quote, so a Comment of Late start shows as
            // "Late start".
            var commentText = new FormattedString();
            var openQuoteSpan = new Span();
			openQuoteSpan.Text = "\"";
			commentText.Spans.Add(openQuoteSpan);
			var commentSpan = new Span();
            commentSpan.SetBinding(Span.TextProperty, new Binding("Comment"));
			commentText.Spans.Add(commentSpan);
			var closeQuoteSpan = new Span();
			closeQuoteSpan.Text = "\"";
			commentText.Spans.Add(closeQuoteSpan);
			lblTimeCardCommentCommentTemplate.FormattedText = commentText;
			templateView.Children.Add(lblTimeCardCommentCommentTemplate);
            return templateView;
        }
    }
}
