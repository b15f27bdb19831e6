/*
 * Holds one dated entry with a description and two nullable flags, IsRemove and IsActive.
 */
using System;

namespace GarbeRel.Models
{
    public partial class udv_PowerCutSchedule
    {
        public int ScheduleID { get; set; }
        public Nullable<System.DateTime> DateCut { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public Nullable<bool> IsActive { get; set; }
    }
}
