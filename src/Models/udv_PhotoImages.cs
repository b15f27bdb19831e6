/*
 * Holds one image file of a photo entry: its URL, alt text and description, tied to its parent
 * photo by a nullable PhotoID.
 */
using System;

namespace GarbeRel.Models
{
    public partial class udv_PhotoImages
    {
        public int ImageID { get; set; }
        public Nullable<int> PhotoID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public string Description { get; set; }
    
        public virtual udv_Photos udv_Photos { get; set; }
    }
}
