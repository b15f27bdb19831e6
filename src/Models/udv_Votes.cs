/*
 * A category's vote: nullable CateID, two-language titles, visibility and order, plus its answer
 * items.
 */
namespace GarbeRel.Models
{
    using System;
    using System.Collections.Generic;
    
    public class udv_Votes
    {
        public udv_Votes()
        {
            // Starts with an empty set, so callers can add detail items without a null check.
            this.udv_VoteDetails = new HashSet<udv_VoteDetails>();
        }
    
        public int VoteID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public Nullable<bool> Visible { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<System.DateTime> SubmitDate { get; set; }
    
        public virtual udv_Categories udv_Categories { get; set; }
        public virtual ICollection<udv_VoteDetails> udv_VoteDetails { get; set; }
    }
}
