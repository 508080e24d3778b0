/*
 * Builds a time card page for one pay period, current or previous, from a
 * PayPeriodTimeCardViewModel. The constructor binds the view model, fills the static texts, shows
 * an activity indicator, subscribes to the view model's events and starts its load. When
 * DataLoaded fires, LoadData rebuilds one row per day and the summary rows on the main thread,
 * then hides the indicator. HandleGetTimeCardApproval fills the approval banner and list and sets
 * isApprovalButtonEnabled. HandlePostTimeCardApproval clears that flag, and
 * DisplayConfirmationPopup reads it before it opens the confirmation popup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Humanizer;

using FFImageLoading.Svg.Forms;

using BrideLor.Helpers;
using BrideLor.ViewModels.Time;


namespace BrideLor
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class PayPeriodTimeCardView : ContentPage
  {
    /// <summary>
    /// Resolved once in the constructor through DependencyService; it is shown before the first
    /// load and hidden by the DataLoaded handler.
    /// </summary>
    readonly IActivityIndicator _activityIndicator;
    /// <summary>
    /// Also the page's BindingContext; its CurrentPayPeriod flag decides whether the handlers read
    /// the current or the previous side of the approval summary.
    /// </summary>
    PayPeriodTimeCardViewModel _payPeriodTimeCardViewModel;
    /// <summary>
    /// Height of every divider BoxView built by CreateDivider.
    /// </summary>
    const int ItemRowDividerHeight = 1;
    /// <summary>
    /// Written by HandleGetTimeCardApproval from GetApprovalButtonState and set false by
    /// HandlePostTimeCardApproval; DisplayConfirmationPopup opens the popup only while it is true.
    /// </summary>
    bool isApprovalButtonEnabled;

    // list of future days in the Current Pay Period
    List<CurrentTimeCardHoursOneDay> futurePayPeriodDays = new List<CurrentTimeCardHoursOneDay>();
    // heights used for total approval hours rows
    const double TimeCardApprovalDetailsRowHeight_iOS = 40.00;
    /// <summary>
    /// Per-row heights for the approval ListView, multiplied by the number of approvals; for
    /// example, three approvals on Android give a HeightRequest of 3 * 50 = 150.
    /// </summary>
    const double TimeCardApprovalDetailsRowHeight_Android = 50.00;

    public PayPeriodTimeCardView(bool currentPayPeriod) //currentPayPeriod=false, then this is Previous Pay Period
    {
      // The view model is created and bound before InitializeComponent, so the XAML elements
      // inherit it as their binding context when they are built.
      BindingContext = _payPeriodTimeCardViewModel = new PayPeriodTimeCardViewModel();

      _payPeriodTimeCardViewModel.CurrentPayPeriod = currentPayPeriod;
      InitializeComponent();

      //PayPeriod
      vwPayPeriodTimeCard.StyleId = currentPayPeriod ? "CurrentPayPeriodTimeCard" : "PreviousPayPeriodTimeCard";

      // The header text comes from one of two resource keys, chosen by the same flag that picks
      // the StyleId.
      lblPayPeriod.Text = currentPayPeriod ? ResourceHandler.GetPropertyValue("lblCurrentPayPeriod") : ResourceHandler.GetPropertyValue("lblPreviousPayPeriod");

      LoadUIControls();

      // The indicator is shown here and hidden in LoadData once the view model raises DataLoaded.
      _activityIndicator = DependencyService.Get<IActivityIndicator>();
      _activityIndicator.ShowActivityIndicator();

      // The handlers are attached before LoadData is called, so events raised by that load reach
      // this page.
      _payPeriodTimeCardViewModel.HandlePostTimeCardApproval += new EventHandler(HandlePostTimeCardApproval);
      _payPeriodTimeCardViewModel.HandleGetTimeCardApproval += new EventHandler(HandleGetTimeCardApproval);
      _payPeriodTimeCardViewModel.DataLoaded += LoadData;
      _payPeriodTimeCardViewModel.LoadData();
    }

    void LoadUIControls()
    {
      //Toolbar Title
      if (Device.RuntimePlatform == Device.iOS)
      {
        // Only iOS gets a toolbar title here; it is built from the page's StyleId and the bound
        // view model.
        vwPayPeriodTimeCard.Title = ToolbarTitleValue.GetNewPageTitle(StyleId, BindingContext);
      }

      //Content
      lblApproveTimeCardInfo.Text = ResourceHandler.GetPropertyValue("lblApproveTimeCardInfo");
      btnTimeCardApproval.Text = ResourceHandler.GetPropertyValue("btnTimeCardApproval");
      lblApprovalPopupTitle.Text = ResourceHandler.GetPropertyValue("lblApproveTimeCard");
      btnCancelApproval.Text = ResourceHandler.GetPropertyValue("lblCancel");
      btnConfirmApproval.Text = ResourceHandler.GetPropertyValue("lblApprove");
    }

    public void HandleGetTimeCardApproval(object sender, EventArgs args = null)
    {
      // Every step runs on the main thread because it changes UI elements, and nothing changes
      // while the approval summary is still null.
      Device.BeginInvokeOnMainThread(() =>
      {
        if (_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData != null)
        {
          if (_payPeriodTimeCardViewModel.CurrentPayPeriod)
          {
            // An exception reported either by the summary data or by the shared Util flag switches
            // the banner to the red icon and the error text.
            if (_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrentTimeCardHasExceptions ||
                Util.Instance.HasCurrentPayPeriodExceptions)
            {
              imgApproveTimeCardInfo.Source = ImageResourceExtension.GetGenericImageSource("exclamation_red_outline");
              lblApproveTimeCardInfo.Text = ResourceHandler.GetPropertyValue("lblApproveTimeCardError");
            }
            else
            {
              imgApproveTimeCardInfo.Source = ImageResourceExtension.GetGenericImageSource("info_grey");
              lblApproveTimeCardInfo.Text = ResourceHandler.GetPropertyValue("lblApproveTimeCardInfo");
            }
            
            // For the current period the banner is always visible and the divider hidden,
            // whichever text it shows.
            slApproveTimeCardInfo.IsVisible = true;
            divTimeCardApproval.IsVisible = false;

            //Display approvals in ListView:
            lvTimeCardApproval.ItemsSource = _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrenTimeCardApprovals;
            //set height of ListView:
            switch (Device.RuntimePlatform)
            {
              case Device.iOS:
                // The list is sized to fit all rows without scrolling: row height times approval
                // count. Platforms other than iOS and Android keep their existing HeightRequest.
                lvTimeCardApproval.HeightRequest =
                  TimeCardApprovalDetailsRowHeight_iOS * _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrenTimeCardApprovals.Count;
                break;
              case Device.Android:
                lvTimeCardApproval.HeightRequest =
                  TimeCardApprovalDetailsRowHeight_Android * _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrenTimeCardApprovals.Count;
                break;
            }
          }// end Current Pay Period
          else
          {
            //show divider line as background and hide info... then show info if any error in text
            if (_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardHasExceptions ||
                Util.Instance.HasPreviousPayPeriodExceptions)
            {
              divTimeCardApproval.IsVisible = false;
              slApproveTimeCardInfo.IsVisible = true;
            }
            else
            {
              divTimeCardApproval.IsVisible = true;
              slApproveTimeCardInfo.IsVisible = false;
            }

            // The banner can only be visible here in the exception case, so it always gets the
            // error icon and text.
            if (slApproveTimeCardInfo.IsVisible)
            {
              imgApproveTimeCardInfo.Source = ImageResourceExtension.GetGenericImageSource("exclamation_red_outline");
              lblApproveTimeCardInfo.Text = ResourceHandler.GetPropertyValue("lblApproveTimeCardError");
            }

            //Display approvals in ListView:
            lvTimeCardApproval.ItemsSource = _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardApprovals;
            //set height of ListView:
            switch (Device.RuntimePlatform)
            {
              case Device.iOS:
                lvTimeCardApproval.HeightRequest =
                  TimeCardApprovalDetailsRowHeight_iOS * _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardApprovals.Count;
                break;
              case Device.Android:
                lvTimeCardApproval.HeightRequest =
                  TimeCardApprovalDetailsRowHeight_Android * _payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardApprovals.Count;
                break;
            }

          }
          
          // The button state is worked out after the list is filled, from the same period the list
          // shows.
          isApprovalButtonEnabled = GetApprovalButtonState();
          
          btnTimeCardApproval.Style = isApprovalButtonEnabled ? DeviceStyles.GetStyle_CustomButtonBlue(AppConstants.Font14, 50) : DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);
          // Without a command, the confirm button in the popup does nothing when the approval is
          // not allowed.
          btnConfirmApproval.Command = isApprovalButtonEnabled ? _payPeriodTimeCardViewModel.PostTimeCardApprovalCommand : null;
        }
      });
    }

    /// <summary>
    /// Once an approval is posted, the approval button is styled as disabled and the flag is
    /// cleared, so the popup stays closed until HandleGetTimeCardApproval computes the state again.
    /// </summary>
    public void HandlePostTimeCardApproval(object sender, EventArgs args = null)
    {
      if (btnTimeCardApproval != null)
      {
        btnTimeCardApproval.Style = DeviceStyles.GetStyle_DisabledButton(AppConstants.Font14, 50);
        isApprovalButtonEnabled = false;

        btnTimeCardApproval.Command = null;
      }
    }


    #region Events and Buttons
    /// <summary>
    /// Shows the indicator, asks the view model to reload, and hides the indicator as soon as
    /// LoadData returns; the DataLoaded handler hides it again after the rows are rebuilt.
    /// </summary>
    public void RefreshButton_Clicked(object sender = null, EventArgs args = null)
    {
      _activityIndicator.ShowActivityIndicator();
      _payPeriodTimeCardViewModel?.LoadData();
      _activityIndicator.HideActivityIndicator();
    }

    /// <summary>
    /// Opens the confirmation popup through the view model's PopupVisible property, and only while
    /// isApprovalButtonEnabled is true.
    /// </summary>
    private void DisplayConfirmationPopup(object sender, EventArgs e)
    {
      if (isApprovalButtonEnabled)
      {
        _payPeriodTimeCardViewModel.PopupVisible = true;
      }
    }

    private void HandleCancel(object sender, EventArgs e)
    {
      _payPeriodTimeCardViewModel.PopupVisible = false;
    }

    /// <summary>
    /// DataLoaded handler: marshals the rebuild onto the main thread, then hides the indicator
    /// started in the constructor or by a refresh.
    /// </summary>
    void LoadData(object sender, EventArgs e)
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        LoadPayPeriodData();
        _activityIndicator.HideActivityIndicator();
      });
    }

    #endregion Events and Buttons

    public void LoadPayPeriodData()
    {
      // Leaves the existing rows untouched when there is no view model or no day list yet.
      if (_payPeriodTimeCardViewModel == null || _payPeriodTimeCardViewModel.PayPeriodData.Days == null) { return; }

      int day = 0;
      bool hasException;

      // Both layouts hold only the rows built here, so a reload starts them empty.
      slPayPeriodDailyHours.Children.Clear();
      slPayPeriodItems.Children.Clear();

      // Each day adds a row and a light divider to the daily layout, in the order of the Days
      // collection.
      foreach (CurrentTimeCardHoursOneDay cTime in _payPeriodTimeCardViewModel.PayPeriodData.Days)
      {
        // Incremented before use, so the first day gets number 1 and an AutomationId of "Day1".
        day++;
        // A day counts as an exception day when it has at least one critical exception.
        hasException = cTime.CriticalExceptions > 0;

        StackLayout slPayPeriodDayHours = CreateDayHoursLayout(cTime, day, hasException);
        slPayPeriodDailyHours.Children.Add(slPayPeriodDayHours);//add Day Layout to View
        slPayPeriodDailyHours.Children.Add(CreateDivider());
      }

      //Total Scheduled Hours
      slPayPeriodItems.Children.Add(CreateSummaryLayout(ResourceHandler.GetPropertyValue("lblTotalScheduledHours"), _payPeriodTimeCardViewModel.PayPeriodData.TotalScheduledHoursFormatted, false));
      // A darker divider separates the scheduled total from the per-earning-code rows that follow.
      slPayPeriodItems.Children.Add(CreateDivider(false));

      //Earning Hours
      foreach (WorkedHour wHour in _payPeriodTimeCardViewModel.PayPeriodData.TotalHoursByEarningCode)
      {
        slPayPeriodItems.Children.Add(CreateSummaryLayout(wHour.EarningDescription, wHour.AmountFormatted, false));
        slPayPeriodItems.Children.Add(CreateDivider());
      }

      //Total Hours
      slPayPeriodItems.Children.Add(CreateSummaryLayout(ResourceHandler.GetPropertyValue("lblTotalHours"), _payPeriodTimeCardViewModel.PayPeriodData.TotalWorkedHoursFormatted, true));
    }
    /// <summary>
    /// Builds one tappable horizontal row: a colour strip, an exception icon or an empty image, the
    /// date column, the hours column and a chevron.
    /// </summary>
    private StackLayout CreateDayHoursLayout(CurrentTimeCardHoursOneDay c, int dayNum, bool hasException = false)
    {
      #region Day/Earning Layouts

      StackLayout slDayContainer = new StackLayout//slDayHours
      {
        WidthRequest = 2, //Set with = to border
        VerticalOptions = LayoutOptions.FillAndExpand,
        HorizontalOptions = LayoutOptions.Fill,
        Padding = new Thickness(0, 0, 0, 0),
      };

      // The difference in whole days between the row's date and today's date: 0 for today,
      // positive for future days, negative for past days. For a date two days after today this
      // gives 2.
      int daysRemaining = (c.Date - DateTime.Now.Date).Days;

      // slBgBorder is the same object as slDayContainer: a narrow strip that is white by default
      // and blue for today.
      StackLayout slBgBorder = slDayContainer;
      slBgBorder.BackgroundColor = AppConstants.ColorWhite;

      if (daysRemaining == 0) //highlight today
      {
        slBgBorder.BackgroundColor = AppConstants.ColorBlue2;
      }

      //Date Day/Month
      StackLayout slDay = new StackLayout()
      {
        VerticalOptions = LayoutOptions.FillAndExpand,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        WidthRequest = 125,
        Padding = new Thickness(20, 14, 0, 14),
      };

      Label lblDateAbbreviatedDay = new Label()
      {
        AutomationId = "Day" + dayNum,
        Text = c.Date.ToString("ddd", new CultureInfo(BrideLorMainApp.Language)),
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Style = DeviceStyles.GetStyle_TimeCard_Day(),
      };

      Label lblDateMonthYear = new Label
      {
        AutomationId = "Date",
        Text = c.Date.ToString("MMM dd, yyyy", new CultureInfo(BrideLorMainApp.Language)),
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Style = (Style)Application.Current.Resources["Gray3_Font14_Light"],
      };

      if (daysRemaining == 0)
      {
        // Today's day label gets " -" plus the resource text appended to the abbreviated day name.
        lblDateAbbreviatedDay.Text += string.Format("{0}{1}", " -", ResourceHandler.GetPropertyValue("lblToday"));
      }

      slDay.Children.Add(lblDateAbbreviatedDay);
      slDay.Children.Add(lblDateMonthYear);

      // earning layout
      StackLayout slEarning = new StackLayout()
      {
        VerticalOptions = LayoutOptions.CenterAndExpand,
        Padding = new Thickness(0, 14, 10, 14),
      };

      // Future days show scheduled hours in the zero-amount style; today and past days show worked
      // hours in the non-zero style.
      Label lblEarning = new Label
      {
        AutomationId = "Hours",
        Text = daysRemaining > 0
          ? c.ScheduledHoursFormatted
          : c.WorkedHoursFormatted,
        HorizontalOptions = LayoutOptions.End,
        VerticalOptions = LayoutOptions.Center,
        Style = daysRemaining > 0
          ? DeviceStyles.GetStyle_TimeCard_ItemZeroAmount()
          : DeviceStyles.GetStyle_TimeCard_ItemNonZeroAmount(),
      };
      slEarning.Children.Add(lblEarning);

      Thickness imgThickness = new Thickness(15, 0, 0, 0);
      ImageSource imgException;

      //Pay Period Overview
      if (daysRemaining == 0)
      {
        //Today
        Label lblAsOf = new Label()
        {
          Text = ResourceHandler.GetPropertyValue("lblAsOfLastOutPunch"),
          HorizontalOptions = LayoutOptions.End,
          HorizontalTextAlignment = TextAlignment.End,
          Style = (Style)Application.Current.Resources["Gray3_Font14_Light"],
          FontSize = 12,
        };
        slEarning.Children.Add(lblAsOf);
      }
      else if (daysRemaining > 0)//Future Pay Period Days
      {
        // The "Scheduled" caption is added only when scheduled hours exist and are non-zero, so
        // null and 0.00 both leave it out.
        if(c.ScheduledHours != null)
        {
          if (c.ScheduledHours != 0.00M)
          {
            Label lblScheduledHours = new Label()
            {
              Text = ResourceHandler.GetPropertyValue("lblScheduled"),
              HorizontalOptions = LayoutOptions.End,
              HorizontalTextAlignment = TextAlignment.End,
              Style = (Style)Application.Current.Resources["Gray4_Font14_Light"],
              FontSize = 12,
            };

            slEarning.Children.Add(lblScheduledHours);
          }
        }
      }

      // The icon source is fetched for every row but shown only when hasException is true.
      imgException = ImageResourceExtension.GetGenericImageSource("exclamation_red");

      StackLayout slDayHoursOverview = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        BackgroundColor = hasException ? AppConstants.ColorPink1 : AppConstants.ColorWhite,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand,
        Padding = new Thickness(0, 0, 0, 0),
        Spacing = 0,
      };

      slDayHoursOverview.Children.Add(slBgBorder);//adds Blue Cell for "Today" Highlight, Alert (D) Icon
      // An empty image is added when there is no exception, so every row has the same five
      // children.
      slDayHoursOverview.Children.Add(hasException ? new SvgCachedImage
      {
        Source = imgException,
        Margin = imgThickness,
        VerticalOptions = LayoutOptions.Center,
        HeightRequest = 15,
        WidthRequest = 15
      } : new SvgCachedImage { });

      slDayHoursOverview.Children.Add(slDay);//Date day month
      slDayHoursOverview.Children.Add(slEarning);//Total earning code hours
      slDayHoursOverview.Children.Add(new SvgCachedImage//chevron
      {
        Source = ImageResourceExtension.GetGenericImageSource("chevron_right"),
        Margin = new Thickness(0, 0, 15, 0),
        HeightRequest = 15,
        WidthRequest = 9,
        VerticalOptions = LayoutOptions.Center,
        HorizontalOptions = LayoutOptions.End
      });

      //Set TapGestures
      TapGestureRecognizer payPeriodOverviewDayClick = new TapGestureRecognizer();
      // The handler captures this row's date and exception flag. It navigates without animation,
      // and only when Util reports a valid session.
      payPeriodOverviewDayClick.Tapped += async (sender, e) =>
      {
        if (Util.Instance.HasValidSession(false))
        {
          Logger.TrackEvent("User Viewed Time Card Day Details");
          await Navigation.PushAsync(new TimeCardDetailsView(c.Date, hasException), false);
        }
      };
      slDayHoursOverview.GestureRecognizers.Add(payPeriodOverviewDayClick);

      return slDayHoursOverview;

      #endregion //Day/Earning Layouts
    }

    /// <summary>
    /// Builds a summary row with the caption on the left and the value pushed right. For the
    /// overall total, both labels sit at the right end and the caption gets a margin and gray text.
    /// </summary>
    private StackLayout CreateSummaryLayout(string text1, string text2, bool overallTotal = false)
    {
      #region Overall Total/Total Layouts

      StackLayout slOverallTotals = new StackLayout()
      {
        Orientation = StackOrientation.Horizontal,
        VerticalOptions = LayoutOptions.FillAndExpand,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Padding = new Thickness(20, 14, 35, 14),
      };

      //Scheduled/Overall Total Text
      Label lblOverallTotal = new Label()
      {
        Text = text1,
        VerticalOptions = LayoutOptions.Center,
        Style = (Style)Application.Current.Resources["Gray2_Font14_Light"],
      };

      //Scheduled/Overall Total Value
      Label lblOverallTotalHours = new Label()
      {
        Text = text2,
        HorizontalOptions = LayoutOptions.EndAndExpand,
        VerticalOptions = LayoutOptions.Center,
        Style = DeviceStyles.GetStyle_TimeCard_ItemNonZeroAmount(),
      };

      //Adjust Stylings for Overall Hours
      if (overallTotal)
      {
        lblOverallTotal.HorizontalOptions = LayoutOptions.EndAndExpand;
        lblOverallTotal.Margin = new Thickness(0, 0, 10, 0);
        lblOverallTotal.TextColor = AppConstants.ColorGray3;
        lblOverallTotalHours.HorizontalOptions = LayoutOptions.End;
      }

      slOverallTotals.Children.Add(lblOverallTotal);
      slOverallTotals.Children.Add(lblOverallTotalHours);

      return slOverallTotals;
      #endregion //Overall Total/Total Layouts
    }

    private StackLayout CreateSubtextLayout(string subtxt)
    {

      #region Subtext Layouts

      // Padding has no top inset, so the subtext sits tight under the row above it.
      StackLayout slEarningsSubtext = new StackLayout()
      {
        VerticalOptions = LayoutOptions.FillAndExpand,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Padding = new Thickness(20, 0, 20, 14),
      };

      Label lblAsOf = new Label()
      {
        Text = string.Format("{0} {1}", ResourceHandler.GetControlValue("lblAsOf"), subtxt),
        Style = (Style)Application.Current.Resources["Gray3_Font14_Light"],
        FontSize = 12,
      };

      slEarningsSubtext.Children.Add(lblAsOf);
      return slEarningsSubtext;

      #endregion //Subtext Layouts
    }

    /// <summary>
    /// Builds a full-width divider ItemRowDividerHeight high; it is light gray by default and
    /// Color.Gray when isLightGray is false.
    /// </summary>
    private BoxView CreateDivider(bool isLightGray = true)
    {
      #region Dividers

      BoxView divHoursInfo = new BoxView();
      divHoursInfo.HorizontalOptions = LayoutOptions.FillAndExpand;
      divHoursInfo.HeightRequest = ItemRowDividerHeight;
      divHoursInfo.Color = isLightGray ? AppConstants.ColorGray5 : Color.Gray;

      return divHoursInfo;

      #endregion //Dividers
    }
    /// <summary>
    /// Returns true only when the selected period needs approval and neither the summary data nor
    /// Util reports exceptions for it. Its only caller checks TimeCardApprovalSummaryData for null
    /// first.
    /// </summary>
    bool GetApprovalButtonState()
    {
      if (_payPeriodTimeCardViewModel.CurrentPayPeriod)
      {
        return (_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrentTimeCardNeedsApproval &&
                !_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.CurrentTimeCardHasExceptions &&
                !Util.Instance.HasCurrentPayPeriodExceptions);
      }

      return (_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardNeedsApproval &&
              !_payPeriodTimeCardViewModel.TimeCardApprovalSummaryData.PreviousTimeCardHasExceptions &&
              !Util.Instance.HasPreviousPayPeriodExceptions);
    }
  }
}
