using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetLinkOutSiteIndex: a live outside link of one group.
    /// </summary>
    public class sp_GetLinkOutSiteIndex_Result
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string UrlArticle { get; set; }
        public string Abstract { get; set; }
        public Nullable<int> SourcePage { get; set; }
        public Nullable<DateTime> AddedDate { get; set; }
    }
}
