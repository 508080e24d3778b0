/*
 * Builds in code the row layout used to show one changed field: a one-row Grid with three equal
 * star columns holding the field's friendly name, its old value and its new value. Each label
 * binds by property name to the row's binding context, and the row background is bound to Index
 * through a converter. GetStaticResource resolves the "bgColor" and "OldNewValues" keys, checking
 * page resources before application resources, and throws if neither holds the key, so both keys
 * must be defined before LoadDataTemplate runs.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace BrideLor
{
	public partial class WorkflowView : ContentPage, ITapLock
	{
		private Grid LoadDataTemplate()
		{
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 0,
				RowSpacing = 0,
				RowDefinitions =
						{
							new RowDefinition
							{
								Height = new GridLength(1, GridUnitType.Star)
							}
						},
				ColumnDefinitions =
						{
							new ColumnDefinition
							{
								Width = new GridLength(1, GridUnitType.Star)
							},
							new ColumnDefinition
							{
								Width = new GridLength(1, GridUnitType.Star)
							},
							new ColumnDefinition
							{
								Width = new GridLength(1, GridUnitType.Star)
							}
						}
			};
			// The background is derived from the item's Index by the "bgColor" converter, not set
			// directly.
			grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding
			{
				Converter = (IValueConverter)GetStaticResource("bgColor"),
				Path = "Index"
			});

			var whatChangedLabel = new Label
			{
				AutomationId = "lblWhatChanged",
				Style = (Style)GetStaticResource("OldNewValues"),
				LineBreakMode = LineBreakMode.WordWrap,
				Margin = new Thickness(10)
			};
			whatChangedLabel.SetBinding(Label.TextProperty, "FriendlyName");
			Grid.SetRow(whatChangedLabel, 0);
			Grid.SetColumn(whatChangedLabel, 0);
			grid.Children.Add(whatChangedLabel);

			var oldValueLabel = new Label
			{
				AutomationId = "lblOldValue",
				Style = (Style)GetStaticResource("OldNewValues"),
				LineBreakMode = LineBreakMode.WordWrap,
				Margin = new Thickness(10),
				HorizontalTextAlignment = TextAlignment.Start
			};
			oldValueLabel.SetBinding(Label.TextProperty, "OldValue");
			Grid.SetRow(oldValueLabel, 0);
			Grid.SetColumn(oldValueLabel, 1);
			grid.Children.Add(oldValueLabel);

			var newValueLabel = new Label
			{
				AutomationId = "lblNewValue",
				Style = (Style)GetStaticResource("OldNewValues"),
				LineBreakMode = LineBreakMode.WordWrap,
				Margin = new Thickness(10)
			};
			newValueLabel.SetBinding(Label.TextProperty, "NewValue");
			Grid.SetRow(newValueLabel, 0);
			Grid.SetColumn(newValueLabel, 2);
			grid.Children.Add(newValueLabel);

			return grid;
		}

		private object GetStaticResource(string key)
		{
			object value;
			// Checking the page first lets a page-level key override an application-wide one with
			// the same name.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			// Throwing instead of returning null makes a missing key fail while the template is
			// built rather than through a failed cast later.
			throw new KeyNotFoundException(string.Format("StaticResource not found for key {0}", key));
		}
	}
}
