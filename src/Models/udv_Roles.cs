/*
 * Plain data holder for a role: its Guid key, name, lowered name and description.
 */
using System;
using System.Web;

namespace GarbeRel.Models
{
    public class udv_Roles
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
        public string LoweredRoleName { get; set; }
        public string Description { get; set; }
    }
}
