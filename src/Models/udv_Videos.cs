/*
 * Plain data class for one video record, with file details, titles and descriptions in two
 * variants, counters, flags, metadata text, its category and its comments.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{

    public class udv_Videos
    {
        /// <summary>
        /// Starts the comment collection empty, so a new instance never returns null from it until
        /// the setter assigns null.
        /// </summary>
        public udv_Videos()
        {
            // udv_VideoComments does not override Equals, so this HashSet only keeps the exact
            // same object from being added twice, while two different comment objects with equal
            // values can both be in it.
            this.udv_VideoComments = new HashSet<udv_VideoComments>();
        }

        public int VideoID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        public Nullable<double> FileSize { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Title_en and Description_en are separate fields that nothing here fills from Title and
        /// Description.
        /// </summary>
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Nullable counters: C# lifted arithmetic turns null + 1 into null, so incrementing an
        /// unset count gives null, not 1.
        /// </summary>
        public Nullable<int> TotalViews { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<bool> CommentsEnable { get; set; }
        public Nullable<bool> ApprovedComments { get; set; }
        public Nullable<bool> OnlyForMember { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public string UrlRewrite { get; set; }
    
        public virtual udv_Categories udv_Categories { get; set; }
        /// <summary>
        /// Virtual with a public setter, so a derived proxy can override it and any caller can
        /// replace the whole collection.
        /// </summary>
        public virtual ICollection<udv_VideoComments> udv_VideoComments { get; set; }
    }
}
