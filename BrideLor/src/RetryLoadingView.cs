/*
 * Builds three stacked views in code and shows at most one of them, chosen from the flags of the
 * bound RefreshObject: a loading label, a no-data label, and an error block made of a
 * FeatureRefreshView and a tappable retry row. Setting RefreshObject moves the PropertyChanged
 * subscription from the old object to the new one. After that, each change on the object runs
 * UpdateState again on the main thread. The three texts reach their child views through bindings
 * whose source is this view, while RetryCommand alone binds through the BindingContext.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Shows the state of a load driven by a RefreshObject: the loading text while
    /// IsNoRecordsTextVisible is set, the no-data text once IsNoDataFound is set, and the error
    /// with a tap-to-retry row while DataRefresh is set. The retry row runs RetryCommand, which
    /// binds by default to the RetryCommand of the inherited BindingContext.
    /// </summary>
    public class RetryLoadingView : ContentView
    {
        public static readonly BindableProperty RefreshObjectProperty =
            BindableProperty.Create(nameof(RefreshObject), typeof(RefreshObject), typeof(RetryLoadingView), null);

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(RetryLoadingView), default(string));

        public static readonly BindableProperty LoadingTextProperty =
            BindableProperty.Create(nameof(LoadingText), typeof(string), typeof(RetryLoadingView), default(string));

        public static readonly BindableProperty NoDataTextProperty =
            BindableProperty.Create(nameof(NoDataText), typeof(string), typeof(RetryLoadingView), default(string));

        public static readonly BindableProperty RetryCommandProperty =
            BindableProperty.Create(nameof(RetryCommand), typeof(ICommand), typeof(RetryLoadingView), null);

        public RefreshObject RefreshObject
        {
            get => (RefreshObject)GetValue(RefreshObjectProperty);
            set => SetValue(RefreshObjectProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public string LoadingText
        {
            get => (string)GetValue(LoadingTextProperty);
            set => SetValue(LoadingTextProperty, value);
        }

        public string NoDataText
        {
            get => (string)GetValue(NoDataTextProperty);
            set => SetValue(NoDataTextProperty, value);
        }

        public ICommand RetryCommand
        {
            get => (ICommand)GetValue(RetryCommandProperty);
            set => SetValue(RetryCommandProperty, value);
        }

        public RetryLoadingView()
        {
            // The binding has no source, so it resolves against whatever BindingContext this view
            // inherits.
            SetBinding(RetryCommandProperty, new Binding("RetryCommand"));

            var lblLoading = new Label
            {
                AutomationId = "lblLoading",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font18
            };
            // With source: this, the label follows this view's LoadingText rather than a property
            // of the BindingContext.
            lblLoading.SetBinding(Label.TextProperty, new Binding(nameof(LoadingText), source: this));

            var lblNoData = new Label
            {
                AutomationId = "lblNoData",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorGray3,
                FontSize = AppConstants.Font18
            };
            lblNoData.SetBinding(Label.TextProperty, new Binding(nameof(NoDataText), source: this));

            var featureRefreshView = new FeatureRefreshView { AutomationId = "featureRefreshView" };
            // The error text goes to the FeatureRefreshView in the same way, bound to this view
            // and not to the BindingContext.
            featureRefreshView.SetBinding(FeatureRefreshView.ErrorTextProperty, new Binding(nameof(ErrorText), source: this));

            var lblRetry = new Label
            {
                AutomationId = "lblRetryMessage",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppConstants.ColorBlue2,
                FontSize = AppConstants.Font18,
                Text = ResourceHandler.GetControlValue("lblRetry")
            };
            var slRetry = new StackLayout { AutomationId = "slRetry", Padding = new Thickness(0, 10, 0, 0) };
            var retryTap = new TapGestureRecognizer();
            // Passes null as the parameter to both CanExecute and Execute. A missing command, or
            // one that refuses, makes the tap do nothing.
            retryTap.Tapped += (sender, e) =>
            {
                if (RetryCommand?.CanExecute(null) == true)
                {
                    RetryCommand.Execute(null);
                }
            };
            slRetry.GestureRecognizers.Add(retryTap);
            slRetry.Children.Add(lblRetry);

            var slError = new StackLayout { AutomationId = "slError" };
            slError.Children.Add(featureRefreshView);
            slError.Children.Add(slRetry);

            // Kept in fields so UpdateState can switch visibility without searching the visual
            // tree.
            _loading = lblLoading;
            _noData = lblNoData;
            _error = slError;

            var content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            content.Children.Add(lblLoading);
            content.Children.Add(lblNoData);
            content.Children.Add(slError);
            Content = content;
            // Sets the starting state. With no RefreshObject yet, the error and no-data views hide
            // and the loading label shows.
            UpdateState();
        }

        /// <summary>
        /// Assigned only in the constructor. UpdateState checks _loading for null in case it is
        /// called before the constructor has set these fields.
        /// </summary>
        private readonly View _loading, _noData, _error;
        /// <summary>
        /// The object currently subscribed to. It is kept apart from the property so the handler
        /// can be removed from the old object after RefreshObject already holds the new one.
        /// </summary>
        private RefreshObject _observed;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Reacts only to RefreshObject. Other property changes, such as the texts or
            // RetryCommand, leave visibility as it is.
            if (propertyName == RefreshObjectProperty.PropertyName)
            {
                if (_observed != null)
                {
                    _observed.PropertyChanged -= RefreshObjectChanged;
                }
                _observed = RefreshObject;
                if (_observed != null)
                {
                    _observed.PropertyChanged += RefreshObjectChanged;
                }
                UpdateState();
            }
        }

        private void RefreshObjectChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Posts to the main thread, because visibility must change there whichever thread
            // raised the event.
            Device.BeginInvokeOnMainThread(UpdateState);
        }

        private void UpdateState()
        {
            if (_loading == null)
            {
                return;
            }

            var state = RefreshObject;
            // The error view wins over no-data, and both win over loading. Example: DataRefresh
            // true and IsNoDataFound true shows only the error block.
            var error = state?.DataRefresh == true;
            var noData = !error && state?.IsNoDataFound == true;
            _error.IsVisible = error;
            _noData.IsVisible = noData;
            // The != false test keeps the loading label shown when RefreshObject is null. Setting
            // IsNoRecordsTextVisible to false with no error and no no-data hides all three views.
            _loading.IsVisible = !error && !noData && state?.IsNoRecordsTextVisible != false;
        }
    }
}
