/*
 * Records a choice made on a lookup list in the missed punch page's view model. LookupItemSelected
 * branches on the kind of item picked. For a department it updates the selected department and its
 * index. For a labor code, both handlers do the same bookkeeping. They clear the selection flags
 * in the matching labor category and mark the picked item. They then update the
 * LaborCodeSelections dictionary, which maps each category to its chosen item. Each path ends by
 * hiding the activity indicator.
 */
using FormsToolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter.Analytics;
using BrideLor.Models;
using BrideLor.Models.Time;
using BrideLor.ViewModels.Time;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrideLor
{
    public partial class MissedPunchView : ContentPage, ITapLock
    {
        /// <summary>
        /// Handles both department and labor code picks, and any exception is caught so the
        /// activity indicator is still hidden.
        /// </summary>
        private void LookupItemSelected(string sender, LookupItem args)
        {
            try
            {
                if (args.ItemType == nameof(DepartmentModel))
                {
                    // Clears IsSelected on every department; the choice is recorded through
                    // SelectedDepartment and SelectedDepartmentIndex instead.
                    _vm.Departments?.ToList().ForEach(e => { e.IsSelected = false; });
                    // The Id string is converted to long to match Uid. First throws when no
                    // department matches, which sends control to the catch block.
                    _vm.SelectedDepartment = _vm.Departments.First(d => d.Uid == Convert.ToInt64(args.Id));
                    _vm.SelectedDepartmentIndex =  _vm.Departments.IndexOf(_vm.SelectedDepartment);
                    _activityIndicator.HideActivityIndicator(); 
                }
                else if (args.ItemType == nameof(CategoryItem))
                {
                    // Finds the category whose Id equals args.CategoryId, or null if the details
                    // list or a match is missing.
                    var selectedLaborCodesRetrieved = _vm.LaborCategoryDetails?.ToList()?.Where(e => e.Category.Id == args.CategoryId)?.FirstOrDefault();
                    var selectedLaborCode = selectedLaborCodesRetrieved?.CategoryItems?.FirstOrDefault(c => c.LaborCategoryItemId == args.Id);
                    // Clears every item flag in the category so that only the matched item ends up
                    // selected.
                    selectedLaborCodesRetrieved?.CategoryItems?.ForEach(e => { e.IsSelected = false; });

                    if (selectedLaborCode != null)
                    {
                        selectedLaborCodesRetrieved.SelectedCategory = selectedLaborCode;
                        selectedLaborCode.IsSelected = true;
                    }

                    // IndexOf returns -1 when the item was not found, which falls into the else
                    // branch below.
                    var selectedLaborCodesRetrievedIndex = selectedLaborCodesRetrieved.CategoryItems.IndexOf(selectedLaborCode);


                    // The dictionary is updated only when LaborCodeSelections is this concrete
                    // Dictionary type.
                    if (_vm.LaborCodeSelections is Dictionary<LaborCategoryItemsForEmployee, CategoryItem> laborDictionary)
                    {
                        // Adds a null placeholder for a new category, so the indexer read in the
                        // else branch finds the key.
                        if (!laborDictionary.TryGetValue(selectedLaborCodesRetrieved, out var value))
                        {
                            laborDictionary.Add(selectedLaborCodesRetrieved, null);
                        }

                        // For items [A, B, C], picking B gives index 1 and stores B for the
                        // category. Picking A gives index 0, so the first item counts as no
                        // selection.
                        if (selectedLaborCodesRetrievedIndex > 0 && (selectedLaborCodesRetrievedIndex < selectedLaborCodesRetrieved.CategoryItems.Count))
                        {
                            value = selectedLaborCodesRetrieved.CategoryItems[selectedLaborCodesRetrievedIndex];
                            laborDictionary[selectedLaborCodesRetrieved] = value;
                        }
                        else
                        {
                            // An entry holding an item is removed, while a freshly added null
                            // placeholder is left in place.
                            if (laborDictionary[selectedLaborCodesRetrieved] != null)
                            {
                                laborDictionary.Remove(selectedLaborCodesRetrieved);
                            }
                        }
                    }
                    _activityIndicator.HideActivityIndicator();
                }
            }
            catch (Exception ex)
            {
                _activityIndicator.HideActivityIndicator();
                Logger.ReportException(ex);
            }
        }

        /// <summary>
        /// Handles a CategoryItem picked directly, with the same dictionary rules as the lookup
        /// path but without a try/catch.
        /// </summary>
        private void LaborCategoryItemSelected(string sender, CategoryItem args)
        {
            var selectedLaborCodesRetrieved = _vm.LaborCategoryDetails?.ToList()?.Where(e => e.Category.Id == args.LaborCategoryId)?.FirstOrDefault();
            var selectedLaborCode = selectedLaborCodesRetrieved?.CategoryItems?.Where(c => c.LaborCategoryItemId == args.LaborCategoryItemId)?.FirstOrDefault();
            selectedLaborCodesRetrieved?.CategoryItems?.ForEach(e => { e.IsSelected = false; });
            // The flag goes on the first item whose LaborCode matches, while SelectedCategory uses
            // the item matched by LaborCategoryItemId.
            selectedLaborCodesRetrieved.CategoryItems.Where(e => e.LaborCode == args.LaborCode).FirstOrDefault().IsSelected = true;

            selectedLaborCodesRetrieved.SelectedCategory = selectedLaborCode;

            var selectedLaborCodesRetrievedIndex = selectedLaborCodesRetrieved.CategoryItems.IndexOf(selectedLaborCode);

            if (_vm.LaborCodeSelections is Dictionary<LaborCategoryItemsForEmployee, CategoryItem> laborDictionary)
            {
                if (!laborDictionary.TryGetValue(selectedLaborCodesRetrieved, out var value))
                {
                    laborDictionary.Add(selectedLaborCodesRetrieved, null);
                }

                // Index 0 or -1 clears the entry, as in LookupItemSelected.
                if (selectedLaborCodesRetrievedIndex > 0 && (selectedLaborCodesRetrievedIndex < selectedLaborCodesRetrieved.CategoryItems.Count))
                {
                    value = selectedLaborCodesRetrieved.CategoryItems[selectedLaborCodesRetrievedIndex];
                    laborDictionary[selectedLaborCodesRetrieved] = value;
                }
                else
                {
                    if (laborDictionary[selectedLaborCodesRetrieved] != null)
                    {
                        laborDictionary.Remove(selectedLaborCodesRetrieved);
                    }
                }
            }

            _activityIndicator.HideActivityIndicator();
        }
    }
}
