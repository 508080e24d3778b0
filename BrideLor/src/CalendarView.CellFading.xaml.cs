/*
 * Builds, in code, the row template for the calendar event list and dims each row once it is
 * bound. LoadDataTemplate nests a five-column grid in a StackLayout: date column, event-type color
 * bar, spacer, details column and a time-off status column. The bound item's EventType,
 * IsCurrentDate and TimeOffStatusCode values choose, through DataTriggers, which labels show, the
 * bar color, the fonts and the status image. Styles are looked up in the root's resources before
 * the application's. Each ViewCell it returns is subscribed to the page's BindingContextChanged
 * handler, which takes the row's StackLayout to half opacity.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using BrideLor.Helpers;
using BrideLor.Strings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;

namespace BrideLor
{
    public partial class CalendarView : ContentPage, ITapLock
    {
        public CalendarView()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Starts cleared; the flag is a plain auto-property, so its meaning comes only from
            // code that reads or sets it through ITapLock.
            TapLocked = false;
        }

        public bool TapLocked { get; set; }

        /// <summary>
        /// Runs each time a cell gets a new binding context, including its first binding after
        /// LoadDataTemplate subscribes it. Opacity is never set back to 1 here, so every matching
        /// cell ends at 0.5 whatever item it shows.
        /// </summary>
        void CalendarList_ViewCellBindingContextChanged(object sender, System.EventArgs e)
        {
            // Acts only on cells hosted directly in a ListView whose view is a StackLayout;
            // any other cell is left at full opacity.
            if (sender is ViewCell cell && cell.RealParent is ListView listView)
            {
                // Cells built by LoadDataTemplate always pass this check, because their View is
                // the slEventItem StackLayout.
                if (cell.View is StackLayout slEventItem)
                {
                    // Both branches end at opacity 0.5. A cell whose Height is 40 is faded by
                    // animation, queued on the main thread because FadeTo must run on the UI
                    // thread. A cell whose Height is 80 jumps straight to 0.5 with no animation.
                    if (cell.Height <= 61)
                        Device.BeginInvokeOnMainThread(async () => await slEventItem.FadeTo(0.5));
                    else
                        slEventItem.Opacity = 0.5;
                }
            }
        }

        private sealed partial class EventItemTemplate
        {
            /// <summary>
            /// Each call builds a fresh control tree with its own trigger instances, so no views or
            /// triggers are shared between cells. The ViewCell is returned as object to suit a
            /// DataTemplate factory.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var slEventItem = new StackLayout
                {
                    AutomationId = "slEventItem",
                    Margin = new Thickness(17, 0, 12, 0),
                    Padding = new Thickness(0, 6, 0, 6),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = AppConstants.ColorGray6
                };

                // Rows: a 4-unit top gap, four auto rows for title, data, extra data and action
                // link, then a 2-unit bottom gap, for six rows in all. Columns: 60 for the date, 5
                // for the color bar, 10 for a spacer, the remaining width for details (the only
                // star column, so its weight of 4 has no effect), and auto for the status.
                var gridEventItem = new Grid
                {
                    AutomationId = "gridEventItem",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 4 },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = 2 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 60 },
                        new ColumnDefinition { Width = 5 },
                        new ColumnDefinition { Width = 10 },
                        new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                // Date column
                var slDateDayNumber = new StackLayout
                {
                    AutomationId = "slDateDayNumber",
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = AppConstants.ColorGray6
                };
                // A span of 6 covers every row, so the date column runs the full height of the
                // row.
                Grid.SetRowSpan(slDateDayNumber, 6);
                Grid.SetColumn(slDateDayNumber, 0);

                var lblDateDayNumber = new Label
                {
                    AutomationId = "lblDateDayNumber",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 30
                };
                // The day number and day name hide together whenever the item's IsListDateVisible
                // is false. The date column keeps its 60-unit width even when both labels are
                // hidden.
                lblDateDayNumber.SetBinding(VisualElement.IsVisibleProperty, "IsListDateVisible");
                lblDateDayNumber.SetBinding(Label.TextProperty, "ListDateDayNumber");
                // The font is switched by the item's IsCurrentDate: the Book weight for one value,
                // the Light weight for the other.
                AddCurrentDateTriggers(lblDateDayNumber);
                slDateDayNumber.Children.Add(lblDateDayNumber);

                var lblDateDayName = new Label
                {
                    AutomationId = "lblDateDayName",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = 14
                };
                lblDateDayName.SetBinding(VisualElement.IsVisibleProperty, "IsListDateVisible");
                lblDateDayName.SetBinding(Label.TextProperty, "ListDateDayName");
                AddCurrentDateTriggers(lblDateDayName);
                slDateDayNumber.Children.Add(lblDateDayName);

                gridEventItem.Children.Add(slDateDayNumber);

                // White background behind the event details
                var bvBackground = new BoxView { BackgroundColor = Color.White };
                // Spans columns 2 to 4, so the white sits behind the spacer, details and status
                // but not behind the date column or color bar. It is added before the detail
                // views, and Grid draws children in the order they are added, so it stays
                // underneath them.
                Grid.SetRowSpan(bvBackground, 6);
                Grid.SetColumn(bvBackground, 2);
                Grid.SetColumnSpan(bvBackground, 3);
                gridEventItem.Children.Add(bvBackground);

                // Event type color marker
                var bvEventType = new BoxView { Color = Color.Black };
                Grid.SetRowSpan(bvEventType, 6);
                Grid.SetColumn(bvEventType, 1);
                // The bar starts black. Shift, Payday, TimeOffRequest and Holiday each replace
                // that color, and any other EventType leaves it black.
                bvEventType.Triggers.Add(EventTypeColorTrigger("Shift", AppConstants.ColorYellow1));
                bvEventType.Triggers.Add(EventTypeColorTrigger("Payday", AppConstants.ColorGreen2));
                bvEventType.Triggers.Add(EventTypeColorTrigger("TimeOffRequest", AppConstants.ColorGray3));
                bvEventType.Triggers.Add(EventTypeColorTrigger("Holiday", AppConstants.ColorOrange1));
                gridEventItem.Children.Add(bvEventType);

                // bvSpacer, bvTop and bvBottom get no color or binding here and only occupy their
                // grid cells.
                var bvSpacer = new BoxView();
                Grid.SetRowSpan(bvSpacer, 6);
                Grid.SetColumn(bvSpacer, 2);
                gridEventItem.Children.Add(bvSpacer);

                var bvTop = new BoxView();
                Grid.SetRow(bvTop, 0);
                Grid.SetColumn(bvTop, 3);
                gridEventItem.Children.Add(bvTop);

                // Event details
                var lblEventTitle = new Label
                {
                    AutomationId = "lblEventTitle",
                    Style = FindStyle("EventTitleStyle")
                };
                Grid.SetRow(lblEventTitle, 1);
                Grid.SetColumn(lblEventTitle, 3);
                lblEventTitle.SetBinding(Label.TextProperty, "EventTitle");
                gridEventItem.Children.Add(lblEventTitle);

                var lblData1 = new Label
                {
                    AutomationId = "lblData1",
                    Style = FindStyle("DateInfoStyle")
                };
                Grid.SetRow(lblData1, 2);
                Grid.SetColumn(lblData1, 3);
                // Row 2 shows EventData for every event type, unlike lblData2 below, whose content
                // depends on the type.
                lblData1.SetBinding(Label.TextProperty, "EventData");
                gridEventItem.Children.Add(lblData1);

                // Hidden unless a trigger matches. Holiday and Shift show EventDescription,
                // TimeOffRequest shows HoursTakenFormatted in the Book font, and every other type
                // stays hidden.
                var lblData2 = new Label
                {
                    AutomationId = "lblData2",
                    IsVisible = false,
                    Style = FindStyle("DateInfoStyle")
                };
                Grid.SetRow(lblData2, 3);
                Grid.SetColumn(lblData2, 3);
                lblData2.Triggers.Add(EventDescriptionTrigger("Holiday"));
                lblData2.Triggers.Add(EventDescriptionTrigger("Shift"));
                // A Binding given as a Setter value is applied to the label while the trigger
                // holds. HoursTakenFormatted is therefore read from the item only for time-off
                // rows.
                lblData2.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("EventType"),
                    Value = "TimeOffRequest",
                    Setters =
                    {
                        new Setter { Property = VisualElement.IsVisibleProperty, Value = true },
                        new Setter { Property = Label.TextProperty, Value = new Binding("HoursTakenFormatted") },
                        new Setter { Property = Label.FontFamilyProperty, Value = PlatformFont("GrapheinPro-Book", "sans-serif") }
                    }
                });
                gridEventItem.Children.Add(lblData2);

                var lblAction = new Label
                {
                    AutomationId = "lblAction",
                    Style = FindStyle("ActionLinkStyle")
                };
                Grid.SetRow(lblAction, 4);
                Grid.SetColumn(lblAction, 3);
                // The action link's visibility and text both come from the item, through
                // ShowActionLink and ActionButtonText.
                lblAction.SetBinding(VisualElement.IsVisibleProperty, "ShowActionLink");
                lblAction.SetBinding(Label.TextProperty, "ActionButtonText");
                gridEventItem.Children.Add(lblAction);

                var bvBottom = new BoxView();
                Grid.SetRow(bvBottom, 5);
                Grid.SetColumn(bvBottom, 3);
                gridEventItem.Children.Add(bvBottom);

                // Time off status
                var slTimeOffStatus = new StackLayout
                {
                    AutomationId = "slTimeOffStatus",
                    Margin = new Thickness(0, 0, 5, 0),
                    Padding = new Thickness(10),
                    VerticalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical,
                    IsVisible = false
                };
                // Spans all six rows in the auto-width last column. It is hidden by default, and
                // the trigger below shows it only for TimeOffRequest items, so for other rows that
                // column holds nothing visible.
                Grid.SetRowSpan(slTimeOffStatus, 6);
                Grid.SetColumn(slTimeOffStatus, 4);
                slTimeOffStatus.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("EventType"),
                    Value = "TimeOffRequest",
                    Setters =
                    {
                        new Setter { Property = VisualElement.IsVisibleProperty, Value = true }
                    }
                });

                var imgTimeOffStatus = new SvgCachedImage { AutomationId = "imgTimeOffStatus" };
                // Pending shows an 8-high, 12-wide ellipsis and Approved an 18-high, 20-wide
                // check. Any other TimeOffStatusCode matches neither trigger, so the image gets no
                // source and no size request.
                imgTimeOffStatus.Triggers.Add(TimeOffStatusTrigger("Pending", 8, 12, "ellipsis_gray.svg"));
                imgTimeOffStatus.Triggers.Add(TimeOffStatusTrigger("Approved", 18, 20, "check_green.svg"));
                slTimeOffStatus.Children.Add(imgTimeOffStatus);

                var lblTimeOffStatus = new Label
                {
                    AutomationId = "lblTimeOffStatus",
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = FindStyle("DateInfoStyle")
                };
                // The status text is bound on its own, so it shows whenever the status column is
                // visible, even when no image trigger matches.
                lblTimeOffStatus.SetBinding(Label.TextProperty, "StatusFormatted");
                slTimeOffStatus.Children.Add(lblTimeOffStatus);

                gridEventItem.Children.Add(slTimeOffStatus);

                slEventItem.Children.Add(gridEventItem);

                var vcEventItem = new ViewCell
                {
                    AutomationId = "vcEventItem",
                    View = slEventItem
                };
                // Subscribes the page's handler on every cell this template creates, which ties
                // each row's fade to its binding. root is assumed to be set before the template is
                // loaded.
                vcEventItem.BindingContextChanged += root.CalendarList_ViewCellBindingContextChanged;
                return vcEventItem;
            }

            /// <summary>
            /// Looks in the root's own resources first and falls back to the application's. If the
            /// key is in neither, the application dictionary's indexer throws KeyNotFoundException;
            /// a value that is not a Style fails the cast.
            /// </summary>
            Style FindStyle(string key)
            {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return (Style)value;
                return (Style)Application.Current.Resources[key];
            }

            /// <summary>
            /// Adds one trigger per IsCurrentDate value, so at most one font setter applies at a
            /// time.
            /// </summary>
            static void AddCurrentDateTriggers(Label label)
            {
                label.Triggers.Add(CurrentDateTrigger("True", "GrapheinPro-Book", "sans-serif-book"));
                label.Triggers.Add(CurrentDateTrigger("False", "GrapheinPro-Light", "sans-serif-light"));
            }

            /// <summary>
            /// Builds the trigger for a single IsCurrentDate value. The font is picked per platform
            /// through PlatformFont.
            /// </summary>
            static DataTrigger CurrentDateTrigger(string value, string iOSFont, string androidFont)
            {
                return new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsCurrentDate"),
                    Value = value,
                    Setters =
                    {
                        new Setter { Property = Label.FontFamilyProperty, Value = PlatformFont(iOSFont, androidFont) }
                    }
                };
            }

            /// <summary>
            /// Only iOS and Android get a font name. Any other platform falls back to the
            /// OnPlatform default, which is not set here.
            /// </summary>
            static OnPlatform<string> PlatformFont(string iOSFont, string androidFont)
            {
                return new OnPlatform<string>
                {
                    Platforms =
                    {
                        new On { Platform = new List<string> { "iOS" }, Value = iOSFont },
                        new On { Platform = new List<string> { "Android" }, Value = androidFont }
                    }
                };
            }

            /// <summary>
            /// One trigger per event type. All of them bind EventType, so at most one matches and
            /// which one is added last does not matter.
            /// </summary>
            static DataTrigger EventTypeColorTrigger(string eventType, Color color)
            {
                return new DataTrigger(typeof(BoxView))
                {
                    Binding = new Binding("EventType"),
                    Value = eventType,
                    Setters =
                    {
                        new Setter { Property = BoxView.ColorProperty, Value = color }
                    }
                };
            }

            /// <summary>
            /// Shows the label and binds its text to EventDescription when EventType equals the
            /// given type. Holiday and Shift both use this.
            /// </summary>
            static DataTrigger EventDescriptionTrigger(string eventType)
            {
                return new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("EventType"),
                    Value = eventType,
                    Setters =
                    {
                        new Setter { Property = VisualElement.IsVisibleProperty, Value = true },
                        new Setter { Property = Label.TextProperty, Value = new Binding("EventDescription") }
                    }
                };
            }

            /// <summary>
            /// Height, width and image are set together, so an image is sized only when its status
            /// code matches.
            /// </summary>
            static DataTrigger TimeOffStatusTrigger(string statusCode, double height, double width, string image)
            {
                return new DataTrigger(typeof(SvgCachedImage))
                {
                    Binding = new Binding("TimeOffStatusCode"),
                    Value = statusCode,
                    Setters =
                    {
                        new Setter { Property = VisualElement.HeightRequestProperty, Value = height },
                        new Setter { Property = VisualElement.WidthRequestProperty, Value = width },
                        new Setter { Property = CachedImage.SourceProperty, Value = ImageResource(image) }
                    }
                };
            }

            static object ImageResource(string source)
            {
                // The resource is resolved through ProvideValue with no service provider. This
                // happens when the trigger is built, not when it fires, so each cell's trigger
                // holds its own resolved value.
                return ((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
            }
        }
    }
}
