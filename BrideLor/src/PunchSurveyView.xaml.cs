/*
 * Binds a new survey view model to the page; header cancel and the model's SurveyPosted event both
 * call the back-button handler, posting first setting a shared flag.
 */
using System;
using System.Net.Http;
using BrideLor.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class PunchSurveyView : ContentPage
    {
        PunchSurveyViewModel _vm;
        public PunchSurveyView()
        {
            InitializeComponent();
            ModalHeader.CancelClicked += GoBack;
            BindingContext = _vm = new PunchSurveyViewModel();
            _vm.SurveyPosted += GoBackAndRefresh;
        }

        public void GoBack(object sender, EventArgs e)
        {
            OnBackButtonPressed();
        }


        void GoBackAndRefresh(object sender, EventArgs e)
        {
            // Set before leaving, so the flag is already true when the back handler runs.
            Util.Instance.PunchSurveySubmitted = true;
            OnBackButtonPressed();
        }
    }
}
