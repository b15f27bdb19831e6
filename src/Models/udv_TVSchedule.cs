/*
 * Plain data class for one schedule entry: an int key, an optional date, text and two optional
 * flags.
 */
using System;
namespace GarbeRel.Models
{
    public class udv_TVSchedule
    {
        public System.Int32 ScheduleID { get; set; }
        public System.Nullable<System.DateTime> DateBroadcast { get; set; }
        public System.String Description { get; set; }
        /// <summary>
        /// Each flag has three states: true, false or null.
        /// </summary>
        public System.Nullable<System.Boolean> IsRemove { get; set; }
        public System.Nullable<System.Boolean> IsActive { get; set; }
    }
}
