/*
 * Provides a header grid that shows a title, a subtitle and an optional time text. Each value
 * lives in a bindable property so pages can bind to it. A change to any of them is pushed onto the
 * named child controls that InitializeComponent builds: their text, their visibility or their grid
 * row. On Android the title is shown in upper case.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public partial class HeaderView : Grid
    {
        #region Properties
        /// <summary>
        /// A binding writes to the store through SetValue and never runs the Title setter, so this
        /// callback sends the new value through the setter, which is where the label is updated.
        /// Callbacks run only on a real change, so the empty default never reaches the label; it
        /// keeps what InitializeComponent gave it until a value is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
                                                                                        propertyName: "Title",
                                                                                        returnType: typeof(string),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: string.Empty,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) => 
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.Title = (string)newValue;
                                                                                        });


        /// <summary>
        /// Uses the same callback pattern as TitleProperty, so a bound subtitle reaches
        /// SubTitleText through the SubTitle setter.
        /// </summary>
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(
                                                                                        propertyName: "SubTitle",
                                                                                        returnType: typeof(string),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: string.Empty,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) =>
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.SubTitle = (string)newValue;
                                                                                        });


        /// <summary>
        /// Holds the time text shown next to the subtitle; its visibility is controlled separately
        /// by TimeEnabledProperty.
        /// </summary>
        public static readonly BindableProperty SubTitleTimeProperty = BindableProperty.Create(
                                                                                        propertyName: "SubTitleTime",
                                                                                        returnType: typeof(string),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: string.Empty,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) =>
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.SubTitleTime = (string)newValue;
                                                                                        });


        /// <summary>
        /// The false default is not applied to the children, because no change callback runs for a
        /// default. The time controls stay as the markup made them until TimeEnabled is first set
        /// to a different value.
        /// </summary>
        public static readonly BindableProperty TimeEnabledProperty = BindableProperty.Create(
                                                                                        propertyName: "TimeEnabled",
                                                                                        returnType: typeof(bool),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: false,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) =>
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.TimeEnabled = (bool)newValue;
                                                                                        });

       
        /// <summary>
        /// Holds the grid row of the title label. With the defaults 0 and 1, the title sits above
        /// the subtitle; setting TitleRow to 1 and SubTitleRow to 0 swaps them.
        /// </summary>
        public static readonly BindableProperty TitleRowProperty = BindableProperty.Create(
                                                                                        propertyName: "TitleRow",
                                                                                        returnType: typeof(int),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: 0,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) =>
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.TitleRow = (int)newValue;
                                                                                        });


        /// <summary>
        /// Holds the grid row of SubTitleLayout, which holds the subtitle and time controls. Its
        /// default is 1, so it sits under the title.
        /// </summary>
        public static readonly BindableProperty SubTitleRowProperty = BindableProperty.Create(
                                                                                        propertyName: "SubTitleRow",
                                                                                        returnType: typeof(int),
                                                                                        declaringType: typeof(HeaderView),
                                                                                        defaultValue: 1,
                                                                                        defaultBindingMode: BindingMode.OneWay,
                                                                                        propertyChanging: (bindable, oldValue, newValue) =>
                                                                                        {
                                                                                            var headerView = (HeaderView)bindable;
                                                                                            headerView.SubTitleRow = (int)newValue;
                                                                                        });
        #endregion Properties

        #region Public Properties
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }

            // Stores the value first so the getter and any bindings see it, then updates the label
            // for the current platform.
            set
            {
                SetValue(TitleProperty, value);

                // Only iOS and Android are handled. On any other platform the property is stored
                // but TitleText is left unchanged.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:

                        TitleText.Text = value;
                        break;

                    case Device.Android:
                        // Android shows the title in upper case, using the current culture. The
                        // IsNullOrEmpty check keeps ToUpper from running on null, which would
                        // throw; null or "" is passed through as it is.
                        TitleText.Text = string.IsNullOrEmpty(value) ? value : value.ToUpper();
                        break;
                }
            }
        }


        public string SubTitle
        {
            get
            {
                return (string)GetValue(SubTitleProperty);
            }

            // Copies the value to SubTitleText as it is, with no platform-specific casing, unlike
            // the title.
            set
            {
                SetValue(SubTitleProperty, value);
                SubTitleText.Text = value;
            }
        }


        public string SubTitleTime
        {
            get
            {
                return (string)GetValue(SubTitleTimeProperty);
            }

            // Only sets the text. Whether the time shows at all depends on TimeEnabled, so a time
            // can be set while it stays hidden.
            set
            {
                SetValue(SubTitleTimeProperty, value);
                SubTitleTimeText.Text = value;
            }
        }


        public bool TimeEnabled
        {
            get
            {
                return (bool)GetValue(TimeEnabledProperty);
            }

            // Both the time label and SubTitleTimeView are shown or hidden together, so the time
            // and the view that goes with it never differ in visibility.
            set
            {
                SetValue(TimeEnabledProperty, value);
                SubTitleTimeText.IsVisible = value;
                SubTitleTimeView.IsVisible = value;
            }
        }


        public int TitleRow
        {
            get
            {
                return (int)GetValue(TitleRowProperty);
            }

            // Writes the Grid.Row attached property on TitleText, so the row is read by this
            // grid's layout. A row index past the grid's defined rows is left to the Grid to
            // handle.
            set
            {
                SetValue(TitleRowProperty, value);
                TitleText.SetValue(Grid.RowProperty, value);
            }
        }


        public int SubTitleRow
        {
            get
            {
                return (int)GetValue(SubTitleRowProperty);
            }

            // Moves the whole SubTitleLayout, so the subtitle and time controls change rows
            // together.
            set
            {
                SetValue(SubTitleRowProperty, value);
                SubTitleLayout.SetValue(Grid.RowProperty, value);
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// InitializeComponent creates TitleText, SubTitleText, SubTitleTimeText, SubTitleTimeView
        /// and SubTitleLayout, which every setter uses. Any property must be set only after it has
        /// run.
        /// </summary>
        public HeaderView()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
