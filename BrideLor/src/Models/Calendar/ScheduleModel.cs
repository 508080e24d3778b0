using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrideLor.Models.Calendar
{
    /// <summary>
    /// One day of an employee's work schedule with its shifts.
    /// </summary>
    public class ScheduleModel
    {
        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("shifts")]
        public List<ShiftDetail> Shifts { get; set; }
    }
}
