/*
 * Builds, in code, the cell shown for each row of the benefits list. Each row is a white vertical
 * stack that holds the plan type with its deduction amount, the plan name, an effective-date
 * warning, a chevron, a pending banner and a separator. Most labels bind to properties of the row
 * item. The banner text instead binds to an element named "vwBenefits", which is found by
 * searching the pages in parentValues. Styles are looked up first in the Resources of the elements
 * in parentValues and then in the application's resources, so parentValues must be filled before
 * LoadDataTemplate runs.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class BenefitsView : ContentPage, ITapLock
    {
        private sealed partial class BenefitRowTemplate
        {
            /// <summary>
            /// Each call builds a new, independent ViewCell tree. That lets it act as the factory
            /// for a DataTemplate, where every realized row needs its own controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var vwBenefitTemplate = new ViewCell { AutomationId = "vcBenefitsListItem" };
                // Only the horizontal padding differs by platform: Android gets 19 on the left and
                // 26 on the right, while iOS gets 15 and 22. Both platforms get 5 on the top and
                // bottom.
                var listItemContainer = new StackLayout { AutomationId = "BenefitsListItem", Orientation = StackOrientation.Vertical, Spacing = 0, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.CenterAndExpand, BackgroundColor = Color.White, Padding = new OnPlatform<Thickness> { Android = new Thickness(19, 5, 26, 5), iOS = new Thickness(15, 5, 22, 5) } };

                var mainContainerColumn = new StackLayout { Orientation = StackOrientation.Vertical };
                var infoContainer = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Fill, Spacing = 0, BackgroundColor = Color.White };
                var planDetails = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Fill, Orientation = StackOrientation.Vertical, BackgroundColor = Color.White, Spacing = new OnPlatform<double> { Android = 0, iOS = 4 } };

                var planTypeWithDeductionAmount = new StackLayout { AutomationId = "PlanTypeWithDeductionAmount", StyleId = "PlanTypeWithDeductionAmount", Orientation = StackOrientation.Horizontal };
                var planType = new Label { AutomationId = "PlanType", Style = (Style)FindResource("BoldLabelStyle") };
                planType.SetBinding(Label.TextProperty, "BenefitType");
                planTypeWithDeductionAmount.Children.Add(planType);
                var deductionAmount = new Label { AutomationId = "DeductionAmount", Style = (Style)FindResource("BoldLabelStyle") };
                deductionAmount.SetBinding(Label.TextProperty, "FormattedEmployeeDeductionAmount");
                planTypeWithDeductionAmount.Children.Add(deductionAmount);
                planDetails.Children.Add(planTypeWithDeductionAmount);

                var planName = new Label { AutomationId = "PlanName", StyleId = "PlanName", Style = (Style)FindResource("InfoStyle") };
                planName.SetBinding(Label.TextProperty, "PlanName");
                planDetails.Children.Add(planName);

                var effectiveStartDate = new Label { AutomationId = "EffectiveStartDate", StyleId = "EffectiveStartDate" };
                // Visibility and text are bound separately, so the warning is hidden whenever
                // EffectiveDateVisibility is false, even if FormattedEffectiveDate has a value.
                effectiveStartDate.SetBinding(VisualElement.IsVisibleProperty, "EffectiveDateVisibility");
                effectiveStartDate.Style = (Style)FindResource("WarningLabelStyle");
                effectiveStartDate.SetBinding(Label.TextProperty, "FormattedEffectiveDate");
                planDetails.Children.Add(effectiveStartDate);
                infoContainer.Children.Add(planDetails);

                var chevron = new SvgCachedImage { WidthRequest = 9, HeightRequest = 15, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.CenterAndExpand };
                // The chevron shows only when the row item's ChevronVisibility is true.
                chevron.SetBinding(VisualElement.IsVisibleProperty, "ChevronVisibility");
                // ProvideValue is called with no service provider because this code runs outside
                // any XAML parsing context.
                chevron.Source = (ImageSource)new ImageResourceExtension { Source = "chevron_right.svg" }.ProvideValue(null);
                infoContainer.Children.Add(chevron);
                mainContainerColumn.Children.Add(infoContainer);

                var eoiPendingFrame = new Frame { Padding = new Thickness(3), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, CornerRadius = 4, BackgroundColor = AppConstants.ColorGray6, OutlineColor = Color.Transparent, HasShadow = false };
                // The banner frame and its contents appear only for items whose IsPendingEOI is
                // true.
                eoiPendingFrame.SetBinding(VisualElement.IsVisibleProperty, "IsPendingEOI");
                AbsoluteLayout.SetLayoutFlags(eoiPendingFrame, AbsoluteLayoutFlags.All);

                var eoiPendingStatus = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(10, 10, 10, 10), BackgroundColor = AppConstants.ColorGray6 };
                var warningIcon = new SvgCachedImage { WidthRequest = 15, HeightRequest = 15, Margin = new Thickness(0, 0, 9, 0), VerticalOptions = LayoutOptions.Start };
                warningIcon.Source = (ImageSource)new ImageResourceExtension { Source = "warning_yellow.svg" }.ProvideValue(null);
                eoiPendingStatus.Children.Add(warningIcon);

                var eoiPendingText = new Label { Style = (Style)FindResource("Gray2_Font14_Light") };
                // The source is the named element, not the row, so every pending row shows the
                // same text, taken from that element's BindingContext.EOIPendingText.
                eoiPendingText.SetBinding(Label.TextProperty, new Binding("BindingContext.EOIPendingText", source: FindByName("vwBenefits")));
                eoiPendingStatus.Children.Add(eoiPendingText);

                eoiPendingFrame.Content = eoiPendingStatus;
                mainContainerColumn.Children.Add(eoiPendingFrame);
                listItemContainer.Children.Add(mainContainerColumn);

                var separator = new BoxView { Style = (Style)FindResource("Gray6_Separator"), Margin = new Thickness(0, 7, 0, 0) };
                listItemContainer.Children.Add(separator);

                vwBenefitTemplate.View = listItemContainer;
                return vwBenefitTemplate;
            }

            private object FindResource(string key)
            {
                // Entries are checked in their stored order, and the first element whose Resources
                // contains the key wins. Entries that are not VisualElements, or that have no
                // Resources, are skipped.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                // If no parent holds the key, the application dictionary is tried. This returns
                // null when there is no current Application or it has no Resources.
                return Application.Current?.Resources?[key];
            }

            private object FindByName(string name)
            {
                foreach (var parent in parentValues)
                {
                    // Only Page entries are searched, since names are resolved through the page's
                    // name scope.
                    if (parent is Page page)
                    {
                        var found = page.FindByName<object>(name);
                        if (found != null)
                            return found;
                    }
                }
                // Returns null when no page defines the name.
                return null;
            }
        }
    }
}
