using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqAboutLayout : ClickableStackLayout
    {
        /// <summary>
        /// The callback routes bound changes through the Title setter, so TitleText is updated for
        /// bindings as well as for direct assignment.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(FaqAboutLayout), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((FaqAboutLayout)bindable).Title = (string)newValue;
            });

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                SetValue(TitleProperty, value);

                // Update the title text
                TitleText.Text = value;
            }
        }

        public static readonly BindableProperty AppVersionProperty =
            BindableProperty.Create(nameof(AppVersion), typeof(string), typeof(FaqAboutLayout), string.Empty, BindingMode.TwoWay, propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((FaqAboutLayout)bindable).AppVersion = (string)newValue;
            });

        public string AppVersion
        {
            get => (string)GetValue(AppVersionProperty);
            // Relies on the XAML child order: Children[0] is the Grid, whose Children[1] is the
            // stack layout holding the chevron at index 0 and the version label at index 1. Null
            // or empty changes nothing and does not bring the chevron back.
            set
            {
                SetValue(AppVersionProperty, value);

                // Are we showing the app version label?
                if (!string.IsNullOrEmpty(value))
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:

                            // Make the view double in height
                            HeightRequest = 72;

                            // Add an additional, 2nd row in the stacklayout
                            (Children[0] as Grid).RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                            // Explicitly tell it to move the stacklayout to the 2nd line
                            ((Children[0] as Grid).Children[1] as StackLayout).SetValue(Grid.RowProperty, 1);
                            ((Children[0] as Grid).Children[1] as StackLayout).SetValue(Grid.ColumnProperty, 0);

                            // Make the stacklayout visible.  In other platforms, it's VISIBLE by default
                            ((Children[0] as Grid).Children[1] as StackLayout).IsVisible = true;
                            break;
                    }

                    // Hide the default chevron
                    (((Children[0] as Grid).Children[1] as StackLayout).Children[0] as SvgCachedImage).IsVisible = false;

                    // Update the version text
                    (((Children[0] as Grid).Children[1] as StackLayout).Children[1] as Label).Text = value;

                    // Show the version label
                    (((Children[0] as Grid).Children[1] as StackLayout).Children[1] as Label).IsVisible = true;
                }
            }
        }

        public FaqAboutLayout()
        {
            // Must run before the platform switch, because the Children lookups below need the
            // XAML tree.
            InitializeComponent();

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // Explicitly position the elements, which enables us to shift the "About" inwards
                    ((Children[0] as Grid).Children[0] as Label).SetValue(Grid.RowProperty, 0);
                    ((Children[0] as Grid).Children[0] as Label).SetValue(Grid.ColumnProperty, 0);
                    ((Children[0] as Grid).Children[1] as StackLayout).SetValue(Grid.RowProperty, 0);
                    ((Children[0] as Grid).Children[1] as StackLayout).SetValue(Grid.ColumnProperty, 1);
                    break;
                // Only the title is placed here. The stack layout keeps the Grid defaults of row
                // 0, column 0 until AppVersion moves it to row 1.
                case Device.Android:
                    // Explicitly position the title label
                    ((Children[0] as Grid).Children[0] as Label).SetValue(Grid.RowProperty, 0);
                    ((Children[0] as Grid).Children[0] as Label).SetValue(Grid.ColumnProperty, 0);
                    break;
            }
        }
    }
}
