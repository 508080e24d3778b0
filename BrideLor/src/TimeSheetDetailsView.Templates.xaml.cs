/*
 * Builds, in code, the view for one allocation row of the time sheet details page. Each call to
 * LoadDataTemplate makes a new grid. Bindings without a source resolve against the row's own item,
 * while those with source root go through the page's BindingContext to reach the commands,
 * IsDayEditable and ManagerHoursText. The root field must be set before LoadDataTemplate runs,
 * because the method dereferences it when it attaches the hours handlers.
 */
using BrideLor.Helpers;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class TimeSheetDetailsView
    {
        /// <summary>
        /// One allocation row of slAllocations: delete icon, department and labor codes, the hours
        /// (an entry while the day is editable) and the manager's other hours, as laid out in
        /// TimeSheetDetailsView.xaml.
        /// </summary>
        private sealed class AllocationRowTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// This is the page that the page-level bindings use as their source, and whose
            /// OnHoursChanged and OnHoursFocused handlers each row's hours entry gets.
            /// </summary>
            internal TimeSheetDetailsView root;

            internal object LoadDataTemplate()
            {
                // Column 0 sizes itself to the delete icon, column 1 takes the remaining width and
                // column 2 is fixed at 70 for the hours. Row 0 holds the allocation, row 1 the
                // manager's hours and row 2 the separator.
                var grid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, ColumnSpacing = 10, RowSpacing = 0 };
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });

                var deleteLayout = new StackLayout { AutomationId = "slDeleteAllocation", Padding = new Thickness(5, 5, 10, 5) };
                var deleteTap = new TapGestureRecognizer();
                // The row's binding context is the allocation item, so the command is reached
                // through the page's BindingContext by using root as the source.
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteAllocationCommand", source: root));
                // The path "." passes the row's item itself, so the command knows which allocation
                // to delete.
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                deleteLayout.GestureRecognizers.Add(deleteTap);
                var deleteIcon = new SvgCachedImage
                {
                    WidthRequest = 15,
                    HeightRequest = 15,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "delete.svg" }).ProvideValue(null)
                };
                deleteIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDayEditable", source: root));
                deleteLayout.Children.Add(deleteIcon);
                // Children.Add takes the column first and the row second, so this places the view
                // in column 0, row 0.
                grid.Children.Add(deleteLayout, 0, 0);

                var slAllocationDetails = new StackLayout { Spacing = 5, HorizontalOptions = LayoutOptions.FillAndExpand };
                var selectTap = new TapGestureRecognizer();
                selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectAllocationCommand", source: root));
                // Tapping the department and labor codes area passes the same row item to
                // SelectAllocationCommand.
                selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                slAllocationDetails.GestureRecognizers.Add(selectTap);
                var lblDepartment = new Label { TextColor = AppConstants.ColorGray2, VerticalOptions = LayoutOptions.CenterAndExpand };
                lblDepartment.SetBinding(Label.TextProperty, "DepartmentName");
                slAllocationDetails.Children.Add(lblDepartment);
                var lblLaborCodes = new Label { TextColor = AppConstants.ColorGray3 };
                lblLaborCodes.SetBinding(Label.TextProperty, "LaborCategoryItems");
                // The labor codes line is hidden when the item's HasLaborCategoryItems is false.
                lblLaborCodes.SetBinding(VisualElement.IsVisibleProperty, "HasLaborCategoryItems");
                slAllocationDetails.Children.Add(lblLaborCodes);
                grid.Children.Add(slAllocationDetails, 1, 0);

                var hoursEntry = new LoginEntry
                {
                    WidthRequest = 60,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    BackgroundColor = AppConstants.ColorWhite,
                    Keyboard = Keyboard.Numeric,
                    FontSize = 16
                };
                hoursEntry.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDayEditable", source: root));
                // Hours are shown with "#0.00": 7.5 becomes "7.50" and 0.25 becomes "0.25". Text
                // typed into the entry flows back to Hours because the binding is TwoWay.
                hoursEntry.SetBinding(Entry.TextProperty, new Binding("Hours", BindingMode.TwoWay, stringFormat: "{0:#0.00}"));
                // The handlers are attached to every entry this method creates, one for each row.
                hoursEntry.TextChanged += root.OnHoursChanged;
                hoursEntry.Focused += root.OnHoursFocused;
                grid.Children.Add(hoursEntry, 2, 0);

                var lblHours = new Label { Margin = new Thickness(0, 10, 10, 0), HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.End, FontSize = 16 };
                // This label shares column 2, row 0 with the entry. Its visibility comes from the
                // same IsDayEditable, passed through InverseBoolConverter.
                lblHours.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDayEditable", source: root, converter: new InverseBoolConverter()));
                lblHours.SetBinding(Label.TextProperty, new Binding("Hours", stringFormat: "{0:#0.00}"));
                grid.Children.Add(lblHours, 2, 0);

                var lblManagerHours = new Label { Margin = new Thickness(0, 10, 0, 0), HorizontalOptions = LayoutOptions.Start };
                lblManagerHours.SetBinding(VisualElement.IsVisibleProperty, "HasOtherHours");
                // The text comes from the page view model and is the same on every row. Visibility
                // comes from the row's own HasOtherHours.
                lblManagerHours.SetBinding(Label.TextProperty, new Binding("BindingContext.ManagerHoursText", source: root));
                // The arguments are left 0, right 2, top 1, bottom 2, so the label spans columns 0
                // and 1 of row 1.
                grid.Children.Add(lblManagerHours, 0, 2, 1, 2);

                var lblOtherHours = new Label { Margin = new Thickness(0, 10, 10, 0), HorizontalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.End, FontSize = 16 };
                lblOtherHours.SetBinding(VisualElement.IsVisibleProperty, "HasOtherHours");
                lblOtherHours.SetBinding(Label.TextProperty, new Binding("OtherHours", stringFormat: "{0:#0.00}"));
                // Placed in column 2, row 1, this label lines up under the row's hours.
                grid.Children.Add(lblOtherHours, 2, 1);

                // The separator spans columns 0 to 2 of row 2 (left 0, right 3, top 2, bottom 3).
                grid.Children.Add(new BoxView
                {
                    HeightRequest = 1,
                    Margin = new Thickness(0, 10, 0, 5),
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = AppConstants.ColorGray5
                }, 0, 3, 2, 3);

                return grid;
            }
        }
    }
}
