using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// Form model of a new group.
    /// </summary>
    public class TaoNhomQuyenModel
    {
        public string RoleName1 { get; set; }
        public string Description1 { get; set; }
    }
}
