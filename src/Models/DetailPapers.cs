/*
 * Holds one image of a paper, with an optional paper id and number, and its linked NewPaper.
 */
using System;


namespace GarbeRel.Models
{
    public  class DetailPapers
    {
        public int DetailId { get; set; }
        public Nullable<int> idPaper { get; set; }
        public Nullable<int> Number { get; set; }
        public string ImageUrl { get; set; }
        public virtual NewPaper NewPaper { get; set; }
    }
}
