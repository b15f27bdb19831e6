using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A group as the user forms offer it: the database serves it as a view over udv_Roles.
    /// </summary>
    public class aspnet_Roles
    {
        public System.Guid RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
