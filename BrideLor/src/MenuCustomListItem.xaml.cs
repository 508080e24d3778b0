/*
 * A tappable navigation-menu row. Its bindable properties push a label text and two icon images
 * into child views named in XAML, and a tap runs the bound Command with CommandParameter.
 * ClickedItem holds the key of the chosen entry. On Android, setting it calls
 * ChangeBackgroundColor, which compares that key with this row's CommandParameter to show either
 * the selected or the unselected look.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuCustomListItem : StackLayout
    {
        public MenuCustomListItem()
        {
            // Must run before any setter below, because the setters write to menuLabel and the
            // icon views that this call creates.
            InitializeComponent();

            var tapGestureRecognizer = new TapGestureRecognizer();

            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // A tap on a row with no bound Command does nothing.
                if (this.Command != null)
                {
                    this.Command.Execute(this.CommandParameter);
                }
            };

            this.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Values set through a binding bypass the CLR setter, so this callback calls the setter to
        /// still trigger the Android recolour. Setting the same value again raises no further
        /// change, so the callback does not loop.
        /// </summary>
        public static readonly BindableProperty ClickedItemProperty = BindableProperty.Create(nameof(ClickedItem), typeof(string), typeof(MenuCustomListItem), string.Empty, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => ((MenuCustomListItem)bindable).ClickedItem = (string)newValue);

        public string ClickedItem
        {
            get => (string)GetValue(ClickedItemProperty);
            set
            {
                SetValue(ClickedItemProperty, value);
                // Recolouring happens only on Android; on other platforms ClickedItem is stored
                // with no visual change.
                if (Device.RuntimePlatform == Device.Android)
                {
                    ChangeBackgroundColor();
                }
            }
        }

        /// <summary>
        /// Calls the setter for the same reason as ClickedItemProperty, so a bound name reaches
        /// menuLabel.
        /// </summary>
        public static readonly BindableProperty MenuNameProperty = BindableProperty.Create(nameof(MenuName), typeof(string), typeof(MenuCustomListItem), string.Empty, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => ((MenuCustomListItem)bindable).MenuName = (string)newValue);
        public string MenuName
        {
            get => (string)GetValue(MenuNameProperty);
            set
            {
                SetValue(MenuNameProperty, value);
                menuLabel.Text = value;
            }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuCustomListItem));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(string), typeof(MenuCustomListItem));

        public string CommandParameter
        {
            get => (string)GetValue(CommandParameterProperty);

            set => SetValue(CommandParameterProperty, value);
        }


        /// <summary>
        /// A null or empty image name is ignored here, so the icon keeps its previous source.
        /// </summary>
        public static readonly BindableProperty SelectImageProperty = BindableProperty.Create(
            nameof(SelectImage),
            typeof(string),
            typeof(MenuCustomListItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            null,
            (bindable, oldValue, newValue) =>
            {
                MenuCustomListItem ctrl = (MenuCustomListItem)bindable;
                if (!string.IsNullOrEmpty((string)newValue))
                {
                    ctrl.SelectImage = (string)newValue;
                }
            });

        public string SelectImage
        {
            get => (string)GetValue(SelectImageProperty);
            set
            {
                SetValue(SelectImageProperty, value);
                // The name is turned into an image source by the helper; the selected icon's
                // visibility is set in ChangeBackgroundColor.
                menuIconSelect.Source = Helpers.ImageResourceExtension.GetGenericImageSource(value);
            }
        }



        public static readonly BindableProperty UnSelectImageProperty = BindableProperty.Create(
            nameof(UnSelectImage),
            typeof(string),
            typeof(MenuCustomListItem),
            string.Empty,
            BindingMode.TwoWay,
            null,
            null,
            (bindable, oldValue, newValue) =>
            {
                MenuCustomListItem ctrl = (MenuCustomListItem)bindable;
                if (!string.IsNullOrEmpty((string)newValue))
                {
                    ctrl.UnSelectImage = (string)newValue;
                }
            });


        public string UnSelectImage
        {
            get => (string)GetValue(UnSelectImageProperty);
            set
            {
                SetValue(UnSelectImageProperty, value);
                menuIconUnSelect.Source = Helpers.ImageResourceExtension.GetGenericImageSource(value);
            }
        }

        public void ChangeBackgroundColor()
        {
            // When ClickedItem is one of these four keys, nothing is changed, so every row keeps
            // its current highlight.
            if (!string.Equals(ClickedItem, "Feedback") && !string.Equals(ClickedItem, "CompanyLearning") && !string.Equals(ClickedItem, "Bswift") && !string.Equals(ClickedItem, "ATS"))
            {
                // Every row first resets to the unselected look, and then only the matching row
                // switches to the selected one.
                menuLabel.Style = DeviceStyles.GetStyle_NavMenuItemText();
                menuLabel.TextColor = AppConstants.ColorGray2;
                menuIconSelect.IsVisible = false;
                menuIconUnSelect.IsVisible = true;
                // For example, with ClickedItem "Home", the row whose CommandParameter is "Home"
                // gets the blue label and the selected icon, while a row with "Settings" stays
                // gray with the unselected icon.
                if (string.Equals(CommandParameter, this.ClickedItem))
                {
                    menuLabel.TextColor = AppConstants.ColorBlue2;
                    menuIconSelect.IsVisible = true;
                    menuIconUnSelect.IsVisible = false;
                }
            }
        }
    }
}
