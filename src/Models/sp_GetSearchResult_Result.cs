using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetSearchResult: a published article that matches the search, RN its rank.
    /// </summary>
    public class sp_GetSearchResult_Result
    {
        public int ArticleID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public int CateID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<DateTime> ReleaseDate { get; set; }
        public DateTime AddedDate { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
