/*
 * Holds a named placement with optional width and height, and the collection of udv_Advertise
 * items shown in it.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public partial class udv_PostionAdv
    {
        public udv_PostionAdv()
        {
            this.udv_Advertise = new HashSet<udv_Advertise>();
        }
    
        public int PAID { get; set; }
        public string NamePA { get; set; }
        /// <summary>
        /// Width and Height are nullable, so a placement may leave either size unset.
        /// </summary>
        public Nullable<int> Width { get; set; }
        public Nullable<int> Height { get; set; }
    
        public virtual ICollection<udv_Advertise> udv_Advertise { get; set; }
    }
}
