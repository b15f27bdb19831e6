using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A royalty rank: an article with this RankID earns Royalty.
    /// </summary>
    public class udv_RankArticles
    {
        public int RankID { get; set; }
        public string RankName { get; set; }
        public Nullable<int> Royalty { get; set; }
    }
}
