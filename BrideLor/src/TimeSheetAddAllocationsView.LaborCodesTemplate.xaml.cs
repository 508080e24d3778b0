/*
 * Builds the row template for a labor-codes list on the time sheet allocation page. Each row
 * stacks the category name (bound to Category.Name) over the chosen labor code (bound to
 * SelectedCategory.LaborCodeName), with a chevron on the right and a one-unit gray divider
 * underneath.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrideLor.Helpers;
using BrideLor.ViewModels;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class TimeSheetAddAllocationsView : ContentPage, ITapLock
    {
        private DataTemplate CreateLaborCodesTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own
            // views, and the bindings resolve against that row's BindingContext.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell { AutomationId = "vcLaborCodesListItem" };
                var stackLayout = new StackLayout { AutomationId = "slLaborCodes", Padding = new Thickness(0, 5, 0, 5), Spacing = 0, VerticalOptions = LayoutOptions.Fill, Orientation = StackOrientation.Vertical };
                var stackLayoutItem = new StackLayout { AutomationId = "slLaborCodesListItem", Spacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal };
                // StartAndExpand lets the text column take the spare width, which pushes the
                // chevron to the right edge.
                var stackLayoutLaborCodes = new StackLayout { AutomationId = "slLaborCodesItem", Padding = new Thickness(0), HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
                // The ResourceDictionary indexer throws if the "RowTitle" style key is not present
                // in application resources.
                var lblCategoryName = new Label { AutomationId = "LaborCodesLabel", Style = (Style)Application.Current.Resources["RowTitle"] };
                lblCategoryName.SetBinding(Label.TextProperty, new Binding("Category.Name"));
                stackLayoutLaborCodes.Children.Add(lblCategoryName);
                var lbl = new Label { AutomationId = "Name", Style = (Style)Application.Current.Resources["RowData"] };
                lbl.SetBinding(Label.TextProperty, new Binding("SelectedCategory.LaborCodeName"));
                stackLayoutLaborCodes.Children.Add(lbl);
                stackLayoutItem.Children.Add(stackLayoutLaborCodes);
                // Calls the markup extension directly in code, with no service provider, to turn
                // the SVG file name into an ImageSource.
                var imgDisclosureClose = new SvgCachedImage { AutomationId = "imgDisclosureClose", WidthRequest = 9, HeightRequest = 15, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center, Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "chevron_right.svg" }).ProvideValue(null) };
                stackLayoutItem.Children.Add(imgDisclosureClose);
                stackLayout.Children.Add(stackLayoutItem);
                // The 5-unit top margin spaces the divider away from the row content.
                var viewLine = new BoxView { HeightRequest = 1, Margin = new Thickness(0, 5, 0, 0), BackgroundColor = AppConstants.ColorGray6 };
                stackLayout.Children.Add(viewLine);
                cell.View = stackLayout;
                return cell;
            });
        }
    }
}
