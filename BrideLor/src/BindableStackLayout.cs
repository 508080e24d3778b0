/*
 * Every change ends in one full rebuild in Populate: the old children are cleared and a new view
 * is made for each item, with no reuse of views and no per-item update. A list of n items
 * therefore costs n template inflations on every add or remove. ItemsSourceChanged moves the
 * CollectionChanged handler from the old collection to the new one before rebuilding, so only the
 * current source drives updates.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace BrideLor
{
    /// <summary>
    /// A StackLayout that builds one child per item of ItemsSource from ItemTemplate (a
    /// DataTemplateSelector is resolved per item). The children are rebuilt when ItemsSource,
    /// ItemTemplate or the collection (INotifyCollectionChanged) changes.
    /// </summary>
    public class BindableStackLayout : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableStackLayout), null,
                propertyChanged: (bindable, oldValue, newValue) => ((BindableStackLayout)bindable).ItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(BindableStackLayout), null,
                propertyChanged: (bindable, oldValue, newValue) => ((BindableStackLayout)bindable).Populate());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private void ItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Unhooking the replaced collection stops it from rebuilding this layout and drops its
            // reference to the layout.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= CollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += CollectionChanged;
            }
            Populate();
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Populate();
        }

        private void Populate()
        {
            Children.Clear();

            // Children are cleared first, so setting ItemsSource or ItemTemplate to null leaves an
            // empty layout rather than stale children.
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // If a selector returns a template for item A and null for item B, then B gets no
                // content and is skipped below.
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                // For a ViewCell, its View is used; content that is neither a ViewCell nor a View
                // becomes null and that item is left out.
                var view = content is ViewCell cell ? cell.View : content as View;

                if (view == null)
                {
                    continue;
                }

                // The item becomes the view's binding context, so the template's bindings read the
                // item and not the layout's own context.
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
