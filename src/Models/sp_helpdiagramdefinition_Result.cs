/*
 * Returns a nullable version number together with the raw definition bytes as one row.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_helpdiagramdefinition_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
}
