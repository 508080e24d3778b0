using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionHeader : ContentView
    {
        /// <summary>
        /// Backing property for the Title property
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title",
                typeof(string),
                typeof(SectionHeader),
                string.Empty,
                propertyChanging: (bindable, oldValue, newValue) => {
                    var ctrl = (SectionHeader)bindable;
                    // Bindings and styles call SetValue directly and never run the Title setter,
                    // so this callback routes every new value through it to reach the label.
                    ctrl.Title = (string)newValue;
                });

        /// <summary>
        /// Controls the text shown on the form.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // Update the binding and bound property
                SetValue(TitleProperty, value);
                (Content as Label).Text = value;
            }
        }

        /// <summary>
        /// Constructor for this control class
        /// </summary>
        public SectionHeader()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which assigns lblTitle.
            LoadUIControls();
        }

        /// <summary>
        /// Once initialized, apply the needed settings to the UI controls.
        /// </summary>
        void LoadUIControls()
        {
            lblTitle.Style = DeviceStyles.GetStyle_HeaderLabel();
        }
    }
}
