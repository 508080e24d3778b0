/*
 * Builds a department picker from the view model's departments and applies a choice coming back as
 * a LookupItem. SelectDepartmentView shows the activity indicator and pushes a modal
 * LocalSearchView; SelectLaborCategoryItem hides it again once a department or labor category item
 * has been marked selected and SetAddAllocationLinkState has run. Both share _vm and
 * _activityIndicator.
 */
using System;
using System.Linq;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.ViewModels.TimeSheet;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class TimeSheetAddAllocationsView : ContentPage, ITapLock
    {
        async void SelectDepartmentView(object sender, EventArgs e)
        {
            if (!Util.Instance.HasValidSession())
                return;
            // The indicator stays visible after this method returns and is hidden by
            // SelectLaborCategoryItem.
            _activityIndicator.ShowActivityIndicator();
            var itemType = nameof(DepartmentModel);
            // Id carries the Uid as text so the selection can be matched back with
            // Convert.ToInt64. If Departments is null, the list passed on is null.
            var e3ViewList = _vm.Departments?.Select(
                        d => new LookupItem
                        {
                            Id = $"{d.Uid}",
                            Code = d.Code,
                            DisplayName = d.Code + " - " + d.Description,
                            Description = d.Description,
                            ItemType = itemType,
                            IsSelected = d.IsSelected
                        }).ToList();

            await Navigation.PushModalAsync(new LocalSearchView("Department", e3ViewList));
        }

        void SelectLaborCategoryItem(string sender, LookupItem args)
        {
            try
            {
                // figure out what item was selected
                if (args.ItemType == nameof(DepartmentModel))
                {
                    _vm.Departments?.ToList().ForEach(e => e.IsSelected = false);
                    // First throws on no match, and Convert.ToInt64 throws on a non-numeric Id;
                    // the catch below hides the indicator and logs.
                    _vm.SelectedDepartment = _vm.Departments.First(d => d.Uid == Convert.ToInt64(args.Id));
                    _vm.SelectedDepartmentIndex = _vm.Departments.IndexOf(_vm.SelectedDepartment);
                    SetAddAllocationLinkState();
                    _activityIndicator.HideActivityIndicator();
                }
                else if(args.ItemType == nameof(CategoryItem))
                {
                    // If no category matches, selectedLaborCategory is null and the next line
                    // throws, which lands in the catch.
                    LaborCategoryItemsForEmployee selectedLaborCategory = _vm.LaborCategoryDetails?.ToList().FirstOrDefault(e => e.Category.Id.ToString() == args.CategoryId);
                    CategoryItem selectedItem = selectedLaborCategory.CategoryItems.FirstOrDefault(c => c.LaborCategoryItemId == args.Id);
                    selectedLaborCategory.CategoryItems?.ForEach(e => e.IsSelected = false);

                    // With no matching item, every item stays cleared and SelectedCategory keeps
                    // its previous value.
                    if(selectedItem != null)
                    {
                        selectedLaborCategory.SelectedCategory = selectedItem;
                        selectedItem.IsSelected = true;
                    }
                    SetAddAllocationLinkState();
                    _activityIndicator.HideActivityIndicator();
                }

            }
            catch (Exception ex)
            {
                _activityIndicator.HideActivityIndicator();
                Logger.ReportException(ex);
            }
        }
    }
}
