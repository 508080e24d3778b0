/*
 * Shows a page listing the days on which other time off overlaps a request, each with a localized
 * date and employee count. The constructor stores the request and message, builds the list from
 * the request's overlaps, then binds the list and text to controls. The header's cancel event
 * closes the page through back-button handling.
 */
using BrideLor.Models.ManageTimeOff;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverlappingTimeOffView : ContentPage
    {
        private TimeOffRequestDetails _timeOffRequestDetails;
        private List<OverlappingTimeOffData> _overlappingTimeOffs;
        private string _overlapText;

        public OverlappingTimeOffView(TimeOffRequestDetails timeOffRequestDetails, string overlapText)
        {
            InitializeComponent();

            _timeOffRequestDetails = timeOffRequestDetails;
            _overlapText = overlapText;

            // Must run before LoadUIControls, which binds the list view to the list built here.
            LoadList();
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            btnClose.Text = ResourceHandler.GetControlValue("lblClose");
            btnClose.Style = DeviceStyles.GetStyle_BlueButton();

            lblOverlappingTimeOffText.Text = _overlapText;

            lvTimeOffList.ItemsSource = _overlappingTimeOffs;

            ModalHeader.CancelClicked += ClosePage;
        }

        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }

        private void LoadList()
        {
            _overlappingTimeOffs = new List<OverlappingTimeOffData>();

            foreach (OverlappingTimeOffDetails timeOff in _timeOffRequestDetails.Overlaps)
            {
                // Days with a count of zero or less get no row.
                if (timeOff.Count > 0)
                {
                    OverlappingTimeOffData OverlappingTimeOffData = new OverlappingTimeOffData();

                    // For English, a date would show as "Monday, Mar 04".
                    OverlappingTimeOffData.TimeOffDate = timeOff.Date.ToString("dddd, MMM dd", new CultureInfo(BrideLorMainApp.Language));
                    // A count of 1 takes the singular label; any other count takes the plural.
                    OverlappingTimeOffData.EmployeeCount = timeOff.Count == 1 ? $"{timeOff.Count} {ResourceHandler.GetControlValue("lblEmployee")}" : $"{timeOff.Count} {ResourceHandler.GetControlValue("lblEmployees")}";

                    _overlappingTimeOffs.Add(OverlappingTimeOffData);
                }
            }
        }
    }
}
