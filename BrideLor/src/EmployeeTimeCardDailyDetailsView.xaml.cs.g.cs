using Xamarin.Forms;

namespace BrideLor
{
    public partial class EmployeeTimeCardDailyDetailsView : ContentPage, ITapLock
    {
        private sealed partial class OtherPayTemplate
        {
            internal object LoadDataTemplate()
            {
                var earningLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("PunchText")
                };
                earningLabel.SetBinding(Label.TextProperty, new Binding("DisplayEarning"));

                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("PunchText"),
                    FontSize = AppConstants.Font20
                };
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "${0:#0.00}"));

                var row = new StackLayout
                {
                    Margin = new Thickness(0),
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    Children = { earningLabel, amountLabel }
                };

                return new StackLayout
                {
                    Padding = new Thickness(20, 5, 0, 0),
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical,
                    Children = { row }
                };
            }

            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                return null;
            }
        }
    }
}
