using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetNewVideo: one of the newest active videos, RN its rank.
    /// </summary>
    public class sp_GetNewVideo_Result
    {
        public int VideoID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FileURL { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<DateTime> AddedDate { get; set; }
        public Nullable<int> TotalViews { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
