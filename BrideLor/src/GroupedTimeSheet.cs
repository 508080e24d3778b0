namespace BrideLor
{
    /// <summary>
    /// One row of the time sheet editor: the hours entered for the row Note identifies.
    /// </summary>
    public class GroupedTimeSheet
    {
        public string Note { get; set; }

        public double WorkedHours { get; set; }

        public double OtherHours { get; set; }
    }
}
