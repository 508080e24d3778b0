/*
 * Holds data types and observers used by the home tiles. These are the time card approval summary,
 * detail, request and response shapes, the JSON-mapped directory field configuration, and two
 * observers that pass service results on to HomeTileViewModel. DirectoryConfiguration is the type
 * that CompanyDirectoryViewModel reads in its constructor to decide whether the photo and job
 * title fields are shown.
 */
using System;
using System.Collections.Generic;
using BrideLor;
using BrideLor.Services;
using FFImageLoading.Forms;
using FormsToolkit;
using Telerik.XamarinForms.DataControls.Calendar;
using BrideLor.Services.Factory;
using Xamarin.Forms;
using BrideLor.Helpers;
using BrideLor.Models;
using Telerik.XamarinForms.ConversationalUI;
using Xamarin.Essentials;

namespace BrideLor
{
    public class TimeCardApprovalSummary
    {

        #region Constructor
        public TimeCardApprovalSummary()
        {

        }
        #endregion

        public bool ShowApproveTimeCard { get; set; }
        public bool CurrentTimeCardNeedsApproval { get; set; }
        public bool PreviousTimeCardNeedsApproval { get; set; }
        public bool CurrentTimeCardHasExceptions { get; set; }
        public bool PreviousTimeCardHasExceptions { get; set; }

        public List<TimeCardApprovalDetails> CurrenTimeCardApprovals { get; set; }
        public List<TimeCardApprovalDetails> PreviousTimeCardApprovals { get; set; }
        public string ApprovalCheckboxVerbiage { get; set; }

    }

    public class TimeCardApprovalDetails
    {

        public string UserName { get; set; }
        public DateTime DateApproved { get; set; }
        public string DateApprovedString { get; set; }


        /// <summary>
        /// Builds the localized approved-by label, then the user, the date, the localized "at"
        /// label and the time, all formatted for the current culture. The "ET" suffix is literal
        /// text appended to the time of DateApproved as stored; no time zone conversion is done
        /// here.
        /// </summary>
        public string FormattedApprovedString
        {

            get
            {
                return $"{ResourceHandler.GetControlValue("lblApprovedBy")} {UserName} {DateTimeHelper.Get_ApprovalDateStringInCurrentCulture(DateApproved)} {ResourceHandler.GetControlValue("lblAt")} {DateTimeHelper.Get_TimeStringInCurrentCulture(DateApproved)} ET";
            }

        }
    }

    public class TimeCardApprovalRequest
    {
        public int ClientId { get; set; }
        public long EmployeeUid { get; set; }
        /// <summary>
        /// Dates default to empty strings, so a request built without them carries empty values
        /// rather than null.
        /// </summary>
        public string StartDate { get; set; } = "";
        public string EndDate { get; set; } = "";

    }

    public class TimeCardApprovalResponse
    {
        public string UserName { get; set; }
        public DateTime DateApproved { get; set; }
        public string DateApprovedString { get; set; }
        public bool IsFormattedApprovedStringVisibile { get; set; }


        /// <summary>
        /// Shows only the time of DateApproved after the localized approved-today label, again with
        /// a literal "ET" suffix.
        /// </summary>
        public string FormattedApprovedString
        {
            get
            {
                return $"{ResourceHandler.GetControlValue("lblTimeCardApprovedToday")} {DateTimeHelper.Get_TimeStringInCurrentCulture(DateApproved)} ET";
            }

        }
    }

    /// <summary>
    /// Observer for the list of time-off requests to manage. OnCompleted does nothing, and errors
    /// go to HomeTileViewModel.HandleError.
    /// </summary>
    public class ManageTimeOffLoader : IObserver<List<Models.ManageTimeOff.ManageTimeOffRequest>>
    {
        #region Private Variables
        private readonly HomeTileViewModel _tileViewModel;
        #endregion

        #region Constructor
        public ManageTimeOffLoader(HomeTileViewModel tileViewModel)
        {
            if (tileViewModel == null)
            {
                throw new ArgumentNullException("tileViewModel");
            }

            _tileViewModel = tileViewModel;
        }
        #endregion


        #region Observables Functions
        public void OnCompleted()
        {
            return;
        }

        public void OnError(Exception error) => _tileViewModel.HandleError(error);

        public void OnNext(List<Models.ManageTimeOff.ManageTimeOffRequest> value)
        {
            // Stored on the shared Util instance before the tile view model receives it, so the
            // shared copy is already updated when LoadManageTimeOff runs.
            Util.Instance.ManageTimeOffRequests = value;
            _tileViewModel.LoadManageTimeOff(value);
        }
        #endregion
    }

    /// <summary>
    /// Deserialized with Newtonsoft.Json from the "fields" key. Each entry's FieldName and
    /// IsEnabled decide whether a directory field is shown.
    /// </summary>
    public class DirectoryConfiguration
    {
        [Newtonsoft.Json.JsonProperty("fields")]
        public FieldConfiguration[] Fields { get; set; }
    }

    public class FieldConfiguration
    {
        [Newtonsoft.Json.JsonProperty("companyId")]
        public int CompanyId { get; set; }

        [Newtonsoft.Json.JsonProperty("fieldId")]
        public int FieldId { get; set; }

        [Newtonsoft.Json.JsonProperty("isEnabled")]
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("fieldName")]
        public string FieldName { get; set; }
    }

    /// <summary>
    /// Observer for the directory configuration: each configuration received goes to
    /// HomeTileViewModel.LoadDirectory, and a failure goes to its HandleError.
    /// </summary>
    public class DirectoryLoader : IObserver<DirectoryConfiguration>
    {
        private readonly HomeTileViewModel _tileViewModel;

        public DirectoryLoader(HomeTileViewModel tileViewModel)
        {
            if (tileViewModel == null)
            {
                throw new ArgumentNullException("tileViewModel");
            }
            _tileViewModel = tileViewModel;
        }

        public void OnCompleted()
        {
            return;
        }

        public void OnError(Exception error) => _tileViewModel.HandleError(error);

        public void OnNext(DirectoryConfiguration value) => _tileViewModel.LoadDirectory(value);
    }
}
