/*
 * Holds paging counts as ints: page size, start index and total record count.
 */
namespace BrideLor
{
    public class SummaryModel
    {
        public SummaryModel()
        { }

        public int PageSize { get; set; }
        public int StartIndex { get; set; }
        public int TotalRec { get; set; }
    }
}
