#pragma warning disable 1591

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrideLor {
    
    
    public partial class EmployeeTimeCardDailyDetailsView {

        private object CreateDepartmentTemplate() {
            var root = new StackLayout {
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 0
            };

            var departmentLabel = new Label {
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetStyle("DarkGrayBook"),
                FontSize = AppConstants.Font16
            };
            departmentLabel.SetBinding(Label.TextProperty, "DepartmentName");
            root.Children.Add(departmentLabel);

            var slLaborCodes = new BindableStackLayout {
                AutomationId = "slLaborCodes",
                StyleId = "slLaborCodes",
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = AppConstants.ColorWhite
            };
            slLaborCodes.SetBinding(BindableStackLayout.ItemsSourceProperty, "LaborCodes");
            slLaborCodes.SetValue(BindableStackLayout.ItemTemplateProperty, new DataTemplate(CreateLaborCodeTemplate));
            root.Children.Add(slLaborCodes);

            var separator = new BoxView {
                HeightRequest = 1,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppConstants.ColorGray5
            };
            root.Children.Add(separator);

            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);
            ((INameScope)nameScope).RegisterName("slLaborCodes", slLaborCodes);

            return root;
        }

        private object CreateLaborCodeTemplate() {
            var root = new StackLayout {
                Padding = new Thickness(0),
                Spacing = 0
            };

            var laborCodeLabel = new Label {
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = GetStyle("LightGrayBook"),
                FontSize = AppConstants.Font14
            };
            laborCodeLabel.SetBinding(Label.TextProperty, "LaborCodeNames");

            var emptyLaborCodeTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("LaborCodeNames"),
                Value = ""
            };
            emptyLaborCodeTrigger.Setters.Add(new Setter {
                Property = View.MarginProperty,
                Value = new Thickness(0, 0, 0, 0)
            });
            laborCodeLabel.Triggers.Add(emptyLaborCodeTrigger);
            root.Children.Add(laborCodeLabel);

            var slEarningCodes = new BindableStackLayout {
                AutomationId = "slEarningCodes",
                StyleId = "slEarningCodes",
                Margin = new Thickness(0, 5, 0, 0),
                Spacing = 0
            };
            slEarningCodes.SetBinding(BindableStackLayout.ItemsSourceProperty, "Earnings");
            slEarningCodes.SetValue(BindableStackLayout.ItemTemplateProperty, CreateEarningAmountTemplate());
            root.Children.Add(slEarningCodes);

            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);
            ((INameScope)nameScope).RegisterName("slEarningCodes", slEarningCodes);

            return root;
        }

        private Style GetStyle(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return (Style)value;
            }
            return (Style)Application.Current.Resources[key];
        }
    }
}

#pragma warning restore 1591
