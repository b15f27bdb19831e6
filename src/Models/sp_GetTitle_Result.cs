/*
 * Carries the one category row that the edit form is filled from. Every field but CateID may be
 * null, so code that reads the row has to check for null first.
 */
using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetTitle: the category that the edit form loads.
    /// </summary>
    public class sp_GetTitle_Result
    {
        public int CateID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<int> PagingSize { get; set; }
        public Nullable<bool> IsActive { get; set; }
        /// <summary>
        /// As in udv_Categories, 0 is expected to mark a top-level category.
        /// </summary>
        public Nullable<int> ParentID { get; set; }
        public Nullable<DateTime> AddedDate { get; set; }
        public Nullable<DateTime> UpdatedDate { get; set; }
    }
}
