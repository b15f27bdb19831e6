/*
 * Plain data for one answer to an order, with title, content, added date and author, and a
 * reference to the order object.
 */
namespace GarbeRel.Models
{
    using System;

    public class udv_OrderAnswers
    {
        public int AnswerID { get; set; }
        public Nullable<int> OrderID { get; set; }
        public string AnswerTitle { get; set; }
        public string AnswerContent { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
    
        public virtual udv_Orders udv_Orders { get; set; }
    }
}
