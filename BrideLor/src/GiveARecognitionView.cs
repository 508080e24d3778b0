/*
 * Builds in code the row shown for one badge: a round badge image, the badge name, a green check
 * shown when the badge is selected, and a separator line below. Tapping the row runs the
 * BadgeSelectedCommand of the element named "vwGiveRecognition". That element is found through the
 * name scopes of parentValues. Styles come from the first parent whose own resources hold the key,
 * or else from the application's resources.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
    public partial class GiveARecognitionView : ContentPage, ITapLock
    {
        private sealed partial class BadgeTemplate
        {
            internal object LoadDataTemplate()
            {
                var rootLayout = new StackLayout { Spacing = 0, Padding = new Thickness(0) };
                // Gives each generated row its own name scope, separate from the one holding
                // "vwGiveRecognition".
                NameScope.SetNameScope(rootLayout, new NameScope());

                var tapGesture = new TapGestureRecognizer();
                // The command is read from the named element's BindingContext, not the row's,
                // because the row's context is the badge item. The "." binding then passes that
                // item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.BadgeSelectedCommand", source: FindByName("vwGiveRecognition")));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                tapGesture.NumberOfTapsRequired = 1;
                rootLayout.GestureRecognizers.Add(tapGesture);

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 15,
                    Padding = new Thickness(0)
                };

                // Sized and downsampled to a 42x42 box, with RetryCount 0 so a failed download is
                // not tried again.
                var tagImage = new CachedImage
                {
                    AutomationId = "TagImage",
                    WidthRequest = 42,
                    HeightRequest = 42,
                    Margin = new Thickness(20, 5, 0, 5),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    BitmapOptimizations = true,
                    DownsampleHeight = 42,
                    DownsampleToViewSize = true,
                    DownsampleWidth = 42,
                    RetryCount = 0
                };
                tagImage.SetBinding(CachedImage.SourceProperty, new Binding("BadgeImageUrl"));
                // Crops the fitted square image into a circle.
                tagImage.Transformations.Add(new CircleTransformation());
                rowLayout.Children.Add(tagImage);

                var tagName = new Label { AutomationId = "TagName" };
                tagName.Style = FindStyle("Gray2_Font16_Light");
                tagName.SetBinding(Label.TextProperty, new Binding("Name"));
                tagName.HorizontalOptions = LayoutOptions.StartAndExpand;
                tagName.VerticalOptions = LayoutOptions.CenterAndExpand;
                rowLayout.Children.Add(tagName);

                var checkmark = new SvgCachedImage { AutomationId = "Checkmark" };
                // Visibility follows the item's IsSelected, so only selected badges show the
                // check.
                checkmark.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
                checkmark.Margin = new Thickness(0, 5, 20, 5);
                checkmark.HorizontalOptions = LayoutOptions.End;
                checkmark.WidthRequest = 20;
                checkmark.HeightRequest = 20;
                checkmark.VerticalOptions = LayoutOptions.Center;
                // ProvideValue(null) turns the ImageResourceExtension into an ImageSource for
                // "check_green.svg" directly, outside any XAML parse.
                checkmark.Source = (ImageSource)new ImageResourceExtension { Source = "check_green.svg" }.ProvideValue(null);
                rowLayout.Children.Add(checkmark);

                rootLayout.Children.Add(rowLayout);

                var separator = new BoxView();
                separator.Style = FindStyle("Gray6_Separator");
                rootLayout.Children.Add(separator);

                return rootLayout;
            }

            private object FindByName(string name)
            {
                // Searches parentValues in order and returns the first match in any bindable's
                // name scope, or null when no scope holds the name.
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        var element = scope?.FindByName(name);
                        if (element != null)
                            return element;
                    }
                }
                return null;
            }

            private Style FindStyle(string key)
            {
                foreach (var value in parentValues)
                {
                    // The first VisualElement whose own Resources contain the key wins, and
                    // parents after it are not checked.
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        return (Style)resource;
                }
                // Falls back to the application-wide dictionary when no parent holds the key.
                return (Style)Application.Current.Resources[key];
            }
        }
    }
}
