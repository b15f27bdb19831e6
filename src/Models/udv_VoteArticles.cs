/*
 * An article's vote: nullable ArticleID, two-language titles, flags, and a collection of its
 * answer items.
 */
namespace GarbeRel.Models
{
    using System;
    using System.Collections.Generic;
    
    public class udv_VoteArticles
    {
        public udv_VoteArticles()
        {
            // Starts with an empty set, so callers can add detail items without a null check.
            this.udv_VoteArticleDetails = new HashSet<udv_VoteArticleDetails>();
        }
    
        public int VoteID { get; set; }
        public Nullable<int> ArticleID { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public Nullable<bool> Visible { get; set; }
        public Nullable<bool> DisplayOrder { get; set; }
        public Nullable<System.DateTime> SubmitDate { get; set; }
    
        public virtual udv_Articles udv_Articles { get; set; }
        /// <summary>
        /// Items belonging to this vote, each pointing back through udv_VoteArticles.
        /// </summary>
        public virtual ICollection<udv_VoteArticleDetails> udv_VoteArticleDetails { get; set; }
    }
}
