using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A message sent to the site; ViewStatus and ReplyStatus mark it read and answered.
    /// </summary>
    public class udv_Contact
    {
        public int ContactID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FullName { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public string Title { get; set; }
        public string Content1 { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<bool> ViewStatus { get; set; }
        public Nullable<bool> ReplyStatus { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    }
}
