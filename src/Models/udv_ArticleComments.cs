using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A reader's comment on an article; it is listed once IsActive is true.
    /// </summary>
    public class udv_ArticleComments
    {
        public int CommentID { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<int> ArticleID { get; set; }
        public string Title { get; set; }
        public Nullable<int> Levels { get; set; }
        public string Comment { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public string AddedBy { get; set; }
    }
}
