using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetTotalSearchResult: how many articles match the search, and how long counting them took (TimeQuery, in milliseconds).
    /// </summary>
    public class sp_GetTotalSearchResult_Result
    {
        public Nullable<int> TotalRecord { get; set; }
        public Nullable<float> TimeQuery { get; set; }
    }
}
