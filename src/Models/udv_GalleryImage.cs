/*
 * Plain data for one gallery image: its URL, alt text, title, description and ordering flags, plus
 * a reference to its gallery category object.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_GalleryImage
    {
        public int ImageID { get; set; }
        public Nullable<int> GalleryID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsTop { get; set; }
    
        public virtual udv_CateGalleryImage udv_CateGalleryImage { get; set; }
    }
}
