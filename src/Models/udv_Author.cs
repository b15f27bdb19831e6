/*
 * Holds an author's ID and name and the set of articles linked to that author.
 */
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public class udv_Author
    {
        public udv_Author()
        {
            // Starts as an empty set, so articles can be added without a null check.
            this.udv_Articles = new HashSet<udv_Articles>();
        }

        public int AuthorID { get; set; }
        public string AuthorName { get; set; }
        public virtual ICollection<udv_Articles> udv_Articles { get; set; }
    }
}
