using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A classified ad posted by a visitor; it shows once IsActive is set. IsRemove true means
    /// live, false deleted.
    /// </summary>
    public class udv_RaoVat
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Description { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<int> ProvinceID { get; set; }
        public string ImageUrl { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public Nullable<bool> IsRemove { get; set; }
        public Nullable<bool> IsActive { get; set; }
    }
}
