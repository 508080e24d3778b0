/*
 * Builds the pay-period time card page in code by registering page-level resources, then nesting
 * the employee header, no-records and retry views, and pay-period details inside a scroll view,
 * with visibility and text bound to the page's binding context.
 */
using FFImageLoading.Svg.Forms;
using FormsToolkit;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class EmployeePayPeriodTimeCardView : ContentPage, ITapLock
    {
        private void InitializeComponent()
        {
            vwEmployeePayPeriodTimeCard = this;

            var resources = new ResourceDictionary();

            var approvalTextItem = new DataTemplate();
            ((IDataTemplate)approvalTextItem).LoadTemplate = new ApprovalTextItemTemplate
            {
                parentValues = new object[] { approvalTextItem, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("ApprovalTextItem", approvalTextItem);

            var checkStyle = new Style(typeof(SvgCachedImage));
            checkStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 15d });
            checkStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 15d });
            checkStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
            checkStyle.Setters.Add(new Setter
            {
                Property = View.MarginProperty,
                Value = Device.RuntimePlatform == Device.iOS
                    ? new Thickness(0, 0, 0, 1)
                    : Device.RuntimePlatform == Device.Android
                        ? new Thickness(0, 5, 0, 1)
                        : new Thickness()
            });
            resources.Add("CheckStyle", checkStyle);

            Resources = resources;
            AutomationId = "PayPeriodTimeCard";
            ControlTemplate = (ControlTemplate)GetResource("MainPageTemplate");
            NavigationPage.SetBackButtonTitle(this, "");

            var rootLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                Orientation = StackOrientation.Vertical
            };

            var employeeHeader = new StackLayout
            {
                Padding = new Thickness(10, 20, 10, 15),
                BackgroundColor = AppConstants.ColorGray6
            };
            employeeHeader.SetBinding(VisualElement.IsVisibleProperty, "HasPayPeriodData");
            var employeeNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)GetResource("Gray2_Font22_Default")
            };
            employeeNameLabel.SetBinding(Label.TextProperty, "EmployeeName");
            employeeHeader.Children.Add(employeeNameLabel);
            rootLayout.Children.Add(employeeHeader);

            rootLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = AppConstants.ColorGray6
            });

            var scrollView = new ScrollView
            {
                AutomationId = "svPayPeriodTimeCard",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = ScrollOrientation.Vertical,
                BackgroundColor = AppConstants.ColorGray6
            };

            var contentLayout = new StackLayout
            {
                AutomationId = "slNoRecordsText",
                Padding = new Thickness(5, 0, 5, 0),
                Orientation = StackOrientation.Vertical
            };

            var noRecordsView = new ContentView
            {
                AutomationId = "cvNoRecordsText",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            noRecordsView.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.IsNoRecordsTextVisible");
            var noRecordsLabel = new Label
            {
                AutomationId = "lblNoRecordsText",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font18,
                FontFamily = Device.RuntimePlatform == Device.Android
                    ? "Roboto-Regular"
                    : Device.RuntimePlatform == Device.iOS ? "Light" : null
            };
            noRecordsLabel.SetBinding(Label.TextProperty, "NoRecordsText");
            noRecordsView.Content = noRecordsLabel;
            contentLayout.Children.Add(noRecordsView);

            var refreshContainer = new ContentView
            {
                AutomationId = "cvRefreshView",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            refreshContainer.SetBinding(VisualElement.IsVisibleProperty, "RefreshObj.DataRefresh");
            var refreshLayout = new StackLayout { AutomationId = "slRefreshView" };
            featureRefreshView = new FeatureRefreshView { AutomationId = "featureRefreshView" };
            featureRefreshView.SetBinding(FeatureRefreshView.ErrorTextProperty, "RefreshObj.ErrorText");
            refreshLayout.Children.Add(featureRefreshView);
            var retryLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0),
                AutomationId = "slRetryView"
            };
            var retryTap = new TapGestureRecognizer();
            retryTap.Tapped += RefreshButton_Clicked;
            retryLayout.GestureRecognizers.Add(retryTap);
            retryLayout.Children.Add(new SvgCachedImage
            {
                Style = (Style)GetResource("Retry_Loading"),
                AutomationId = "imgReset"
            });
            lblRetryMessage = new Label
            {
                AutomationId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18
            };
            retryLayout.Children.Add(lblRetryMessage);
            refreshLayout.Children.Add(retryLayout);
            refreshContainer.Content = refreshLayout;
            contentLayout.Children.Add(refreshContainer);

            slPayPeriod = new StackLayout
            {
                AutomationId = "slPayPeriod",
                Padding = new Thickness(15, 15, 15, 15),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = AppConstants.ColorGray6
            };
            slPayPeriod.SetBinding(VisualElement.IsVisibleProperty, "HasPayPeriodData");

            var payPeriodHeader = new StackLayout
            {
                AutomationId = "slPayPeriodHeader",
                Margin = new Thickness(0, 0, 0, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            lblPayPeriod = new Label
            {
                AutomationId = "lblPayPeriod",
                Style = (Style)GetResource("Gray2_Font20_Light")
            };
            lblPayPeriod.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("TimeCardDayInfo.IsCurrentPayPeriod"),
                Value = "true",
                Setters = { new Setter { Property = Label.TextProperty, Value = GetStringResource("lblCurrentPayPeriod") } }
            });
            lblPayPeriod.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("TimeCardDayInfo.IsCurrentPayPeriod"),
                Value = "false",
                Setters = { new Setter { Property = Label.TextProperty, Value = GetStringResource("lblPreviousPayPeriod") } }
            });
            payPeriodHeader.Children.Add(lblPayPeriod);
            lblPayPeriodEndInDays = new Label
            {
                AutomationId = "lblPayPeriodEndInDays",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.End,
                Style = (Style)GetResource("Orange1_Font14_Default")
            };
            lblPayPeriodEndInDays.SetBinding(Label.TextProperty, "ThisPeriodEndsInDays");
            payPeriodHeader.Children.Add(lblPayPeriodEndInDays);
            slPayPeriod.Children.Add(payPeriodHeader);

            var payPeriodDates = new StackLayout
            {
                AutomationId = "slPayPeriodDates",
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = AppConstants.ColorGray3
            };
            lblPayPeriodDates = new Label
            {
                AutomationId = "lblPayPeriodDates",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("White_Font12_Book"),
                TextColor = Color.White
            };
            lblPayPeriodDates.SetBinding(Label.TextProperty, "PayPeriodDatesText");
            payPeriodDates.Children.Add(lblPayPeriodDates);
            slPayPeriod.Children.Add(payPeriodDates);

            slPayPeriodDailyHours = new BindableStackLayout
            {
                AutomationId = "slPayPeriodDailyHours",
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorWhite
            };
            slPayPeriodDailyHours.SetBinding(BindableStackLayout.ItemsSourceProperty, "PayPeriodDailyData");
            var dailyHoursTemplate = new DataTemplate();
            ((IDataTemplate)dailyHoursTemplate).LoadTemplate = new PayPeriodDailyHoursTemplate
            {
                parentValues = new object[] { dailyHoursTemplate, slPayPeriodDailyHours, slPayPeriod, contentLayout, scrollView, rootLayout, this },
                root = this
            }.LoadDataTemplate;
            slPayPeriodDailyHours.ItemTemplate = dailyHoursTemplate;
            slPayPeriod.Children.Add(slPayPeriodDailyHours);

            slPayPeriod.Children.Add(new BoxView { Style = (Style)GetResource("Gray6_Separator") });

            var scheduledHoursLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 20, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite
            };
            var scheduledHoursText = new Label
            {
                Margin = new Thickness(15, 5, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = (Style)GetResource("Gray3_Font14_Light")
            };
            scheduledHoursText.SetBinding(Label.TextProperty, "ScheduledHoursText");
            scheduledHoursLayout.Children.Add(scheduledHoursText);
            var scheduledHoursValue = new Label
            {
                Margin = new Thickness(0, 5, 15, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)GetResource("Gray2_Font20_Default")
            };
            scheduledHoursValue.SetBinding(Label.TextProperty, "ScheduledHoursValue");
            scheduledHoursLayout.Children.Add(scheduledHoursValue);
            slPayPeriod.Children.Add(scheduledHoursLayout);

            slPayPeriod.Children.Add(new BoxView { Style = (Style)GetResource("Gray6_Separator") });

            slEarningCodeHours = new BindableStackLayout
            {
                AutomationId = "slEarningCodeHours",
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorWhite
            };
            slEarningCodeHours.SetBinding(BindableStackLayout.ItemsSourceProperty, "PayPeriodEarningCodeData");
            var earningCodeTemplate = new DataTemplate();
            ((IDataTemplate)earningCodeTemplate).LoadTemplate = new EarningCodeHoursTemplate
            {
                parentValues = new object[] { earningCodeTemplate, slEarningCodeHours, slPayPeriod, contentLayout, scrollView, rootLayout, this },
                root = this
            }.LoadDataTemplate;
            slEarningCodeHours.ItemTemplate = earningCodeTemplate;
            slPayPeriod.Children.Add(slEarningCodeHours);

            var workedHoursLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 20, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite
            };
            var workedHoursText = new Label
            {
                Margin = new Thickness(15, 5, 10, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)GetResource("Gray3_Font14_Light")
            };
            workedHoursText.SetBinding(Label.TextProperty, "WorkedHoursText");
            workedHoursLayout.Children.Add(workedHoursText);
            var workedHoursValue = new Label
            {
                Margin = new Thickness(0, 5, 15, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)GetResource("Gray2_Font20_Default")
            };
            workedHoursValue.SetBinding(Label.TextProperty, "WorkedHoursValue");
            workedHoursLayout.Children.Add(workedHoursValue);
            slPayPeriod.Children.Add(workedHoursLayout);

            var exceptionCallToAction = new StackLayout
            {
                AutomationId = "ExceptionCallToAction",
                Padding = new Thickness(0, 0, 0, 10),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite
            };
            exceptionCallToAction.SetBinding(VisualElement.IsVisibleProperty, "IsCriticalExceptionMessageVisible");
            exceptionCallToAction.Children.Add(new SvgCachedImage
            {
                Style = (Style)GetResource("ExceptionStyle"),
                Source = GetImageResource("exclamation_red_outline.svg")
            });
            TimeCardErrorCallout = new Label
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)GetResource("Blue2_Font14_Default"),
                TextColor = AppConstants.ColorGray2,
                LineBreakMode = LineBreakMode.WordWrap
            };
            TimeCardErrorCallout.SetBinding(Label.TextProperty, "TimeCardExceptionMessage");
            exceptionCallToAction.Children.Add(TimeCardErrorCallout);
            slPayPeriod.Children.Add(exceptionCallToAction);

            var ptoCallToAction = new StackLayout
            {
                AutomationId = "PTOCallToAction",
                Padding = new Thickness(0, 0, 0, 10),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = AppConstants.ColorWhite
            };
            ptoCallToAction.SetBinding(VisualElement.IsVisibleProperty, "IsPendingPTOMessageVisible");
            ptoCallToAction.Children.Add(new SvgCachedImage
            {
                Style = (Style)GetResource("ExceptionStyle"),
                Source = GetImageResource("exclamation_red_outline.svg")
            });
            PTOErrorCallout = new Label
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)GetResource("Blue2_Font14_Default"),
                TextColor = AppConstants.ColorGray2,
                LineBreakMode = LineBreakMode.WordWrap
            };
            PTOErrorCallout.SetBinding(Label.TextProperty, "PendingPTOMessage");
            ptoCallToAction.Children.Add(PTOErrorCallout);
            slPayPeriod.Children.Add(ptoCallToAction);

            var ptoList = new BindableStackLayout
            {
                Spacing = 0,
                BackgroundColor = AppConstants.ColorWhite
            };
            ptoList.SetBinding(VisualElement.IsVisibleProperty, "IsPendingPTOMessageVisible");
            ptoList.SetBinding(BindableStackLayout.ItemsSourceProperty, "PTOList");
            var ptoTemplate = new DataTemplate();
            ((IDataTemplate)ptoTemplate).LoadTemplate = new PendingTimeOffTemplate
            {
                parentValues = new object[] { ptoTemplate, ptoList, slPayPeriod, contentLayout, scrollView, rootLayout, this },
                root = this
            }.LoadDataTemplate;
            ptoList.ItemTemplate = ptoTemplate;
            slPayPeriod.Children.Add(ptoList);

            var ptoSeparator = new BoxView { Style = (Style)GetResource("Gray6_Separator") };
            ptoSeparator.SetBinding(VisualElement.IsVisibleProperty, "IsPendingPTOMessageVisible");
            slPayPeriod.Children.Add(ptoSeparator);

            var approvalLayout = new StackLayout
            {
                Padding = new Thickness(15, 10, 15, 10),
                BackgroundColor = AppConstants.ColorWhite
            };
            btnTimeCardApproval = new Button
            {
                AutomationId = "btnTimeCardApproval",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = (Style)GetResource("DisabledButton"),
                Text = (string)GetStringResource("btnTimeCardApproval"),
                InputTransparent = true
            };
            btnTimeCardApproval.Clicked += DisplayConfirmationPopup;
            btnTimeCardApproval.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsTimeCardApprovalEnabled"),
                Value = "true",
                Setters =
                {
                    new Setter { Property = VisualElement.StyleProperty, Value = GetResource("BlueButton") },
                    new Setter { Property = VisualElement.InputTransparentProperty, Value = false }
                }
            });
            approvalLayout.Children.Add(btnTimeCardApproval);

            var approvedLayout = new StackLayout
            {
                Margin = new Thickness(0, 15, 20, 0),
                Orientation = StackOrientation.Horizontal
            };
            approvedLayout.SetBinding(VisualElement.IsVisibleProperty, "TimeCardApprovalPostDetailsData.IsFormattedApprovedStringVisibile");
            approvedLayout.Children.Add(new SvgCachedImage
            {
                Style = (Style)GetResource("CheckStyle"),
                Source = GetImageResource("check_green.svg")
            });
            var approvedLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = (Style)GetResource("Gray2_Font14_Light"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            approvedLabel.SetBinding(Label.TextProperty, "TimeCardApprovalPostDetailsData.FormattedApprovedString");
            approvedLayout.Children.Add(approvedLabel);
            approvalLayout.Children.Add(approvedLayout);

            var approvalHistory = new BindableStackLayout
            {
                Margin = new Thickness(0, 15, 0, 10),
                ItemTemplate = (DataTemplate)GetResource("ApprovalTextItem")
            };
            approvalHistory.SetBinding(BindableStackLayout.ItemsSourceProperty, "TimeCardApprovalHistory");
            approvalLayout.Children.Add(approvalHistory);
            slPayPeriod.Children.Add(approvalLayout);

            contentLayout.Children.Add(slPayPeriod);
            scrollView.Content = contentLayout;
            rootLayout.Children.Add(scrollView);
            Content = rootLayout;
        }

        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static object GetStringResource(string key)
        {
            return ((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
        }

        private static ImageSource GetImageResource(string source)
        {
            return (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = source }).ProvideValue(null);
        }
    }
}
