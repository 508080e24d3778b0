/*
 * Pairs a list of labor category entries with a list of payroll departments in one settable
 * container, without logic.
 */
using System.Collections.Generic;
using BrideLor.Models.Benefits;
using BrideLor.Models.Time;

namespace BrideLor
{
    public class LaborCategoriesAndDepartments
    {
        public List<LaborCategoryItemsForEmployee> LaborCategories { get; set; }
        public List<PayrollDepartment> Departments { get; set; }
    }
}
