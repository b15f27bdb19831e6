using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetPositionNewIndex: a home-page box position and its name.
    /// </summary>
    public class sp_GetPositionNewIndex_Result
    {
        public int PostionID { get; set; }
        public string Name { get; set; }
    }
}
