/*
 * Supplies the template for a calendar header row: each use builds a fixed-height, non-interactive
 * list cell holding two side-by-side labels, bound to the Month and Year of the item it displays.
 * The two labels share size, colours and layout and differ only in their bold versus light font.
 * The property is expression-bodied, so every read creates a new DataTemplate instance rather than
 * returning a cached one.
 */
using System.Collections.Generic;
using Refit;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class CalendarView
    {
        /// <summary>
        /// Calendar data template
        /// </summary>
        /// <value>The calendar template.</value>
        public DataTemplate CalendarTemplate =>
            new DataTemplate(() =>
            {
                // The month label uses the bold face of each platform's font, while the year label
                // uses the light face, so the two parts of the header read with different weights.
                Label lblCalendarTitle = new Label
                {
                    AutomationId = "lblHeaderMonth",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = AppConstants.ColorGray6,
                    TextColor = AppConstants.ColorOrange1,
                    FontSize = 22,
                    FontFamily = new OnPlatform<string>
                    {
                        Platforms =
                        {
                            new On
                            {
                                // OnPlatform chooses a value by comparing these names with the
                                // running platform, so the iOS entry takes a bundled font name and
                                // the Android entry a system font family.
                                Platform = new List<string>{"iOS"},
                                Value = "GrapheinPro-Bold"
                            },
                            new On
                            {
                                Platform = new List<string>{"Android"},
                                Value = "sans-serif-bold"
                            }
                        }
                    }
                };
                // The path "Month" is resolved against the cell's BindingContext, the list item.
                // If the item lacks that property, the binding fails without an exception and the
                // label stays empty.
                lblCalendarTitle.SetBinding(Label.TextProperty, new Binding("Month"));

                Label lblYearTitle = new Label
                {
                    AutomationId = "lblHeaderYear",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    BackgroundColor = AppConstants.ColorGray6,
                    TextColor = AppConstants.ColorOrange1,
                    FontSize = 22,
                    FontFamily = new OnPlatform<string>
                    {
                        Platforms =
                        {
                            new On
                            {
                                Platform = new List<string>{"iOS"},
                                Value = "GrapheinPro-Light"
                            },
                            new On
                            {
                                Platform = new List<string>{"Android"},
                                Value = "sans-serif-light"
                            }
                        }
                    }
                };
                // Binds the year the same way, against the same item as the month label.
                lblYearTitle.SetBinding(Label.TextProperty, new Binding("Year"));

                // IsEnabled false stops the header cell from being selected or tapped like a
                // normal row. A ListView applies the Height of 40 only when it allows uneven row
                // heights.
                return new ViewCell
                {
                    Height = 40,
                    IsEnabled = false,
                    View = new StackLayout
                    {
                        AutomationId = "slHeader",
                        Padding = new Thickness(12, 5, 12, 5),
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        Orientation = StackOrientation.Horizontal,
                        BackgroundColor = AppConstants.ColorGray6,
                        Children =
                        {
                            lblCalendarTitle,
                            lblYearTitle
                        }
                    },
                };
            });

    }
}
