/*
 * Carries one row of video data with paired local and _en text fields, comment and membership
 * flags, and a UrlRewrite string. It has only settable properties, with no behaviour or
 * validation.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_GetVideos_Result
    {
        public int VideoID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        public Nullable<double> FileSize { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Title and Title_en, like Description and Description_en, are independent strings;
        /// nothing here fills one from the other, so either may be null.
        /// </summary>
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<int> TotalViews { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        /// <summary>
        /// These three flags are Nullable&lt;bool&gt;, so a test must treat null as a third state,
        /// for example by writing CommentsEnable == true.
        /// </summary>
        public Nullable<bool> CommentsEnable { get; set; }
        public Nullable<bool> ApprovedComments { get; set; }
        public Nullable<bool> OnlyForMember { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public string UrlRewrite { get; set; }
    }
}
