/*
 * Holds one employee's labor category, its list of items and the item chosen in a picker, along
 * with the plain data records Category, CategoryItem and LookupItem. Setting SelectedCategory
 * stores the item, greys it when its LaborCode is the "Select" placeholder, and raises
 * PropertyChanged so bound views refresh. No other property here raises notifications. Equality
 * through IEquatable compares only Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace BrideLor.Models.Time
{
	/// <summary>
	/// Per-employee labor category with its selectable items; drives a picker through property
	/// change events.
	/// </summary>
	public class LaborCategoryItemsForEmployee : IEquatable<LaborCategoryItemsForEmployee>, INotifyPropertyChanged
    {
		private CategoryItem _selectedCategory;

        public Guid Id { get; set; }
		public Category Category { get; set; }
		public List<CategoryItem> CategoryItems { get; set; }
        public string DefaultLaborCategoryItemId { get; set; }


        public CategoryItem SelectedCategory
        {
			get => _selectedCategory;
            set
            {
                // The "Select" placeholder is shown grey; the color is set on the passed item
                // itself.
                if(value?.LaborCode == "Select")
                {
                    // The grey stays on that item after another item is selected, since nothing
                    // here resets it.
                    value.LaborCodeColor = AppConstants.ColorGray5;
                }
                _selectedCategory = value;
                // Raised on every assignment, even when the same item is set again, so bindings
                // re-read the value each time.
                NotifyPropertyChanged(nameof(SelectedCategory));
            }
        }

		/// <summary>
		/// Explicit implementation: it is reached only through IEquatable, not through
		/// object.Equals or ==. Two entries are equal when their Ids match, whatever their other
		/// values.
		/// </summary>
		bool IEquatable<LaborCategoryItemsForEmployee>.Equals(LaborCategoryItemsForEmployee other)
        {
            return Id == other.Id;
        }


        public event PropertyChangedEventHandler PropertyChanged;

		public void NotifyPropertyChanged(string propertyName)
        {
			// The null check covers the case of no subscribers. Handlers run synchronously on the
			// thread that set the property.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

	public class Category
	{
		public string Id { get; set; }
		public int ClientId { get; set; }
		public string Name { get; set; }
		public bool HasRate { get; set; }
		public int CategoryLevel { get; set; }

		public bool IsDelete { get; set; }
		public bool IsNewAdded { get; set; }
		public string ETag { get; set; }
		/// <summary>
		/// Stored as given, not derived from any item list here.
		/// </summary>
		public int CategoryItemCount { get; set; }
		public bool HasEmployeeAssignedRate { get; set; }
	}

	public class CategoryItem
	{
		public int ClientId { get; set; }
		public string LaborCategoryId { get; set; }
		public string LaborCategoryItemId { get; set; }
		public string LaborCode { get; set; }
		public string LaborCodeTagName { get; set; }


		public string LaborCodeName { get; set; }
		public string LaborCodeDescription { get; set; }
		public string DepartmentUid { get; set; }
		public string CategoryName { get; set; }
		public int CategoryLevel { get; set; }
		public string ParentJobId { get; set; }
		public DateTime? CategoryStartDate { get; set; }
		public DateTime? CategoryEndDate { get; set; }
		public DateTime? LaborCodeStartDate { get; set; }
		public DateTime? LaborCodeEndDate { get; set; }
		public bool IsSelected { get; set; }
		/// <summary>
		/// Set by LaborCategoryItemsForEmployee.SelectedCategory for the placeholder item;
		/// otherwise left to callers.
		/// </summary>
		public Xamarin.Forms.Color LaborCodeColor { get; set; }
	}

	public class LookupItem
	{
		public string Id { get; set; }
		public string Code { get; set; }
		public string DisplayName { get; set; }
		public string Description { get; set; }
		public string CategoryId { get; set; }
		/// <summary>
		/// A plain auto-property on a class without change notification, so a bound view does not
		/// see later changes.
		/// </summary>
		public bool IsSelected { get; set; }
		public string ItemType { get; set; }
	}
}
