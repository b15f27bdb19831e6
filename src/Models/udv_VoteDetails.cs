/*
 * One answer item of a category vote, with two-language text, nullable score, order and
 * visibility.
 */
namespace GarbeRel.Models
{
    using System;

    public class udv_VoteDetails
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
        public virtual udv_Votes udv_Votes { get; set; }
    }
}
