/*
 * Plain data class for one comment on a video, with optional user and video ids, text, ordering
 * and audit fields, plus links to both related objects.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_VideoComments
    {
        public int CommentID { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<int> VideoID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Levels and DisplayOrder are nullable ints, and no range is enforced here.
        /// </summary>
        public Nullable<int> Levels { get; set; }
        public string Comment { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public string AddedBy { get; set; }
    
        /// <summary>
        /// Both navigation properties are virtual so a derived proxy can override them, and nothing
        /// here keeps them matched to UserID and VideoID.
        /// </summary>
        public virtual aspnet_Users aspnet_Users { get; set; }
        public virtual udv_Videos udv_Videos { get; set; }
    }
}
