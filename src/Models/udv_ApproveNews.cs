using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// An article placed on the home page: PostionID 1 is the slide, 2 the events row and 3 the
    /// highlighted events. IsRemove 1 is live, 0 removed.
    /// </summary>
    public class udv_ApproveNews
    {
        public int ID { get; set; }
        public Nullable<int> ArticleID { get; set; }
        public Nullable<int> PostionID { get; set; }
        public Nullable<int> DisplayOder { get; set; }
        public Nullable<int> IsRemove { get; set; }
    }
}
