/*
 * Holds one advertisement together with its customer's contact fields. The admin tests expect the
 * saved ad to keep the uploaded file's stored name, its dd/MM/yyyy form dates and its slot number;
 * slot 6 is the footer, which the public download page shows.
 */
using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// An advertisement with its customer's contact fields; Position is the udv_PostionAdv slot.
    /// </summary>
    public class udv_Advertise
    {
        public int AdvID { get; set; }
        public string AdvName { get; set; }
        public string AdvName_en { get; set; }
        public Nullable<int> AdvWidth { get; set; }
        public Nullable<int> AdvHeight { get; set; }
        public Nullable<int> CateID { get; set; }
        /// <summary>
        /// The stored file name only, as UserUpload/Advertisings/&lt;AdvURL&gt;; the tests compare
        /// it with the name the upload step echoes back.
        /// </summary>
        public string AdvURL { get; set; }
        public string AdvLink { get; set; }
        public string AddedBy { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<System.DateTime> ExpireDate { get; set; }
        public Nullable<bool> IsFlash { get; set; }
        public Nullable<bool> IsCode { get; set; }
        /// <summary>
        /// Slot number of the udv_PostionAdv row below, for example 2 for the left slot and 6 for
        /// the footer in the tests.
        /// </summary>
        public Nullable<int> Position { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> ClickCount { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Navigation to the slot row that Position points at.
        /// </summary>
        public virtual udv_PostionAdv udv_PostionAdv { get; set; }
    }
}
