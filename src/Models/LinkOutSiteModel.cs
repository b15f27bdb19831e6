/*
 * Holds one record of outside links: a title and article URL for each of four sources, an abstract
 * for one of them, a removal flag, a source page number and the date added.
 */
using System;
using System.Web;

namespace GarbeRel.Models
{
    public class LinkOutSiteModel
    {
        public int ID { get; set; }

        public string TitleFB { get; set; }

        public string UrlArticleFB { get; set; }

        public string TitleTT { get; set; }

        public string UrlArticleTT { get; set; }

        public string TitleYT { get; set; }

        public string UrlArticleYT { get; set; }

        public string TitleTTMT { get; set; }

        public string AbstractTTMT { get; set; }

        public string UrlArticleTTMT { get; set; }

        public bool IsRemove { get; set; }

        public int SourcePage { get; set; }

        public DateTime AddedDate { get; set; }
    }
}
