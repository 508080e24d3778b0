using Xamarin.Forms;

namespace BrideLor
{
    public partial class BenefitDetailsView
    {
        /// <summary>
        /// Section titles, and one tappable line per entry of the view model's BenefitResources
        /// (the carrier's phone number dials, a link opens outside the app).
        /// </summary>
        void LoadUIControls()
        {
            lblDependents.Text = ResourceHandler.GetControlValue("lblDependents");
            lblBeneficiaries.Text = ResourceHandler.GetControlValue("lblBeneficiaries");
            lblResources.Text = ResourceHandler.GetControlValue("lblResources");
            lblEOIWarning.Text = ResourceHandler.GetControlValue("EOIPending");

            BindableLayout.SetItemTemplate(ResourcesList, new DataTemplate(() =>
            {
                var link = new Label { Style = (Style)FindStaticResource("InfoStyle"), TextColor = AppConstants.ColorBlue2 };
                link.SetBinding(Label.TextProperty, "ResourceUrl");
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenResourceCommand");
                link.GestureRecognizers.Add(tap);
                return link;
            }));
            ResourcesList.SetBinding(BindableLayout.ItemsSourceProperty, "BenefitResources");
        }
    }
}
