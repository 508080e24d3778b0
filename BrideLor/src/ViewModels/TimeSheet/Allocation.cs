/*
 * Holds one allocation row as a plain data object: a department name and numeric id, an activity,
 * a group id, a list of labor category ids, and four independent boolean flags that callers set
 * and read.
 */
using System.Collections.Generic;
using FormsToolkit;
using Newtonsoft.Json;
using BrideLor.Helpers;
using BrideLor.Interfaces;
using BrideLor.Services;
using BrideLor.Services.Factory;
using Xamarin.Forms;

namespace BrideLor.ViewModels.TimeSheet
{
    public class Allocation
    {
        public string Department { get; set; }

        public long DepartmentUid { get; set; }

        public string Activity { get; set; }

        public string GroupId { get; set; }

        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<string> LaborCategoryIds { get; set; }

        public bool IsChecked { get; set; }
        
        public bool IsNew { get; set; }

        public bool IsAdded { get; set; }

        public bool HasLaborCategoryItems { get; set; }
    }
}
