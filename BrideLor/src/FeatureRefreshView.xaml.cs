/*
 * A Xamarin.Forms content view for an error or refresh state: it exposes a bindable ErrorText and,
 * once built, fills its header label with a localized message.
 */
using BrideLor.ViewModels;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace BrideLor
{
    public partial class FeatureRefreshView : ContentView
    {
        #region Bindable Properties

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create("ErrorText", typeof(string), typeof(FeatureRefreshView), default(string));


        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        #endregion

        public FeatureRefreshView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates lblMessageHeader from the XAML, and
            // sets the header text once, at construction.
            LoadUIControls();
        }

        private void LoadUIControls()
        {
            lblMessageHeader.Text = ResourceHandler.GetControlValue("lblSomethingWrong");
        }
    }
}
