/*
 * Builds two list templates in code, one for a summary total row and one for a header row. Each
 * template has a bound label and a thin gray separator line. Two shared helpers support them: one
 * picks padding per platform, and the other resolves named styles by searching the element tree
 * and then the application. The summary template returns a ViewCell, while the header template
 * returns a bare StackLayout.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
    public partial class PayDetailsView : ContentView
    {
        /// <summary>
        /// On any platform other than Android or iOS this returns a zero Thickness, so the padding
        /// disappears there.
        /// </summary>
        private static Thickness OnPlatformThickness(Thickness android, Thickness iOS)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return iOS;
                default:
                    return default(Thickness);
            }
        }

        /// <summary>
        /// The search checks each entry of parents in the order given, then outerParents, then
        /// application resources, and the first match wins. Entries that are not VisualElements, or
        /// have null Resources, are skipped. If no source holds the key, a KeyNotFoundException is
        /// thrown.
        /// </summary>
        private static object FindStaticResource(string key, object[] outerParents, params object[] parents)
        {
            object value;
            foreach (var parent in parents)
            {
                if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out value))
                    return value;
            }
            if (outerParents != null)
            {
                foreach (var parent in outerParents)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out value))
                        return value;
                }
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        private sealed partial class SummaryTotalTemplate
        {
            /// <summary>
            /// Builds a ViewCell holding a vertical stack of two parts: a separator line on top and
            /// a right-aligned amount label beneath it.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var separator = new ContentView();
                var separatorContainer = new ContentView();
                var amountLabel = new Label();
                var totalLayout = new StackLayout();
                var cellLayout = new StackLayout();
                var cell = new ViewCell();

                var nameScope = new NameScope();
                // The name scope is attached to the cell, the root of this template. Nothing is
                // registered in it here.
                NameScope.SetNameScope(cell, nameScope);

                cellLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                cellLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                cellLayout.Orientation = StackOrientation.Vertical;

                separatorContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
                // On Android the separator gets 10 units above it and none below. On iOS it gets 5
                // above and 5 below.
                separatorContainer.Padding = OnPlatformThickness(new Thickness(20, 10, 20, 0), new Thickness(20, 5, 20, 5));
                separator.HeightRequest = 0.5;
                separator.BackgroundColor = AppConstants.ColorGray5;
                separatorContainer.Content = separator;
                cellLayout.Children.Add(separatorContainer);

                totalLayout.AutomationId = "summaryTotalTemplateListItem";
                totalLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                totalLayout.Orientation = StackOrientation.Vertical;
                totalLayout.Padding = OnPlatformThickness(new Thickness(26, 0, 26, 5), new Thickness(20, 0, 20, 0));

                amountLabel.HorizontalOptions = LayoutOptions.End;
                // The style search runs from the label itself outward through both layouts and the
                // cell, then parentValues, then the application.
                amountLabel.Style = (Style)FindStaticResource("BoldDetailValue", parentValues, amountLabel, totalLayout, cellLayout, cell);
                // The "Amount" binding resolves against the cell's BindingContext, which is the
                // list item it displays.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount"));

                totalLayout.Children.Add(amountLabel);
                cellLayout.Children.Add(totalLayout);
                cell.View = cellLayout;
                return cell;
            }
        }

        private sealed class HeaderRowTemplate
        {
            internal object[] parentValues;
            internal PayDetailsView root;

            public HeaderRowTemplate()
            {
            }

            /// <summary>
            /// Produces a vertical StackLayout with a right-aligned header label above a separator
            /// line. The layout is returned directly, without a cell around it.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var headerLabel = new Label();
                var separator = new ContentView();
                var separatorContainer = new ContentView();
                var headerLayout = new StackLayout();

                var nameScope = new NameScope();
                NameScope.SetNameScope(headerLayout, nameScope);
                ((INameScope)nameScope).RegisterName("lblHeaderRow", headerLabel);
                if (headerLabel.StyleId == null)
                    headerLabel.StyleId = "lblHeaderRow";

                headerLayout.Padding = new Thickness(20, 5, 20, 0);
                headerLayout.Spacing = 0.0;
                headerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                headerLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                headerLayout.Orientation = StackOrientation.Vertical;

                headerLabel.Margin = new Thickness(0, 5, 0, 0);
                headerLabel.HorizontalOptions = LayoutOptions.End;
                headerLabel.Style = (Style)FindStaticResource("DetailValueLeftAligned", parentValues, headerLabel, headerLayout);
                // A TemplateBinding resolves from the templated parent, so HeaderText is read from
                // that parent's Parent's BindingContext rather than from this row's own context.
                headerLabel.SetBinding(Label.TextProperty, new TemplateBinding("Parent.BindingContext.HeaderText"));
                headerLayout.Children.Add(headerLabel);

                separatorContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
                separatorContainer.Padding = OnPlatformThickness(new Thickness(0, 10, 0, 0), new Thickness(0, 5, 0, 5));
                separator.HeightRequest = 0.5;
                separator.BackgroundColor = AppConstants.ColorGray5;
                separatorContainer.Content = separator;
                headerLayout.Children.Add(separatorContainer);

                return headerLayout;
            }
        }
    }
}
