/*
 * Represents a labor category with its items and a current selection, and raises PropertyChanged
 * when the selection is set so that bound views refresh. Equality through IEquatable compares Id
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace BrideLor
{
    public class LaborCategoryWithDetailsModel : IEquatable<LaborCategoryWithDetailsModel>, INotifyPropertyChanged
    {
        public Guid Id { get; set; }

        public int ClientId { get; set; }

        public string Name { get; set; }

        private LaborCategoryItemModel _selectedCatagory;

        public byte CategoryLevel { get; set; }

        public bool IsDelete { get; set; }

        public List<LaborCategoryItemModel> CategoryItems;

        public LaborCategoryItemModel SelectedCatagory
        {
            get { return _selectedCatagory; }
            set
            {
                // Changes the color on the passed item itself rather than on a copy; a null value
                // skips this and only clears the selection.
                if (value != null && value.LaborCode == "Select")
                {
                    value.LaborCodeColor = AppConstants.ColorGray5;
                }
                _selectedCatagory = value;
                NotifyPropertyChanged("SelectedCatagory");
            }
        }

        bool IEquatable<LaborCategoryWithDetailsModel>.Equals(LaborCategoryWithDetailsModel other)
        {
            // This is an explicit interface implementation, so it is reached only through an
            // IEquatable reference, and a null other throws.
            return this.Id == other.Id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            // When nothing is subscribed, no event is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
