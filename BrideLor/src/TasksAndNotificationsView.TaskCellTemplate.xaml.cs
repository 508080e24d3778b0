/*
 * Builds in code the list cell that shows one task. The cell is a two-column grid: a stack of
 * three bound labels on the left, a chevron image on the right, and a thin separator row spanning
 * both columns. Every label takes its values from the binding context's properties
 * (TaskTypeDisplay, TaskDescription, DueDateDisplay, TaskDueState), so the same layout serves any
 * task item. The due-date label starts from an orange style, and data triggers on TaskDueState
 * override its colour, and in one state its font as well.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrideLor {

    public partial class TasksAndNotificationsView : ContentPage {

        private sealed partial class TaskCellTemplate {

            /// <summary>
            /// Builds a new ViewCell and control tree on each call, so no views are shared between
            /// rows.
            /// </summary>
            internal object LoadDataTemplate() {
                ViewCell view = new ViewCell();
                NameScope namescope = new NameScope();
                // The image's name is registered in this cell's own scope, so each row can hold
                // the same name without clashing.
                NameScope.SetNameScope(view, namescope);

                Grid grid = new Grid();
                // The star widths 80 and 20 split the width 4:1; for example, a 400-unit row gives
                // 320 units to the text and 80 to the chevron.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // The second row is a fixed 1 unit high and holds the separator, while the first
                // row takes the rest of the height.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                StackLayout stackLayout = new StackLayout {
                    Margin = new Thickness(19, 0, 0, 0),
                    Orientation = StackOrientation.Vertical
                };
                Grid.SetRow(stackLayout, 0);
                Grid.SetColumn(stackLayout, 0);

                Label label = new Label {
                    Margin = new Thickness(0, 10, 0, 0)
                };
                // The AutomationId is formatted from the bound value, so a TaskTypeDisplay of
                // "Payment" gives "TaskType Payment". This makes each task type's label distinct,
                // unlike the fixed ids on the other labels.
                label.SetBinding(Element.AutomationIdProperty, new Binding("TaskTypeDisplay", stringFormat: "TaskType {0}"));
                // The style is looked up by key when the cell is built, so a missing key or a
                // non-Style value fails here rather than at render time.
                label.Style = (Style)Application.Current.Resources["Gray3_Font12_Light"];
                label.SetBinding(Label.TextProperty, new Binding("TaskTypeDisplay"));
                stackLayout.Children.Add(label);

                Label label1 = new Label {
                    AutomationId = "TaskDescription",
                    Margin = new Thickness(0, 7, 0, 0)
                };
                label1.Style = (Style)Application.Current.Resources["Gray1_Font16_Light"];
                label1.SetBinding(Label.TextProperty, new Binding("TaskDescription"));
                stackLayout.Children.Add(label1);

                Label label2 = new Label {
                    AutomationId = "DueDateDisplay",
                    Margin = new Thickness(0, 0, 0, 10)
                };
                label2.Style = (Style)Application.Current.Resources["Orange1_Font14_Default"];
                label2.SetBinding(Label.TextProperty, new Binding("DueDateDisplay"));

                // A trigger applies its setters only while TaskDueState equals its Value. If no
                // trigger matches, the label keeps the orange style set above.
                DataTrigger dueTodayTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("TaskDueState"),
                    Value = TaskDueStates.DueTodayOrPastDue
                };
                dueTodayTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorRed2 });
                label2.Triggers.Add(dueTodayTrigger);

                DataTrigger dueSoonTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("TaskDueState"),
                    Value = TaskDueStates.DueIn10DaysOrLess
                };
                dueSoonTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 });
                label2.Triggers.Add(dueSoonTrigger);

                DataTrigger dueLaterTrigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("TaskDueState"),
                    Value = TaskDueStates.DueDateGreaterThan10Days
                };
                dueLaterTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorGray3 });
                // Only the later-due state also changes the font family, to the "Light" resource.
                dueLaterTrigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = Application.Current.Resources["Light"] });
                label2.Triggers.Add(dueLaterTrigger);

                stackLayout.Children.Add(label2);
                grid.Children.Add(stackLayout);

                SvgCachedImage svgCachedImage = new SvgCachedImage {
                    AutomationId = "imgChevronTasks",
                    WidthRequest = 9.0,
                    HeightRequest = 15.0,
                    Margin = new Thickness(0, 0, 15, 0),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                ((INameScope)namescope).RegisterName("imgChevronTasks", svgCachedImage);
                // StyleId is filled only when unset, so that it matches the registered name.
                if (svgCachedImage.StyleId == null) {
                    svgCachedImage.StyleId = "imgChevronTasks";
                }
                Grid.SetRow(svgCachedImage, 0);
                Grid.SetColumn(svgCachedImage, 1);
                // The chevron source is resolved once per cell through the markup extension, with
                // no service provider passed in.
                svgCachedImage.Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension {
                    Source = "chevron_right.svg"
                }).ProvideValue(null);
                grid.Children.Add(svgCachedImage);

                BoxView boxView = new BoxView();
                Grid.SetRow(boxView, 1);
                // Placing it in row 1 with a span of two draws the separator across the full width
                // below both columns.
                Grid.SetColumnSpan(boxView, 2);
                boxView.Style = (Style)Application.Current.Resources["Gray6_Separator"];
                grid.Children.Add(boxView);

                view.View = grid;
                return view;
            }
        }
    }
}
