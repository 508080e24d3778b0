/*
 * Builds a list item template for time card exceptions: each row stacks a separator, the date, the
 * exception text and an acknowledge label, all bound to the row's item. Tapping anywhere on the
 * row runs the view's acknowledge command with that item.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Telerik.XamarinForms.DataControlsPrimitives;

using BrideLor.Helpers;
using BrideLor.Models;

namespace BrideLor
{
    public partial class ManageEmployeeTimeCardView : ContentView, ITapLock
    {
        private DataTemplate CreateExceptionItemTemplate()
        {
            // The factory lambda runs for each row the list creates, so every row gets its own
            // controls and gesture recognizer.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 10),
                    Spacing = 0
                };

                var tap = new TapGestureRecognizer();
                // Setting source to this view makes the path resolve through the view's
                // BindingContext instead of the row item, which has no such command.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.AcknowledgeExceptionCommand", source: this));
                // The "." path binds the whole row item, so the command receives the tapped
                // exception itself.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                layout.GestureRecognizers.Add(tap);

                // Added first, so the separator draws above each row's content.
                var separator = new BoxView
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Style = FindStyle("Gray6_Separator")
                };
                layout.Children.Add(separator);

                var dateLabel = new Label
                {
                    Margin = new Thickness(20, 20, 0, 0),
                    Style = FindStyle("DarkFontTCDetails")
                };
                dateLabel.SetBinding(Label.TextProperty, "FormattedDate");
                layout.Children.Add(dateLabel);

                var exceptionLabel = new Label
                {
                    Margin = new Thickness(20, 10, 0, 15),
                    Style = FindStyle("Gray2_Font16_Default")
                };
                exceptionLabel.SetBinding(Label.TextProperty, "Exception");
                layout.Children.Add(exceptionLabel);

                var acknowledgeLabel = new Label
                {
                    StyleId = "ExceptionAcknowledge",
                    Margin = new Thickness(20, 0, 0, 0),
                    Style = FindStyle("Blue2_Font14_Default")
                };
                acknowledgeLabel.SetBinding(Label.TextProperty, "ExceptionAcknowledgeText");
                layout.Children.Add(acknowledgeLabel);

                return layout;
            });
        }

    }
}
