/*
 * Builds a ManageTimeOffViewModel from a list of time-off requests. The list is stored first,
 * because the grouping step reads the stored field. The view model receives both the flat list and
 * a fixed set of status groups.
 */
using System.Collections.Generic;
using System.Linq;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Services.Factory;

namespace BrideLor
{
    public class ManageTimeOffContext
    {
        ManageTimeOffViewModel _manageTimeOffViewModel;
        List<ManageTimeOffRequest> _timeOffRequests;

        public ManageTimeOffViewModel ManageTimeOffViewModel
        {
            get
            {
                return _manageTimeOffViewModel;
            }

        }

        public void InitializeManageTimeOffContent(List<ManageTimeOffRequest> timeOffRequests)
        {
            _timeOffRequests = timeOffRequests;

            // The field set just above must already hold the list here, since
            // GetGroupedTimeOffRequests reads _timeOffRequests rather than taking a parameter.
            _manageTimeOffViewModel = new ManageTimeOffViewModel(timeOffRequests, GetGroupedTimeOffRequests());

        }

        /// <summary>
        /// Returns exactly four groups, in the order Pending, Approved, Denied, Canceled, and
        /// includes a group even when it has no requests. A request whose StatusCode matches none
        /// of the four appears in no group. Each header is the localized "lbl"+status text followed
        /// by its count; with three pending requests it reads like "&lt;lblPending text&gt; (3)". A
        /// null list would make Where throw.
        /// </summary>
        List<GroupedManageTimeOffRequests> GetGroupedTimeOffRequests()
        {
            var groupedList = new List<GroupedManageTimeOffRequests>();
            var typeGroups = new[] { "Pending", "Approved", "Denied", "Canceled" };
            for (int i = 0; i < typeGroups.Length; i++)
            {
                var tg = typeGroups[i];
                var group = new GroupedManageTimeOffRequests(tg);
                group.AddRange(_timeOffRequests.Where(r => r.StatusCode == tg).ToList());
                var header = ResourceHandler.GetPropertyValue("lbl" + tg);
                group.GroupStatus = $"{header} ({group.Count})";
                group.GroupCount = group.Count;
                groupedList.Add(group);
            }

            return groupedList;
        }
    }
}
