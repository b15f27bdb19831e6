/*
 * Carries one record of display-related values as plain settable properties, with no logic,
 * validation or defaults beyond those of the C# types.
 */
namespace GarbeRel.Models
{
    using System;
    
    public class sp_GetAdvertisingDisplay_Result
    {
        public int AdvID { get; set; }
        public string AdvName { get; set; }
        public string AdvName_en { get; set; }
        /// <summary>
        /// Width and height are nullable, so any code that sizes output from them must handle null
        /// as well as zero.
        /// </summary>
        public Nullable<int> AdvWidth { get; set; }
        public Nullable<int> AdvHeight { get; set; }
        public Nullable<int> CateID { get; set; }
        public string AdvURL { get; set; }
        public string AdvLink { get; set; }
        public string AddedBy { get; set; }
        /// <summary>
        /// All four date fields are nullable DateTime, and a comparison such as ReleaseDate &lt;=
        /// now gives false when the value is null.
        /// </summary>
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public Nullable<System.DateTime> ReleaseDate { get; set; }
        public Nullable<System.DateTime> ExpireDate { get; set; }
        public Nullable<bool> IsFlash { get; set; }
        public Nullable<bool> IsCode { get; set; }
        public Nullable<int> Position { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> ClickCount { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }
}
