/*
 * Supplies the bindable grouped time-off data, the company time format and a code-built group
 * header template for the manager's time-off dashboard. Each header made by
 * CreateGroupHeaderTemplate binds to a TimeoffListGroup and carries a tap recognizer wired to
 * ToggleRequests, which flips that group's open state and caret image under the ITapLock flag.
 * Styles and the image converter come through FindResource, which checks the view's own resources
 * before the application's. Whenever the view gains a parent, the sort picker is reset to no
 * selection.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using BrideLor.ApiServices;
using BrideLor.Constants;
using BrideLor.Converters;
using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.ViewModel.MyTeam.Subviews.Request;
using BrideLor.Views.Profiles;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.DataControls.ListView.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManagerDashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageTimeOffDashboardView : ContentView, ITapLock
    {
        /// <summary>
        /// Has no default value, so TimeoffRequests stays null until it is bound or set.
        /// </summary>
        public static readonly BindableProperty TimeOffRequestsProperty = BindableProperty.Create(
          nameof(TimeoffRequests), typeof(IEnumerable<TimeoffListGroup>), typeof(ManageTimeOffDashboardView));

        public IEnumerable<TimeoffListGroup> TimeoffRequests
        {
            get => (IEnumerable<TimeoffListGroup>)GetValue(TimeOffRequestsProperty);
            set => SetValue(TimeOffRequestsProperty, value);
        }

        /// <summary>
        /// Nothing is cached, so each read queries the database manager again for the current
        /// user's company code.
        /// </summary>
        public string TimeFormat
        {
            get
            {
                var timeFormat = string.Empty;
                var request = new TimezoneRequest
                {
                    CompanyCode = AppSettings.UserCompanyCode
                };
                // Replaces the empty initial value, so the result is whatever the manager returns
                // for that request.
                timeFormat = DatabaseModelManager.Current.GetTimeFormatForCompany(request);
                return timeFormat;
            }
        }

        private enum SortOrderOption
        {
            StartDate,
            Status,
            Type,
            EnteredOn
        }
        public ManageTimeOffDashboardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnParentSet also runs when the view is removed, and then Parent is null.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            // The guard resets the picker only on attach, never on detach.
            if (Parent != null)
            {
                InitializePickerWithNoSortSelection();
            }
        }

        void ToggleRequests(object sender, EventArgs e)
        {
            // Taps that arrive while the lock is held are dropped.
            if (TappingIsLocked) return;

            var stackLayout = sender as StackLayout;

            // Only a StackLayout sender whose BindingContext is a group does anything; the header
            // built below inherits its group from the cell.
            if (stackLayout?.BindingContext is TimeoffListGroup group)
            {
                TappingIsLocked = true;

                group.IsToggleOpen = !group.IsToggleOpen;
                // Open groups show CaretUp, and closed ones show CaretDown.
                group.ToggleImage = group.IsToggleOpen ? "CaretUp.png" : "CaretDown.png";

                TappingIsLocked = false;
            }
        }

        /// <summary>
        /// A key that is in neither dictionary makes the application ResourceDictionary indexer
        /// throw KeyNotFoundException.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }

        DataTemplate CreateGroupHeaderTemplate()
        {
            // The factory runs once per header cell, so each cell gets its own controls, trigger
            // and tap recognizer.
            return new DataTemplate(() =>
            {
                var groupName = new CustomLabel
                {
                    StyleId = "groupName",
                    AutomationId = "GroupName",
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("Gray2_Font17_Light")
                };
                groupName.SetBinding(Label.TextProperty, "GroupStatus");
                groupName.SetBinding(CustomLabel.TimeOffCountProperty, "GroupCount");
                groupName.SetBinding(CustomLabel.TimeOffStatusProperty, "GroupStatusCode");

                // When GroupCount matches "0", this fades the label to 0.4 opacity, and the
                // trigger below fades the chevron to 0.5.
                var emptyGroupNameTrigger = new DataTrigger(typeof(CustomLabel))
                {
                    Binding = new Binding("GroupCount"),
                    Value = "0"
                };
                emptyGroupNameTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.4 });
                groupName.Triggers.Add(emptyGroupNameTrigger);

                var imgChevron = new SvgCachedImage
                {
                    StyleId = "imgChevron",
                    AutomationId = "imgChevron",
                    WidthRequest = 15,
                    HeightRequest = 15,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The chevron's source follows ToggleImage through the converter resource, so it
                // changes when ToggleRequests writes a new caret name.
                imgChevron.SetBinding(CachedImage.SourceProperty,
                    new Binding("ToggleImage", converter: (IValueConverter)FindResource("imageSourceConverter")));

                var emptyGroupChevronTrigger = new DataTrigger(typeof(SvgCachedImage))
                {
                    Binding = new Binding("GroupCount"),
                    Value = "0"
                };
                emptyGroupChevronTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.5 });
                imgChevron.Triggers.Add(emptyGroupChevronTrigger);

                Thickness headerPadding = default(Thickness);
                // Only Android and iOS get padding, and any other platform keeps the zero default.
                if (Device.RuntimePlatform == Device.Android)
                    headerPadding = new Thickness(22, 14, 18, 14);
                else if (Device.RuntimePlatform == Device.iOS)
                    headerPadding = new Thickness(22, 12, 22, 14);

                var header = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = AppConstants.ColorGray6,
                    Padding = headerPadding
                };
                var headerTap = new TapGestureRecognizer();
                // Tapping the header row flips that group's open state.
                headerTap.Tapped += ToggleRequests;
                header.GestureRecognizers.Add(headerTap);
                header.Children.Add(groupName);
                header.Children.Add(imgChevron);

                var separator = new BoxView
                {
                    Style = (Style)FindResource("Gray6_Separator")
                };

                // Zero spacing places the separator directly under the header.
                var container = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                container.Children.Add(header);
                container.Children.Add(separator);

                return new ViewCell { View = container };
            });
        }
    }
}
