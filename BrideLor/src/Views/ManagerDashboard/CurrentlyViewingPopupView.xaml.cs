/*
 * Modal page that lists viewing options, sends the tapped option's value through MessagingCenter
 * and then closes itself.
 */
using System;

using Xamarin.Forms;

namespace BrideLor.Views.ManagerDashboard
{
    public partial class CurrentlyViewingPopupView : ContentPage
    {
        public CurrentlyViewingPopupView()
        {
            BindingContext = new ViewModels.ManagerDashboard.CurrentlyViewingPopupViewModel();
            InitializeComponent();

            ModalHeader.CancelClicked += ClosePage;
                                        
        }

        public void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast assumes every list item is a ViewingOptions; subscribers to
            // "CurrentlyViewingSelected" get this page as sender.
            MessagingCenter.Send(this, "CurrentlyViewingSelected", ((ViewModels.ManagerDashboard.ViewingOptions)e.Item).CurrentlyViewingValue);
            ClosePage();
        }

        /// <summary>
        /// Optional parameters let this method serve as the CancelClicked handler and also be
        /// called directly.
        /// </summary>
        public void ClosePage(object sender = null, EventArgs args = null)
        {
            OnBackButtonPressed();
        }
    }
}
