/*
 * Links a CateID to a CateIDChild in one row; both are nullable, so either side may be absent.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_TestCateChildOfCateIndex_Result
    {
        public int ID { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<int> CateIDChild { get; set; }
    }
}
