/*
 * Holds a named position and the collection of udv_BoxNewIndex items assigned to it.
 */
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public partial class udv_PositionNewIndex
    {
        public udv_PositionNewIndex()
        {
            // The collection starts empty, so adding items needs no null check.
            this.udv_BoxNewIndex = new HashSet<udv_BoxNewIndex>();
        }
    
        public int PostionID { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<udv_BoxNewIndex> udv_BoxNewIndex { get; set; }
    }
}
