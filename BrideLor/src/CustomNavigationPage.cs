/*
 * A NavigationPage that carries extra bindable values: page and view names, an employee name and
 * id, and a flag for a toolbar image. The class only stores them and nothing in it reads them. All
 * five default to two-way binding, so a binding that gives no mode writes changes back to its
 * source.
 */
using Xamarin.Forms;

namespace BrideLor
{
    public class CustomNavigationPage: NavigationPage
    {

        /// <summary>
        /// The defaults are "Home" for PageName and "Settings" for ViewName, and they are returned
        /// until something sets or binds a value.
        /// </summary>
        public static readonly BindableProperty PageNameProperty = BindableProperty.Create(nameof(PageName), typeof(string), typeof(CustomNavigationPage), "Home", BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationPage).PageName = (string)newValue;
        });

        public static readonly BindableProperty ViewNameProperty = BindableProperty.Create(nameof(ViewName), typeof(string), typeof(CustomNavigationPage), "Settings", BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationPage).ViewName = (string)newValue;
        });

        /// <summary>
        /// EmpName and EmpId start as empty strings rather than null, so readers can use them
        /// without a null check unless a null is set explicitly.
        /// </summary>
        public static readonly BindableProperty EmpNameProperty = BindableProperty.Create(nameof(EmpName), typeof(string), typeof(CustomNavigationPage), string.Empty, BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationPage).EmpName = (string)newValue;
        });

        public static readonly BindableProperty EmpIdProperty = BindableProperty.Create(nameof(EmpId), typeof(string), typeof(CustomNavigationPage), string.Empty, BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationPage).EmpId = (string)newValue;
        });

        public static readonly BindableProperty IsToolbarImageVisibleProperty = BindableProperty.Create(nameof(IsToolbarImageVisible), typeof(bool), typeof(CustomNavigationPage), false, BindingMode.TwoWay, null, propertyChanging: (bindable, oldValue, newValue) =>
        {
            (bindable as CustomNavigationPage).IsToolbarImageVisible = (bool)newValue;
        });

        public string PageName
        {
            get { return (string)GetValue(PageNameProperty); }
            set { SetValue(PageNameProperty, value); }
        }

        public string ViewName
        {
            get { return (string)GetValue(ViewNameProperty); }
            set { SetValue(ViewNameProperty, value); }
        }

        public string EmpName
        {
            get { return (string)GetValue(EmpNameProperty); }
            set { SetValue(EmpNameProperty, value); }
        }

        public string EmpId
        {
            get { return (string)GetValue(EmpIdProperty); }
            set { SetValue(EmpIdProperty, value); }
        }

        public bool IsToolbarImageVisible
        {
            get { return (bool)GetValue(IsToolbarImageVisibleProperty); }
            set { SetValue(IsToolbarImageVisibleProperty, value); }
        }

        /// <summary>
        /// The root page goes to the base NavigationPage, and the flag is then stored through its
        /// bindable property, so a later binding can still replace it. Leaving out the argument
        /// gives false, the same as the property default.
        /// </summary>
        public CustomNavigationPage(Page page, bool isToolbarImageVisible = false): base(page)
        {
            IsToolbarImageVisible = isToolbarImageVisible;
        }

       
    }
}
