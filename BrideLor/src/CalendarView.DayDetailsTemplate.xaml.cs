/*
 * Builds in code a list cell that shows one event item: a colored side bar, a title, up to two
 * data lines, an action link and, for time-off requests, a status badge with icon and text. Every
 * visible value comes from bindings to the cell's binding context, either set directly after
 * construction or applied by data triggers keyed on the item's EventType and TimeOffStatusCode
 * strings. After the visual tree is built, the named controls are registered in a name scope owned
 * by the cell. A handler is then hooked to the cell's binding-context changes before the cell is
 * returned.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class CalendarView : ContentPage, ITapLock
    {
        /// <summary>
        /// Creates a fresh ViewCell on each call, so no control is shared between cells. The return
        /// type is object, but the value returned is always that ViewCell. Every style lookup below
        /// indexes this page's Resources, so the keys EventTitleStyle, DateInfoStyle and
        /// ActionLinkStyle must be present there before this runs.
        /// </summary>
        public object LoadDataTemplate()
        {
            // These locals are assigned inside the object initializer below, so they can be bound
            // and registered once the whole tree exists, without walking the tree to find them.
            Label lblEventTitle, lblData1, lblData2, lblAction, lblTimeOffStatus;
            // Kept alongside the labels so it can join them in the cell's name scope.
            StackLayout slTimeOffStatus;

            // The cell wraps a padded StackLayout holding one white Grid; the AutomationId values
            // set throughout give tests a way to locate each part.
            var cell = new ViewCell
            {
                View = new StackLayout
                {
                    AutomationId = "slDayDetails",
                    Margin = new Thickness(12, 0, 12, 0),
                    Padding = new Thickness(0, 6, 0, 6),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        new Grid
                        {
                            // The rows are a 4-unit top spacer, four auto-height content rows
                            // (title, first data line, second data line, action link) and a 2-unit
                            // bottom spacer. The columns are a 5-unit color bar, a 2-unit gap, a
                            // star-sized text column and an auto-sized status column, so the
                            // status column takes no width while its content is hidden.
                            AutomationId = "gridDayDetails",
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = Color.White,
                            RowDefinitions =
                            {
                                new RowDefinition { Height = new GridLength(4)},
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = GridLength.Auto},
                                new RowDefinition { Height = new GridLength(2)},
                            },
                            ColumnDefinitions =
                            {
                                new ColumnDefinition{ Width = new GridLength(5)},
                                new ColumnDefinition{ Width = new GridLength(2)},
                                new ColumnDefinition{ Width = new GridLength(4, GridUnitType.Star)},
                                new ColumnDefinition{ Width = new GridLength(0, GridUnitType.Auto)},
                            },
                            Children =
                            {
                                {
                                    new BoxView
                                    {
                                        // Added with left 0, right 1, top 0, bottom 6, so the bar
                                        // fills column 0 across all six rows. It stays black
                                        // unless one of the triggers below matches the item's
                                        // EventType.
                                        AutomationId = "bvDayDetails",
                                        Color = Color.Black,
                                        Triggers =
                                        {
                                            new DataTrigger(typeof(BoxView))
                                            {
                                                // DataTriggers compare the bound value with Value
                                                // and apply their setters only while it matches. An
                                                // EventType outside these four strings keeps the
                                                // default black bar.
                                                Binding = new Binding("EventType"),
                                                Value = "Shift",
                                                Setters={
                                                    new Setter {
                                                        // The bar colors come from AppConstants; each of the
                                                        // four matching types gets its own color constant.
                                                        Property =BoxView.ColorProperty,
                                                        Value = AppConstants.ColorYellow1
                                                    }
                                                }
                                            },
                                            new DataTrigger(typeof(BoxView))
                                            {
                                                Binding = new Binding("EventType"),
                                                Value = "Payday",
                                                Setters={
                                                    new Setter {
                                                        // Same pattern as above, keyed on the Payday string.
                                                        Property =BoxView.ColorProperty,
                                                        Value = AppConstants.ColorGreen2
                                                    }
                                                }
                                            },
                                            new DataTrigger(typeof(BoxView))
                                            {
                                                Binding = new Binding("EventType"),
                                                Value = "TimeOffRequest",
                                                Setters={
                                                    new Setter {
                                                        // Time-off requests also turn on the status column
                                                        // further down, so this bar color appears next to
                                                        // the status badge.
                                                        Property =BoxView.ColorProperty,
                                                        Value = AppConstants.ColorGray3
                                                    }
                                                }
                                            },
                                            new DataTrigger(typeof(BoxView))
                                            {
                                                Binding = new Binding("EventType"),
                                                Value = "Holiday",
                                                Setters={
                                                    new Setter {
                                                        // Holiday is the last color case; Holiday items also
                                                        // show the second data line.
                                                        Property =BoxView.ColorProperty,
                                                        Value = AppConstants.ColorOrange1
                                                    }
                                                }
                                            }
                                        },
                                    },
                                    0, 1, 0, 6
                                },
                                { new BoxView(), 1, 2, 0, 6 },
                                { new BoxView(), 2, 0 },
                                {
                                    lblEventTitle = new Label
                                    {
                                        AutomationId = "lblEventTitle",
                                        StyleId = "lblEventTitle",
                                        Style = (Style)Resources["EventTitleStyle"],
                                    },
                                    2, 1
                                },
                                {
                                    lblData1 = new Label
                                    {
                                        AutomationId = "lblData1",
                                        StyleId = "lblData1",
                                        Style = (Style)Resources["DateInfoStyle"],
                                    },
                                    2, 2
                                },
                                {
                                    lblData2 = new Label
                                    {
                                        AutomationId = "lblData2",
                                        StyleId = "lblData2",
                                        Style = (Style)Resources["DateInfoStyle"],
                                        IsVisible = false,
                                        Triggers =
                                        {
                                            new DataTrigger(typeof(Label))
                                            {
                                                // The second data line starts hidden and becomes
                                                // visible only for Holiday, Shift or TimeOffRequest
                                                // items. For any other type it stays hidden, and its
                                                // auto row then collapses to no height.
                                                Binding = new Binding("EventType"),
                                                Value = "Holiday",
                                                Setters={
                                                    new Setter {
                                                        // BoxView.IsVisibleProperty is the IsVisible
                                                        // property BoxView inherits from VisualElement, so
                                                        // this setter works on the Label. A Setter whose
                                                        // Value is a Binding applies that binding to the
                                                        // property while the trigger is active.
                                                        Property =BoxView.IsVisibleProperty,
                                                        Value= true
                                                    },
                                                    new Setter
                                                    {
                                                        Property = Label.TextProperty,
                                                        Value = new Binding("EventDescription")
                                                    }
                                                }
                                            },
                                            new DataTrigger(typeof(Label))
                                            {
                                                Binding = new Binding("EventType"),
                                                Value = "Shift",
                                                Setters={
                                                    new Setter {
                                                        // Shift items show the same description text as
                                                        // Holiday items, so the two triggers are identical
                                                        // apart from the matched value.
                                                        Property =BoxView.IsVisibleProperty,
                                                        Value= true
                                                    },
                                                    new Setter
                                                    {
                                                        Property = Label.TextProperty,
                                                        Value = new Binding ("EventDescription")
                                                    }
                                                }
                                            },
                                            new DataTrigger(typeof(Label))
                                            {
                                                Binding = new Binding("EventType"),
                                                Value = "TimeOffRequest",
                                                Setters={
                                                    new Setter {
                                                        // For time-off requests the second line shows the
                                                        // hours-taken text instead of the description. It
                                                        // also switches to a per-platform font name picked
                                                        // through OnPlatform, which is the only place in the
                                                        // cell where a trigger changes the font.
                                                        Property =BoxView.IsVisibleProperty,
                                                        Value= true
                                                    },
                                                    new Setter
                                                    {
                                                        Property = Label.TextProperty,
                                                        Value = new Binding("HoursTakenFormatted")
                                                    },
                                                    new Setter
                                                    {
                                                        Property = Label.FontFamilyProperty,
                                                        Value = new OnPlatform<string> {
                                                            Android = "sans-serif",
                                                            iOS = "GrapheinPro-Book"
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    },
                                    2, 3
                                },
                                {
                                    lblAction = new Label
                                    {
                                        AutomationId = "lblAction",
                                        StyleId = "lblAction",
                                        Style = (Style)Resources["ActionLinkStyle"],
                                    },
                                    2, 4
                                },
                                {
                                    slTimeOffStatus = new StackLayout
                                    {
                                        AutomationId = "slTimeOffStatus",
                                        StyleId = "slTimeOffStatus",
                                        Margin = new Thickness(0,0,5,0),
                                        Padding = new Thickness(10),
                                        VerticalOptions = LayoutOptions.Center,
                                        Orientation = StackOrientation.Vertical,
                                        IsVisible = false,
                                        Triggers =
                                        {
                                            new DataTrigger(typeof(StackLayout))
                                            {
                                                // The status column is hidden by default and shown
                                                // only when EventType is TimeOffRequest. Because
                                                // column 3 is auto-sized, the text column gets the
                                                // full width for every other event type.
                                                Binding = new Binding("EventType"),
                                                Value = "TimeOffRequest",
                                                Setters={
                                                    new Setter
                                                    {
                                                        // Uses the inherited VisualElement IsVisible
                                                        // property, as in the second data line's triggers.
                                                        Property =BoxView.IsVisibleProperty,
                                                        Value= true
                                                    }
                                                }
                                            }
                                        },
                                        Children =
                                        {
                                            new SvgCachedImage
                                            {
                                                // The icon has no source or size of its own. Only
                                                // the Pending and Approved triggers below give it an
                                                // image and dimensions, so any other status code
                                                // leaves the icon unset, with only the status text
                                                // shown.
                                                AutomationId = "imgTimeOffStatus",
                                                Triggers={
                                                    new DataTrigger(typeof(SvgCachedImage))
                                                    {
                                                        // For the Pending code the icon is requested at 12
                                                        // wide by 8 high.
                                                        Binding = new Binding("TimeOffStatusCode"),
                                                        Value = "Pending",
                                                        Setters = {
                                                            new Setter
                                                            {
                                                                // The size is given as a double literal (8d) because
                                                                // the bindable Height and Width request properties
                                                                // are of type double.
                                                                Property = Xamarin.Forms.VisualElement.HeightRequestProperty,
                                                                Value= 8d
                                                            },
                                                            new Setter
                                                            {
                                                                Property = Xamarin.Forms.VisualElement.WidthRequestProperty,
                                                                Value= 12d
                                                            },
                                                            new Setter{
                                                                Property = CachedImage.SourceProperty,
                                                                Value = ((IMarkupExtension)new Helpers.ImageResourceExtension
                                                                {
                                                                    // The markup extension is called directly in code,
                                                                    // so the image source is resolved once, while this
                                                                    // cell's triggers are being built, rather than when
                                                                    // the trigger fires.
                                                                    Source = "ellipsis_gray.svg"
                                                                }).ProvideValue(null)
                                                            }
                                                        }
                                                    },
                                                    new DataTrigger(typeof(SvgCachedImage))
                                                    {
                                                        Binding = new Binding("TimeOffStatusCode"),
                                                        Value = "Approved",
                                                        Setters = {
                                                            new Setter
                                                            {
                                                                // The Approved icon is requested at 20 wide by 18
                                                                // high. It is larger than the Pending one, so the
                                                                // status column can change width when an item's
                                                                // status changes.
                                                                Property = Xamarin.Forms.VisualElement.HeightRequestProperty,
                                                                Value= 18d
                                                            },
                                                            new Setter
                                                            {
                                                                Property = Xamarin.Forms.VisualElement.WidthRequestProperty,
                                                                Value= 20d
                                                            },
                                                            new Setter {
                                                                Property = CachedImage.SourceProperty,
                                                                Value = ((IMarkupExtension)new Helpers.ImageResourceExtension
                                                                {
                                                                    Source = "check_green.svg"
                                                                }).ProvideValue(null)
                                                            }
                                                        }
                                                    }
                                                }
                                            },
                                            (lblTimeOffStatus = new Label
                                            {
                                                AutomationId = "lblTimeOffStatus",
                                                StyleId = "lblTimeOffStatus",
                                                Style = (Style)Resources["DateInfoStyle"],
                                                HorizontalTextAlignment = TextAlignment.Center,
                                            })
                                        }
                                    },
                                    3, 4, 0, 6
                                },
                                { new BoxView(), 2, 5 }
                            }
                        }
                    }
                },
                AutomationId = "vcDayDetails",
            };

            // These bindings use path strings resolved against the cell's binding context, which
            // the ViewCell passes down to its child views. A missing property leaves the label
            // empty rather than stopping the cell from being built.
            lblEventTitle.SetBinding(Label.TextProperty, "EventTitle");
            lblData1.SetBinding(Label.TextProperty, "EventData");
            // The action link's visibility is bound to ShowActionLink, so its auto row collapses
            // whenever the item hides the link.
            lblAction.SetBinding(VisualElement.IsVisibleProperty, "ShowActionLink");
            lblAction.SetBinding(Label.TextProperty, "ActionButtonText");
            // The status text below the icon is bound to StatusFormatted. It is shown only while
            // the enclosing status column is visible, that is, for TimeOffRequest items.
            lblTimeOffStatus.SetBinding(Label.TextProperty, "StatusFormatted");

            // Each cell gets its own name scope, so every cell can register the same six names
            // without clashing with other cells.
            var nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
            // Each element is registered under its StyleId, which makes it reachable by that name
            // through the cell's scope. The six StyleIds here are distinct, which they must stay
            // for registration in a single scope to work.
            foreach (var element in new Element[] { lblEventTitle, lblData1, lblData2, lblAction, slTimeOffStatus, lblTimeOffStatus })
            {
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName(element.StyleId, element);
            }

            // The handler is attached only after all bindings and name registrations are in place,
            // so by the time it runs for a new binding context, the named controls can already be
            // found in the scope.
            cell.BindingContextChanged += DayDetails_ViewCellBindingContextChanged;
            // The caller receives a fully wired cell. Its content is filled in only once a binding
            // context is assigned.
            return cell;
        }
    }
}
