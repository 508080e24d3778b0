using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrideLor.Models.Calendar
{
    /// <summary>
    /// A group of calendar items under one key (the month and year) for the grouped list.
    /// </summary>
    public class CalendarGrouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public CalendarGrouping(TKey key, IEnumerable<TItem> items) : base(items)
        {
            Key = key;
        }

        public TKey Key { get; }

        public string Month { get; set; }

        public string Year { get; set; }
    }
}
