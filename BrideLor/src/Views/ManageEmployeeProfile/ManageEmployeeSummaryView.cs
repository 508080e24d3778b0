/*
 * Builds the employee summary layout in code: an inverse-bound no-access message, then job,
 * contact and immunization sections shown only while HasEmployeeData is true. Static helpers pull
 * styles from application resources, translate labels, and attach italic "missing value" triggers
 * and tap commands.
 */
using FFImageLoading.Svg.Forms;
using BrideLor.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor.Views.ManageEmployeeProfile
{
	public partial class ManageEmployeeSummaryView : ContentView
	{
		private void InitializeComponent()
		{
			var inverseBool = new InverseBoolConverter();
			var resources = new ResourceDictionary();
			resources.Add("InverseBool", inverseBool);
			Resources = resources;

			var rootLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};
			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					rootLayout.Padding = new Thickness(0, -20, 0, 20);
					break;
				case Device.Android:
					rootLayout.Padding = new Thickness(0, 0, 0, 20);
					break;
			}

			var noAccessLabel = new Label
			{
				AutomationId = "lblNoSummaryAccess",
				Margin = new Thickness(0, 50, 0, 0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				Style = GetStyle("Gray3_Font18_Light")
			};
			noAccessLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeAccess", converter: inverseBool));
			noAccessLabel.SetBinding(Label.TextProperty, new Binding("NoSummaryAccessText"));
			rootLayout.Children.Add(noAccessLabel);

			var summaryLayout = new StackLayout
			{
				AutomationId = "slSummaryData",
				Padding = new Thickness(0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			summaryLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeAccess"));

			var retryLoadingView = new RetryLoadingView
			{
				AutomationId = "RefreshObj",
				ErrorText = Translate("lblEmployeeSummaryRefreshError"),
				LoadingText = Translate("LoadingSummary"),
				NoDataText = Translate("lblEmployeeSummaryRefreshError")
			};
			retryLoadingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData", converter: inverseBool));
			retryLoadingView.SetBinding(RetryLoadingView.RefreshObjectProperty, new Binding("RefreshObj"));
			summaryLayout.Children.Add(retryLoadingView);

			positionLabel = new Label
			{
				AutomationId = "positionLabel",
				Margin = new Thickness(20, 28, 15, 10),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblPosition")
			};
			positionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData"));
			summaryLayout.Children.Add(positionLabel);

			var employeeLayout = new StackLayout
			{
				Padding = new Thickness(10, 0, 10, 20),
				Spacing = 0,
				BackgroundColor = AppConstants.ColorWhite
			};
			employeeLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData"));

			jobTitle = new Label
			{
				AutomationId = "jobTitle",
				Margin = new Thickness(0, 24, 0, 0),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray2_Font19_Light")
			};
			jobTitle.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.JobTitleFormatted"));
			jobTitle.Triggers.Add(CreateMissingValueTrigger("NoJobTitle"));
			employeeLayout.Children.Add(jobTitle);

			var employedSinceLabel = new Label
			{
				AutomationId = "employedSince",
				Margin = new Thickness(0, 14, 0, 0),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray2_Font13_Light")
			};
			employedSinceLabel.SetBinding(Label.TextProperty, new Binding("EmployedSince"));
			employeeLayout.Children.Add(employedSinceLabel);

			grPersonalData = new Grid
			{
				Padding = new Thickness(0, 20, 0, 0),
				BackgroundColor = AppConstants.ColorWhite,
				ColumnSpacing = 10
			};
			grPersonalData.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
			grPersonalData.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
			grPersonalData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grPersonalData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			departmentLabel = new Label
			{
				AutomationId = "departmentLabel",
				Margin = new Thickness(0, 5, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("SelectDepartment")
			};
			Grid.SetRow(departmentLabel, 0);
			Grid.SetColumn(departmentLabel, 0);
			grPersonalData.Children.Add(departmentLabel);

			department = new Label
			{
				AutomationId = "department",
				Margin = new Thickness(0, 5, 0, 0),
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				Style = GetStyle("Gray2_Font14_Light")
			};
			Grid.SetRow(department, 0);
			Grid.SetColumn(department, 1);
			department.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.DepartmentDescription"));
			grPersonalData.Children.Add(department);

			statusTypeLabel = new Label
			{
				AutomationId = "statusTypeLabel",
				Margin = new Thickness(0, 15, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblStatusType")
			};
			Grid.SetRow(statusTypeLabel, 1);
			Grid.SetColumn(statusTypeLabel, 0);
			grPersonalData.Children.Add(statusTypeLabel);

			statusType = new Label
			{
				AutomationId = "statusType",
				Margin = new Thickness(0, 15, 0, 0),
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray2_Font14_Light")
			};
			Grid.SetRow(statusType, 1);
			Grid.SetColumn(statusType, 1);
			statusType.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.StatusType"));
			grPersonalData.Children.Add(statusType);

			employeeLayout.Children.Add(grPersonalData);
			summaryLayout.Children.Add(employeeLayout);

			contactInfoLabel = new Label
			{
				AutomationId = "contactInfoLabel",
				Margin = new Thickness(20, 32, 15, 10),
				HorizontalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblContact")
			};
			contactInfoLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData"));
			summaryLayout.Children.Add(contactInfoLabel);

			grContactData = new Grid
			{
				Padding = new Thickness(10, 20, 10, 20),
				BackgroundColor = AppConstants.ColorWhite,
				ColumnSpacing = 10
			};
			grContactData.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData"));
			grContactData.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
			grContactData.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70, GridUnitType.Star) });
			grContactData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grContactData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grContactData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grContactData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			workEmailLabel = new Label
			{
				AutomationId = "workEmailLabel",
				Margin = new Thickness(0, 5, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblWorkEmail")
			};
			Grid.SetRow(workEmailLabel, 0);
			Grid.SetColumn(workEmailLabel, 0);
			grContactData.Children.Add(workEmailLabel);

			workEmail = new Label
			{
				AutomationId = "workEmail",
				Margin = new Thickness(0, 5, 0, 0),
				Style = GetStyle("Blue2_Font14_Default")
			};
			Grid.SetRow(workEmail, 0);
			Grid.SetColumn(workEmail, 1);
			workEmail.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.WorkEmailFormatted"));
			workEmail.Triggers.Add(CreateMissingValueTrigger("NoWorkEmail"));
			workEmail.GestureRecognizers.Add(CreateOpenResourceTap("workEmail"));
			grContactData.Children.Add(workEmail);

			workPhoneLabel = new Label
			{
				AutomationId = "workPhoneLabel",
				Margin = new Thickness(0, 15, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblWorkPhone")
			};
			Grid.SetRow(workPhoneLabel, 1);
			Grid.SetColumn(workPhoneLabel, 0);
			grContactData.Children.Add(workPhoneLabel);

			workPhone = new Label
			{
				AutomationId = "workPhone",
				Margin = new Thickness(0, 15, 0, 0),
				Style = GetStyle("Blue2_Font14_Default")
			};
			Grid.SetRow(workPhone, 1);
			Grid.SetColumn(workPhone, 1);
			workPhone.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.WorkPhoneFormatted"));
			workPhone.Triggers.Add(CreateMissingValueTrigger("NoWorkPhone"));
			workPhone.GestureRecognizers.Add(CreateOpenResourceTap("workPhone"));
			grContactData.Children.Add(workPhone);

			mobilePhoneLabel = new Label
			{
				AutomationId = "mobilePhoneLabel",
				Margin = new Thickness(0, 15, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblMobilePhone")
			};
			Grid.SetRow(mobilePhoneLabel, 2);
			Grid.SetColumn(mobilePhoneLabel, 0);
			grContactData.Children.Add(mobilePhoneLabel);

			mobilePhone = new Label
			{
				AutomationId = "mobilePhone",
				Margin = new Thickness(0, 15, 0, 0),
				Style = GetStyle("Blue2_Font14_Default")
			};
			Grid.SetRow(mobilePhone, 2);
			Grid.SetColumn(mobilePhone, 1);
			mobilePhone.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.Person.MobilePhoneFormatted"));
			mobilePhone.Triggers.Add(CreateMissingValueTrigger("NoMobilePhone"));
			mobilePhone.GestureRecognizers.Add(CreateOpenResourceTap("mobilePhone"));
			grContactData.Children.Add(mobilePhone);

			addressLabel = new Label
			{
				AutomationId = "addressLabel",
				Margin = new Thickness(0, 15, 0, 0),
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("lblMailingAddress")
			};
			Grid.SetRow(addressLabel, 3);
			Grid.SetColumn(addressLabel, 0);
			grContactData.Children.Add(addressLabel);

			var addressLayout = new StackLayout
			{
				Margin = new Thickness(0, 15, 0, 0),
				Padding = new Thickness(0),
				Spacing = 0
			};
			Grid.SetRow(addressLayout, 3);
			Grid.SetColumn(addressLayout, 1);

			addressLine1 = new Label
			{
				AutomationId = "addressLine1",
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray2_Font14_Light"),
				LineBreakMode = LineBreakMode.WordWrap
			};
			addressLine1.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.PrimaryAddressLine1Formatted"));
			addressLayout.Children.Add(addressLine1);

			addressLine2 = new Label
			{
				AutomationId = "addressLine2",
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray2_Font14_Light"),
				LineBreakMode = LineBreakMode.WordWrap
			};
			addressLine2.SetBinding(Label.TextProperty, new Binding("ManageEmployeeProfileModel.PrimaryAddressLine2Formatted"));
			addressLayout.Children.Add(addressLine2);

			grContactData.Children.Add(addressLayout);
			summaryLayout.Children.Add(grContactData);

			var immunizationsLayout = new StackLayout();
			immunizationsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasEmployeeData"));

			immunizationsLabel = new Label
			{
				AutomationId = "immunizationsLabel",
				Margin = new Thickness(20, 32, 15, 10),
				HorizontalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center,
				Style = GetStyle("Gray3_Font12_Light"),
				Text = Translate("Immunizations#UPPER")
			};
			immunizationsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImmunizationRecordsAccess"));
			immunizationsLayout.Children.Add(immunizationsLabel);

			var immunizationRecordsLayout = new StackLayout
			{
				AutomationId = "ImmunizationRecords",
				Padding = new Thickness(20, 15, 20, 15),
				Spacing = 0,
				Margin = new Thickness(0, 0, 0, 30),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = AppConstants.ColorWhite
			};
			immunizationRecordsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImmunizationRecordsAccess"));
			var immunizationRecordsTap = new TapGestureRecognizer();
			immunizationRecordsTap.Tapped += ViewImmunizationRecords_Clicked;
			immunizationRecordsLayout.GestureRecognizers.Add(immunizationRecordsTap);

			var immunizationRecordsLabel = new Label
			{
				AutomationId = "UpdateEmergencyContacts",
				Style = GetStyle("Gray1_Font14_Light"),
				Text = Translate("ImmunizationAndTests"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			immunizationRecordsLayout.Children.Add(immunizationRecordsLabel);

			var chevronImage = new SvgCachedImage
			{
				AutomationId = "Chevron",
				WidthRequest = 9,
				HeightRequest = 15,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Source = (ImageSource)((IMarkupExtension)new ImageResourceExtension { Source = "chevron_right.svg" }).ProvideValue(null)
			};
			immunizationRecordsLayout.Children.Add(chevronImage);

			immunizationsLayout.Children.Add(immunizationRecordsLayout);
			summaryLayout.Children.Add(immunizationsLayout);
			rootLayout.Children.Add(summaryLayout);

			Content = rootLayout;
		}

		private static Style GetStyle(string key)
		{
			return (Style)Application.Current.Resources[key];
		}

		private static string Translate(string key)
		{
			return (string)((IMarkupExtension)new StringResourceExtension { Text = key }).ProvideValue(null);
		}

		private static DataTrigger CreateMissingValueTrigger(string path)
		{
			// When the named flag equals "true", the label switches to the italic style.
			var trigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding(path),
				Value = "true"
			};
			trigger.Setters.Add(new Setter
			{
				Property = VisualElement.StyleProperty,
				Value = GetStyle("Gray2_Font14_LightItalic")
			});
			return trigger;
		}

		private static TapGestureRecognizer CreateOpenResourceTap(string parameter)
		{
			var tap = new TapGestureRecognizer { CommandParameter = parameter };
			// The command comes from the binding context; the parameter tells it which field was
			// tapped.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OpenResourceCommand"));
			return tap;
		}
	}
}
