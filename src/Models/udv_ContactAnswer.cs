using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// An answer written to a udv_Contact message.
    /// </summary>
    public class udv_ContactAnswer
    {
        public int AnswerID { get; set; }
        public Nullable<int> ContactID { get; set; }
        public string AnswerTitle { get; set; }
        public string AnswerContent { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
    }
}
