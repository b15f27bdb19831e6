/*
 * Plain data for one land price entry by district, decision and year, with active, removed and
 * ordering flags; Year is kept as text rather than a number.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_LandPrice
    {
        public int ID { get; set; }
        public string District { get; set; }
        public string Decision { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public string Year { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> DisplayOder { get; set; }
        public string Title { get; set; }
    }
}
