/*
 * Runs the shared punch-submission flow for punch screens; subclasses only supply BuildPunch.
 * PerformPunch checks the network, builds the punch, attaches the stored location to regular
 * punches, derives EmpId and posts through ITimePunchService. It then records the response in
 * _punchResponse and on Util.Instance and shows a restriction alert, toast or missed-punch alert.
 * Errors become alerts. The return value is the punch after any post that didn't throw, and null
 * when offline or when an exception was caught.
 */
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.Time;
using BrideLor.Models.TimeOff;
using BrideLor.Services;
using Plugin.Geolocator.Abstractions;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Refit;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace BrideLor.ViewModels.Time
{
    public abstract class PunchViewModelBase : ViewModelBase
    {
        protected readonly ITimePunchService _punchService;
        protected readonly IToast _toastInterface;
        protected readonly IAlertAdapter _alert;
        protected readonly IActivityIndicator _activityIndicator;

        /// <summary>
        /// Holds the last post response. The finally block reads it to decide whether to log the
        /// punch.
        /// </summary>
        public PunchResponse _punchResponse;

        protected PunchViewModelBase(ITimePunchService punchService, IToast toastInterface, IAlertAdapter alert)
        {
            _punchService = punchService;
            _toastInterface = toastInterface;
            _alert = alert;
            _activityIndicator = Xamarin.Forms.DependencyService.Get<IActivityIndicator>();
        }

        protected abstract Punch BuildPunch();

        /// <summary>
        /// Only HasValue matters: null means a regular live punch, while true or false both mean a
        /// missed punch.
        /// </summary>
        public virtual async Task<Punch> PerformPunch(bool? isMissedPunch = null)
        {
            string geolocation = string.Empty;
            string ipAddress = string.Empty;
            
            try
            {
                if (BrideLorMainApp.IsNetworkReachable)
                {
                    ipAddress = Helpers.IPAddressHelper.GetMobileIP();
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        _activityIndicator.ShowActivityIndicator();
                    });

                    // BuildPunch may throw, as the quick punch does without an employee. The
                    // general catch turns that into the generic punch error alert.
                    var punch = BuildPunch();
                    // Kept because regular punches have DateTime cleared before posting and
                    // restored afterwards.
                    var timePunchDateTime = punch.DateTime;
                    // Location is attached only to regular punches, and only when a position has
                    // been stored.
                    if (!isMissedPunch.HasValue)
                    {
                        var location = Util.Instance.StoredPosition;
                        if (location != null)
                        {
                            punch.Latitude = (float)location.Latitude;
                            punch.Longitude = (float)location.Longitude;
                            punch.Accuracy = (decimal)location.Accuracy;
                            geolocation = "Lat: " + location?.Latitude.ToString(CultureInfo.InvariantCulture) + " Lon: " + location?.Longitude.ToString(CultureInfo.InvariantCulture) + " Acc: " + location?.Accuracy.ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    punch.EmpId = EmployeeGuidHelper.NewGuid(punch.EmployeeId, punch.ClientId).ToString();

                    Punch postedPunch = null;
                    // postedPunch is the same object as punch, so clearing DateTime below also
                    // clears it on punch.
                    postedPunch = punch;
                    if (!isMissedPunch.HasValue)
                    {
                        // Regular punches post with a null DateTime. The value saved above is put
                        // back only after a non-restricted post.
                        postedPunch.DateTime = null;
                    }

                    // Reset before every post so the flag reflects only this attempt.
                    Util.Instance.PunchWasRestricted = false;

                    _punchResponse = await _punchService.PostPunch(postedPunch);
                    // Restricted punches show the service's reason and skip every LastPunch
                    // update. The indicator is then hidden in finally.
                    if (_punchResponse != null && _punchResponse.IsRestricted)
                    {
                        Util.Instance.PunchWasRestricted = true;
                        AlertsHelper.DisplayAlert(ResourceHandler.GetPropertyValue("PunchRestricted"), _punchResponse.RestrictionReasonDisplay, ResourceHandler.GetPropertyValue("AlertOk"));
                    }
                    else
                    {
                        if (!isMissedPunch.HasValue)
                        {
                            Util.Instance.LastPunchResponse = _punchResponse;
                            // The toast shows only when the response has an attestation result
                            // with no survey attached.
                            if (Util.Instance.LastPunchResponse?.AttestationResponse != null && Util.Instance.LastPunchResponse.AttestationResponse.AttestationSurvey == null)
                            {
                                _toastInterface.ShowToast(ResourceHandler.GetPropertyValue("PunchCaptured"), true, true);
                            }
                        }
                        else
                        {
                            AlertsHelper.DisplayAlertWithDictionaryData("MissedPunchCapturedTitle", "MissedPunchCaptured", "AlertOk");
                        }

                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            _activityIndicator.HideActivityIndicator();
                        });

                        // Restores the original DateTime and records this punch as the latest,
                        // both globally and for the home screen.
                        if (!isMissedPunch.HasValue)
                        {
                            punch.DateTime = timePunchDateTime;
                            Util.Instance.LastPunchCreatedTimeOnDevice = DateTime.Now;
                            Util.Instance.LastPunch = punch;
                            Util.Instance.LastPunchOnHome = punch;
                        }
                    }
                    
                    // Returned for restricted punches too, so callers check
                    // Util.Instance.PunchWasRestricted to tell them apart.
                    return punch;
                }
                else
                {
                    BrideLorMainApp.DisplayNetworkError();
                }
            }
            catch (ApiException apiException)
            {
                Logger.ReportException(apiException);
                // Regular punches and 404 responses always get the generic alert. Other
                // missed-punch failures try to show the server's message.
                if (apiException.StatusCode == HttpStatusCode.NotFound || !isMissedPunch.HasValue)
                {
                    AlertsHelper.DisplayAlertWithDictionaryData("AlertTimePunch", "PunchErrorMessage", "AlertOk");
                }
                else
                {
                    ApiErrorResponse savedErrorMessage = null;
                    // An empty body or malformed JSON leaves savedErrorMessage null, which falls
                    // back to the generic alert.
                    try
                    {
                        if (!string.IsNullOrEmpty(apiException.Content))
                        {
                            savedErrorMessage = JsonConvert.DeserializeObject<ApiErrorResponse>(apiException.Content);
                        }
                    }
                    catch (JsonException)
                    {
                    }
                    if (savedErrorMessage != null)
                    {
                        AlertsHelper.DisplayAlert(ResourceHandler.GetControlValue("AlertTimePunch"), savedErrorMessage.ExceptionMessage, ResourceHandler.GetControlValue("AlertOk"));
                    }
                    else
                    {
                        AlertsHelper.DisplayAlertWithDictionaryData("AlertTimePunch", "PunchErrorMessage", "AlertOk");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                AlertsHelper.DisplayAlertWithDictionaryData("AlertTimePunch", "PunchErrorMessage", "AlertOk");
            }
            finally
            {
                // Only punches that got a non-restricted response are logged, tagged as regular or
                // missed, with the location text and IP collected above.
                if (_punchResponse != null && !_punchResponse.IsRestricted)
                {
                    if (!isMissedPunch.HasValue)
                    {
                        Logger.TrackEvent("User Punch", new Dictionary<string, string>
                        {
                            {"Geolocation", geolocation},
                            {"IPAddress:", ipAddress}
                        });
                    }
                    else
                    {
                        Logger.TrackEvent("User Missed Punch", new Dictionary<string, string>
                        {
                            {"Geolocation", geolocation},
                            {"IPAddress:", ipAddress}
                        });
                    }
                }

                // Covers the error and restricted paths, which skip the earlier hide. This call is
                // not marshalled to the main thread.
                _activityIndicator?.HideActivityIndicator();
            }
            // Reached when the network is unreachable or after any caught exception.
            return null;
        }
    }
}
