/*
 * Builds two sections of the time card details page from the view model held in _vm.
 * SetupAdditionalPay rebuilds the additional pay list from TimeCardDetailsData.OtherPay, adding
 * one horizontal row per entry with the earning name on the left and a dollar-prefixed amount on
 * the right. SetupGuide attaches one tap handler to the guide area and the report-missed-punch
 * view, and that handler opens a missed-punch form as a modal page. SetupAdditionalPay reads _vm
 * as soon as it runs, while SetupGuide reads it only when a tap happens.
 */
using System;
using BrideLor.ViewModels.Time;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class TimeCardDetailsView
    {
        #region Additional Pay
        private void SetupAdditionalPay()
        {
            // The header text is upper-cased with invariant culture rules.
            lblAdditionalPay.Text = ResourceHandler.GetPropertyValue("lblAdditionalPay").ToUpperInvariant();

            // Clearing first means a repeat call replaces the rows instead of appending a second
            // copy of every entry.
            slAdditionalPayData.Children.Clear();
            foreach (var otherPayData in _vm.TimeCardDetailsData.OtherPay)
            {
                var payLabel = new Label
                {
                    Text = otherPayData.EarningCodeName,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font13)
                };

                // The dollar sign is added as literal text, so it stays the same whatever the
                // device culture is.
                var payData = new Label
                {
                    Text = $"${otherPayData.AmountFormatted}",
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = DeviceStyles.GetStyle_TimeCardDetails_LightLabel(AppConstants.Font20),
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.End
                };

                // The left padding of 23 indents each row under the header, and the name label
                // fills the free width, which pushes the end-aligned amount to the right edge.
                var slAdditionalPayDataInnerLayout = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(23, 5, 0, 0),
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        payLabel,
                        payData
                    }
                };

                slAdditionalPayData.Children.Add(slAdditionalPayDataInnerLayout);
            }

            // The section is shown even when OtherPay is empty, leaving only the header.
            bvAdditionalPay.IsVisible = true;
            slAdditionalPay.IsVisible = true;
        }
        #endregion

        #region Set up Guide
        private void SetupGuide()
        {
            // The handler is async because it awaits the modal navigation at the end.
            TapGestureRecognizer guideTapGestureRecog = new TapGestureRecognizer();
            guideTapGestureRecog.Tapped += async (sender, e) =>
            {
                // If not connected, return
                if (!Util.Instance.HasValidSession(false))
                {
                    return;
                }

                // Checks run in order: session, then tap lock, then punch. Any failure drops the
                // tap silently.
                if (!this.AcquireTapLock())
                {
                    return;
                }

                if (!_vm.HasPunch)
                {
                    return;
                }

                // A new time punch service and toast dependency are fetched on every tap that
                // passes the checks.
                var service = Services.Factory.ServiceFactory.CreateTimePunchService();
                var dependency = DependencyService.Get<IToast>();
                // The missed-punch form is opened for this time card's date.
                var missedPunchViewModel = new MissedPunchViewModel(service, dependency, null, _vm.TimeCardDetailsData.Date);
                // The form is pushed modally over this page, so this page stays underneath it on
                // the navigation stack.
                await Navigation.PushModalAsync(new MissedPunchView(missedPunchViewModel));
            };

            // One recognizer is shared, so tapping either view runs the same handler.
            slGuide.GestureRecognizers.Add(guideTapGestureRecog);
            reportMissedPunch.GestureRecognizers.Add(guideTapGestureRecog);
        }
        #endregion
    }
}
