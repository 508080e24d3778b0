using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Group header of the calendar's list: the month and year of the group (CalendarGrouping's
    /// Month and Year) the events below it fall in.
    /// </summary>
    public class CalendarListHeader : ViewCell
    {
        public CalendarListHeader()
        {
            var lblMonth = new Label { AutomationId = "lblHeaderMonth", TextColor = AppConstants.ColorOrange1, FontAttributes = FontAttributes.Bold };
            lblMonth.SetBinding(Label.TextProperty, "Month");
            var lblYear = new Label { AutomationId = "lblHeaderYear", TextColor = AppConstants.ColorOrange1 };
            lblYear.SetBinding(Label.TextProperty, "Year");

            IsEnabled = false;
            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(12, 5, 12, 5),
                BackgroundColor = AppConstants.ColorGray6,
                Children = { lblMonth, lblYear }
            };
        }
    }
}
