/*
 * Pairs one user Guid with one role Guid, with no other data.
 */
using System;
namespace GarbeRel.Models
{
    public class udv_UsersInRoles
    {
        public System.Guid UserId { get; set; }
        public System.Guid RoleId { get; set; }
    }
}
