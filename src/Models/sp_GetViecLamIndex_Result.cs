/*
 * Holds one row with a non-nullable integer ID, a Title and a nullable long RN, with no logic.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_GetViecLamIndex_Result
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
