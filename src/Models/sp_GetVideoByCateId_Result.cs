/*
 * Holds one row of video data as a partial class of plain settable properties with no logic, so
 * another partial part can add members without editing these. Every value-type column except
 * VideoID is Nullable, so readers must check HasValue or supply a default before using it.
 */
using System;

namespace GarbeRel.Models
{
    
    public partial class sp_GetVideoByCateId_Result
    {
        /// <summary>
        /// VideoID is the only non-nullable value here, so an unset row reads 0 rather than null.
        /// </summary>
        public int VideoID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        public Nullable<double> FileSize { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<int> TotalViews { get; set; }
        public Nullable<int> TotalRating { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public Nullable<long> RN { get; set; }
    }
}
