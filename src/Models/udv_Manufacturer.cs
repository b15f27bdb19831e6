/*
 * Plain data for one manufacturer, with contact details, ordering and active flags, and _en copies
 * of the name, address and description.
 */
namespace GarbeRel.Models
{
    using System;
    using System.Collections.Generic;

    public class udv_Manufacturer
    {
        public udv_Manufacturer()
        {
            // The empty set makes udv_Products usable right after construction, though the public
            // setter can still replace it, including with null.
            this.udv_Products = new HashSet<udv_Products>();
        }
    
        public int ManufacturerID { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerName_en { get; set; }
        public string Address { get; set; }
        public string Address_en { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string AddedBy { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
    
        public virtual ICollection<udv_Products> udv_Products { get; set; }
    }
}
