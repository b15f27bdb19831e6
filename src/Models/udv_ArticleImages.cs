using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// One photo of an article's album.
    /// </summary>
    public class udv_ArticleImages
    {
        public int ImageID { get; set; }
        public Nullable<int> ArticleID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
    }
}
