/*
 * Holds one row's values as plain settable properties with no logic, matching
 * sp_GetArticlesOfAuthorInTime_Result field for field.
 */
namespace GarbeRel.Models
{
    using System;
    
    public class sp_GetArticlesOfAuthor_Result
    {
        public int ArticleID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// CateID is non-nullable here, so a missing value reads as 0 rather than null.
        /// </summary>
        public int CateID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<int> ViewCount { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public System.DateTime AddedDate { get; set; }
        /// <summary>
        /// AddedBy is a nullable int while UpdatedBy is a string, so the two can't be compared
        /// directly.
        /// </summary>
        public Nullable<int> AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// These flags are nullable, so IsApproved == true is false for null rather than throwing.
        /// </summary>
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsVideo { get; set; }
        public Nullable<bool> IsPhoto { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<int> RankID { get; set; }
        public Nullable<bool> IsPayment { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
