/*
 * Entity holding one record's text, contact details, nullable flags and date, with nullable
 * CarrerID and ProvinceID keys.
 */
namespace GarbeRel.Models
{
    using System;

    public class udv_ViecLam
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Description { get; set; }
        public Nullable<int> CarrerID { get; set; }
        public string Employee { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Both flags are nullable, so code reading them must handle null as well as true and
        /// false.
        /// </summary>
        public Nullable<bool> IsRemove { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> AddedDate { get; set; }
        public string ImageUrl { get; set; }
        public Nullable<int> ProvinceID { get; set; }
    
        /// <summary>
        /// Navigation properties matching CarrerID and ProvinceID.
        /// </summary>
        public virtual udv_Carrer udv_Carrer { get; set; }
        public virtual udv_Province udv_Province { get; set; }
    }
}
