/*
 * Holds one row of article data as plain settable properties with no logic of their own; the class
 * is partial, so other declarations can add members, and each Nullable property may hold no value.
 */
namespace GarbeRel.Models
{
    using System;
    
    public partial class sp_GetViewArticles_Result
    {
        /// <summary>
        /// Non-nullable, so an unset value reads as 0 rather than null.
        /// </summary>
        public int ArticleID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Body { get; set; }
        public int CateID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<int> ViewCount { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        /// <summary>
        /// Unlike ReleaseDate and UpdatedDate, this date cannot be null and defaults to
        /// DateTime.MinValue when unset.
        /// </summary>
        public System.DateTime AddedDate { get; set; }
        public Nullable<int> AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        /// <summary>
        /// A string, whereas AddedBy is a nullable int.
        /// </summary>
        public string UpdatedBy { get; set; }
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsVideo { get; set; }
        public Nullable<bool> IsPhoto { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
