/*
 * Plain data for an outside link: title, article URL, source page number, abstract, added date and
 * a removed flag.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_LinkOutSite
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string UrlArticle { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public Nullable<int> SourcePage { get; set; }
        public string Abstract { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
    }
}
