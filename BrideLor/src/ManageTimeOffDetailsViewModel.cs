/*
 * Loads one time-off request for a manager and sends that manager's status decision back. LoadData
 * subscribes a TimeOffRequestDetailsLoader to the service's observable. The loader passes each
 * value to Initialize and each error to HandleError. Initialize fills the bound properties on the
 * main thread: list height, per-day shifts, overlap text, comments and status date.
 * UpdateManageTimeOffRequestCommand takes the new status string, asks for confirmation only for
 * "Canceled", and then calls ProcessUpdateManageTimeOffRequest. On success that method updates the
 * shared request list in Util.Instance, sets refresh flags for other screens and raises
 * DataUpdated.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.ManageTimeOff;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using Xamarin.Forms;
using System.Globalization;

namespace BrideLor
{
	public class ManageTimeOffDetailsViewModel : ViewModelBase, IObservableDataHandler<TimeOffRequestDetails>
	{
		readonly IActivityIndicator _activityIndicator;
		RefreshObject _refreshObj;

		#region properties

		public RefreshObject RefreshObj
		{
			get { return _refreshObj; }
			private set { _refreshObj = value; OnPropertyChanged(); }
		}

		string _noRecordsText;
		public string NoRecordsText
		{
			get { return _noRecordsText; }
			private set { _noRecordsText = value; OnPropertyChanged(); }
		}
					
		/// <summary>
		/// The request chosen from the list. Its id, employee, benefit and status drive both the
		/// details query and the status update.
		/// </summary>
		BrideLor.Models.ManageTimeOff.ManageTimeOffRequest _selectedManageTimeoffRequest;

		bool _hasManageTimeOffDetailsData;
		public bool HasManageTimeOffDetailsData
		{
			get { return _hasManageTimeOffDetailsData; }
			set { _hasManageTimeOffDetailsData = value; OnPropertyChanged(); }
		}

		TimeOffRequestDetails _manageTimeOffRequestDetails;

		public TimeOffRequestDetails ManageTimeOffRequestDetails
		{
			get { return _manageTimeOffRequestDetails; }
			private set { _manageTimeOffRequestDetails = value; OnPropertyChanged(); }
		}

		public BrideLor.Models.ManageTimeOff.ManageTimeOffRequest ManageTimeOffRequest
		{
			get
			{
				return _selectedManageTimeoffRequest;
			}
		}

		ObservableCollection<TimeOffDay> _timeOffDays;

		public ObservableCollection<TimeOffDay> TimeOffDays
		{
			get { return _timeOffDays; }
			set { _timeOffDays = value; OnPropertyChanged(); }
		}

		ObservableCollection<TimeOffComment> _comments;

		public ObservableCollection<TimeOffComment> Comments
		{
			get { return _comments; }
			set { _comments = value; OnPropertyChanged(); }
		}

		string _note;
		public string Note
		{
			get { return _note; }
			set { _note = value; OnPropertyChanged(); }
		}

		string _statusUpdateDate;
		public string StatusUpdateDate
		{
			get { return _statusUpdateDate; }
			set { _statusUpdateDate = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// A plain auto-property with no change notification, so a bound view sees the height
		/// Initialize computes only if it reads the property again.
		/// </summary>
		public double TimeOffDaysListHeight { get; set; }
		string _employeeFirstName;
		public string EmployeeFirstName
		{
			get { return _employeeFirstName; }
			set { _employeeFirstName = value; OnPropertyChanged(); }
		}
		string _overlapText;
		public string OverlapText
		{
			get { return _overlapText; }
			set
			{
				_overlapText = value;
				OnPropertyChanged();
			}
		}

		bool _hasOverlappingTimeOff;
		public bool HasOverlappingTimeOff
		{
			get { return _hasOverlappingTimeOff; }
			set
			{
				_hasOverlappingTimeOff = value;
				OnPropertyChanged();
			}
		}

		bool _hasScheduleClash;
		public bool HasScheduleClash
		{
			get { return _hasScheduleClash; }
			set
			{
				_hasScheduleClash = value;
				OnPropertyChanged();
			}
		}

		bool _hasMultipleDates;
		public bool HasMultipleDates
		{
			get { return _hasMultipleDates; }
			set
			{
				_hasMultipleDates = value;
				OnPropertyChanged();
			}
		}
		string _placeholder;
		public string Placeholder
		{
			get { return _placeholder; }
			set { _placeholder = value; OnPropertyChanged(); }
		}
		bool _hasSchedulePriv;
		public bool HasSchedulePriv
		{
			get { return _hasSchedulePriv; }
			set { _hasSchedulePriv = value; OnPropertyChanged(); }
		}
		/// <summary>
		/// These texts are sent as the comment when the manager leaves Note blank while denying or
		/// canceling.
		/// </summary>
		const string DEFAULTDENIALRESPONSE = "Your time off request could not be approved.";
		const string DEFAULTCANCELRESPONSE = "Your time off request was canceled.";
		/// <summary>
		/// Both platforms use 32 per day row, so a three-day request gives a list height of 96.
		/// </summary>
		const double TimeOffDaysRowHeight_iOS = 32;
		const double TimeOffDaysRowHeight_Android = 32;

		#endregion

		#region delegates

		readonly IToast _toastInterface;

		public EventHandler DataLoaded { get; set; }
		public ICommand UpdateManageTimeOffRequestCommand { get; private set; }
		/// <summary>
		/// Raised with the new status string as the sender, for example "Denied", rather than with
		/// this view model.
		/// </summary>
		public EventHandler DataUpdated { get; set; }

		public ManageTimeOffDetailsViewModel(BrideLor.Models.ManageTimeOff.ManageTimeOffRequest selectedManageTimeoffRequest)
		{
			_activityIndicator = DependencyService.Get<IActivityIndicator>();
			_toastInterface = DependencyService.Get<IToast>();
			_selectedManageTimeoffRequest = selectedManageTimeoffRequest;
			// Either of the two scheduling permissions grants this. LoadData sends the same test
			// as HasSchedule.
			HasSchedulePriv = Util.Instance.AccessPermissions.HasPerformSchedule || Util.Instance.AccessPermissions.HasZallariaScheduling;


			RefreshObj = new RefreshObject
			{
				ErrorText = ResourceHandler.GetControlValue("lblManageTimeOffDetailsRefreshError"),
			};

			// The command parameter is the target status, compared as the literals "Approved",
			// "Denied" and "Canceled".
			UpdateManageTimeOffRequestCommand = new Command<string>(async (updatedStatus) =>
			{
				await UpdateManageTimeOffRequest(updatedStatus);
			});
		}

		async System.Threading.Tasks.Task UpdateManageTimeOffRequest(string updatedStatus)
		{
			// While offline, only the network error is shown and no request is sent.
			if (BrideLorMainApp.IsNetworkReachable)
			{
				// Only cancellation asks first. The dialog callback runs the update only when the
				// user picks the confirming button, and any other status goes straight through.
				if (updatedStatus == "Canceled")
					AlertsHelper.DisplayQuestionWithDictionaryData("lblCancelRequest", "lblCancelConfirmation", "lblCancelRequest", "lblNevermind", async (cancel) =>
					{
						if (cancel)
							await ProcessUpdateManageTimeOffRequest(updatedStatus);
					});
				else
					await ProcessUpdateManageTimeOffRequest(updatedStatus);
			}
			else
				BrideLorMainApp.DisplayNetworkError();
		}

		async System.Threading.Tasks.Task ProcessUpdateManageTimeOffRequest(string updatedStatus)
		{
			// Showing and hiding the indicator go through BeginInvokeOnMainThread, so they reach
			// the UI thread wherever this method resumes after the await.
			Device.BeginInvokeOnMainThread(() =>
			{
				_activityIndicator?.ShowActivityIndicator();
			});

			// Comment picks the trimmed Note when it has text; otherwise it uses the denial or
			// cancel default; otherwise it is empty. For example, approving with a blank note
			// sends "".
			var reqModel = new UpdateTimeOffRequestModel
			{
				TimeOffRequestId = _selectedManageTimeoffRequest.TimeOffRequestId,
				Status = updatedStatus,
				Comment = !string.IsNullOrWhiteSpace(Note) ? Note.Trim() :
								(updatedStatus == "Denied" ? DEFAULTDENIALRESPONSE :
								 (updatedStatus == "Canceled" ? DEFAULTCANCELRESPONSE : string.Empty))
			};

			// Records the shared list entry and its status before the call. If no entry has this
			// id, both become null.
			Util.Instance.SelectedManageTimeOffRequest = Util.Instance.ManageTimeOffRequests.FirstOrDefault(r => r.TimeOffRequestId == _selectedManageTimeoffRequest.TimeOffRequestId);

			Util.Instance.SelectedManageTimeOffRequestOldStatus = Util.Instance.SelectedManageTimeOffRequest?.StatusCode;
			var timeOffService = ServiceFactory.CreateTimeOffService();
			try
			{
				var result = await timeOffService.UpdateManageTimeOffRequestStatus(reqModel);
				// Only HTTP 200 counts as success. 400 shows the server's message, and any other
				// code shows a generic error.
				if ((int) result.StatusCode == (int) System.Net.HttpStatusCode.OK)
				{
					switch (updatedStatus)
					{
						case "Approved":
							_toastInterface.ShowToast(ResourceHandler.GetControlValue("lblTimeOffApproved"), true);
							break;
						case "Denied":
							_toastInterface.ShowToast(ResourceHandler.GetControlValue("lblTimeOffDenied"), true);
							break;
						case "Canceled":
							_toastInterface.ShowToast(ResourceHandler.GetControlValue("lblTimeOffCanceled"), true);
							break;
					}

					// First requires the entry to be in the shared list. If it is missing, the
					// exception reaches the general catch below after the success toast has
					// already been shown.
					Util.Instance.ManageTimeOffRequests.First(r => r.TimeOffRequestId == _selectedManageTimeoffRequest.TimeOffRequestId).StatusCode = updatedStatus;
					Util.Instance.ManageTimeOffRequests.First(r => r.TimeOffRequestId == _selectedManageTimeoffRequest.TimeOffRequestId).StatusUpdateTime = System.DateTime.Now;

					// These flags tell the pay period, manager time card and time-off screens to
					// reload the next time they are used.
					Util.Instance.RefreshManageEmployeePayPeriodView = true;
					Util.Instance.RefreshManagerTimeCard = true;
					Util.Instance.RefreshTimeOffTab = true;

					DataUpdated?.Invoke(updatedStatus, EventArgs.Empty);
				}
				else if ((int) result.StatusCode == (int) System.Net.HttpStatusCode.BadRequest)
				{
					// The 400 body is shown as the alert message with surrounding double quotes
					// trimmed, so a JSON string body such as "\"Already approved\"" displays as
					// Already approved.
					var content = await result.Content.ReadAsStringAsync();
					AlertsHelper.DisplayAlert(ResourceHandler.GetPropertyValue("AlertManageTimeOffRequestUpdate"), content.Trim('"'), ResourceHandler.GetPropertyValue("AlertOk"));
				}
				else
					AlertsHelper.DisplayAlertWithDictionaryData("AlertManageTimeOffRequestUpdate", "UnknownError", "AlertOk");
			}
			catch (AppNetworkError ane)
			{
				// Network failures get the connection alert; every other exception gets the update
				// error alert.
				Logger.ReportException(ane);
				AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
			}
			catch (Exception exc)
			{
				Logger.ReportException(exc);
				AlertsHelper.DisplayAlertWithDictionaryData("AlertManageTimeOffRequestUpdate", "ManageTimeOffRequestUpdateErrorMessage", "AlertOk");
			}
			finally
			{
				// Runs on every outcome, so the event is always tracked and the indicator is
				// always hidden.
				Logger.TrackEvent("User Updated Time off Request status");
				Device.BeginInvokeOnMainThread(() =>
				{
					_activityIndicator?.HideActivityIndicator();
				});
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Returns as soon as the subscription is made. The details arrive later through Initialize
		/// or HandleError, and until then the loading text stays visible.
		/// </summary>
		public void LoadData()
		{
			NoRecordsText = ResourceHandler.GetPropertyValue("LoadingManageTimeOffDetails");
			RefreshObj.DataRefresh = false;
			RefreshObj.IsNoRecordsTextVisible = true;

			try
			{
				var paramModel = new TimeOffRequestParams
				{
					TimeOffRequestId = _selectedManageTimeoffRequest.TimeOffRequestId,
					EmployeeId = _selectedManageTimeoffRequest.EmployeeId,
					BenefitCode = _selectedManageTimeoffRequest.BenefitCode,
					BenefitId = _selectedManageTimeoffRequest.BenefitId,
					Status = _selectedManageTimeoffRequest.StatusCode,
					IsNewAccrualsUser = Util.Instance.AccessPermissions.HasViewEmployeeNewAccruals,
					HasSchedule = Util.Instance.AccessPermissions.HasPerformSchedule || Util.Instance.AccessPermissions.HasZallariaScheduling
				};
					
				var timeOffService = ServiceFactory.CreateTimeOffService();
				var request = Newtonsoft.Json.JsonConvert.SerializeObject(paramModel);
				// The loader forwards OnNext to Initialize and OnError to HandleError. The catch
				// blocks here only see exceptions thrown while building the parameters or
				// subscribing.
				timeOffService.GetNewManageTimeOffRequestDetails(paramModel).Subscribe(new TimeOffRequestDetailsLoader(this));
			}
			catch (AppNetworkError ane)
			{
				Logger.ReportException(ane);
				BrideLorMainApp.DisplayNetworkError();
			}
			catch (Exception exc)
			{
				Logger.ReportException(exc);
				HandleError(exc);
			}
		}

		public void Initialize(TimeOffRequestDetails data)
		{
			// All property changes are marshalled to the main thread, because the observable may
			// deliver on a background thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				// Stays false until every property below is filled, so the view does not show a
				// half-built request.
				HasManageTimeOffDetailsData = false;
				if (data == null)
				{
					NoRecordsText = ResourceHandler.GetPropertyValue("NoManageTimeOffRequestDetailsRecord");
					_activityIndicator?.HideActivityIndicator();
				}
				else
				{
					// Platforms other than iOS and Android leave the list height unchanged.
					switch (Device.RuntimePlatform)
					{
						case Device.iOS:
							TimeOffDaysListHeight = TimeOffDaysRowHeight_iOS * data.Days.Count();
							break;
						case Device.Android:
							TimeOffDaysListHeight = TimeOffDaysRowHeight_Android * data.Days.Count();
							break;
					}

					ManageTimeOffRequestDetails = data;
					// Must run after ManageTimeOffRequestDetails is assigned, because it reads the
					// days and schedules through that property.
					PopulateShiftDetailsForDay();
					TimeOffDays = new ObservableCollection<TimeOffDay>(ManageTimeOffRequestDetails.Days);
					HasScheduleClash = ManageTimeOffRequestDetails.IsScheduleClashing;
					HasMultipleDates = TimeOffDays.Count() > 1;
					// data.Comments must not be null here. With no comments the collection is
					// empty; otherwise it holds only the last comment.
					Comments = !data.Comments.Any() ? new ObservableCollection<TimeOffComment>(data.Comments) : new ObservableCollection<TimeOffComment>(new[] { data.Comments?.Last() });
					// The counts of all overlap groups are added up. For example, counts 1 and 2
					// give 3, which selects the plural text formatted with 3. Overlaps are flagged
					// only while the request is pending. If the total is zero or the request is
					// not pending, HasOverlappingTimeOff keeps its previous value.
					if (ManageTimeOffRequestDetails.Overlaps != null && ManageTimeOffRequestDetails.Overlaps.Count > 0)
					{
						var overlapCount = ManageTimeOffRequestDetails.Overlaps.Sum(x => x.Count);
						if (overlapCount > 0 && ManageTimeOffRequestDetails.IsStatusPending)
						{
							HasOverlappingTimeOff = true;
							OverlapText = string.Format(overlapCount == 1 ? ResourceHandler.GetControlValue("lblSingleOverlappingTimeOff") : ResourceHandler.GetControlValue("lblMultipleOverlappingTimeOffs"), overlapCount);
						}
					}
					else
						HasOverlappingTimeOff = false;

					// The first name is the text before the first space, so "Ana Lopez" gives
					// "Ana", and a name with no space is used whole.
					EmployeeFirstName = _manageTimeOffRequestDetails.EmployeeName.Split(' ')[0];
					Placeholder = $"{ResourceHandler.GetControlValue("lblNotePlaceholder")} for {_employeeFirstName}";

					// The status date comes from the first comment whose Source is "Reviewer".
					// Otherwise it is the request's StatusUpdateTime as MM/dd/yy in the app
					// language's culture. Otherwise it is the not-available text.
					if (_manageTimeOffRequestDetails.Comments != null && _manageTimeOffRequestDetails.Comments.Any())
					{
						if (_manageTimeOffRequestDetails.Comments.FirstOrDefault(e => e.Source == "Reviewer") != null)
							StatusUpdateDate = _manageTimeOffRequestDetails.Comments.FirstOrDefault(e => e.Source == "Reviewer")?.TimeStamp.ToShortDateString();
						else
							StatusUpdateDate = _selectedManageTimeoffRequest.StatusUpdateTime.HasValue ? Convert.ToDateTime(_selectedManageTimeoffRequest.StatusUpdateTime).ToString("MM/dd/yy", new CultureInfo(BrideLorMainApp.Language)) : ResourceHandler.GetControlValue("PaycheckNotAvailable");
					}
					else
						StatusUpdateDate = _selectedManageTimeoffRequest.StatusUpdateTime.HasValue ? Convert.ToDateTime(_selectedManageTimeoffRequest.StatusUpdateTime).ToString("MM/dd/yy", new CultureInfo(BrideLorMainApp.Language)) : ResourceHandler.GetControlValue("PaycheckNotAvailable");

					RefreshObj.IsNoRecordsTextVisible = false;
					HasManageTimeOffDetailsData = true;
					// Runs after EmployeeFirstName is set, because comments from "Employee" are
					// relabelled with that name.
					ManageTimeOffRequestDetails.Comments = SubstituteNameInComments(_manageTimeOffRequestDetails.Comments);
				}
			});
		}

		/// <summary>
		/// For each day, only the first schedule dated on that day is used. Each of its shifts
		/// becomes a ShiftDetail with leading zeros trimmed from the times, so "08:00" becomes
		/// "8:00". A shift counts as impacted while the request is pending or approved. On a
		/// partial day it is not impacted if the time off ends at or before the shift starts, or
		/// starts at or after the shift ends. For example, time off 9:00–12:00 does not impact a
		/// 13:00–17:00 shift.
		/// </summary>
		void PopulateShiftDetailsForDay()
		{
			foreach (var day in ManageTimeOffRequestDetails.Days)
			{
				if (ManageTimeOffRequestDetails.Schedules != null && ManageTimeOffRequestDetails.Schedules.Any())
				{
					// Every schedule must have a Date, since Value is read without a check.
					var schedules = ManageTimeOffRequestDetails.Schedules.Where(x => x.Date.Value.Date == day.Date).ToList();
					if (!schedules.Any())
					{
						day.HasScheduleOnDay = false;
						day.Shifts = new System.Collections.Generic.List<ShiftDetail>();
						continue;
					}

					if (schedules[0].Shifts != null)
					{
						var shifts = new System.Collections.Generic.List<ShiftDetail>();
						foreach (var shift in schedules[0].Shifts)
						{
							var shiftDetail = new ShiftDetail();
							shiftDetail.IsImpactedByTimeOff = _manageTimeOffRequestDetails.IsStatusPendingOrApproved;
							shiftDetail.StartTime = shift.StartTime.TrimStart('0');
							shiftDetail.EndTime = shift.EndTime.TrimStart('0');
							// Totals above 1 use the lblHours label and anything else uses
							// lblHoursLower, so 1 gets lblHoursLower.
							shiftDetail.TotalWorkHours = $"{shift.TotalWorkHoursConverted} {(shift.TotalWorkHoursConverted > 1 ? ResourceHandler.GetPropertyValue("lblHours") : ResourceHandler.GetPropertyValue("lblHoursLower"))}";
							if (_manageTimeOffRequestDetails.IsStatusPendingOrApproved)
							{
								if (day.IsPartial != null && (bool)day.IsPartial && ((DateTimeHelper.GetTimeSpan(day.EndTime, false) <= DateTime.Parse(shift.StartTime).TimeOfDay) || (DateTimeHelper.GetTimeSpan(day.StartTime, false) >= DateTime.Parse(shift.EndTime).TimeOfDay)))
									shiftDetail.IsImpactedByTimeOff = false;
							}

							shifts.Add(shiftDetail);
						}

						day.Shifts = shifts;
						day.HasScheduleOnDay = true;
					}
					else
					{
						day.HasScheduleOnDay = false;
						day.Shifts = new System.Collections.Generic.List<ShiftDetail>();
					}
				}
				else
				{
					day.HasScheduleOnDay = false;
					day.Shifts = new System.Collections.Generic.List<ShiftDetail>();
				}
			}
		}

		/// <summary>
		/// Changes the comments in place and returns the same array, replacing only the Source
		/// value "Employee".
		/// </summary>
		TimeOffComment[] SubstituteNameInComments(TimeOffComment[] comments)
		{
			foreach (var comment in comments)
			{
				if (comment.Source == "Employee")
					comment.Source = EmployeeFirstName;
			}
			return comments;
		}
		/// <summary>
		/// Reached from the loader's OnError and from LoadData's general catch. It hides the data
		/// and the indicator and switches the view to its refresh state with the no-records text
		/// hidden.
		/// </summary>
		public void HandleError(Exception exc)
		{
			HasManageTimeOffDetailsData = false;
			Device.BeginInvokeOnMainThread(() =>
			{
				_activityIndicator?.HideActivityIndicator();
			});
			RefreshObj.IsNoRecordsTextVisible = false;
			RefreshObj.DataRefresh = true;
		}
		#endregion

		#region TimeOffRequestDetailsLoader

		/// <summary>
		/// Adapts the service observable to the handler. OnCompleted does nothing, so the view
		/// keeps whatever the last OnNext delivered.
		/// </summary>
		private class TimeOffRequestDetailsLoader : IObserver<TimeOffRequestDetails>
		{
			private readonly IObservableDataHandler<TimeOffRequestDetails> _handler;

			public TimeOffRequestDetailsLoader(IObservableDataHandler<TimeOffRequestDetails> handler)
			{
				_handler = handler;
			}

			public void OnNext(TimeOffRequestDetails value)
			{
				_handler.Initialize(value);
			}

			public void OnError(Exception error)
			{
				_handler.HandleError(error);
			}

			public void OnCompleted()
			{
				return;
			}
		}
		#endregion TimeOffRequestDetailsLoader
	}
}
