/*
 * A product's vote: nullable ProductID, two-language titles, visibility and order, and a
 * collection of its answer items.
 */
namespace GarbeRel.Models
{
    using System;
    using System.Collections.Generic;
    
    public class udv_VoteProducts
    {
        public udv_VoteProducts()
        {
            // Starts with an empty set, so callers can add detail items without a null check.
            this.udv_VoteProductDetails = new HashSet<udv_VoteProductDetails>();
        }
    
        public int VoteID { get; set; }
        public Nullable<int> ProductID { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public Nullable<bool> Visible { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<System.DateTime> SubmitDate { get; set; }
    
        public virtual udv_Products udv_Products { get; set; }
        public virtual ICollection<udv_VoteProductDetails> udv_VoteProductDetails { get; set; }
    }
}
