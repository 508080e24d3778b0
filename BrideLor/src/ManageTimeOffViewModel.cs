/*
 * Backs a manager's time-off request list, grouped by status, with sorting, per-group collapse and
 * pull-to-refresh. The constructor takes preloaded data and chooses one of three display states. A
 * refresh fetches new requests, rebuilds four status groups, clears collapsed state and then
 * re-sorts with the last sort index. Collapsing a group stashes its full copy in _toggledRequests
 * and leaves an empty group with the same header in its place. Sorting therefore has to reorder
 * both the visible group and any stashed copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Models.ManagerDashboard;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
	public class ManageTimeOffViewModel : ViewModelBase
	{
		/// <summary>
		/// Only the constructor sets this field; a refresh stores new data in
		/// Util.Instance.ManageTimeOffRequests instead.
		/// </summary>
		private List<ManageTimeOffRequest> _timeOffRequests;
		private List<GroupedManageTimeOffRequests> _groupedTimeOffRequests;
		/// <summary>
		/// Holds full copies of collapsed groups, at most one per status code as ToggleListItems
		/// keeps them, while the visible group for that status holds no items.
		/// </summary>
		private List<GroupedManageTimeOffRequests> _toggledRequests =
			new List<GroupedManageTimeOffRequests>();
		private bool _sortedByTenureDate;
		/// <summary>
		/// Passed unchanged to the time-off service on every refresh.
		/// </summary>
		private static readonly int _cacheAction = 6;

		/// <summary>
		/// These are the sort indices SortData accepts; any other index leaves every group unsorted
		/// but still restores its toggle image.
		/// </summary>
		private const int _oldestToNewest = 0;
		private const int _newestToOldest = 1;
		private const int _tenureDate = 2;
		/// <summary>
		/// Starts from Util.Instance.TORSortIndex; SortData overwrites it and RefreshTimeOffList
		/// reapplies it after each fetch.
		/// </summary>
		private int _sortOrder = Util.Instance.TORSortIndex;
		public ICommand RefreshTimeOffCommand { get; set; }
		public ICommand RetryCommand { get; set; }
		private bool _isRefreshingTimeOff;
		private bool _hasData;
		private string _noRecordsText;
		private RefreshObject _timeOffRefreshObj;
		public EventHandler RefreshEventHandler;

		#region Properties

		public bool HasData
		{
			get
			{
				return _hasData;
			}
			set
			{
				_hasData = value;
				OnPropertyChanged("HasData");
			}
		}

		public bool IsRefreshingTimeOff
		{
			get
			{
				return _isRefreshingTimeOff;
			}
			private set
			{
				_isRefreshingTimeOff = value;
				OnPropertyChanged("IsRefreshingTimeOff");
			}
		}

		public RefreshObject TimeOffRefreshObj
		{
			get
			{
				return _timeOffRefreshObj;
			}

			set
			{
				_timeOffRefreshObj = value;
				OnPropertyChanged("TimeOffRefreshObj");
			}
		}

		public string NoRecordsText
		{
			get
			{
				return _noRecordsText;
			}

			set
			{
				_noRecordsText = value;
				OnPropertyChanged("NoRecordsText");
			}
		}

		public bool SortedByTenureDate
		{
			get { return _sortedByTenureDate; }
			set
			{
				_sortedByTenureDate = value;
				OnPropertyChanged("SortedByTenureDate");
			}
		}

		public bool SortedByCreateDate
		{
			// Derived from the same field, so it raises no change notification of its own.
			get { return !_sortedByTenureDate; }
		}

		public List<ManageTimeOffRequest> TimeOffRequests
		{
			get { return _timeOffRequests; }
			set
			{
				_timeOffRequests = value;
				OnPropertyChanged("TimeOffRequests");
			}
		}

		public List<GroupedManageTimeOffRequests> GroupedTimeOffRequests
		{
			get { return _groupedTimeOffRequests; }
			set
			{
				_groupedTimeOffRequests = value;
				OnPropertyChanged("GroupedTimeOffRequests");
			}
		}

		public List<GroupedManageTimeOffRequests> ToggledRequests
		{
			get { return _toggledRequests; }
			set
			{
				_toggledRequests = value;
				OnPropertyChanged("ToggledRequests");
			}
		}
		#endregion
		#region Constructor
		public ManageTimeOffViewModel(List<ManageTimeOffRequest> timeOffRequests,
			List<GroupedManageTimeOffRequests> groupedTimeOffRequests)
		{
			TimeOffRefreshObj = new RefreshObject();
			// With both lists null, the refresh view is shown instead of the no-records text.
			if (timeOffRequests == null && groupedTimeOffRequests == null)
			{
				HasData = false;
				TimeOffRefreshObj.DataRefresh = true;
				TimeOffRefreshObj.IsNoRecordsTextVisible = false;
			}
			else if (timeOffRequests.Any())
			{
				_timeOffRequests = timeOffRequests;
				// Copies the outer list so that replacing group slots later leaves the caller's
				// list unchanged; the groups themselves are shared.
				_groupedTimeOffRequests =
					new List<GroupedManageTimeOffRequests>(groupedTimeOffRequests);
				HasData = true;
				TimeOffRefreshObj.DataRefresh = false;
				TimeOffRefreshObj.IsNoRecordsTextVisible = false;
			}
			else
			{
				HasData = false;
				TimeOffRefreshObj.IsNoDataFound = true;
				TimeOffRefreshObj.IsNoRecordsTextVisible = true;
			}

			RefreshTimeOffCommand = new Command(async () => await RefreshTimeOffData());
			RetryCommand = new Command(async () => await ReloadTimeOffData());
		}
		#endregion
		#region Methods
		public async Task RefreshTimeOffData()
		{
			IsRefreshingTimeOff = true;
			await RefreshData();
			// RefreshData catches its own exceptions, so this reset runs after both success and
			// failure.
			IsRefreshingTimeOff = false;
		}

		public async Task ReloadTimeOffData()
		{
			// Hides the refresh view and shows the no-records text before fetching; a successful
			// non-empty fetch hides that text again.
			TimeOffRefreshObj.DataRefresh = false;
			TimeOffRefreshObj.IsNoRecordsTextVisible = true;
			await RefreshData();
		}

		public void SortData(int sortIndex)
		{
			_sortOrder = sortIndex;
			// Writes the field rather than the property, so no SortedByTenureDate change
			// notification is raised here.
			_sortedByTenureDate = _sortOrder == _tenureDate;

			for (var i = 0; i < _groupedTimeOffRequests.Count; i++)
			{
				SortGroupedData(_sortOrder, i);
			}
		}

		private void SortGroupedData(int sortIndex, int groupIndex)
		{
			var status = _groupedTimeOffRequests[groupIndex].GroupStatusCode;
			var toggleImage = _groupedTimeOffRequests[groupIndex].ToggleImage;
			var data = new List<ManageTimeOffRequest>();

			switch (sortIndex)
			{
				case _oldestToNewest:
					// sort by create date - oldest to newest
					data = _groupedTimeOffRequests[groupIndex]
						.OrderBy(r => r.CreateDate)
						.ToList();

					SortedGroupedRequests(groupIndex, data);

					// A stashed copy means the status is collapsed and its visible group is empty.
					// The copy is sorted too, and its header replaces the zero count just written.
					if (_toggledRequests.Where(r => r.GroupStatusCode == status).Any())
					{
						// get request group if it is toggled
						var tReq = _toggledRequests.Where(r => r.GroupStatusCode == status).First();

						// sort group data by create date - oldest to newest
						var newToggledData = tReq.OrderBy(r => r.CreateDate).ToList();
						SortedToggledRequests(status, newToggledData);
						_groupedTimeOffRequests[groupIndex].GroupStatus = tReq.GroupStatus;
						_groupedTimeOffRequests[groupIndex].GroupCount = tReq.GroupCount;
					}

					break;
				case _newestToOldest:
					// sort by create date - newest to oldest
					data = _groupedTimeOffRequests[groupIndex]
						.OrderByDescending(r => r.CreateDate)
						.ToList();

					SortedGroupedRequests(groupIndex, data);

					if (_toggledRequests.Where(r => r.GroupStatusCode == status).Any())
					{
						// get request group if it is toggled
						var tReq = _toggledRequests.Where(r => r.GroupStatusCode == status).First();

						// sort toggled data - newest to oldest
						var newToggledData = tReq.OrderByDescending(r => r.CreateDate).ToList();
						SortedToggledRequests(status, newToggledData);
						_groupedTimeOffRequests[groupIndex].GroupStatus = tReq.GroupStatus;
						_groupedTimeOffRequests[groupIndex].GroupCount = tReq.GroupCount;
					}

					break;
				// OrderBy is stable, so requests with equal tenure dates keep their previous
				// relative order.
				case _tenureDate:
					// sort by tenure date - oldest to newest
					data = _groupedTimeOffRequests[groupIndex]
						.OrderBy(r => r.TenureDate)
						.ToList();

					SortedGroupedRequests(groupIndex, data);

					if (_toggledRequests.Where(r => r.GroupStatusCode == status).Any())
					{
						// get request group if it is toggled
						var tReq = _toggledRequests.Where(r => r.GroupStatusCode == status).First();

						// sort toggled data by tenure date - oldest to newest
						var newToggledData = tReq.OrderBy(r => r.TenureDate).ToList();
						SortedToggledRequests(status, newToggledData);
						_groupedTimeOffRequests[groupIndex].GroupStatus = tReq.GroupStatus;
						_groupedTimeOffRequests[groupIndex].GroupCount = tReq.GroupCount;
					}

					break;
			}
			// maintain toggle state across all sorts
			_groupedTimeOffRequests[groupIndex].ToggleImage = toggleImage;
		}

		public void ToggleListItems(string status)
		{
			// get group request
			var groupReq =
				_groupedTimeOffRequests.Where(g => g.GroupStatusCode == status).FirstOrDefault();
			// The replacement group takes the current header, so the label and count survive both
			// collapse and expand.
			var groupReqIndex = _groupedTimeOffRequests.IndexOf(groupReq);
			var tReq = new GroupedManageTimeOffRequests(status);

			tReq.GroupStatus = groupReq.GroupStatus;
			tReq.GroupCount = groupReq.GroupCount;

			// Example: collapsing Pending with 3 items stashes the full group and shows an empty
			// group with the same header and chevron_down. A second call copies the 3 items back,
			// sets chevron_up and drops the stash.
			if (_toggledRequests.Where(r => r.GroupStatusCode == status).Any())
			{
				var toggled = _toggledRequests.Where(r => r.GroupStatusCode == status).First();

				tReq.AddRange(toggled);
				tReq.ToggleImage = "chevron_up";

				// remove toggled request
				_toggledRequests.Remove(toggled);
			}
			else
			{
				tReq.ToggleImage = "chevron_down";

				// add request
				_toggledRequests.Add(groupReq);
			}

			// Overwrites the same slot, so the group order stays unchanged.
			_groupedTimeOffRequests[groupReqIndex] = tReq;
		}

		/// <summary>
		/// The header is the resource value for "lbl" plus the status code, followed by the count.
		/// If that lookup returns "Pending" and data has 2 items, GroupStatus becomes "Pending
		/// (2)".
		/// </summary>
		private void SortedGroupedRequests(int index, List<ManageTimeOffRequest> data)
		{
			var sortedRequests = new GroupedManageTimeOffRequests(
				_groupedTimeOffRequests[index].GroupStatusCode);

			sortedRequests.AddRange(data);
			var statusString = ResourceHandler.GetPropertyValue(
				"lbl" + _groupedTimeOffRequests[index].GroupStatusCode);
			sortedRequests.GroupStatus = string.Format("{0} ({1})", statusString, data.Count);
			sortedRequests.GroupCount = data.Count;

			_groupedTimeOffRequests[index] = sortedRequests;
		}

		/// <summary>
		/// Callers check first that a stashed copy exists, so First finds one. Removing and
		/// re-adding moves it to the end, which does not matter because lookups go by status code.
		/// </summary>
		private void SortedToggledRequests(string status, List<ManageTimeOffRequest> data)
		{
			var origReq = _toggledRequests.Where(r => r.GroupStatusCode == status).First();
			var sortedRequests = new GroupedManageTimeOffRequests(status);

			sortedRequests.AddRange(data);
			var statusString = ResourceHandler.GetPropertyValue("lbl" + status);
			sortedRequests.GroupStatus = string.Format("{0} ({1})", statusString, data.Count);
			sortedRequests.GroupCount = data.Count;
			_toggledRequests.Remove(origReq);
			_toggledRequests.Add(sortedRequests);
		}

		/// <summary>
		/// Changes the given group in place and returns the same instance, using the header format
		/// of the sort helpers.
		/// </summary>
		private GroupedManageTimeOffRequests UpdateGroupCounts(GroupedManageTimeOffRequests grp, int count)
		{
			grp.GroupCount = count;
			var statusString = ResourceHandler.GetPropertyValue("lbl" + grp.GroupStatusCode);
			grp.GroupStatus = string.Format("{0} ({1})", statusString, count);

			return grp;
		}

		public async Task RefreshData()
		{
			try
			{
				// Fetches requests for the client currently selected on Util.Instance.
				var data =
					await ServiceFactory.CreateTimeOffService().GetManagerTimeOffRequestsNoCache(
						Util.Instance.SelectedClient.ClientId,
						_cacheAction);

				// An empty result keeps the existing groups and only shows the no-records text.
				if (data.Any())
				{
					RefreshTimeOffList(data);
					HasData = true;
					TimeOffRefreshObj.IsNoRecordsTextVisible = false;
				}
				else
				{
					HasData = false;
					TimeOffRefreshObj.IsNoRecordsTextVisible = true;
				}
			}
			catch (Exception)
			{
				// Exceptions from the fetch end up here. Failures inside RefreshTimeOffList are
				// logged there and never reach this catch.
				Device.BeginInvokeOnMainThread(() => HandleError());
			}
		}

		public void RefreshTimeOffList(List<ManageTimeOffRequest> data)
		{
			try
			{
				// reset main data source
				Util.Instance.ManageTimeOffRequests = data;

				// create new groups
				var refreshedGroups = new List<GroupedManageTimeOffRequests>();
				// Groups are rebuilt in this fixed order, one per code, even when a status has no
				// requests. Requests with any other status code go into no group.
				var statusCodeArr = new[]
				{
					"Pending",
					"Approved",
					"Denied",
					"Canceled"
				};

				for (var i = 0; i < statusCodeArr.Length; i++)
				{
					var status = statusCodeArr[i];
					// add new group
					var newGroup = new GroupedManageTimeOffRequests(status);
					// add all data from main data source that match group status code
					newGroup.AddRange(
						data.Where(r => r.StatusCode == status)
								.ToList());

					var statusString = ResourceHandler.GetPropertyValue("lbl" + status);
					newGroup.GroupStatus = string.Format("{0} ({1})", statusString, newGroup.Count);
					newGroup.GroupCount = newGroup.Count;
					refreshedGroups.Add(newGroup);
				}

				// reset grouped data source
				_groupedTimeOffRequests = refreshedGroups;

				// set source
				GroupedTimeOffRequests = refreshedGroups;

				// clear all toggled requests, before the sort, which copies the headers of the
				// collapsed copies
				ToggledRequests.Clear();

				// sort new data
				SortData(_sortOrder);

				// Raised only after the groups are rebuilt and sorted. An earlier exception skips
				// it and is logged, and the finally block tracks the event either way.
				RefreshEventHandler?.Invoke(this, null);
			}
			catch (Exception ex)
			{
				Logger.ReportException(ex);
			}
			finally
			{
				Logger.TrackEvent("Manage Time Off Requests Pull to Refresh");
			}
		}

		private void HandleError()
		{
			// Leaves the same state as the constructor given no data: the refresh view is shown
			// and the no-records text is hidden.
			HasData = false;
			TimeOffRefreshObj.DataRefresh = true;
			TimeOffRefreshObj.IsNoRecordsTextVisible = false;
		}
		#endregion
	}
}
