/*
 * Pairs a code and a name with their linked scores; the constructor starts an empty set, so a new
 * instance never has a null collection.
 */
namespace GarbeRel.Models
{
    using System.Collections.Generic;

    public class udv_MaTruong
    {
        public udv_MaTruong()
        {
            this.udv_Scores = new HashSet<udv_Scores>();
        }
    
        public string maTruong { get; set; }
        public string tenTruong { get; set; }
    
        public virtual ICollection<udv_Scores> udv_Scores { get; set; }
    }
}
