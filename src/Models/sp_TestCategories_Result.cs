/*
 * Holds one category row with titles and descriptions in two languages, image fields, ordering, a
 * nullable ParentID and a paging size, all as settable properties with no logic. Only CateID is
 * non-nullable.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_TestCategories_Result
    {
        public int CateID { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<bool> Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<int> ParentID { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        /// <summary>
        /// PagingSize.GetValueOrDefault() yields 0 when the value is null, so a caller that divides
        /// by it needs its own fallback.
        /// </summary>
        public Nullable<int> PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        /// <summary>
        /// Callers must refer to this property as Positon, the exact spelling declared here.
        /// </summary>
        public Nullable<int> Positon { get; set; }
    }
}
