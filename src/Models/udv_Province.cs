using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A province, offered on the classified and job ad forms.
    /// </summary>
    public class udv_Province
    {
        public int ProvinceID { get; set; }
        public string ProvinceName { get; set; }
    }
}
