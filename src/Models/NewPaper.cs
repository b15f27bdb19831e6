/*
 * Entity for a paper row: ID, nullable number, image URL and alt text, active and removed flags
 * and a date, with its DetailPapers collection, which the constructor starts as an empty HashSet.
 */
namespace GarbeRel.Models
{
    using System;
    using System.Collections.Generic;
    
    public class NewPaper
    {
        public NewPaper()
        {
            this.DetailPapers = new HashSet<DetailPapers>();
        }
    
        public int idPaper { get; set; }
        public Nullable<int> Number { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    
        public virtual ICollection<DetailPapers> DetailPapers { get; set; }
    }
}
