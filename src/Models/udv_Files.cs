/*
 * Holds one file record as plain data with no behavior: its location, descriptive and meta text,
 * counters and flags, and references to the owning user and category objects.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_Files
    {
        public int FileID { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<int> CateID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        /// <summary>
        /// The size is a nullable double, so a missing size stays distinct from zero.
        /// </summary>
        public Nullable<double> FileSize { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// TotalViews and TotalDown are nullable, and null plus one stays null in C#, so an
        /// increment must first replace null with zero.
        /// </summary>
        public Nullable<int> TotalViews { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsTop { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public Nullable<int> TotalDown { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public string MetaKeywork { get; set; }
        public string MetaDescription { get; set; }
        public string UnitsDistribute { get; set; }
        public string Abstract { get; set; }
    
        public virtual aspnet_Users aspnet_Users { get; set; }
        public virtual udv_Categories udv_Categories { get; set; }
    }
}
