using BrideLor.Helpers;
using BrideLor.Models;
using BrideLor.Services;
using BrideLor.ViewModels.TimeSheet;
using System;
using System.Linq;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeSheetDetailsView : ContentPage, ITapLock
    {
        public TimeSheetDetailsView()
        {
            InitializeComponent();

            var vm = new TimeSheetDetailsViewModel();
            BindingContext = vm;
        }

        public async void OnHoursChanged(object sender, TextChangedEventArgs e)
        {
            var editCellEntry = sender as LoginEntry;

            // Remove the focus indicator.
            editCellEntry.BorderColor = Color.Transparent;

            var timeSheetDetailsViewModel = BindingContext as TimeSheetDetailsViewModel;

            if (timeSheetDetailsViewModel == null)
            {
                return;
            }

            GroupedTimeSheet groupedTimeSheet;

            int idx = editCellEntry.Placeholder?.IndexOf("Enter hours") ?? -1;
            if (idx >= 0)
            {
                double uploadValue;
                if (double.TryParse(e.NewTextValue, out uploadValue))
                {
                    groupedTimeSheet = timeSheetDetailsViewModel.TimeSheet.Where(t => t.Note == editCellEntry.StyleId).FirstOrDefault();
                    if (groupedTimeSheet != null)
                    {
                        groupedTimeSheet.WorkedHours = uploadValue;

#if __ANDROID__
                        //Move selection to the end.
                        editCellEntry.CursorPosition = e.NewTextValue.Length;

                        // Pre-Android 7.0 devices may exhibit odd behavior on WorkHours, if not adjust selection handle.
                        if ((int)Xamarin.Forms.Device.OS < 7)
                        {
                            editCellEntry.SelectionLength = 0;
                            editCellEntry.SelectionLength = e.NewTextValue.Length;
                        }
#endif
                    }
                }
            }

            idx = editCellEntry.Placeholder?.IndexOf("Enter other hours") ?? -1;
            if (idx >= 0)
            {
                double uploadValue;
                if (double.TryParse(e.NewTextValue, out uploadValue))
                {
                    groupedTimeSheet = timeSheetDetailsViewModel.TimeSheet.Where(t => t.Note == editCellEntry.StyleId).FirstOrDefault();
                    if (groupedTimeSheet != null)
                    {
                        groupedTimeSheet.OtherHours = uploadValue;
                    }
                }
            }
        }

        public void OnHoursFocused(object sender, FocusEventArgs e)
        {
            var editCellEntry = sender as LoginEntry;
            editCellEntry.BorderColor = Color.DodgerBlue;
        }
    }
}
