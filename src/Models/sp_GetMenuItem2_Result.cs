using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetMenuItem2: a live menu entry of one category.
    /// </summary>
    public class sp_GetMenuItem2_Result
    {
        public int MenuId { get; set; }
        public Nullable<int> CateId { get; set; }
        public Nullable<int> ParentCateId { get; set; }
        public Nullable<int> Positon { get; set; }
        public Nullable<int> DisplayOder { get; set; }
        public Nullable<bool> IsActivce { get; set; }
    }
}
