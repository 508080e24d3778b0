/*
 * Builds, in code, the row shown for each search suggestion: a ViewCell holding a white vertical
 * stack with a label bound to Name and a separator whose visibility is bound to HasSearchResults.
 * Styles are set by dynamic resource key, so they follow resource changes at runtime.
 * BadgeTemplate here declares only the same two fields and an empty constructor.
 */
#pragma warning disable 1591
#pragma warning disable 0169
#pragma warning disable 0414

namespace BrideLor
{
	public partial class GiveARecognitionView : global::Xamarin.Forms.ContentPage, ITapLock
	{

		private sealed class SearchResultTemplate
		{
			internal object[] parentValues;

			internal GiveARecognitionView root;

			public SearchResultTemplate()
			{
			}

			/// <summary>
			/// Each call builds a new cell and its views, so rows share no view instances.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new global::Xamarin.Forms.ViewCell();

				var slSuggestion = new global::Xamarin.Forms.StackLayout
				{
					StyleId = "slSuggestion",
					AutomationId = "slSuggestion",
					Spacing = 0d,
					HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
					VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
					Orientation = global::Xamarin.Forms.StackOrientation.Vertical,
					BackgroundColor = global::Xamarin.Forms.Color.White
				};

				var suggestionName = new global::Xamarin.Forms.Label
				{
					StyleId = "SuggestionName",
					AutomationId = "SuggestionName",
					Margin = new global::Xamarin.Forms.Thickness(34, 15, 0, 15)
				};
				suggestionName.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "Gray1_Font16_Light");
				// The path is relative, so it resolves against the binding context of the cell it
				// sits in.
				suggestionName.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Name"));
				slSuggestion.Children.Add(suggestionName);

				var separator = new global::Xamarin.Forms.BoxView();
				separator.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "Gray6_Separator");
				// The separator's visibility comes from the same context as the label's text.
				separator.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("HasSearchResults"));
				slSuggestion.Children.Add(separator);

				var nameScope = new global::Xamarin.Forms.Internals.NameScope();
				// Each cell gets its own name scope, so the two registered names resolve within
				// that row only.
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("slSuggestion", slSuggestion);
				((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("SuggestionName", suggestionName);

				cell.View = slSuggestion;
				return cell;
			}
		}

		private sealed partial class BadgeTemplate
		{
			internal object[] parentValues;

			internal GiveARecognitionView root;

			public BadgeTemplate()
			{
			}
		}
	}
}
