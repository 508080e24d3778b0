/*
 * Builds the benefit details page in code. It registers named elements, adds four label styles to
 * the page resources, then assembles a relative layout with an orange header, a title grid, a
 * no-records label and a scrolling body. The body shows a warning when evidence of insurability is
 * pending, and a seven-row grid. The grid holds the benefit, dependents and beneficiaries lists,
 * with a section header before the last two, and a resources stack. Each part shows or hides by a
 * bound flag such as HasBenefitDetails or HasDependents. Each list's row template gets the chain
 * of elements around it, innermost first, so its resource and name lookups climb from the list up
 * to this page.
 */
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrideLor {

    public partial class BenefitDetailsView : ContentPage {

        /// <summary>
        /// Names are registered and fields assigned before any layout is built. The page styles are
        /// added to Resources before the section headers are made, because CreateSectionHeader
        /// fetches BoldLabelStyle through FindStaticResource, which finds the page's copy only once
        /// it has been added.
        /// </summary>
        private void InitializeComponent() {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            void RegisterName(string name, Element element) {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null) {
                    element.StyleId = name;
                }
            }

            var titleText = new CustomLabel();
            var subTitleText = new CustomLabel();
            var noRecordsText = new Label();
            var eoiWarningLabel = new Label();
            var benefitDetailsList = new ListView();
            var dependentsLabel = new Label();
            var dependentsList = new ListView();
            var beneficiariesLabel = new Label();
            var beneficiariesList = new ListView();
            var resourcesLabel = new Label();
            var resourcesList = new StackLayout();

            RegisterName("vwBenefitDetails", this);
            RegisterName("TitleText", titleText);
            RegisterName("SubTitleText", subTitleText);
            RegisterName("NoRecordsText", noRecordsText);
            RegisterName("lblEOIWarning", eoiWarningLabel);
            RegisterName("BenefitDetailsList", benefitDetailsList);
            RegisterName("lblDependents", dependentsLabel);
            RegisterName("DependentsList", dependentsList);
            RegisterName("lblBeneficiaries", beneficiariesLabel);
            RegisterName("BeneficiariesList", beneficiariesList);
            RegisterName("lblResources", resourcesLabel);
            RegisterName("ResourcesList", resourcesList);

            vwBenefitDetails = this;
            TitleText = titleText;
            SubTitleText = subTitleText;
            NoRecordsText = noRecordsText;
            lblEOIWarning = eoiWarningLabel;
            BenefitDetailsList = benefitDetailsList;
            lblDependents = dependentsLabel;
            DependentsList = dependentsList;
            lblBeneficiaries = beneficiariesLabel;
            BeneficiariesList = beneficiariesList;
            lblResources = resourcesLabel;
            ResourcesList = resourcesList;

            // Page resources
            var resources = new ResourceDictionary();
            Resources = resources;

            var boldLabelStyle = new Style(typeof(Label)) {
                BasedOn = (Style)FindStaticResource("Gray3_Font16_Default")
            };
            AddAlignmentSetters(boldLabelStyle);
            resources.Add("BoldLabelStyle", boldLabelStyle);

            var infoStyle = new Style(typeof(Label)) {
                BasedOn = (Style)FindStaticResource("Gray4_Font14_Light")
            };
            AddAlignmentSetters(infoStyle);
            resources.Add("InfoStyle", infoStyle);

            var warningLabelStyle = new Style(typeof(Label));
            warningLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = AppConstants.Font14 });
            warningLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppConstants.ColorOrange1 });
            AddAlignmentSetters(warningLabelStyle);
            warningLabelStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("LightItalic") });
            resources.Add("WarningLabelStyle", warningLabelStyle);

            var nonItalicInfoStyle = new Style(typeof(Label)) {
                BasedOn = (Style)FindStaticResource("Gray4_Font14_Light")
            };
            AddAlignmentSetters(nonItalicInfoStyle);
            nonItalicInfoStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FindStaticResource("Default") });
            resources.Add("NonItalicInfoStyle", nonItalicInfoStyle);

            // Page
            AutomationId = "BenefitDetailsView";
            ControlTemplate = (ControlTemplate)FindStaticResource("MainPageTemplate");
            StyleId = "BenefitDetailsView";
            Title = null;

            // Containers
            var layout = new RelativeLayout {
                BackgroundColor = Color.White
            };
            var header = new StackLayout {
                HeightRequest = 120d,
                BackgroundColor = AppConstants.ColorOrange1
            };
            var mainStack = new StackLayout {
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0, 5, 0, 0)
            };
            var titleGrid = new Grid {
                Padding = PlatformValue(new Thickness(0, 20, 0, 20), new Thickness(0, 7, 0, 24))
            };
            var bodyStack = new StackLayout {
                Padding = new Thickness(0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White
            };
            var scrollView = new ScrollView {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical
            };
            var contentStack = new StackLayout {
                Padding = new Thickness(0),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };
            var detailsGrid = new Grid {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Header
            layout.Children.Add(header,
                xConstraint: Constraint.Constant(0),
                yConstraint: Constraint.Constant(0),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width));

            titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            titleGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            titleText.AutomationId = "TitleText";
            titleText.HorizontalOptions = LayoutOptions.Fill;
            titleText.HorizontalTextAlignment = TextAlignment.Center;
            titleText.VerticalTextAlignment = TextAlignment.Start;
            Grid.SetRow(titleText, 0);
            Grid.SetColumn(titleText, 0);
            titleText.TextColor = Color.White;
            titleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Light);
            titleText.FontSize = AppConstants.Font32;
            titleText.SetBinding(Label.TextProperty, "TitleText");
            titleGrid.Children.Add(titleText);

            subTitleText.AutomationId = "SubTitleText";
            subTitleText.HorizontalOptions = LayoutOptions.FillAndExpand;
            subTitleText.HorizontalTextAlignment = TextAlignment.Center;
            subTitleText.VerticalTextAlignment = TextAlignment.Start;
            Grid.SetRow(subTitleText, 1);
            Grid.SetColumn(subTitleText, 0);
            subTitleText.TextColor = Color.White;
            subTitleText.SetValue(CustomLabel.FontNameProperty, FontTypes.Book);
            subTitleText.FontSize = AppConstants.Font18;
            subTitleText.SetBinding(Label.TextProperty, "SubTitleText");
            titleGrid.Children.Add(subTitleText);

            mainStack.Children.Add(titleGrid);

            // No records
            noRecordsText.AutomationId = "NoRecordsText";
            noRecordsText.HorizontalOptions = LayoutOptions.CenterAndExpand;
            noRecordsText.VerticalOptions = LayoutOptions.FillAndExpand;
            noRecordsText.HorizontalTextAlignment = TextAlignment.Center;
            noRecordsText.VerticalTextAlignment = TextAlignment.Center;
            noRecordsText.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasBenefitDetails", converter: InverseBoolConverter.Instance));
            noRecordsText.TextColor = AppConstants.ColorGray3;
            noRecordsText.FontSize = AppConstants.Font18;
            noRecordsText.SetBinding(Label.TextProperty, "NoRecordsText");
            noRecordsText.FontFamily = PlatformValue("GrapheinPro-Light", "sans-serif-light");
            bodyStack.Children.Add(noRecordsText);

            var spacer = new BoxView {
                MinimumWidthRequest = 5d,
                HeightRequest = 5d,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White
            };
            spacer.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitDetails");
            bodyStack.Children.Add(spacer);

            scrollView.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitDetails");

            // Pending evidence of insurability warning
            var warningFrame = new Frame {
                Margin = new Thickness(20, 10, 20, 10),
                Padding = new Thickness(3),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                CornerRadius = 7f,
                BackgroundColor = AppConstants.ColorGray6,
                BorderColor = Color.Transparent,
                HasShadow = false
            };
            warningFrame.SetBinding(VisualElement.IsVisibleProperty, "BenefitDetailsModel.IsPendingEOI");
            AbsoluteLayout.SetLayoutFlags(warningFrame, AbsoluteLayoutFlags.All);

            var warningStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorGray6
            };

            var warningIcon = new SvgCachedImage {
                WidthRequest = 15d,
                HeightRequest = 15d,
                Margin = new Thickness(10, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            var warningImage = new Helpers.ImageResourceExtension { Source = "warning_yellow.svg" };
            warningIcon.Source = (ImageSource)((IMarkupExtension)warningImage).ProvideValue(null);
            warningStack.Children.Add(warningIcon);

            eoiWarningLabel.Margin = new Thickness(5, 10, 10, 10);
            eoiWarningLabel.Style = (Style)FindStaticResource("Gray2_Font14_Light");
            warningStack.Children.Add(eoiWarningLabel);

            warningFrame.Content = warningStack;
            contentStack.Children.Add(warningFrame);

            var warningSeparator = new BoxView {
                HeightRequest = 1d,
                Margin = new Thickness(20, 5, 20, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = AppConstants.ColorGray6
            };
            warningSeparator.SetBinding(VisualElement.IsVisibleProperty, "BenefitDetailsModel.IsPendingEOI");
            contentStack.Children.Add(warningSeparator);

            // Details grid
            for (int row = 0; row < 7; row++) {
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var benefitDetailsTemplate = new DataTemplate();
            ((IDataTemplate)benefitDetailsTemplate).LoadTemplate = new DetailRowTemplate {
                parentValues = new object[] { benefitDetailsTemplate, benefitDetailsList, detailsGrid, contentStack, scrollView, bodyStack, mainStack, layout, this },
                root = this
            }.LoadDataTemplate;
            ConfigureDetailsList(benefitDetailsList, "BenefitDetailsList", "BenefitDetailsHeight", 0, "HasBenefitDetails", "BenefitDetailsListItems", benefitDetailsTemplate);
            detailsGrid.Children.Add(benefitDetailsList);

            detailsGrid.Children.Add(CreateSectionHeader(dependentsLabel, "lblDependents", 1, "HasDependents"));

            var dependentsTemplate = new DataTemplate();
            ((IDataTemplate)dependentsTemplate).LoadTemplate = new DependentsListTemplate {
                parentValues = new object[] { dependentsTemplate, dependentsList, detailsGrid, contentStack, scrollView, bodyStack, mainStack, layout, this },
                root = this
            }.LoadDataTemplate;
            ConfigureDetailsList(dependentsList, "DependentsList", "DependentDetailsHeight", 2, "HasDependents", "BenefitDetailsModel.Dependents", dependentsTemplate);
            detailsGrid.Children.Add(dependentsList);

            detailsGrid.Children.Add(CreateSectionHeader(beneficiariesLabel, "lblBeneficiaries", 3, "HasBeneficiaries"));

            var beneficiariesTemplate = new DataTemplate();
            ((IDataTemplate)beneficiariesTemplate).LoadTemplate = new BeneficiariesListTemplate {
                parentValues = new object[] { beneficiariesTemplate, beneficiariesList, detailsGrid, contentStack, scrollView, bodyStack, mainStack, layout, this },
                root = this
            }.LoadDataTemplate;
            ConfigureDetailsList(beneficiariesList, "BeneficiariesList", "BeneficiaryDetailsHeight", 4, "HasBeneficiaries", "BenefitDetailsModel.Beneficiaries", beneficiariesTemplate);
            detailsGrid.Children.Add(beneficiariesList);

            detailsGrid.Children.Add(CreateSectionHeader(resourcesLabel, "lblResources", 5, "HasResources"));

            resourcesList.VerticalOptions = LayoutOptions.FillAndExpand;
            Grid.SetRow(resourcesList, 6);
            Grid.SetColumn(resourcesList, 1);
            resourcesList.SetBinding(VisualElement.IsVisibleProperty, "HasResources");
            resourcesList.Padding = PlatformValue(new Thickness(22, 5, 22, 5), new Thickness(26, 5, 26, 5));
            resourcesList.Spacing = PlatformValue(4d, 0d);
            detailsGrid.Children.Add(resourcesList);

            contentStack.Children.Add(detailsGrid);
            scrollView.Content = contentStack;
            bodyStack.Children.Add(scrollView);
            mainStack.Children.Add(bodyStack);

            layout.Children.Add(mainStack,
                xConstraint: Constraint.Constant(0),
                yConstraint: Constraint.Constant(0),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = layout;
        }

        /// <summary>
        /// Builds a section title followed by a 1-unit grey rule that fills the rest of the row. It
        /// goes in column 1, since column 0 has zero width.
        /// </summary>
        private StackLayout CreateSectionHeader(Label label, string automationId, int row, string visibilityPath) {
            var sectionHeader = new StackLayout {
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(sectionHeader, row);
            Grid.SetColumn(sectionHeader, 1);
            sectionHeader.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            // iOS gets 22 units on each side and other platforms get 26. This matches the benefit
            // rows and the resources stack, so section titles line up with the row text.
            sectionHeader.Padding = PlatformValue(new Thickness(22, 7, 22, 0), new Thickness(26, 7, 26, 0));

            label.AutomationId = automationId;
            label.Style = (Style)FindStaticResource("BoldLabelStyle");
            sectionHeader.Children.Add(label);

            var line = new ContentView {
                BackgroundColor = AppConstants.ColorGray6,
                HeightRequest = 1d
            };
            // Filling and expanding, the holder takes the width left after the label. Its 5-unit
            // left padding keeps the rule off the text, and its 3-unit top padding moves the rule
            // down.
            var lineHolder = new ContentView {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(5, 3, 0, 0),
                IsVisible = true,
                Content = line
            };
            sectionHeader.Children.Add(lineHolder);
            return sectionHeader;
        }

        /// <summary>
        /// The list is disabled and kept out of the accessibility tree, so rows cannot be tapped or
        /// focused. Its height comes from the bound path, with a minimum of 0, so an empty section
        /// can collapse fully.
        /// </summary>
        private static void ConfigureDetailsList(ListView list, string automationId, string heightPath, int row, string visibilityPath, string itemsPath, DataTemplate template) {
            list.AutomationId = automationId;
            list.SetBinding(VisualElement.HeightRequestProperty, heightPath);
            list.MinimumHeightRequest = 0d;
            // Uneven rows let each row size itself, so a benefit row with a hidden note is shorter
            // than one that shows its note.
            list.HasUnevenRows = true;
            list.SeparatorVisibility = SeparatorVisibility.None;
            Grid.SetRow(list, row);
            Grid.SetColumn(list, 1);
            list.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            list.IsEnabled = false;
            AutomationProperties.SetIsInAccessibleTree(list, false);
            list.BackgroundColor = Color.White;
            list.SeparatorColor = Color.Transparent;
            list.SetBinding(ListView.ItemsSourceProperty, itemsPath);
            list.ItemTemplate = template;
        }

        /// <summary>
        /// Vertically centred, start-aligned text that fills the width. Each label style on this
        /// page shares these setters.
        /// </summary>
        private static void AddAlignmentSetters(Style style) {
            style.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
            style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
        }

        /// <summary>
        /// Looks in the page's own Resources first, then the application's, so a page key hides an
        /// app key of the same name. Throws rather than returning null, so a missing style key
        /// fails at page build instead of later.
        /// </summary>
        private object FindStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value)) {
                return value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Any platform other than iOS, not just Android, gets the second value.
        /// </summary>
        private static T PlatformValue<T>(T iOS, T android) {
            return Device.RuntimePlatform == Device.iOS ? iOS : android;
        }
    }
}
