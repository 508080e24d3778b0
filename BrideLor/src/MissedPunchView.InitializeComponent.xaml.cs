/*
 * Builds the missed-punch page in code: a header, then message, day, time, activity-type,
 * department, labor-code, note and submit rows inside a scroll view. Controls bind to
 * binding-context properties by name, and styles, strings and images come from app resources.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class MissedPunchView : ContentPage, ITapLock
    {
        public MissedPunchView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The date and time pickers are visible only on Android, and there they are sized 1×1 in
        /// white.
        /// </summary>
        private void InitializeComponent()
        {
            MissedPunch = this;
            AutomationId = "MissedPunchView";
            StyleId = "MissedPunchView";
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            Resources = new ResourceDictionary
            {
                {
                    "SelectOneColor",
                    new OnPlatform<Color>
                    {
                        Platforms =
                        {
                            new On { Platform = new[] { Device.Android }, Value = AppConstants.ColorGray5 },
                            new On { Platform = new[] { Device.iOS }, Value = AppConstants.ColorGray5 }
                        }
                    }
                }
            };

            ModalHeader = new ModalHeaderView
            {
                VerticalOptions = LayoutOptions.Start,
                SubmitText = GetString("Submit"),
                TitleText = GetString("MissedPunch")
            };
            var headerLayout = new StackLayout { Children = { ModalHeader } };

            // Message row
            MessageLabel = new Label
            {
                AutomationId = "MessageLabel",
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetStyle("RowTitle")
            };
            slMessageListItem = new StackLayout
            {
                AutomationId = "slMessageListItem",
                Spacing = 10,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Children =
                {
                    new SvgCachedImage
                    {
                        AutomationId = "imgDisclosureClose",
                        WidthRequest = 15,
                        HeightRequest = 15,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        Source = GetImage("exclamation_grey.svg")
                    },
                    new StackLayout
                    {
                        AutomationId = "slMessageItem",
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        Children = { MessageLabel }
                    }
                }
            };
            slMessage = new StackLayout
            {
                AutomationId = "slMessage",
                Padding = new Thickness(0, 5, 0, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    slMessageListItem,
                    new BoxView { Margin = new Thickness(0, 17, 0, 0), Style = GetStyle("Gray6_Separator") }
                }
            };

            // Day row
            DayLabel = new Label
            {
                AutomationId = "DayLabel",
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetStyle("RowTitle")
            };
            DayData = new Label
            {
                AutomationId = "DayData",
                Style = GetStyle("RowData")
            };
            DayData.SetBinding(Label.TextColorProperty, "SelectedDayTextColor");
            DayData.SetBinding(Label.TextProperty, "SelectedDay");
            DatePicker = new CustomDatePicker
            {
                AutomationId = "DatePicker",
                WidthRequest = 1,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.White,
                BackgroundColor = Color.White,
                IsEnabled = true,
                Format = "MMM dd",
                IsVisible = Device.RuntimePlatform == Device.Android
            };
            DatePicker.SetBinding(Xamarin.Forms.DatePicker.DateProperty, "SelectedDate");
            slDayListItem = new StackLayout
            {
                AutomationId = "slDayListItem",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Children =
                {
                    new StackLayout
                    {
                        AutomationId = "slDayItem",
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        Children = { DayLabel, DayData }
                    },
                    new SvgCachedImage
                    {
                        AutomationId = "imgDisclosureClose",
                        WidthRequest = 24,
                        HeightRequest = 24,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        Source = GetImage("calendar_blue_detailed.svg")
                    },
                    DatePicker
                }
            };
            slDay = new StackLayout
            {
                AutomationId = "slDay",
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    slDayListItem,
                    new BoxView { Margin = new Thickness(0, 17, 0, 0), Style = GetStyle("Gray6_Separator") }
                }
            };

            // Time row
            TimeLabel = new Label
            {
                AutomationId = "TimeLabel",
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetStyle("RowTitle")
            };
            TimeData = new Label
            {
                AutomationId = "TimeData",
                Style = GetStyle("RowData")
            };
            TimeData.SetBinding(Label.TextColorProperty, "SelectedTimeTextColor");
            TimeData.SetBinding(Label.TextProperty, "SelectedTime");
            ctrlMissedPunchTimePicker = new TimePicker
            {
                AutomationId = "ctrlMissedPunchTimePicker",
                WidthRequest = 1,
                HeightRequest = 1,
                TextColor = Color.White,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                IsEnabled = true,
                IsVisible = Device.RuntimePlatform == Device.Android
            };
            slTimeListItem = new StackLayout
            {
                AutomationId = "slDayListItem",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Children =
                {
                    new StackLayout
                    {
                        AutomationId = "slTimeItem",
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        Children = { TimeLabel, TimeData }
                    },
                    new SvgCachedImage
                    {
                        AutomationId = "imgDisclosureClose",
                        WidthRequest = 24,
                        HeightRequest = 24,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        Source = GetImage("clock_blue.svg")
                    },
                    ctrlMissedPunchTimePicker
                }
            };
            slTime = new StackLayout
            {
                AutomationId = "slTime",
                Padding = new Thickness(0, 10, 0, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    slTimeListItem,
                    new BoxView { Margin = new Thickness(0, 17, 0, 0), Style = GetStyle("Gray6_Separator") }
                }
            };

            // Activity types
            ActivityTypesContainer = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            ActivityTypesContainer.SetBinding(VisualElement.IsVisibleProperty, "IsDetailedPunch");
            WorkActivityType = new Button { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };
            ActivityTypesContainer.Children.Add(WorkActivityType, 0, 0);
            LunchActivityType = new Button { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };
            ActivityTypesContainer.Children.Add(LunchActivityType, 1, 0);
            BreakActivityType = new Button { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };
            ActivityTypesContainer.Children.Add(BreakActivityType, 0, 1);
            TransferActivityType = new Button { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };
            ActivityTypesContainer.Children.Add(TransferActivityType, 1, 1);

            var activityTypesSeparator = new BoxView { Style = GetStyle("Gray6_Separator") };
            activityTypesSeparator.SetBinding(VisualElement.IsVisibleProperty, "IsDetailedPunch");

            // Department row
            DepartmentLabel = new Label
            {
                AutomationId = "DepartmentLabel",
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetStyle("RowTitle")
            };
            DepartmentData = new Label
            {
                AutomationId = "DepartmentData",
                VerticalTextAlignment = TextAlignment.Center,
                Style = GetStyle("RowData")
            };
            DepartmentData.SetBinding(Label.TextProperty, "SelectedDepartment.Description");
            slDepartmentListItem = new StackLayout
            {
                AutomationId = "slDepartmentListItem",
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.White,
                Children =
                {
                    new StackLayout
                    {
                        AutomationId = "slDepartmentItem",
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.Fill,
                        Children = { DepartmentLabel, DepartmentData }
                    },
                    new SvgCachedImage
                    {
                        AutomationId = "imgDisclosureClose",
                        WidthRequest = 9,
                        HeightRequest = 24,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        Source = GetImage("chevron_right.svg")
                    }
                }
            };
            slDepartment = new StackLayout
            {
                AutomationId = "slDepartment",
                Padding = new Thickness(0, 7, 0, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    slDepartmentListItem,
                    new BoxView { Margin = new Thickness(0, 17, 0, 0), Style = GetStyle("Gray6_Separator") }
                }
            };
            slDepartment.SetBinding(VisualElement.IsVisibleProperty, "IsDetailedPunch");

            // Labor codes
            lvLaborCodes = new ListView
            {
                AutomationId = "lvLaborCodes",
                MinimumHeightRequest = 0,
                HasUnevenRows = false,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.White,
                RowHeight = 69,
                ItemTemplate = new DataTemplate(new LaborCodeTemplate { root = this }.LoadDataTemplate)
            };
            lvLaborCodes.SetBinding(VisualElement.IsVisibleProperty, "HasLaborCategoryDetails");
            lvLaborCodes.SetBinding(ListView.ItemsSourceProperty, "LaborCategoryDetails");
            lvLaborCodes.ItemTapped += ViewLaborCodesListItemTappedAsync;

            // Note
            NoteEditor = new CustomEditor
            {
                AutomationId = "NoteEditor",
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = GetStyle("ManagerEditorText"),
                PlaceholderColor = AppConstants.ColorGray4,
                TextColor = AppConstants.ColorGray2,
                MaxLength = MaxNoteLength
            };
            NoteEditor.SetBinding(Editor.TextProperty, "Note");
            NoteEditor.TextChanged += NoteEditor_OnTextChanged;
            var noteFrame = new Frame
            {
                Margin = new Thickness(0, 14, 0, 0),
                Padding = new Thickness(5, 0, 5, 0),
                CornerRadius = 4,
                BorderColor = AppConstants.ColorGray3,
                HasShadow = false,
                Content = NoteEditor
            };

            NoteCharactersLeftLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = GetStyle("RowText")
            };

            btnSubmitPunch = new Button
            {
                AutomationId = "btnSubmitPunch",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorBlue2,
                TextColor = AppConstants.ColorWhite,
                FontSize = AppConstants.Font16
            };
            btnSubmitPunch.SetBinding(Button.CommandProperty, "SubmitCommand");

            MainLayout = new StackLayout
            {
                Padding = new Thickness(15, 5, 15, 15),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Children =
                {
                    slMessage,
                    slDay,
                    slTime,
                    ActivityTypesContainer,
                    activityTypesSeparator,
                    slDepartment,
                    lvLaborCodes,
                    noteFrame,
                    NoteCharactersLeftLabel,
                    btnSubmitPunch
                }
            };

            scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Content = MainLayout
            };

            Content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Children = { headerLayout, scrollView }
            };
        }

        private static Style GetStyle(string key)
        {
            return (Style)Application.Current.Resources[key];
        }

        private static string GetString(string key)
        {
            // The markup extension is given a null service provider.
            return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
        }

        private static ImageSource GetImage(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }
    }
}
