/*
 * Holds an order: who placed it, delivery contact details, a required date, an amount, status
 * flags and audit fields, with collections of its answers and detail lines.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public partial class udv_Orders
    {
        /// <summary>
        /// Both collections start as empty HashSets, so callers can add answers or detail lines at
        /// once without a null check. Adding the same instance twice keeps only one copy.
        /// </summary>
        public udv_Orders()
        {
            this.udv_OrderAnswers = new HashSet<udv_OrderAnswers>();
            this.udv_OrderDetails = new HashSet<udv_OrderDetails>();
        }
    
        public int OrderID { get; set; }
        /// <summary>
        /// UserID is a nullable Guid that matches the aspnet_Users reference below, so an order can
        /// exist with no user.
        /// </summary>
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<System.DateTime> RequireDate { get; set; }
        public string Receiver { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public Nullable<decimal> Amount { get; set; }
        /// <summary>
        /// Status is a plain nullable int. No values are defined here, so its meaning lies with the
        /// code that sets it.
        /// </summary>
        public Nullable<int> Status { get; set; }
        public Nullable<bool> ViewStatus { get; set; }
        public Nullable<bool> ReplyStatus { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
    
        public virtual aspnet_Users aspnet_Users { get; set; }
        public virtual ICollection<udv_OrderAnswers> udv_OrderAnswers { get; set; }
        public virtual ICollection<udv_OrderDetails> udv_OrderDetails { get; set; }
    }
}
