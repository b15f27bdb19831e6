/*
 * Holds a photo entry that belongs to an article and groups its image files and comments in two
 * collections.
 */
using System;
using System.Collections.Generic;

namespace GarbeRel.Models
{
    public partial class udv_Photos
    {
        /// <summary>
        /// Both collections start empty, so adding images or comments never meets a null
        /// collection.
        /// </summary>
        public udv_Photos()
        {
            this.udv_PhotoComments = new HashSet<udv_PhotoComments>();
            this.udv_PhotoImages = new HashSet<udv_PhotoImages>();
        }
    
        public int PhotoID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// ArticleID is a non-nullable int, unlike the other foreign keys. A new photo therefore
        /// carries 0 until it is set.
        /// </summary>
        public int ArticleID { get; set; }
        public Nullable<int> StatusID { get; set; }
    
        public virtual udv_Articles udv_Articles { get; set; }
        public virtual ICollection<udv_PhotoComments> udv_PhotoComments { get; set; }
        public virtual ICollection<udv_PhotoImages> udv_PhotoImages { get; set; }
    }
}
