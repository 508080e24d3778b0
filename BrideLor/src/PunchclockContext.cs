/*
 * Connects the app-wide clock and time-zone callbacks to the current punch clock view model, and
 * replaces that view model when content is initialized. Before a new view model is built, the old
 * one's state is saved per client so the new one can restore it. Timer and time-zone updates are
 * posted to the main thread and ignored while no view model exists.
 */
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Models.Time;
using BrideLor.Services.Factory;
using BrideLor.ViewModels.Dashboard;
using BrideLor.ViewModels.Time;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
    public class PunchclockContext
    {
        private PunchclockViewModel _punchclockViewModel;

        public PunchclockViewModel PunchClockViewModel
        {
            get
            {
                return this._punchclockViewModel;
            }
        }

        public void InitializePunchClockContent(List<Punch> punches = null)
        {
            // These assignments go on the app singleton, so the app's clock and time-zone changes
            // are routed to this context's handlers. Assigning them again on each call replaces
            // the handlers rather than adding more.
            BrideLorMainApp.Instance.PunchclockTriggerTimeChange = OnPunchclockTimer;
            BrideLorMainApp.Instance.PunchclockTriggerTimeZoneChange = OnTimeZoneAction;
            // we need to store the state of the current model before initializing a new model.
            var state = _punchclockViewModel?.GetState();
            // The state is stored under its own client id, so each client's lockout and recent
            // punches are saved separately.
            if (state != null) StateHelper.Instance.SetPunchclockState(state.ClientId, state);

            // The new view model's constructor reads back any state stored for the selected
            // client.
            _punchclockViewModel = new PunchclockViewModel(punches);
        }

        public void Refresh()
        {
            _punchclockViewModel?.RefreshPunches();
        }

        public void OnPunchclockTimer(DateTime param)
        {
            // Posted to the main thread because the setters raise property changes for bound UI.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (this._punchclockViewModel != null)
                {
                    // A server time whose date equals DateTime.MinValue's date means it is not
                    // known yet, so the display is left unchanged.
                    if (Util.Instance.ServerTime.Date != DateTime.MinValue.Date)
                    {
                        // A 12-hour format: a server time of 14:05 shows as "02:05" with the
                        // meridiem "PM".
                        SetPunchClockTimer($"{Util.Instance.ServerTime:hh:mm}");
                        SetPunchClockTimeMeridiem($"{Util.Instance.ServerTime:tt}".ToUpper());
                    }
                }
            });
        }

        public void OnTimeZoneAction(string timeZone)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (this._punchclockViewModel != null)
                {
                    SetTimeZone(timeZone);
                }
            });
        }

        /// <summary>
        /// This setter and the two below dereference the view model without a null check, so they
        /// need InitializePunchClockContent to have run first.
        /// </summary>
        public void SetPunchClockTimer(string clock)
        {
            this._punchclockViewModel.TitleText = clock;
        }

        public void SetPunchClockTimeMeridiem(string meridiem)
        {
            this._punchclockViewModel.TitleMeridiemText = meridiem;
        }

        public void SetTimeZone(string timeZone)
        {
            this._punchclockViewModel.SubTitleText = timeZone.ToLocalizedString();
        }
    }
}
