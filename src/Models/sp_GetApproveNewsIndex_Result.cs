/*
 * Holds one row's values as plain properties. ArticleID defaults to 0 when unset, and the IsVideo
 * and IsPhoto flags may be null.
 */
namespace GarbeRel.Models
{
    using System;
    
    public class sp_GetApproveNewsIndex_Result
    {
        public int ArticleID { get; set; }
        public string ImageAlt { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public Nullable<bool> IsVideo { get; set; }
        public Nullable<bool> IsPhoto { get; set; }
    }
}
