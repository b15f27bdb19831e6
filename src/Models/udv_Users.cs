/*
 * Plain data class with a Guid key, contact, address and company text fields, nullable region ids,
 * audit fields and two optional flags for one user record.
 */
using System;
namespace GarbeRel.Models
{
    public class udv_Users
    {
        public System.Guid UserID { get; set; }
        public System.String UserName { get; set; }
        /// <summary>
        /// Held as an ordinary string, and this class does no hashing or checking of its own.
        /// </summary>
        public System.String Password { get; set; }
        public System.String FirstName { get; set; }
        public System.String LastName { get; set; }
        public System.String Gender { get; set; }
        /// <summary>
        /// A string, not a DateTime, so this class neither parses nor checks the date format.
        /// </summary>
        public System.String BirthDay { get; set; }
        public System.String Address { get; set; }
        public System.String Email { get; set; }
        public System.String Phone { get; set; }
        public System.String Mobile { get; set; }
        public System.String Fax { get; set; }
        /// <summary>
        /// Bare nullable ids with no navigation property here, so any lookup of the related records
        /// happens outside this class.
        /// </summary>
        public System.Nullable<System.Int32> ProvinceID { get; set; }
        public System.Nullable<System.Int32> CountryID { get; set; }
        public System.String PostalCode { get; set; }
        public System.String Company { get; set; }
        public System.String CompanyDescription { get; set; }
        public System.String EmployeesSize { get; set; }
        public System.String ImageUrl { get; set; }
        public System.String Website { get; set; }
        public System.Nullable<System.DateTime> AddedDate { get; set; }
        public System.String AddedBy { get; set; }
        /// <summary>
        /// Nullable, so each flag has three states, and callers must decide how to treat null.
        /// </summary>
        public System.Nullable<System.Boolean> IsActive { get; set; }
        public System.Nullable<System.Boolean> Visible { get; set; }
    }
}
