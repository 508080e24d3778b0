/*
 * Builds, in code, the row template shared by the current and previous time-off lists of the time
 * card view. Each row is a tappable stack holding a separator, a formatted line of dates and
 * hours, a localized "View" link and a right chevron. Tapping a row runs ShowPTORequestCommand
 * from the view's own binding context and passes it that row's item. The template is assigned once
 * from the constructor, after InitializeComponent has created the named elements.
 */
using System;
using BrideLor.Services;
using BrideLor.ViewModels;
using FormsToolkit;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageEmployeeTimeCardView : ContentView, ITapLock
    {
        public ManageEmployeeTimeCardView()
        {
            InitializeComponent();

            // This must come after InitializeComponent, which creates slCurrentTimeOff,
            // slPreviousTimeOff and vwManageEmployeeTimeCard; before that call they are still
            // null.
            LoadDataTemplate();
        }

        private void LoadDataTemplate()
        {
            // Both lists share one DataTemplate instance, but its factory runs once per row, so
            // every row gets its own controls.
            slCurrentTimeOff.ItemTemplate = slPreviousTimeOff.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TapGestureRecognizer();
                // The source is the root view rather than the row, because a row's BindingContext
                // is its time-off item while the command lives on the view's binding context.
                cell.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPTORequestCommand", source: vwManageEmployeeTimeCard));
                // The path "." binds the parameter to the row's item itself.
                cell.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                var layoutLower = new StackLayout() { Padding = new Thickness(0), Spacing = 0 };
                // The recognizer sits on the outer stack, so a tap anywhere in the row, including
                // the separator, triggers it.
                layoutLower.GestureRecognizers.Add(cell);
                var box2 = new BoxView
                {
                    Style = (Style)Application.Current.Resources["Gray6_Separator"]
                };
                layoutLower.Children.Add(box2);
                var layout = new StackLayout() { 
                    Padding = new Thickness(15,0,15,0), 
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };

                var layoutActualLower = new StackLayout() { Padding = new Thickness(0), Spacing = 0, HorizontalOptions = LayoutOptions.StartAndExpand };

                var dateLabel = new Label() { Margin = new Thickness(0, 10, 0, 10) };

                var formattedString = new FormattedString();

                var dateSpanArm = new Span
                {
                    Style = (Style)Application.Current.Resources["DetailsData"]
                };

                dateSpanArm.SetBinding(Span.TextProperty, new Binding("DisplayTimeOffDates"));
                formattedString.Spans.Add(dateSpanArm);

                var hoursSpanArm = new Span()
                {
                    Style = (Style)Application.Current.Resources["Gray2_Font16_Default"]
                };
                // The format adds two leading spaces and at most two decimals, so 8 shows as "
                // 8", 7.5 as "  7.5" and 0.333 as "  0.33".
                hoursSpanArm.SetBinding(Span.TextProperty, new Binding("TotalHours", stringFormat: "  {0:#0.##}"));
                formattedString.Spans.Add(hoursSpanArm);

                var hoursSpanArm2 = new Span()
                {
                    Text = " "
                };
                formattedString.Spans.Add(hoursSpanArm2);

                var hoursSpanArm3 = new Span()
                {
                    Style = (Style)Application.Current.Resources["Gray2_Font16_Default"]
                };

                // This localized text is set once per row as a plain value, not as a binding.
                hoursSpanArm3.Text = ResourceHandler.GetControlValue("lblHoursLower");
                formattedString.Spans.Add(hoursSpanArm3);

                dateLabel.FormattedText = formattedString;

                layoutActualLower.Children.Add(dateLabel);
                var labelView = new Label()
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Style = (Style)Application.Current.Resources["LinkLabel"],
                    FontSize = AppConstants.Font14,
                    Text = ResourceHandler.GetControlValue("View")
                };
                // The link label has no recognizer of its own, so the row's command is the only
                // tap action attached to it.
                layoutActualLower.Children.Add(labelView);
                layout.Children.Add(layoutActualLower);


                //Chevron
                var chevronRight = new SvgCachedImage()
                {
                    Style = (Style)Application.Current.Resources["Chevron_Right"]
                };
                layout.Children.Add(chevronRight);

                layoutLower.Children.Add(layout);

                // The outer stack, with the separator above the content, becomes the row's view.
                return layoutLower;
            });
        }
    }
}
