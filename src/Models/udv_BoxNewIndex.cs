/*
 * Holds a box record tied to a category and a position entry, with an IsActive value, a NumberArt
 * count and five nullable sort flags.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_BoxNewIndex
    {
        public int BoxID { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<int> PositionID { get; set; }
        /// <summary>
        /// IsActive is a nullable int rather than a bool, so callers compare it against a number
        /// and must handle null.
        /// </summary>
        public Nullable<int> IsActive { get; set; }
        public Nullable<int> NumberArt { get; set; }
        /// <summary>
        /// Each sort flag is nullable, so null is a third state beside true and false.
        /// </summary>
        public Nullable<bool> SortView { get; set; }
        public Nullable<bool> SortPosition { get; set; }
        public Nullable<bool> SortDateAdd { get; set; }
        public Nullable<bool> SortComment { get; set; }
        public Nullable<bool> SortTop { get; set; }
        public virtual udv_Categories udv_Categories { get; set; }
        public virtual udv_PositionNewIndex udv_PositionNewIndex { get; set; }
    }
}
