/*
 * Holds one labor category item's data for the user interface, including its display color and a
 * selection flag; its only logic is a computed check of whether the item is currently available.
 */
using System;
using Xamarin.Forms;

namespace BrideLor
{
    public class LaborCategoryItemModel
    {
        public Guid Id { get; set; }

        public Guid LaborCategoryId { get; set; }

        public int ClientId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string LaborCode { get; set; }

        public Color LaborCodeColor { get; set; }

        public DateTime? EffectiveStartDate { get; set; }

        public DateTime? EffectiveEndDate { get; set; }

        public bool IsDelete { get; set; }

        /// <summary>
        /// True when today falls inside the inclusive effective range, with a missing start or end
        /// treated as today, so an item with neither date is always available; for example, a start
        /// of tomorrow with no end gives false.
        /// </summary>
        public bool IsAvailable => (EffectiveStartDate ?? DateTime.Today) <= DateTime.Today
            && (EffectiveEndDate ?? DateTime.Today) >= DateTime.Today;

        public string ETag { get; set; }

        public bool IsSelected { get; set; }
    }
}
