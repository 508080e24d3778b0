/*
 * Builds the list of views a manager can switch between in a "currently viewing" popup. The
 * constructor adds one entry for each section the app context enables, always in this order: my
 * team, time-off requests, time card approvals, all people. Only the time-off entry gets a
 * computed secondary label, which comes from NumberOfRequests; that property reads the shared
 * time-off context again on every access. ViewingOptions is the row type the popup binds to.
 */
namespace BrideLor.ViewModels.ManagerDashboard
{
    using BrideLor.Models.ManageTimeOff;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class CurrentlyViewingPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Counts requests whose StatusCode is exactly "Pending". It returns -1 when the context,
        /// its view model or the request list is null, meaning nothing is loaded. It returns 0 for
        /// an empty list, and can also return 0 when requests exist but none are pending.
        /// </summary>
        public int NumberOfRequests
        {
            get
            {
                var context = Util.Instance.AppContext.ManageTOContext;

                if (context?.ManageTimeOffViewModel != null && context.ManageTimeOffViewModel.TimeOffRequests != null && context.ManageTimeOffViewModel.TimeOffRequests.Any())
                {
                    return context.ManageTimeOffViewModel.TimeOffRequests.Count(r => r.StatusCode == "Pending");
                }

                if (context?.ManageTimeOffViewModel == null || context.ManageTimeOffViewModel.TimeOffRequests == null)
                {
                    return -1;
                }

                return 0;
            }
        }

        public ObservableCollection<ViewingOptions> ViewByOptions { get; set; }

        public CurrentlyViewingPopupViewModel()
        {
            ObservableRangeCollection<ViewingOptions> source = new ObservableRangeCollection<ViewingOptions>();

            var context = Util.Instance.AppContext;

            if (context.ManageMyTeamVisible)
            {
                source.Add(new ViewingOptions
                {
                    OptionsName = ResourceHandler.GetControlValue("MyTeam"),
                    PendingText = string.Empty,
                    CurrentlyViewingValue = CurrentlyViewing.MyTeam
                });
            }

            if (context.ManageTimeOffVisible)
            {
                // NumberOfRequests is recomputed on each of up to three reads here. With 3 pending
                // requests the label is "3 " plus the localized Pending text. With -1 there is no
                // label, and with 0 the no-pending message is used instead.
                var pendingText = string.Format("{0} {1}", NumberOfRequests, ResourceHandler.GetControlValue("Pending"));

                if (NumberOfRequests == -1)
                {
                    pendingText = string.Empty;
                }
                else if (NumberOfRequests == 0)
                {
                    pendingText = ResourceHandler.GetControlValue("lblNoPendingRequests");
                }

                source.Add(new ViewingOptions
                {
                    OptionsName = ResourceHandler.GetControlValue("TimeOffRequests"),
                    PendingText = pendingText,
                    CurrentlyViewingValue = CurrentlyViewing.ManageTimeOff
                });
            }

            if (context.ManageTimeCardApprovals)
            {
                source.Add(new ViewingOptions
                {
                    OptionsName = ResourceHandler.GetControlValue("ManageTimeCardApprovalsPicker"),
                    PendingText = string.Empty,
                    CurrentlyViewingValue = CurrentlyViewing.ManageTimeCardApprovals
                });
            }

            if (context.ManageEmployeesVisible)
            {
                source.Add(new ViewingOptions
                {
                    OptionsName = ResourceHandler.GetControlValue("AllPeople"),
                    PendingText = ResourceHandler.GetControlValue("lblViewEveryone"),
                    CurrentlyViewingValue = CurrentlyViewing.AllPeople
                });
            }

            // The list is built only once, in the constructor, so later changes to the context
            // flags or to the requests do not show up in it.
            ViewByOptions = source;
        }
    }

    /// <summary>
    /// One popup row: its display name, its secondary text, and the CurrentlyViewing value that
    /// identifies which view it selects.
    /// </summary>
    public class ViewingOptions
    {
        public string OptionsName { get; set; }

        public CurrentlyViewing CurrentlyViewingValue { get; set; }

        public string PendingText { get; set; }
    }
}
