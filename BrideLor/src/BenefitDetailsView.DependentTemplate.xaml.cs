/*
 * Builds, in code, the list cell for one dependent on the benefit details page: a ViewCell whose
 * labels bind to the dependent's name, relationship, date of birth, primary physician and coverage
 * start. LoadDataTemplate creates every view, resolving the shared "InfoStyle" through
 * FindStaticResource before any label exists. It then registers the labels under their automation
 * names in a fresh name scope on the cell. ForPlatform picks iOS or Android values for padding and
 * divider settings.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor
{
    public partial class BenefitDetailsView : ContentPage
    {
        private sealed partial class DependentItemTemplate
        {
            /// <summary>
            /// Returns a new ViewCell on each call, typed as object. It throws KeyNotFoundException
            /// before building anything if "InfoStyle" cannot be found.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var infoStyle = (Style)FindStaticResource("InfoStyle");

                var firstName = new Label { AutomationId = "FName", Style = infoStyle };
                firstName.SetBinding(Label.TextProperty, "FirstName");

                var middleName = new Label { AutomationId = "MName", Style = infoStyle };
                // Binding IsVisible to IsMiddleNameVisible lets the middle name drop out of the
                // horizontal name row, leaving first and last name side by side.
                middleName.SetBinding(VisualElement.IsVisibleProperty, "IsMiddleNameVisible");
                middleName.SetBinding(Label.TextProperty, "MiddleName");

                var lastName = new Label { AutomationId = "LName", Style = infoStyle };
                lastName.SetBinding(Label.TextProperty, "LastName");

                var nameRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { firstName, middleName, lastName }
                };

                var relationship = new Label { AutomationId = "Relationship", Style = infoStyle };
                relationship.SetBinding(Label.TextProperty, "Relationship");

                // Caption labels carry fixed text and no binding; only the value label next to
                // each caption reads from the bound item.
                var dateOfBirthCaption = new Label { AutomationId = "lblDOB", Style = infoStyle, Text = "DOB:" };
                var dateOfBirth = new Label { AutomationId = "DOB", Style = infoStyle };
                dateOfBirth.SetBinding(Label.TextProperty, "FormattedDateOfBirth");

                var dateOfBirthRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { dateOfBirthCaption, dateOfBirth }
                };

                var physicianCaption = new Label { AutomationId = "lblPhysician", Style = infoStyle, Text = "Primary Physician:" };
                var physician = new Label { AutomationId = "Physician", Style = infoStyle };
                // The physician label shows whatever PrimaryCarePhysicianId holds, converted to
                // text by the binding.
                physician.SetBinding(Label.TextProperty, "PrimaryCarePhysicianId");

                var physicianRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { physicianCaption, physician }
                };

                var coverageCaption = new Label { AutomationId = "lblCoverage", Style = infoStyle, Text = "Coverage Start:" };
                var coverage = new Label { AutomationId = "Coverage", Style = infoStyle };
                coverage.SetBinding(Label.TextProperty, "FormattedCoverageEffectiveDate");

                var coverageRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { coverageCaption, coverage }
                };

                var details = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { nameRow, relationship, dateOfBirthRow, physicianRow, coverageRow }
                };
                Grid.SetRow(details, 1);

                var grid = new Grid
                {
                    Padding = new Thickness(0, 3, 0, 3),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                    ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
                };
                grid.Children.Add(details);

                // The outer view adds 5 units above the line, and the inner view draws the line
                // itself as a 1-unit-high block in ColorGray6.
                var divider = new ContentView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = ForPlatform(new Thickness(0, 5, 0, 0), new Thickness(0, 5, 0, 0)),
                    IsVisible = ForPlatform(true, true),
                    Content = new ContentView
                    {
                        BackgroundColor = ForPlatform(AppConstants.ColorGray6, AppConstants.ColorGray6),
                        HeightRequest = ForPlatform(1d, 1d)
                    }
                };

                // Horizontal inset is 22 on each side on iOS and 26 on Android, with 5 at the
                // bottom on both; on other platforms ForPlatform yields a zero Thickness.
                var root = new StackLayout
                {
                    AutomationId = "DependentsListItem",
                    VerticalOptions = LayoutOptions.Fill,
                    Orientation = StackOrientation.Vertical,
                    Padding = ForPlatform(new Thickness(22, 0, 22, 5), new Thickness(26, 0, 26, 5)),
                    Children = { grid, divider }
                };

                var cell = new ViewCell();
                // The scope is attached to the cell, so each cell made from this template resolves
                // its own labels by name. Each name matches that label's AutomationId.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                RegisterName(nameScope, "FName", firstName);
                RegisterName(nameScope, "MName", middleName);
                RegisterName(nameScope, "LName", lastName);
                RegisterName(nameScope, "Relationship", relationship);
                RegisterName(nameScope, "lblDOB", dateOfBirthCaption);
                RegisterName(nameScope, "DOB", dateOfBirth);
                RegisterName(nameScope, "lblPhysician", physicianCaption);
                RegisterName(nameScope, "Physician", physician);
                RegisterName(nameScope, "lblCoverage", coverageCaption);
                RegisterName(nameScope, "Coverage", coverage);

                cell.View = root;
                return cell;
            }

            /// <summary>
            /// Walks parentValues in order, checking a VisualElement's resources and then an
            /// Application's. The first match wins, so a key defined closer in the chain hides one
            /// of the same name further out.
            /// </summary>
            private object FindStaticResource(string key)
            {
                object value;
                foreach (var parent in parentValues)
                {
                    var element = parent as VisualElement;
                    if (element != null && element.Resources.TryGetValue(key, out value))
                        return value;

                    var application = parent as Application;
                    if (application != null && application.Resources.TryGetValue(key, out value))
                        return value;
                }

                // When no parent holds the key, the running application's resources are the last
                // place looked before the exception.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// StyleId is filled only when still null, so an existing StyleId is kept while the
            /// name is still registered in the scope.
            /// </summary>
            private static void RegisterName(INameScope nameScope, string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                    element.StyleId = name;
            }

            /// <summary>
            /// Chooses the value for the current Device.RuntimePlatform. Here both arguments are
            /// often equal, so only padding differs between the two platforms.
            /// </summary>
            private static T ForPlatform<T>(T iOS, T android)
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        return iOS;
                    case Device.Android:
                        return android;
                    // Any other platform gets default(T): false for IsVisible, which hides the
                    // divider, and 0 for HeightRequest.
                    default:
                        return default(T);
                }
            }
        }
    }
}
