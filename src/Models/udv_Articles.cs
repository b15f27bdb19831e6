/*
 * Holds one article. Deleting sets StatusID to 0 and keeps the row, and only approved articles
 * reach the public category list. The cover image and the author id are set from the admin form.
 * When the article is edited, AddedDate, TotalRating and ViewCount carry over.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    /// <summary>
    /// An article. StatusID 1 is published and 0 deleted; AddedBy is the udv_Author id and RankID
    /// the udv_RankArticles row that prices it.
    /// </summary>
    public class udv_Articles
    {
        public int ArticleID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Body { get; set; }
        public int CateID { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        /// <summary>
        /// Stored file name of the cover, kept under UserUpload/Articles; the tests expect names
        /// such as cover_ followed by 14 digits.
        /// </summary>
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<System.DateTime> ExpireDate { get; set; }
        /// <summary>
        /// 1 is published and 0 deleted; the admin list hides 0.
        /// </summary>
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<int> ViewCount { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        /// <summary>
        /// Not nullable, so every insert must set it; the tests expect an edit to leave it
        /// unchanged.
        /// </summary>
        public System.DateTime AddedDate { get; set; }
        /// <summary>
        /// An int author id, unlike the string UpdatedBy, which takes the editor's user name.
        /// </summary>
        public Nullable<int> AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Set per row on the Approved page; the public category list shows only true.
        /// </summary>
        public Nullable<bool> IsApproved { get; set; }
        public Nullable<bool> IsVideo { get; set; }
        public Nullable<bool> IsPhoto { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<bool> CommentsEnabled { get; set; }
        public Nullable<bool> OnlyForMembers { get; set; }
        public Nullable<bool> ApprovedComments { get; set; }
        public Nullable<bool> IsPayment { get; set; }
        public Nullable<int> RankID { get; set; }
        /// <summary>
        /// The author that AddedBy points at.
        /// </summary>
        public virtual udv_Author udv_Author { get; set; }
    }
}
