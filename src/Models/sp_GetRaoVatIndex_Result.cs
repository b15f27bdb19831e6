using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetRaoVatIndex: one of the newest approved classified ads, RN its rank.
    /// </summary>
    public class sp_GetRaoVatIndex_Result
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
