using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Row shape of sp_GetMenuIndex: a live, active menu entry with its category's title.
    /// </summary>
    public class sp_GetMenuIndex_Result
    {
        public int MenuId { get; set; }
        public Nullable<int> CateId { get; set; }
        public Nullable<int> ParentCateId { get; set; }
        public string Title { get; set; }
        public Nullable<int> Positon { get; set; }
        public Nullable<int> DisplayOder { get; set; }
    }
}
