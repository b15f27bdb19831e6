using System;
using System.Linq;
using System.Web.Security;
using GarbeRel.Models;

namespace GarbeRel.AppHelper
{
    /// <summary>
    /// The site's groups as ASP.NET roles, for [Authorize(Roles = ...)] and Roles.GetRolesForUser.
    /// Sign-in stores the group's RoleId as the forms-authentication name, so a name that is a
    /// Guid answers that group's name; any other name is a user name and answers the user's groups.
    /// </summary>
    public class SiteRoleProvider : RoleProvider
    {
        public override string ApplicationName { get; set; }

        public override string[] GetRolesForUser(string username)
        {
            var sdl = new GarbeRelEntities();
            Guid roleId;
            if (Guid.TryParse(username, out roleId))
                return sdl.udv_Roles.Where(r => r.RoleId == roleId).Select(r => r.RoleName).ToArray();
            return (from u in sdl.udv_Users
                    join ur in sdl.udv_UsersInRoles on u.UserID equals ur.UserId
                    join r in sdl.udv_Roles on ur.RoleId equals r.RoleId
                    where u.UserName == username
                    select r.RoleName).ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return GetRolesForUser(username).Contains(roleName, StringComparer.OrdinalIgnoreCase);
        }

        // Groups are created and filled on the site's own pages, not through the role API.
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override void CreateRole(string roleName) { throw new NotSupportedException(); }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
        public override string[] GetAllRoles() { throw new NotSupportedException(); }
        public override string[] GetUsersInRole(string roleName) { throw new NotSupportedException(); }
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
        public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
    }
}
