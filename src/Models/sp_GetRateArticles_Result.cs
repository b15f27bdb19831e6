/*
 * Holds one row of article data as plain get/set properties with no logic of its own. The Nullable
 * members can be left without a value, while the plain int, bool and DateTime members always carry
 * one.
 */
namespace GarbeRel.Models
{
    using System;
    
    public class sp_GetRateArticles_Result
    {
        /// <summary>
        /// When never assigned, ArticleID and CateID read as 0, so a zero here cannot be told apart
        /// from an unset value.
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
        /// AddedDate is not nullable, so an unset instance reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime AddedDate { get; set; }
        public Nullable<int> AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsVideo { get; set; }
        public Nullable<bool> IsPhoto { get; set; }
        public Nullable<bool> IsTop { get; set; }
        /// <summary>
        /// RN is the only long-typed member.
        /// </summary>
        public Nullable<long> RN { get; set; }
    }
}
