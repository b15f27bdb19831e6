/*
 * Holds a gallery record with base and _en variants of title and description, added and updated
 * dates and users, display and paging settings, meta text, view and rating counters, release and
 * expire dates, a ParentID and a category link, plus sets of comments and images.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public class udv_CateGalleryImage
    {
        public udv_CateGalleryImage()
        {
            // Both collections start empty, so items can be added right after construction.
            this.udv_CateGalleryImageComment = new HashSet<udv_CateGalleryImageComment>();
            this.udv_GalleryImage = new HashSet<udv_GalleryImage>();
        }

        public int GalleryID { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Remove is a nullable bool, so null has to be handled apart from false when filtering.
        /// </summary>
        public Nullable<bool> Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        /// <summary>
        /// ParentID is a plain nullable ID with no navigation property, so callers must look up the
        /// parent record themselves.
        /// </summary>
        public Nullable<int> ParentID { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public Nullable<int> PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public string ImageUrl { get; set; }
        public Nullable<int> ViewCount { get; set; }
        public Nullable<int> TotalRatting { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<System.DateTime> ExpireDate { get; set; }
        public virtual udv_Categories udv_Categories { get; set; }
        public virtual ICollection<udv_CateGalleryImageComment> udv_CateGalleryImageComment { get; set; }
        public virtual ICollection<udv_GalleryImage> udv_GalleryImage { get; set; }
    }
}
