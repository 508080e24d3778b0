/*
 * Builds, in code, the list cell shown for one immunization record: a white vertical stack holding
 * a two-column grid of headings, dates and status, then a documentation section, then a separator.
 * Most elements bind to the cell's binding context, and several pairs of elements share one grid
 * cell, with IsTestResult (directly or through InverseBoolConverter) choosing which member of each
 * pair is visible, so one layout serves both vaccination records and test results. The edit tap
 * gets its command from the page element registered as "vwImmunizationRecords". Styles come from
 * page resources first and then the application's; strings and images come from the project's
 * markup extensions.
 */
namespace BrideLor.Views.MyProfile
{
	public partial class ImmunizationRecordsView : global::Xamarin.Forms.ContentPage, ITapLock
	{
		/// <summary>
		/// Creates a new ViewCell and element tree on each call, so no view is shared between rows;
		/// every binding without an explicit source resolves against the record the cell is bound
		/// to.
		/// </summary>
		object CreateImmunizationRecordCell()
		{
			// Thickness(24, 0) gives 24 units of left and right margin and none at top or bottom.
			var gridImmunizationRecord = new global::Xamarin.Forms.Grid
			{
				Margin = new global::Xamarin.Forms.Thickness(24, 0),
				AutomationId = "gridImmunizationRecord"
			};
			// Six rows in order: heading and edit link, last-edited date, a 5-unit spacer, status,
			// date, and a closing 5-unit spacer.
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(5) });
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
			gridImmunizationRecord.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(5) });
			// Star widths share the remaining width 70:30, so 300 units of width gives 210 to the
			// label column and 90 to the value column.
			gridImmunizationRecord.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(70, global::Xamarin.Forms.GridUnitType.Star) });
			gridImmunizationRecord.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(30, global::Xamarin.Forms.GridUnitType.Star) });

			var lblImmunizationType = new global::Xamarin.Forms.Label { Style = FindStyle("H4") };
			// The AutomationId follows the bound value, so it differs from row to row instead of
			// being a fixed name.
			lblImmunizationType.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("ImmunizationType"));
			lblImmunizationType.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("ImmunizationType"));
			// This label and lblTestType sit in the same cell (0,0) with opposite visibility
			// bindings on IsTestResult, one of them through InverseBoolConverter, so the two take
			// turns in that cell.
			lblImmunizationType.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult", converter: InverseBoolConverter.Instance));
			gridImmunizationRecord.Children.Add(lblImmunizationType, 0, 0);

			var lblTestType = new global::Xamarin.Forms.Label { Style = FindStyle("H4") };
			lblTestType.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("TestType"));
			lblTestType.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("TestType"));
			lblTestType.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult"));
			gridImmunizationRecord.Children.Add(lblTestType, 0, 0);

			var lblEdit = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblEdit",
				Text = GetString("lblEdit"),
				Style = FindStyle("H4"),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End,
				TextColor = AppConstants.Blue300
			};
			// A single tap fires the command.
			var editTap = new global::Xamarin.Forms.TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// The row's own context is the record, so the command is read from the BindingContext
			// of the element found under "vwImmunizationRecords"; that lookup runs once, when the
			// cell is built.
			editTap.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandProperty, new global::Xamarin.Forms.Binding("BindingContext.NavigateToDetailsCommand", source: FindByName("vwImmunizationRecords")));
			// The path "." passes the whole record object to the command as its parameter.
			editTap.SetBinding(global::Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, new global::Xamarin.Forms.Binding("."));
			lblEdit.GestureRecognizers.Add(editTap);
			gridImmunizationRecord.Children.Add(lblEdit, 1, 0);

			var lblLastEditDate = new global::Xamarin.Forms.Label { Style = FindStyle("Body_Regular") };
			lblLastEditDate.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("FormattedLastEditedDate"));
			lblLastEditDate.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("FormattedLastEditedDate"));
			// The overload takes left, right, top and bottom, with right and bottom exclusive:
			// columns 0 to 2 and rows 1 to 2 make this label span both columns of row 1.
			gridImmunizationRecord.Children.Add(lblLastEditDate, 0, 2, 1, 2);

			var lblFullyImmunized = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblFullyImmunized",
				Text = GetString("FullyImmunized"),
				Style = FindStyle("Body_Regular")
			};
			// Rows 3 and 4 repeat the paired pattern: the immunization caption and the test
			// caption share column 0, and their values share column 1.
			lblFullyImmunized.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult", converter: InverseBoolConverter.Instance));
			gridImmunizationRecord.Children.Add(lblFullyImmunized, 0, 3);

			var lblTestResult = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblTestResult",
				Text = GetString("TestResult"),
				Style = FindStyle("Body_Regular")
			};
			lblTestResult.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult"));
			gridImmunizationRecord.Children.Add(lblTestResult, 0, 3);

			var lblFullyImmunizedValue = new global::Xamarin.Forms.Label
			{
				Style = FindStyle("H5"),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End
			};
			lblFullyImmunizedValue.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("FullyImmunized"));
			lblFullyImmunizedValue.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("IsFullyImmunized"));
			lblFullyImmunizedValue.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult", converter: InverseBoolConverter.Instance));
			gridImmunizationRecord.Children.Add(lblFullyImmunizedValue, 1, 3);

			// Groups the warning icon and the formatted result into the single grid cell (1,3),
			// right-aligned; the whole group is hidden unless IsTestResult is true.
			var slTestResultStatus = new global::Xamarin.Forms.StackLayout
			{
				AutomationId = "slTestResultStatus",
				Orientation = global::Xamarin.Forms.StackOrientation.Horizontal,
				Spacing = 5,
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End
			};
			slTestResultStatus.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult"));

			// Fixed at 18 by 18 units and vertically centred beside the result text.
			var imgChevronImmunizations = new global::FFImageLoading.Svg.Forms.SvgCachedImage
			{
				AutomationId = "imgChevronImmunizations",
				StyleId = "imgChevronImmunizations",
				WidthRequest = 18,
				HeightRequest = 18,
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand,
				Source = GetImage("warning_yellow.svg")
			};
			// Visible only when IsPositiveResult is true, and since its parent stack is bound to
			// IsTestResult, both must hold for the icon to appear.
			imgChevronImmunizations.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsPositiveResult"));
			slTestResultStatus.Children.Add(imgChevronImmunizations);

			var lblFormattedTestResult = new global::Xamarin.Forms.Label
			{
				Style = FindStyle("H5"),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End
			};
			lblFormattedTestResult.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("FormattedTestResult"));
			lblFormattedTestResult.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("FormattedTestResult"));
			slTestResultStatus.Children.Add(lblFormattedTestResult);
			gridImmunizationRecord.Children.Add(slTestResultStatus, 1, 3);

			var lblFinalImmunizationDate = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblFinalImmunizationDate",
				Text = GetString("FinalImmunizationDate"),
				Style = FindStyle("Body_Regular")
			};
			lblFinalImmunizationDate.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult", converter: InverseBoolConverter.Instance));
			gridImmunizationRecord.Children.Add(lblFinalImmunizationDate, 0, 4);

			var lblDateOfTest = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblDateOfTest",
				Text = GetString("DateOfTest"),
				Style = FindStyle("Body_Regular")
			};
			lblDateOfTest.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult"));
			gridImmunizationRecord.Children.Add(lblDateOfTest, 0, 4);

			var lblFinalImmunizationDateResult = new global::Xamarin.Forms.Label
			{
				Style = FindStyle("H5"),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End
			};
			lblFinalImmunizationDateResult.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("FormattedFinalImmunizationDate"));
			lblFinalImmunizationDateResult.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("FormattedFinalImmunizationDate"));
			lblFinalImmunizationDateResult.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult", converter: InverseBoolConverter.Instance));
			gridImmunizationRecord.Children.Add(lblFinalImmunizationDateResult, 1, 4);

			var lblDateOfTestResult = new global::Xamarin.Forms.Label
			{
				Style = FindStyle("H5"),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End,
				HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.End
			};
			lblDateOfTestResult.SetBinding(global::Xamarin.Forms.Element.AutomationIdProperty, new global::Xamarin.Forms.Binding("FormattedTestDate"));
			lblDateOfTestResult.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("FormattedTestDate"));
			lblDateOfTestResult.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsTestResult"));
			gridImmunizationRecord.Children.Add(lblDateOfTestResult, 1, 4);

			// Visibility of this section depends only on ShowDocumentation, not on IsTestResult,
			// so it can appear for either kind of record.
			var slDocumentation = new global::Xamarin.Forms.StackLayout { AutomationId = "slDocumentation" };
			slDocumentation.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("ShowDocumentation"));

			var lblDocumentation = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblDocumentation",
				Text = GetString("Documentation"),
				Margin = new global::Xamarin.Forms.Thickness(24, 10),
				Style = FindStyle("H5")
			};
			slDocumentation.Children.Add(lblDocumentation);

			var lblNoDocumenatationAdded = new global::Xamarin.Forms.Label
			{
				AutomationId = "lblNoDocumenatationAdded",
				Text = GetString("NoDocumentationAdded"),
				Margin = new global::Xamarin.Forms.Thickness(24, 0),
				Style = FindStyle("Body_Regular")
			};
			// The placeholder and the image list below are both bound to Images, through
			// IsEmptyConverter here and IsAtLeastOneConverter there, so the converters decide
			// which of the two is shown.
			lblNoDocumenatationAdded.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("Images", converter: IsEmptyConverter.Instance));
			slDocumentation.Children.Add(lblNoDocumenatationAdded);

			var slDocumenationLayout = new global::Xamarin.Forms.StackLayout
			{
				StyleId = "slDocumenationLayout",
				Orientation = global::Xamarin.Forms.StackOrientation.Vertical,
				Margin = new global::Xamarin.Forms.Thickness(24, 0)
			};
			slDocumenationLayout.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("Images", converter: IsAtLeastOneConverter.Instance));
			// BindableLayout adds one child per item in Images, each built from
			// LoadImmunizationRecordTemplate.
			slDocumenationLayout.SetBinding(global::Xamarin.Forms.BindableLayout.ItemsSourceProperty, new global::Xamarin.Forms.Binding("Images"));
			global::Xamarin.Forms.BindableLayout.SetItemTemplate(slDocumenationLayout, new global::Xamarin.Forms.DataTemplate(LoadImmunizationRecordTemplate));
			slDocumentation.Children.Add(slDocumenationLayout);

			var separator = new global::Xamarin.Forms.BoxView
			{
				Margin = new global::Xamarin.Forms.Thickness(0, 5, 0, 0),
				Style = FindStyle("Gray6_Separator")
			};

			// Children stack in the order grid, documentation, separator, 10 units apart, below 15
			// units of top padding.
			var immunizationRecordItem = new global::Xamarin.Forms.StackLayout
			{
				AutomationId = "ImmunizationRecordItem",
				Spacing = 10,
				Padding = new global::Xamarin.Forms.Thickness(0, 15, 0, 0),
				HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
				VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand,
				Orientation = global::Xamarin.Forms.StackOrientation.Vertical,
				BackgroundColor = AppConstants.ColorWhite
			};
			immunizationRecordItem.Children.Add(gridImmunizationRecord);
			immunizationRecordItem.Children.Add(slDocumentation);
			immunizationRecordItem.Children.Add(separator);

			var cell = new global::Xamarin.Forms.ViewCell();
			// Each cell gets its own name scope, so the names registered here resolve within this
			// row's tree and do not clash with the same names in other rows.
			global::Xamarin.Forms.Internals.INameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
			global::Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
			nameScope.RegisterName("imgChevronImmunizations", imgChevronImmunizations);
			nameScope.RegisterName("slDocumenationLayout", slDocumenationLayout);
			// The finished stack becomes the cell's only view; the cell is returned to the caller.
			cell.View = immunizationRecordItem;
			return cell;
		}

		/// <summary>
		/// Looks in the page's Resources first and falls back to Application.Current.Resources,
		/// whose indexer throws KeyNotFoundException if the key is missing there too; the cast
		/// throws if the resource found is not a Style.
		/// </summary>
		global::Xamarin.Forms.Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (global::Xamarin.Forms.Style)value;
			return (global::Xamarin.Forms.Style)global::Xamarin.Forms.Application.Current.Resources[key];
		}

		static string GetString(string key)
		{
			// Creates a StringResourceExtension for the key and calls ProvideValue with no service
			// provider, casting the result to string; being static, it uses no page state.
			return (string)((global::Xamarin.Forms.Xaml.IMarkupExtension)new global::BrideLor.Helpers.StringResourceExtension { Text = key }).ProvideValue(null);
		}

		static global::Xamarin.Forms.ImageSource GetImage(string source)
		{
			// Same pattern as GetString: an ImageResourceExtension is given the file name and its
			// ProvideValue result is cast to ImageSource.
			return (global::Xamarin.Forms.ImageSource)((global::Xamarin.Forms.Xaml.IMarkupExtension)new global::BrideLor.Helpers.ImageResourceExtension { Source = source }).ProvideValue(null);
		}
	}
}
