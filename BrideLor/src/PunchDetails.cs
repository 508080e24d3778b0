/*
 * Plain data holders with no logic: one pairs an in punch and an out punch, each with text, time
 * and a validity flag; the other carries display values for an added hour.
 */
namespace BrideLor
{
	public class PunchTimes
	{
		public string InText { get; set; }
		public string InTime { get; set; }
		public bool ValidInPunch { get; set; }
		public string OutText { get; set; }
		public string OutTime { get; set; }
		public bool ValidOutPunch { get; set; }
		public string PunchPairId { get; set; }
	}

	public class AddedHourDisplay
	{
		public string HourId { get; set; }
		public string DisplayDepartment { get; set; }
		public string DisplayEarning { get; set; }
		public decimal Total { get; set; }
		public string LaborCodes { get; set; }
		/// <summary>
		/// Set separately from LaborCodes; nothing in this class keeps the two consistent.
		/// </summary>
		public bool HasNoLaborCodes { get; set; }
	}
}
