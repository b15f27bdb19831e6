/*
 * Holds a named record with a nullable IsRemove flag and the set of udv_ViecLam entries linked to
 * it.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public class udv_Carrer
    {
        public udv_Carrer()
        {
            // Starts as an empty set, so entries can be added without a null check.
            this.udv_ViecLam = new HashSet<udv_ViecLam>();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public virtual ICollection<udv_ViecLam> udv_ViecLam { get; set; }
    }
}
