/*
 * Plain data for one categorized image that carries its title and description twice, in a base
 * field and an _en field, with no logic linking the two.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_Images
    {
        public int ImageID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
    
        public virtual udv_Categories udv_Categories { get; set; }
    }
}
