/*
 * Checks sign-in to the admin area. The administrator must reach the articles pages and lose
 * access after signing out, and admin pages must send visitors to the sign-in form. Accounts with
 * no group, or in another group, must be kept out of the articles pages. Test accounts are
 * inserted directly into the user, role and membership tables.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminSignInTests
    {
        /// <summary>An account (password "pw") in a new group of this name, or in none; returns its user name.</summary>
        static string Account(string group)
        {
            // Each call gets fresh Guid keys, and spaces are removed from the name.
            string roleId = Guid.NewGuid().ToString(), userId = Guid.NewGuid().ToString(), name = Site.Unique("user").Replace(" ", "");
            if (group != null)
            {
                // RoleName and LoweredRoleName both take the group name exactly as given.
                Site.Exec("INSERT INTO udv_Roles (RoleId, RoleName, LoweredRoleName) VALUES (@p0, @p1, @p1)", roleId, group);
                Site.Exec("INSERT INTO udv_UsersInRoles (UserId, RoleId) VALUES (@p0, @p1)", userId, roleId);
            }
            // The password is stored through AppHelper.PasswordHash.Hash, so signing in with "pw"
            // is checked against the stored hash.
            Site.Exec("INSERT INTO udv_Users (UserID, UserName, Password) VALUES (@p0, @p1, @p2)", userId, name, AppHelper.PasswordHash.Hash("pw"));
            // A matching row in udvaspnet_Users, with the same UserId and name, is added as well.
            Site.Exec("INSERT INTO udvaspnet_Users (UserId, UserName, LoweredUserName, IsAnonymous, LastActivityDate) VALUES (@p0, @p1, @p1, 0, '2026-01-01 00:00:00')", userId, name);
            return name;
        }

        [Fact]
        public void AdministratorSignsInReachesArticlesAndSignsOut()
        {
            var browser = Browser.Admin();
            Assert.Contains("Danh sách bài viết", browser.Get("/Articles/Index"));
            Assert.Equal("/Articles/Index", browser.Address);

            // Signing out shows the sign-in form with its Password field.
            Assert.Contains("name=\"Password\"", browser.Get("/Admin/Logout"));
            browser.Get("/Articles/Index");
            Assert.StartsWith("/Admin/Login", browser.Address);
            browser.Get("/Admin");
            Assert.StartsWith("/Admin/Login", browser.Address);
        }

        [Fact]
        public void AdminPagesAskedForWithoutSigningInLeadToTheSignInPage()
        {
            var browser = new Browser();
            // Each path is a different admin area, and each must show the sign-in form.
            foreach (var path in new[] { "/Admin", "/Articles/LoadNewsIndex", "/Memberships" })
            {
                Assert.Contains("name=\"UserName\"", browser.Get(path));
                Assert.StartsWith("/Admin/Login", browser.Address);
            }
        }

        [Fact]
        public void AnAccountWithoutAGroupIsRefused()
        {
            var browser = new Browser();
            // Sign-in stays on the form for an account with no group.
            browser.Post("/Admin/Login", "UserName", Account(null), "Password", "pw");
            Assert.Equal("/Admin/Login", browser.Address);
            browser.Get("/Articles/Index");
            Assert.StartsWith("/Admin/Login", browser.Address);
        }

        // The sign-in name is the group's RoleId: the role provider answers that group's name, so a
        // member of another group is signed in but is not let into the Administrator's pages.
        [Fact]
        public void OnlyTheAdministratorGroupOpensTheArticlesPages()
        {
            var browser = new Browser();
            browser.Post("/Admin/Login", "UserName", Account(Site.Unique("Biên tập")), "Password", "pw");
            Assert.Equal("/Admin", browser.Address);
            browser.Get("/Articles/Index");
            Assert.StartsWith("/Admin/Login", browser.Address);
        }
    }
}
