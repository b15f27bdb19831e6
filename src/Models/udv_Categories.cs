/*
 * Holds one category of the site's tree. ParentID links a child to its parent, with 0 for the top
 * level. Remove is inverted: true keeps the row live and false deletes it. So a new row needs
 * Remove set to 1 to show.
 */
using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A category. ParentID 0 marks a top-level one; Remove true means live, false deleted.
    /// </summary>
    public class udv_Categories
    {
        public int CateID { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Inverted flag: true means live and false means deleted, the opposite of what the name
        /// suggests.
        /// </summary>
        public Nullable<bool> Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        /// <summary>
        /// 0 marks a top-level category; the admin ad form lists these.
        /// </summary>
        public Nullable<int> ParentID { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        /// <summary>
        /// Articles per page on the category's public list; the tests store 10.
        /// </summary>
        public Nullable<int> PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public Nullable<int> Positon { get; set; }
    }
}
