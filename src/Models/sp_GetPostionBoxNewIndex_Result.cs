/*
 * Carries one row of the stored procedure's result: the box that fills a home-page position, the
 * category it draws from, how many articles it takes, and five nullable flags named after sort
 * keys.
 */
using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetPostionBoxNewIndex: the active box of one home-page position.
    /// </summary>
    public class sp_GetPostionBoxNewIndex_Result
    {
        public int BoxID { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<int> PositionID { get; set; }
        /// <summary>
        /// Unlike the bool IsActive of the other rows, this one is a nullable int.
        /// </summary>
        public Nullable<int> IsActive { get; set; }
        public Nullable<int> NumberArt { get; set; }
        public Nullable<bool> SortView { get; set; }
        public Nullable<bool> SortPosition { get; set; }
        public Nullable<bool> SortDateAdd { get; set; }
        public Nullable<bool> SortComment { get; set; }
        public Nullable<bool> SortTop { get; set; }
    }
}
