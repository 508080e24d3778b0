/*
 * Models the server's reply to a punch: its status, any restriction with its times and reason, and
 * an attestation survey the user may have to answer. The restriction reason arrives as a template,
 * and its placeholders are filled with the punch and lift times in local time for display. Each
 * attestation question is bindable: a UI command sets its yes/no answer and resets its validation
 * color, and change notifications let bound views refresh.
 */
using Newtonsoft.Json;
using BrideLor.Validations;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace BrideLor.Models.Time
{
    public class PunchResponse
    {
        [JsonProperty("employeeId")]
        public string EmployeeId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("attestationResponse")]
        public AttestationSurveyResponse AttestationResponse { get; set; }

        [JsonProperty("isRestricted")]
        public bool IsRestricted { get; set; }

        [JsonProperty("punchLiftDateTime")]
        public DateTime? PunchLiftDateTime { get; set; }

        [JsonProperty("punchDateTime")]
        public DateTime? PunchDateTime { get; set; }

        [JsonProperty("restrictionType")]
        public string RestrictionType { get; set; }

        [JsonProperty("restrictionReason")]
        public string RestrictionReason { get; set; }

        public string RestrictionReasonDisplay
        {
            get
            {
                // A null or empty reason is returned unchanged. Otherwise, each placeholder whose
                // time is present is replaced with that time in local time, such as "2:30 PM".
                // ToLocalTime treats a time of unspecified kind as UTC. A placeholder whose time
                // is null stays in the text.
                string reason = RestrictionReason;

                if(!string.IsNullOrEmpty(reason))
                {
                    if(PunchDateTime != null)
                    {
                        reason = reason.Replace("##punchDateTime##", PunchDateTime.Value.ToLocalTime().ToString("h:mm tt"));
                    }

                    if (PunchLiftDateTime != null)
                    {
                        reason = reason.Replace("##punchLiftDateTime##", PunchLiftDateTime.Value.ToLocalTime().ToString("h:mm tt"));
                    }
                }

                return reason;
            }
        }
    }

    /// <summary>
    /// Wraps the survey together with whether it has been shown and a URL.
    /// </summary>
    public class AttestationSurveyResponse
    {
        public bool HasShown { get; set; }
        public string AttestationUrl { get; set; }
        public AttestationSurvey AttestationSurvey { get; set; }
    }

    /// <summary>
    /// Extends the punch it attests to with a survey id, a date, audit fields and the list of
    /// question responses.
    /// </summary>
    public class AttestationSurvey : AttestationPunch
    {
        public Guid AttestationSurveyId { get; set; }
        public DateTime Date { get; set; }
        public string PunchSourceType { get; set; }
        public string Department { get; set; }
        public bool HasSurveyed { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public List<AttestationResponse> Responses { get; set; }
    }

    public class AttestationResponse : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until an answer is set; the setter raises a change notification each time.
        /// </summary>
        private bool? _answer;
        public Guid AttestationResponseId { get; set; }
        public Guid AttestationSurveyId { get; set; }
        public int ClientId { get; set; }
        public long EmployeeId { get; set; }
        public DateTime SurveyDate { get; set; }
        public string Question { get; set; }
        public bool? Answer
        {
            get => _answer;
            set
            {
                _answer = value;
                OnPropertyChanged(nameof(Answer));
            }
        }
        public bool HasNotification { get; set; }
        public int NotificationType { get; set; }
        public int OrderNo { get; set; }

        private Xamarin.Forms.Color _validationColor;
        public Xamarin.Forms.Color ValidationColor
        {
            get => _validationColor;
            set
            {
                _validationColor = value;
                OnPropertyChanged(nameof(ValidationColor));
            }
        }

        /// <summary>
        /// Each read returns a new Command. Its parameter is cast to string, so null counts as no,
        /// any text other than "Yes" counts as no, and a non-string argument throws.
        /// </summary>
        public System.Windows.Input.ICommand UpdateAnswerCommand
        {
            get
            {
                return new Xamarin.Forms.Command((args) =>
                {
                    UpdateAnswer(args);
                });
            }
        }

        private void UpdateAnswer(object args)
        {
            Answer = (string)args == "Yes";
            // Once an answer is given, the validation color goes back to white, whatever color a
            // check had set before.
            ValidationColor = AppConstants.ColorWhite;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }

    /// <summary>
    /// The punch fields the attestation survey builds on; IsTransfer starts as false.
    /// </summary>
    public class AttestationPunch
    {
        public int ClientId { get; set; }
        public long EmployeeId { get; set; }
        public DateTime PunchDateTime { get; set; }
        public int PunchSourceTypeId { get; set; }
        public int PunchStatusTypeId { get; set; }
        public int PunchActivityTypeId { get; set; }
        public long DepartmentUID { get; set; }
        public string EmployeeName { get; set; }
        public string Badge { get; set; }
        public bool IsTransfer { get; set; } = false;
    }
}
