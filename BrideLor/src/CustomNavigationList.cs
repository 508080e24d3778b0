/*
 * A ListView whose row taps run Command with the tapped item. Unless ShowSelected is true, it
 * first clears the selection so the row does not stay highlighted.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomNavigationList : ListView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomNavigationList), default(ICommand), BindingMode.OneWay, null);
        public static readonly BindableProperty ShowSelectedProperty = BindableProperty.Create(nameof(ShowSelected), typeof(bool), typeof(CustomNavigationList), false, BindingMode.OneWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationList).ShowSelected = (bool)newValue;
        });

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool ShowSelected
        {
            get { return (bool)GetValue(ShowSelectedProperty); }
            set { SetValue(ShowSelectedProperty, value); }
        }
        /// <summary>
        /// The parameterless constructor picks RecycleElement caching, which reuses row cells as
        /// they scroll instead of building one per item.
        /// </summary>
        public CustomNavigationList() : this(ListViewCachingStrategy.RecycleElement)
        {
            
        }
        public CustomNavigationList(ListViewCachingStrategy strategy) : base(strategy)
        {
            ItemTapped += (sender, e) =>
            {
                // Clearing SelectedItem raises ItemSelected again with a null item, so selection
                // handlers must allow null. e.Item still holds the tapped row for the command
                // below.
                if (!ShowSelected)
                    SelectedItem = null;

                if (Command != null)
                {
                    Command.Execute(e.Item);
                }
            };
        }
    }
}
