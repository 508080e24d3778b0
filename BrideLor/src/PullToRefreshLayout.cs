/*
 * Exposes pull-to-refresh settings as bindable properties, so XAML and view models can set or bind
 * them. A pull reaches the code only through Refresh, which checks the enabled flag, the busy flag
 * and the command's CanExecute before running RefreshCommand with RefreshCommandParameter. The
 * layout never writes IsRefreshing itself, so whatever is bound to it must clear it when the work
 * ends, or every later pull is refused.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// Hosts scrolling content that can be pulled down to refresh. A pull (Refresh) runs
    /// RefreshCommand while IsPullToRefreshEnabled is set and no refresh is running; IsRefreshing
    /// (two-way) is the busy state the view model keeps.
    /// </summary>
    public class PullToRefreshLayout : ContentView
    {
        /// <summary>
        /// Defaults to true, so a layout with nothing bound here accepts pulls.
        /// </summary>
        public static readonly BindableProperty IsPullToRefreshEnabledProperty =
            BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(PullToRefreshLayout), true);

        /// <summary>
        /// Two-way, so a value set on the control also flows back to the bound source; it starts as
        /// false.
        /// </summary>
        public static readonly BindableProperty IsRefreshingProperty =
            BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(PullToRefreshLayout), false, BindingMode.TwoWay);

        public static readonly BindableProperty RefreshCommandProperty =
            BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(PullToRefreshLayout), null);

        public static readonly BindableProperty RefreshCommandParameterProperty =
            BindableProperty.Create(nameof(RefreshCommandParameter), typeof(object), typeof(PullToRefreshLayout), null);

        /// <summary>
        /// Color.Default leaves the refresh indicator's colour to the platform.
        /// </summary>
        public static readonly BindableProperty RefreshColorProperty =
            BindableProperty.Create(nameof(RefreshColor), typeof(Color), typeof(PullToRefreshLayout), Color.Default);

        public bool IsPullToRefreshEnabled
        {
            get => (bool)GetValue(IsPullToRefreshEnabledProperty);
            set => SetValue(IsPullToRefreshEnabledProperty, value);
        }

        public bool IsRefreshing
        {
            get => (bool)GetValue(IsRefreshingProperty);
            set => SetValue(IsRefreshingProperty, value);
        }

        public ICommand RefreshCommand
        {
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        public object RefreshCommandParameter
        {
            get => GetValue(RefreshCommandParameterProperty);
            set => SetValue(RefreshCommandParameterProperty, value);
        }

        public Color RefreshColor
        {
            get => (Color)GetValue(RefreshColorProperty);
            set => SetValue(RefreshColorProperty, value);
        }

        /// <summary>
        /// What a pull gesture does.
        /// </summary>
        public void Refresh()
        {
            // Returns early when pulls are off, a refresh is already running, or the command
            // refuses. The != true test also turns a null command, whose ?. result is null, into a
            // refusal. Example: with IsRefreshing true, a second pull during a load is skipped
            // even when CanExecute would return true.
            if (!IsPullToRefreshEnabled || IsRefreshing || RefreshCommand?.CanExecute(RefreshCommandParameter) != true)
            {
                return;
            }

            RefreshCommand.Execute(RefreshCommandParameter);
        }
    }
}
