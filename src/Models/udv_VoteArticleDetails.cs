/*
 * One answer item of an article vote, with text in two languages, a nullable score and ordering.
 */
namespace GarbeRel.Models
{
    using System;

    public class udv_VoteArticleDetails
    {
        public int VoteDetailID { get; set; }
        public Nullable<int> VoteID { get; set; }
        public string Item { get; set; }
        public string Item_en { get; set; }
        public Nullable<int> Score { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> Visible { get; set; }
        public Nullable<System.DateTime> SubmitDate { get; set; }
    
        /// <summary>
        /// Parent vote, matched through the nullable VoteID.
        /// </summary>
        public virtual udv_VoteArticles udv_VoteArticles { get; set; }
    }
}
