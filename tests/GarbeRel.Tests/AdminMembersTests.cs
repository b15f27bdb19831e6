/*
 * Tests the membership admin pages for groups and user accounts against the tables behind them. A
 * group is a udv_Roles row plus a udv_Permissions row of per-feature flags. A user is a row in
 * udv_Users and in udvaspnet_Users with the same id, joined to one group in udv_UsersInRoles.
 * AddGroup and AddUser write those rows directly so each test starts from known data, and an admin
 * Browser then drives the pages. Avatar uploads go through a multipart post before the account
 * form is saved, and signing in with a fresh Browser confirms the stored password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminMembersTests
    {
        // A group (udv_Roles with its permission row, Article allowed) and its id.
        static string AddGroup(out string name)
        {
            name = Site.Unique("grp");
            // RoleId is a fresh Guid string, and the same name fills both RoleName and
            // LoweredRoleName.
            string id = Guid.NewGuid().ToString();
            Site.Exec("INSERT INTO udv_Roles (RoleId, RoleName, LoweredRoleName, Description) VALUES (@p0, @p1, @p1, 'Nhóm thử')", id, name);
            // Article 1 and Company 0 are what the edit test expects to find ticked and unticked
            // on the form.
            Site.Exec("INSERT INTO udv_Permissions (RoleId, Article, Company) VALUES (@p0, 1, 0)", id);
            return id;
        }

        static string AddUser(string roleId)
        {
            string name = Site.Unique("user").Replace(" ", ""), id = Guid.NewGuid().ToString();
            Site.Exec("INSERT INTO udv_Users (UserID, UserName, Password, Email, ImageUrl) VALUES (@p0, @p1, 'pw', 'a@b.vn', 'old.png')", id, name);
            Site.Exec("INSERT INTO udvaspnet_Users (UserId, UserName, LoweredUserName, IsAnonymous, LastActivityDate) VALUES (@p0, @p1, @p1, 0, '2026-01-01 00:00:00')", id, name);
            Site.Exec("INSERT INTO udv_UsersInRoles (UserId, RoleId) VALUES (@p0, @p1)", id, roleId);
            return name;
        }

        /// <summary>
        /// COUNT(*) comes back as a long, so the cast holds for the count queries passed in.
        /// </summary>
        static long Count(string sql, params object[] args)
        {
            return (long)Site.Scalar(sql, args);
        }

        [Fact]
        public void GroupsAreListedAndSearched()
        {
            string name;
            AddGroup(out name);
            // The search term is escaped for the query string. The group's edit link carries its
            // name with spaces written as %20, and the non-matching Administrator group must not
            // be listed.
            var page = Browser.Admin().Get("/Memberships/Index?Search=" + Uri.EscapeDataString(name));
            Assert.Contains("Nhóm thử", page);
            Assert.Contains("/Memberships/CreateGroup/" + name.Replace(" ", "%20"), page);
            Assert.DoesNotContain("Administrator", page);
        }

        [Fact]
        public void GroupIsCreatedWithItsPermissionsAndOfferedToUsers()
        {
            string name = Site.Unique("grp");
            var browser = Browser.Admin();
            Assert.Contains("name=\"nGalleryPhoto\"", browser.Get("/Memberships/GroupCreateGroup"));
            // Each permission is a checkbox named n plus the permission, with the permission name
            // as its value. Company and ChatRoom are left out here and must be stored as 0.
            browser.Post("/Memberships/GroupCreateGroup", "RoleName1", name, "Description1", "Biên tập", "nArticle", "Article", "nComment", "Comment");
            Assert.Equal("/Memberships", browser.Address);
            string id = Site.Scalar("SELECT RoleId FROM udv_Roles WHERE RoleName = @p0 AND Description = 'Biên tập'", name).ToString();
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Permissions WHERE RoleId = @p0 AND Article = 1 AND Comment = 1 AND Company = 0 AND ChatRoom = 0", id));
            // The new group is offered by id in the group list of the user form.
            Assert.Contains("<option value=\"" + id + "\">" + name + "</option>", browser.Get("/Memberships/CreateUser"));
        }

        [Fact]
        public void GroupIsEdited()
        {
            string name, id = AddGroup(out name);
            var browser = Browser.Admin();
            // The edit page is addressed by group name, not by id.
            var page = browser.Get("/Memberships/CreateGroup/" + Uri.EscapeDataString(name));
            Assert.Contains("name=\"nArticle\" value=\"Article\" checked=\"checked\"", page);
            Assert.Contains("name=\"nCompany\" value=\"Company\" />", page);
            browser.Post("/Memberships/CreateGroup/" + Uri.EscapeDataString(name), "RoleName", name, "Description", "Đã sửa", "nArticle", "Article", "nCompany", "Company");
            Assert.Equal("/Memberships", browser.Address);
            Assert.Equal("Đã sửa", Site.Scalar("SELECT Description FROM udv_Roles WHERE RoleId = @p0", id));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Permissions WHERE RoleId = @p0 AND Article = 1 AND Company = 1", id));
            // A box left unticked takes the permission away.
            browser.Post("/Memberships/CreateGroup/" + Uri.EscapeDataString(name), "RoleName", name, "Description", "Đã sửa", "nCompany", "Company");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Permissions WHERE RoleId = @p0 AND Article = 0 AND Company = 1", id));
        }

        [Fact]
        public void UnusedGroupsAreDeletedButAGroupInUseIsKept()
        {
            string a, b, used;
            string idA = AddGroup(out a), idB = AddGroup(out b), idUsed = AddGroup(out used);
            AddUser(idUsed);
            var browser = Browser.Admin();
            // DeleteManager takes group names as repeated chkId values and removes both the role
            // and its permission row.
            browser.Post("/Memberships/DeleteManager", "chkId", a, "chkId", b);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udv_Roles WHERE RoleId IN (@p0, @p1)", idA, idB));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udv_Permissions WHERE RoleId IN (@p0, @p1)", idA, idB));
            // A group that still has a member stays, along with its permissions.
            browser.Post("/Memberships/DeleteManager", "chkId", used);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Roles WHERE RoleId = @p0", idUsed));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Permissions WHERE RoleId = @p0", idUsed));
        }

        // Uploads an avatar on the account form at path and returns its stored name, checking the file.
        static string UploadAvatar(Browser browser, string path, string roleId, params string[] fields)
        {
            // Combines the caller's fields, the group choice, a file field pointing at the part
            // named face.png, and the UploadImage command, which stores the picture instead of
            // saving the account.
            var form = new List<string>(fields) { "dropdownDanhMuc", roleId, "file", "@file:face.png", "Command", "UploadImage" };
            var page = browser.PostMultipart(path, new Dictionary<string, byte[]> { { "face.png", Site.Image("face.png") } }, form.ToArray());
            // The page shows the stored file as face_ followed by digits. That file must exist
            // under UserUpload/Avatars, and the page is passed as the failure message.
            string avatar = Regex.Match(page, "/UserUpload/Avatars/(face_\\d+\\.png)").Groups[1].Value;
            Assert.True(File.Exists(Site.PathOf("UserUpload/Avatars/" + avatar)), page);
            return avatar;
        }

        [Fact]
        public void UserIsCreatedWithAnAvatarInAGroupAndSignsIn()
        {
            string group, roleId = AddGroup(out group), name = Site.Unique("user").Replace(" ", "");
            var browser = Browser.Admin();
            // The avatar is uploaded first. The save below sends no file, yet the stored ImageUrl
            // must match this name, so the page must hold on to the upload between posts.
            string avatar = UploadAvatar(browser, "/Memberships/CreateUser", roleId, "UserName1", name);
            var page = browser.Post("/Memberships/CreateUser", "UserName1", name, "Password1", "mk123", "matKhau2", "mk123", "Email1", "u@b.vn",
                "FirstName1", "Lê", "LasttName1", "An", "Phone1", "0901", "dropdownDanhMuc", roleId, "Command", "Lưu tài khoản");
            Assert.Equal("/Memberships/ManageUsers", browser.Address);
            Assert.Contains(name, page);
            string id = Site.Scalar("SELECT UserID FROM udv_Users WHERE UserName = @p0 AND ImageUrl = @p1 AND Email = 'u@b.vn'", name, avatar).ToString();
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_UsersInRoles WHERE UserId = @p0 AND RoleId = @p1", id, roleId));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udvaspnet_Users WHERE UserId = @p0", id));
            // The stored password must differ from the typed one.
            Assert.NotEqual("mk123", Site.Scalar("SELECT Password FROM udv_Users WHERE UserID = @p0", id));

            var user = new Browser();
            // Signing in with the typed password lands on /Admin.
            user.Post("/Admin/Login", "UserName", name, "Password", "mk123");
            Assert.Equal("/Admin", user.Address);

            // The next account opened in the same session gets no avatar of the last one, and an
            // empty user name makes none.
            browser.Get("/Memberships/CreateUser");
            string next = Site.Unique("user").Replace(" ", "");
            foreach (string userName in new[] { "", next })
                browser.Post("/Memberships/CreateUser", "UserName1", userName, "Password1", "mk", "matKhau2", "mk", "Email1", "n@b.vn",
                    "FirstName1", "Lê", "LasttName1", "Bình", "Phone1", "0902", "dropdownDanhMuc", roleId, "Command", "Lưu tài khoản");
            // Any row with this email other than next would have come from the empty-name post; IS
            // NOT also matches a null UserName.
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udv_Users WHERE Email = 'n@b.vn' AND UserName IS NOT @p0", next));
            Assert.Null(Site.Scalar("SELECT ImageUrl FROM udv_Users WHERE UserName = @p0", next));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_Users WHERE UserName = @p0", next));
        }

        [Fact]
        public void UserIsEditedAndKeepsTheAvatarUploadedForIt()
        {
            string a, b, roleA = AddGroup(out a), roleB = AddGroup(out b), name = AddUser(roleA);
            var browser = Browser.Admin();
            string path = "/Memberships/CreateUserEdit/" + name;
            Assert.Contains("value=\"a@b.vn\"", browser.Get(path));
            string avatar = UploadAvatar(browser, path, roleA, "UserName1", name);
            // Moves the user from roleA to roleB, with FirstName1, LasttName1 and Phone1 posted
            // empty.
            string[] save = { "UserName1", name, "Password1", "moi", "Email1", "moi@b.vn", "FirstName1", "", "LasttName1", "", "Phone1", "",
                "dropdownDanhMuc", roleB, "Command", "Lưu tài khoản" };
            browser.Post(path, save);
            Assert.Equal("/Memberships/ManageUsers", browser.Address);
            string id = Site.Scalar("SELECT UserID FROM udv_Users WHERE UserName = @p0 AND Email = 'moi@b.vn' AND ImageUrl = @p1", name, avatar).ToString();
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_UsersInRoles WHERE UserId = @p0 AND RoleId = @p1", id, roleB));
            // Exactly one membership remains, so the old group was replaced rather than added to.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM udv_UsersInRoles WHERE UserId = @p0", id));

            // Saved again with the password box left empty, the account keeps its password "moi".
            browser.Get(path);
            // save[3] is the value of Password1.
            save[3] = "";
            browser.Post(path, save);
            // The second save keeps the avatar even though no upload came before it.
            Assert.Equal(avatar, Site.Scalar("SELECT ImageUrl FROM udv_Users WHERE UserID = @p0", id));
            var user = new Browser();
            user.Post("/Admin/Login", "UserName", name, "Password", "moi");
            Assert.Equal("/Admin", user.Address);
        }

        [Fact]
        public void UsersAreListedAndDeleted()
        {
            string group, roleId = AddGroup(out group), name = AddUser(roleId);
            var browser = Browser.Admin();
            var page = browser.Get("/Memberships/ManageUsers");
            Assert.Contains("name=\"chkId\" value=\"" + name + "\"", page);
            Assert.Contains("/Memberships/CreateUserEdit/" + name, page);
            // Delete addresses users by name and removes them from all three tables.
            browser.Post("/Memberships/Delete", "chkId", name);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udv_Users WHERE UserName = @p0", name));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udvaspnet_Users WHERE UserName = @p0", name));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM udv_UsersInRoles WHERE RoleId = @p0", roleId));
        }

        [Fact]
        public void GroupAndPasswordPagesRender()
        {
            var browser = Browser.Admin();
            Assert.Contains("<h2>Phân quyền</h2>", browser.Get("/Memberships/ManagerGroups"));
            // Posting the groups page redirects to the user list.
            browser.Post("/Memberships/ManagerGroups");
            Assert.Equal("/Memberships/ManageUsers", browser.Address);
            Assert.Contains("<h2>Đổi mật khẩu</h2>", browser.Get("/Memberships/ChangePassword"));
            Assert.Contains("<h2>Cấp lại mật khẩu</h2>", browser.Get("/Memberships/ResetPassword"));
        }
    }
}
