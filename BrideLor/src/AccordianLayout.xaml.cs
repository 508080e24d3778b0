/*
 * A collapsible section: tapping its header shows or hides the expandable area and rotates the
 * header's icon to match. It exposes a title, a description and three visibility flags as bindable
 * properties, with TwoWay as their default binding mode. Its handlers push the privacy policy or
 * feedback page onto the navigation stack, or open the store page for the current platform.
 * HeaderLayout and ExpandLayout come from the XAML part and exist only after InitializeComponent
 * has run.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace BrideLor
{
	public partial class AccordianLayout : StackLayout
	{
        /// <summary>
        /// Defaults to an empty string; the propertyChanging callback copies the incoming value
        /// into the matching CLR property.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title",
            typeof(string),
            typeof(AccordianLayout),
            string.Empty,
            BindingMode.TwoWay,
            null,
            null,
            propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((AccordianLayout)bindable).Title = (string)newValue;
            });

        public static readonly BindableProperty DescriptionProperty = BindableProperty.Create("Description",
            typeof(string),
            typeof(AccordianLayout),
            string.Empty,
            BindingMode.TwoWay,
            null,
            null,
            propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((AccordianLayout)bindable).Description = (string)newValue;
            });

        /// <summary>
        /// The three flags below default to false, so the privacy button and both links start out
        /// hidden unless the page sets or binds them.
        /// </summary>
        public static readonly BindableProperty IsPrivacyPolicyButtonVisibleProperty = BindableProperty.Create("IsPrivacyPolicyButtonVisible",
            typeof(bool),
            typeof(AccordianLayout),
            false,
            BindingMode.TwoWay,
            null,
            null,
            propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((AccordianLayout)bindable).IsPrivacyPolicyButtonVisible = (bool)newValue;
            });

        public static readonly BindableProperty IsSubmitFeedbackLinkVisibleProperty = BindableProperty.Create("IsSubmitFeedbackLinkVisible",
            typeof(bool),
            typeof(AccordianLayout),
            false,
            BindingMode.TwoWay,
            null,
            null,
            propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((AccordianLayout)bindable).IsSubmitFeedbackLinkVisible = (bool)newValue;
            });


        public static readonly BindableProperty IsAppStoreLinkVisibleProperty = BindableProperty.Create("IsAppStoreLinkVisible",
            typeof(bool),
            typeof(AccordianLayout),
            false,
            BindingMode.TwoWay,
            null,
            null,
            propertyChanging: (bindable, oldValue, newValue) =>
            {
                ((AccordianLayout)bindable).IsAppStoreLinkVisible = (bool)newValue;
            });

        public string Title
		{
			get
			{
				return (string)GetValue(TitleProperty);
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}

		public string Description
		{
			get 
			{ 
				return (string)GetValue(DescriptionProperty);
			}
			set
			{
				SetValue(DescriptionProperty, value);
			}
		}

        public bool IsPrivacyPolicyButtonVisible
        {
            get
            {
                return (bool)GetValue(IsPrivacyPolicyButtonVisibleProperty);
            }
            set
            {
                SetValue(IsPrivacyPolicyButtonVisibleProperty, value);
            }
        }

        public bool IsSubmitFeedbackLinkVisible
        {
            get
            {
                return (bool)GetValue(IsSubmitFeedbackLinkVisibleProperty);
            }
            set
            {
                SetValue(IsSubmitFeedbackLinkVisibleProperty, value);
            }
        }

        public bool IsAppStoreLinkVisible
        {
            get
            {
                return (bool)GetValue(IsAppStoreLinkVisibleProperty);
            }
            set
            {
                SetValue(IsAppStoreLinkVisibleProperty, value);
            }
        }

		/// <summary>
		/// InitializeComponent must run first, because the tap handler reads HeaderLayout and
		/// ExpandLayout, which it creates.
		/// </summary>
		public AccordianLayout()  
		{
			InitializeComponent();

		    var tapGestureRecognizer = new TapGestureRecognizer();

		    tapGestureRecognizer.Tapped += (sender, e) =>
		    {
		        // Visibility is toggled before the rotation target is chosen, so the angle follows
		        // the new state: a collapsed section becomes visible and the icon turns to 90
		        // degrees; tapping again hides it and turns the icon back to 0.
		        ExpandLayout.IsVisible = !ExpandLayout.IsVisible;
                ((SvgCachedImage)HeaderLayout.Children[1]).RotateTo(ExpandLayout.IsVisible ? 90 : 0, 250, null);
            };
		    // Only the header takes taps, so touches inside the expanded content do not collapse
		    // the section.
		    HeaderLayout.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void PrivacyPolicy_Clicked(object sender, System.EventArgs e)
        {
            // Passing false pushes the page without a transition animation, and the returned task
            // is not awaited.
            Navigation.PushAsync(new PrivacyPolicyView(), false);
        }

        private void NavigateToFeedbackView(object sender, System.EventArgs args)
        {
            Navigation.PushAsync(new FeedbackView(), false);
        }

        private void NavigateToAppStore(object sender, System.EventArgs args)
        {
            // Android gets the Play Store link; every other platform gets the iTunes link.
            Device.OpenUri(Device.RuntimePlatform == "Android" ? 
                new System.Uri("https://play.google.com/store/apps/details?id=com.example.employee") : 
                new System.Uri("https://itunes.apple.com/us/app/employee-mobile/idAPP_STORE_ID"));
        }
    }
}
