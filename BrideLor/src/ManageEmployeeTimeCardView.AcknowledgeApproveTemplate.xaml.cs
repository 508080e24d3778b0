/*
 * Builds, in code, the row template for acknowledge/approve entries in the employee time card
 * view. Each row is a vertical stack holding a separator, the punch date, a missed-punch request
 * line and the acknowledge/approve prompt. Tapping anywhere on the row runs a command taken from
 * the view's own binding context and passes it the row's item. Labels bind partly to the item and
 * partly to the view's binding context.
 */
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class ManageEmployeeTimeCardView : ContentView, ITapLock
    {

        private DataTemplate CreateAcknowledgeApproveTemplate()
        {
            // The factory lambda runs for each realized row, so every row gets its own controls
            // and tap recognizer.
            return new DataTemplate(() =>
            {
                var container = new StackLayout
                {
                    Padding = new Thickness(0),
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var tapGesture = new TapGestureRecognizer();
                // The source is set to the view because the row's BindingContext is the list item,
                // which does not hold the command.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.AckApproveCommand", source: vwManageEmployeeTimeCard));
                // "." hands the whole item to the command as its parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                container.GestureRecognizers.Add(tapGesture);

                var separator = new BoxView
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Style = FindStyle("Gray6_Separator")
                };
                container.Children.Add(separator);

                var punchDateLabel = new Label
                {
                    Margin = new Thickness(20, 20, 0, 0),
                    Style = FindStyle("DarkFontTCDetails")
                };
                punchDateLabel.SetBinding(Label.TextProperty, new Binding("FormattedPunchDateTime"));
                container.Children.Add(punchDateLabel);

                var missedPunchLabel = new Label
                {
                    Margin = new Thickness(20, 10, 0, 0),
                    Style = FindStyle("Gray2_Font16_Default")
                };
                // This text comes from the view's binding context, so every row shows the same
                // value.
                missedPunchLabel.SetBinding(Label.TextProperty,
                    new Binding("BindingContext.MissedPunchRequestText", source: vwManageEmployeeTimeCard));
                container.Children.Add(missedPunchLabel);

                var acknowledgeApproveLabel = new Label
                {
                    AutomationId = "AcknowledgeApprove",
                    Margin = new Thickness(20, 15, 0, 10),
                    Style = FindStyle("Blue2_Font14_Default")
                };
                // This text is bound to the row's item, so it can differ from row to row.
                acknowledgeApproveLabel.SetBinding(Label.TextProperty, new Binding("AcknowledgeApproveText"));
                container.Children.Add(acknowledgeApproveLabel);

                return container;
            });
        }

    }
}
