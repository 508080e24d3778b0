/*
 * Builds the modal page for giving a recognition in code and routes user actions to a
 * GiveARecognitionViewModel set as BindingContext by the other constructor. Typing in the search
 * bar feeds SearchTextChangedCommand, and tapping a result stores it as the selected person and
 * empties the bar. View model flags decide what shows: HasBadgesData swaps the retry view for the
 * content, and IsSearchResultsVisible switches between the result list and the recognition
 * section. The tap lock needed by ITapLock lives on the view model's TapLocked, so it is lost
 * while no view model is bound.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using BrideLor.Converters;
using BrideLor.Helpers;
using BrideLor.Models.Recognition;
using BrideLor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    public partial class GiveARecognitionView : ContentPage, ITapLock
    {
        private GiveARecognitionView vwGiveRecognition;
        private ModalHeaderView ModalHeader;
        private ScrollView scrollView;
        private SearchBarV2 SearchBar;
        private ListView lvSearchResults;
        private CachedImage profileImage;
        private Label SelectedEmployee;
        private StackLayout slRecognition;
        /// <summary>
        /// Also the scroll target when the comment editor gains focus, which keeps the editor in
        /// view.
        /// </summary>
        private Frame frmNote;
        private CustomEditor recognitionComment;
        private Button btnGiveRecognition;

        /// <summary>
        /// InitializeSearchBar must run after InitializeComponent, because it reads SearchBar and
        /// the "TextChangedConverter" resource, and both are created there.
        /// </summary>
        public GiveARecognitionView()
        {
            InitializeComponent();
            InitializeSearchBar();
        }

        /// <summary>
        /// The selected-person row is shown only when IsSearchResultSelected is true and
        /// IsSearchResultsVisible is false; with both true, or with nothing selected, it stays
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            vwGiveRecognition = this;

            Resources = new ResourceDictionary
            {
                { "TextChangedConverter", new TextChangedEventArgsConverter() },
                { "InverseBoolConverter", new InverseBoolConverter() },
                { "StringIsNotEmpty", new StringNullOrEmptyToBoolConverter() },
            };
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var rootLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            ModalHeader = new ModalHeaderView
            {
                VerticalOptions = LayoutOptions.Start,
                TitleText = LocalizedText("GiveRecognition"),
            };
            var headerLayout = new StackLayout();
            headerLayout.Children.Add(ModalHeader);
            rootLayout.Children.Add(headerLayout);

            scrollView = new ScrollView
            {
                AutomationId = "scrollView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            var mainStackLayout = new StackLayout { AutomationId = "mainStackLayout" };

            var retryLoadingView = new RetryLoadingView
            {
                AutomationId = "RefreshObj",
                ErrorText = LocalizedText("NoRecognitionBadgesAvailable"),
                LoadingText = LocalizedText("LoadingRecognitionBadges"),
                NoDataText = LocalizedText("NoRecognitionBadgesAvailable"),
            };
            retryLoadingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasBadgesData", converter: InverseBoolConverter.Instance));
            retryLoadingView.SetBinding(RetryLoadingView.RefreshObjectProperty, "RefreshObj");
            mainStackLayout.Children.Add(retryLoadingView);

            var contentLayout = new StackLayout { Padding = new Thickness(0), Spacing = 0 };
            contentLayout.SetBinding(VisualElement.IsVisibleProperty, "HasBadgesData");

            var selectAPersonLabel = new Label
            {
                AutomationId = "SelectAPerson",
                Margin = new Thickness(14, 20, 14, 5),
                Text = LocalizedText("SelectAPerson"),
                Style = StaticStyle("Gray2_Font14_Light"),
            };
            contentLayout.Children.Add(selectAPersonLabel);

            var searchLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 23, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite,
            };

            SearchBar = new SearchBarV2
            {
                AutomationId = "SearchBar",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 45,
                Style = StaticStyle("Gray1_Font16_Light_SearchBarV2"),
                Placeholder = LocalizedText("StartTypingAName"),
            };
            SearchBar.SetBinding(Entry.TextProperty, "SearchText");
            var textChangedBehavior = new EventToCommandBehavior
            {
                Converter = (IValueConverter) Resources["TextChangedConverter"],
                EventName = "TextChanged",
            };
            textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchTextChangedCommand");
            SearchBar.Behaviors.Add(textChangedBehavior);
            searchLayout.Children.Add(SearchBar);

            var stringIsNotEmpty = (IValueConverter) Resources["StringIsNotEmpty"];
            var searchIcon = new SvgCachedImage
            {
                AutomationId = "SearchIcon",
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(-30, 0, 0, 0),
                Source = ImageResource("search.svg"),
            };
            searchIcon.Triggers.Add(new DataTrigger(typeof(SvgCachedImage))
            {
                Binding = new Binding("Text", converter: stringIsNotEmpty, source: SearchBar),
                Value = false,
                Setters = { new Setter { Property = CachedImage.SourceProperty, Value = ImageResource("search.svg") } },
            });
            searchIcon.Triggers.Add(new DataTrigger(typeof(SvgCachedImage))
            {
                Binding = new Binding("Text", converter: stringIsNotEmpty, source: SearchBar),
                Value = true,
                Setters = { new Setter { Property = CachedImage.SourceProperty, Value = ImageResource("cancel_skinny.svg") } },
            });
            var clearSearchTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            clearSearchTap.SetBinding(TapGestureRecognizer.CommandProperty, "ClearSearchCommand");
            searchIcon.GestureRecognizers.Add(clearSearchTap);
            searchLayout.Children.Add(searchIcon);
            contentLayout.Children.Add(searchLayout);

            lvSearchResults = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorWhite,
                AutomationId = "lvSearchResults",
            };
            AutomationProperties.SetIsInAccessibleTree(lvSearchResults, false);
            lvSearchResults.SetBinding(VisualElement.IsVisibleProperty, "IsSearchResultsVisible");
            lvSearchResults.SetBinding(ListView.ItemsSourceProperty, "SearchResults");
            lvSearchResults.ItemTapped += SearchResultsListItemTapped;
            var searchResultTemplateLoader = new SearchResultTemplate { root = this };
            var searchResultTemplate = new DataTemplate(searchResultTemplateLoader.LoadDataTemplate);
            searchResultTemplateLoader.parentValues = new object[]
            {
                searchResultTemplate, lvSearchResults, contentLayout, mainStackLayout, scrollView, rootLayout, this,
            };
            lvSearchResults.ItemTemplate = searchResultTemplate;
            contentLayout.Children.Add(lvSearchResults);

            var selectedEmployeeLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(15, 15, 15, 0),
                Padding = new Thickness(0),
                Spacing = 10,
            };
            selectedEmployeeLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsSearchResultSelected"),
                Value = false,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } },
            });
            selectedEmployeeLayout.Triggers.Add(new MultiTrigger(typeof(StackLayout))
            {
                Conditions =
                {
                    new BindingCondition { Binding = new Binding("IsSearchResultSelected"), Value = true },
                    new BindingCondition { Binding = new Binding("IsSearchResultsVisible"), Value = false },
                },
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } },
            });
            selectedEmployeeLayout.Triggers.Add(new MultiTrigger(typeof(StackLayout))
            {
                Conditions =
                {
                    new BindingCondition { Binding = new Binding("IsSearchResultSelected"), Value = true },
                    new BindingCondition { Binding = new Binding("IsSearchResultsVisible"), Value = true },
                },
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } },
            });

            profileImage = new CachedImage
            {
                AutomationId = "profileImage",
                WidthRequest = 45,
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Aspect = Aspect.AspectFit,
                BitmapOptimizations = true,
                DownsampleHeight = 45,
                DownsampleToViewSize = true,
                DownsampleWidth = 45,
                ErrorPlaceholder = ImageSource.FromFile("profile_placeholder"),
                LoadingPlaceholder = ImageSource.FromFile("profile_loading_placeholder"),
                RetryCount = 0,
            };
            profileImage.SetBinding(CachedImage.SourceProperty, "SelectedSearchResult.ProfileImageUrl");
            profileImage.Transformations.Add(new CircleTransformation());
            selectedEmployeeLayout.Children.Add(profileImage);

            SelectedEmployee = new Label
            {
                AutomationId = "SelectedEmployee",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = StaticStyle("Gray1_Font22_Light"),
            };
            SelectedEmployee.SetBinding(Label.TextProperty, "SelectedSearchResult.Name");
            selectedEmployeeLayout.Children.Add(SelectedEmployee);
            contentLayout.Children.Add(selectedEmployeeLayout);

            slRecognition = new StackLayout { Padding = new Thickness(0), Spacing = 0 };
            slRecognition.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSearchResultsVisible", converter: InverseBoolConverter.Instance));

            var recognitionTypeLabel = new Label
            {
                AutomationId = "RecognitionType",
                Margin = new Thickness(14, 20, 14, 5),
                Text = LocalizedText("RecognitionType"),
                Style = StaticStyle("Gray2_Font14_Light"),
            };
            slRecognition.Children.Add(recognitionTypeLabel);

            slRecognition.Children.Add(new BoxView { Style = StaticStyle("Gray6_Separator") });

            var tagsList = new BindableStackLayout
            {
                AutomationId = "TagsList",
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorWhite,
            };
            tagsList.SetBinding(BindableStackLayout.ItemsSourceProperty, "Badges");
            var badgeTemplateLoader = new BadgeTemplate { root = this };
            var badgeTemplate = new DataTemplate(badgeTemplateLoader.LoadDataTemplate);
            badgeTemplateLoader.parentValues = new object[]
            {
                badgeTemplate, tagsList, slRecognition, contentLayout, mainStackLayout, scrollView, rootLayout, this,
            };
            tagsList.SetValue(BindableStackLayout.ItemTemplateProperty, badgeTemplate);
            slRecognition.Children.Add(tagsList);

            var addACommentLabel = new Label
            {
                AutomationId = "AddAComment",
                Margin = new Thickness(14, 20, 14, 5),
                Text = LocalizedText("AddAComment"),
                Style = StaticStyle("Gray2_Font14_Light"),
            };
            slRecognition.Children.Add(addACommentLabel);

            frmNote = new Frame
            {
                AutomationId = "frmNote",
                Margin = new Thickness(14, 0, 15, 5),
                Padding = new Thickness(5, 0),
                CornerRadius = 4f,
                VerticalOptions = LayoutOptions.Center,
                BorderColor = AppConstants.ColorGray5,
                HasShadow = false,
            };

            recognitionComment = new CustomEditor
            {
                AutomationId = "recognitionComment",
                HeightRequest = 120,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = StaticStyle("ManagerEditorText"),
                PlaceholderColor = AppConstants.ColorGray5,
                TextColor = AppConstants.ColorGray2,
                Placeholder = LocalizedText("RecognitionsEditorPlaceholder"),
                MaxLength = 300,
            };
            recognitionComment.Focused += recognitionCommentFocused;
            recognitionComment.SetBinding(Editor.TextProperty, "Comment");
            frmNote.Content = recognitionComment;
            slRecognition.Children.Add(frmNote);

            var commentCharactersUsedLabel = new Label
            {
                AutomationId = "CommentCharactersUsed",
                Margin = new Thickness(0, 0, 15, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = StaticStyle("Gray3_Font12_Default"),
            };
            commentCharactersUsedLabel.SetBinding(Label.TextProperty, "CommentCharactersUsed");
            slRecognition.Children.Add(commentCharactersUsedLabel);

            btnGiveRecognition = new Button
            {
                AutomationId = "btnGiveRecognition",
                Style = StaticStyle("BoldFontDisabledButton"),
                Margin = new Thickness(14, 26, 15, 13),
                Text = LocalizedText("GiveRecognition"),
            };
            btnGiveRecognition.SetBinding(Button.CommandProperty, "GiveRecognitionCommand");
            btnGiveRecognition.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsSubmitButtonEnabled"),
                Value = true,
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = StaticStyle("BlueButton") } },
            });
            slRecognition.Children.Add(btnGiveRecognition);

            var cancelLabel = new Label
            {
                AutomationId = "Cancel",
                Margin = new Thickness(14, 20, 14, 15),
                Text = LocalizedText("lblCancel"),
                Style = StaticStyle("Blue2_Font16_Book"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            var cancelTap = new TapGestureRecognizer();
            cancelTap.Tapped += GoBack;
            cancelLabel.GestureRecognizers.Add(cancelTap);
            slRecognition.Children.Add(cancelLabel);

            contentLayout.Children.Add(slRecognition);
            mainStackLayout.Children.Add(contentLayout);
            scrollView.Content = mainStackLayout;
            rootLayout.Children.Add(scrollView);

            Content = rootLayout;
        }

        private static string LocalizedText(string key)
        {
            // Resolves the localized string outside XAML by calling the markup extension directly
            // with no service provider.
            return (string) ((IMarkupExtension) new StringResourceExtension { Text = key }).ProvideValue(null);
        }

        private static ImageSource ImageResource(string source)
        {
            return (ImageSource) ((IMarkupExtension) new ImageResourceExtension { Source = source }).ProvideValue(null);
        }

        private static Style StaticStyle(string key)
        {
            // Throws if the style key is missing from the application resources.
            return (Style) Application.Current.Resources[key];
        }

        protected override bool OnBackButtonPressed()
        {
            // Back only clears the search while results are showing and the bar has text. In every
            // other case, including an unbound page, the default back handling runs.
            if (BindingContext is GiveARecognitionViewModel vm && SearchBar.Text != null && vm.SearchResults.Any())
            {
                // Example: results exist and the bar holds "" (not null), but the list is already
                // hidden, so the press falls through and the modal closes.
                if (vm.IsSearchResultsVisible)
                {
                    // Returning true consumes the back press, so the modal stays open and only the
                    // result list is dismissed.
                    RemoveSearchText();
                    return true;
                }
            }

            return base.OnBackButtonPressed();
        }

        private void InitializeSearchBar()
        {
            // Skips adding a second TextChanged behavior, which would send
            // SearchTextChangedCommand twice for each edit.
            if (SearchBar.Behaviors.OfType<EventToCommandBehavior>().Any(b => b.EventName == "TextChanged"))
                return;
            _ = new TextChangedEventArgsConverter();
            EventToCommandBehavior eventBehavior = new EventToCommandBehavior
            {
                EventName = "TextChanged",
                Converter = (TextChangedEventArgsConverter) Resources["TextChangedConverter"],
            };

            eventBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SearchTextChangedCommand");
            SearchBar.Behaviors.Add(eventBehavior);
        }

        private void SearchResultsListItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap is ignored unless the item is an Employee, the page has its view model and the
            // tap lock is off.
            if (!(e.Item is UserProfile employee) || !(BindingContext is GiveARecognitionViewModel vm) || IsLocked())
                return;

            // The selection is set before the flag, so the row already shows the chosen name and
            // picture when its triggers make it visible.
            vm.SelectedSearchResult = employee;
            vm.IsSearchResultSelected = true;
            // Passes false so the results list is kept after the bar is emptied; only the back or
            // clear path resets it to an empty list.
            RemoveSearchText(false);
        }

        private void RemoveSearchText(bool clearResults = true)
        {
            // Without a view model nothing is cleared, not even the bar's text.
            if (!(BindingContext is GiveARecognitionViewModel vm))
                return;

            // Hiding results first lets the selected-employee row and the recognition section
            // appear, since both bind to the inverse of this flag.
            vm.IsSearchResultsVisible = false;
            // Emptying the bar raises TextChanged, so SearchTextChangedCommand also runs with the
            // empty text.
            SearchBar.Text = string.Empty;
            if (clearResults)
                vm.SearchResults = new ObservableCollection<UserProfile>();
        }

        /// <summary>
        /// We need to manually lock access to this view because it's a modal, and the controls inside
        /// the modal are not available to taplocking in PageBaseNav, which taplocks all visible controls
        /// </summary>
        public bool IsLocked()
        {
            if (BindingContext is GiveARecognitionViewModel vm)
            {
                // Without a view model the page never reports itself locked.
                return vm.TapLocked;
            }

            return false;
        }

        /// <summary>
        /// Does nothing while no view model is bound, so IsLocked keeps returning false.
        /// </summary>
        public void SetIsLocked(bool isLocked)
        {
            if (BindingContext is GiveARecognitionViewModel vm)
            {
                vm.TapLocked = isLocked;
            }
        }
    }
}
