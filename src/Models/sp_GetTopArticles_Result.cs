/*
 * Holds one article row as settable properties with no logic of its own; the Nullable properties
 * let a row leave those values empty.
 */
namespace GarbeRel.Models
{
    using System;
    
    
    public partial class sp_GetTopArticles_Result
    {

        /// <summary>
        /// Being a plain int, an absent ID reads as 0, not null.
        /// </summary>
        public int ArticleID { get; set; }

        public string Title { get; set; }

        public string Abstract { get; set; }

        public string Body { get; set; }

        public int CateID { get; set; }

        public string ImageUrl { get; set; }

        public string ImageAlt { get; set; }

        /// <summary>
        /// Unlike AddedDate, this may be null, so check HasValue before using Value.
        /// </summary>
        public Nullable<System.DateTime> ReleaseDate { get; set; }

        public Nullable<int> StatusID { get; set; }

        public Nullable<int> TotalRating { get; set; }

        public Nullable<int> ViewCount { get; set; }

        public Nullable<int> DisplayOrder { get; set; }

        public System.DateTime AddedDate { get; set; }

        public Nullable<int> AddedBy { get; set; }

        public Nullable<System.DateTime> UpdatedDate { get; set; }

        public string UpdatedBy { get; set; }

        public Nullable<bool> IsApproved { get; set; }

        public Nullable<bool> IsVideo { get; set; }

        public Nullable<bool> IsPhoto { get; set; }

        public Nullable<bool> IsTop { get; set; }

        /// <summary>
        /// The only 64-bit property; null here stays distinct from zero.
        /// </summary>
        public Nullable<long> RN { get; set; }
    }
}
