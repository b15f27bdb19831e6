/*
 * Holds one comment on a photo: its author's user ID, the photo ID, a title, a level, text, an
 * order for display, an active flag and audit fields, with references to the user and photo
 * objects.
 */
using System;

namespace GarbeRel.Models
{
    public partial class udv_PhotoComments
    {
        public int CommentID { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<int> PhotoID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Levels and DisplayOrder are nullable ints. Any nesting or sorting they drive is done by
        /// code outside this class.
        /// </summary>
        public Nullable<int> Levels { get; set; }
        public string Comment { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public string AddedBy { get; set; }
    
        public virtual aspnet_Users aspnet_Users { get; set; }
        public virtual udv_Photos udv_Photos { get; set; }
    }
}
