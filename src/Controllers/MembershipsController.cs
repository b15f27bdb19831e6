/*
 * Administrator-only MVC controller for managing site accounts and role groups through an Entity
 * Framework context. The user actions write three linked tables: an aspnet-style user row, a
 * profile row with a hashed password, and a user-in-role link. The group actions write a role row
 * plus one row of per-module boolean permission flags. Avatar uploads go through
 * UploadFileToServer, which leaves the saved file name in Session["hinhAnhUser1"]; the create and
 * edit saves read it from there. The edit and group-update POSTs also depend on ids that their GET
 * actions put in session ("idUser", "roleId"), so each GET must run before its POST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

using GarbeRel.Models;
using GarbeRel.AppHelper;
using System.IO;

namespace GarbeRel.Controllers
{
    /// <summary>
    /// The role filter applies to every action in the class, the GET forms included.
    /// </summary>
    [Authorize(Roles = "Administrator")]
    public class MembershipsController : BaseController
    {

        /// <summary>
        /// One context per controller instance, shared by all actions and helpers. Queries and
        /// SaveChanges calls across a request all run against this same context.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Instance-level user entity. UploadFileToServer and the edit POST assign to it, while the
        /// create POST declares a local variable of the same name that hides it.
        /// </summary>
        udv_Users udvUser = new udv_Users();

        /// <summary>
        /// Lists role groups one page at a time, filtered by Search. It gets the total match count
        /// first, sets up paging from it, and fetches rows only when that count is positive.
        /// </summary>
        public ActionResult Index(int? id, string Search)
        {
            // This local is never read by the rest of the method.
            udv_Roles udvRole = new udv_Roles();
            // khởi tạo trang đầu tiên cho phân trang
            int page = (id ?? 0);
            // A missing id or id 0 both become page 1. For example, /Index/3 gives page 3, while
            // /Index gives page 1.
            if (page == 0) page = 1;
            // khởi tạo remote helper
            RoleModel remoteRole = new RoleModel();
            // Khởi tạo tổng số các bài viết
            int totalSearch = remoteRole.GetTotalSearch(Search);
            // Truyền giá trị parameter khi muốn filter table
            string param = "?Search=" + Search;
            // Khởi tạo paging handling
            PagingController(Url.Action("Index/"), totalSearch, page, param);
            // Khởi tạo object list data        
            var roles = new List<udv_Roles>();
            // With no matches the fetch is skipped and the view gets an empty list rather than
            // null.
            if (totalSearch > 0)
            {
                // start and offset are inherited members, read here after PagingController has
                // been called with the total and the page number.
                roles = remoteRole.GetListSearch(start, offset, Search);
            }
            // Echoes the search text back so the view can refill its search box.
            ViewData["search"] = Search;
            return View("Index", roles);
        }


        /// <summary>
        /// Clearing the avatar key means a new account starts with no image unless an upload
        /// happens on this form.
        /// </summary>
        public ActionResult CreateUser()
        {
            Session["hinhAnhUser1"] = null;
            // The role list feeds the group dropdown. It is loaded on every path because each
            // return shows the same form again.
            ViewBag.aspnet_Roles = sdl.aspnet_Roles.OrderBy(d => d.RoleName).ToList();
            return View();
        }

        /// <summary>
        /// One form posts here for two jobs, chosen by the Command value: "UploadImage" stores an
        /// avatar and shows the form again, and "Lưu tài khoản" creates the account.
        /// ValidateInput(false) turns off request validation for the whole post.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CreateUser(PhanQuyenModel userModel, string Command, Guid dropdownDanhMuc, FormCollection collection)
        {
            // Any exception, including Equals on a null Command or a failed SaveChanges, falls
            // through to the catch and returns the bare view.
            try
            {
                // Loaded before the checks below so that the early returns still have dropdown
                // data.
                ViewBag.aspnet_Roles = sdl.aspnet_Roles.OrderBy(d => d.RoleName).ToList();
                //kiểm tra mật khảu
                if (userModel.Password1 != collection["matKhau2"])
                {
                    // The confirmation check runs before the Command test, so a mismatch also
                    // blocks an image upload.
                    ViewBag.KiemTraMatKhau = "Mật khẩu của bạn không đúng";
                    // The form is shown again without the model, so the view gets no model object
                    // on this path.
                    return View("CreateUser");
                }
                // A save with a missing user name, password or email shows the form again with no
                // message set.
                if (Command.Equals("Lưu tài khoản") && (string.IsNullOrEmpty(userModel.UserName1) || string.IsNullOrEmpty(userModel.Password1) || string.IsNullOrEmpty(userModel.Email1)))
                {
                    // Nothing has been written to the database yet at this point.
                    return View("CreateUser");
                }
                // Each SaveChanges below commits on its own. If a later step throws, the rows
                // saved by earlier steps stay in the database.
                if (Command.Equals("Lưu tài khoản"))
                {
                    // A fresh local that hides the instance field. The id created here is shared
                    // by all three rows.
                    udv_Users udvUser = new udv_Users();
                    // The aspnet row, the profile row and the role link all use this Guid as their
                    // user id.
                    udvUser.UserID = Guid.NewGuid();
                    //tạo aspnet users
                    udvaspnet_Users aspnetUser = new udvaspnet_Users();
                    // The aspnet user row is saved first, before the profile row below.
                    aspnetUser.UserId = udvUser.UserID;
                    aspnetUser.UserName = userModel.UserName1;
                    // LoweredUserName is set to the name exactly as typed, without lowercasing it.
                    aspnetUser.LoweredUserName = userModel.UserName1;
                    // Created accounts are always marked as not anonymous.
                    aspnetUser.IsAnonymous = false;
                    // Uses server local time, as does AddedDate below.
                    aspnetUser.LastActivityDate = DateTime.Now;
                    //thêm vào bảng udvaspnet_Users
                    sdl.udvaspnet_Users.Add(aspnetUser);
                    //thực thi aspnet users
                    sdl.SaveChanges();

                    // gán giá trị trên form cho biến
                    udvUser.UserName = userModel.UserName1;
                    // Only the hash is stored. The plain password is kept nowhere.
                    udvUser.Password = PasswordHash.Hash(userModel.Password1);
                    udvUser.Email = userModel.Email1;
                    udvUser.LastName = userModel.LasttName1;
                    udvUser.FirstName = userModel.FirstName1;
                    udvUser.Phone = userModel.Phone1;
                    udvUser.AddedDate = DateTime.Now;
                    // Takes the file name saved by an earlier UploadImage post in this session.
                    // CreateUser GET clears this key, so without an upload it is null.
                    udvUser.ImageUrl = (string)Session["hinhAnhUser1"];

                    //thêm vào table TableUsers
                    sdl.udv_Users.Add(udvUser);
                    //cập nhật CSDL
                    sdl.SaveChanges();

                    // khởi tạo giá trị cho bảng Roles và Users VÀO bảng UsersInRoles
                    udv_UsersInRoles usersInrole = new udv_UsersInRoles();
                    // Exactly one role link is created, using the Guid picked in the dropdown. The
                    // Guid is not checked against the role table here.
                    usersInrole.UserId = udvUser.UserID;
                    // dropdownDanhMuc is a non-nullable Guid parameter, so the post must carry a
                    // value for it.
                    usersInrole.RoleId = dropdownDanhMuc;
                    //thêm vào bảng udv_UsersInRoles
                    sdl.udv_UsersInRoles.Add(usersInrole);
                    //thực thi lệnh
                    sdl.SaveChanges();

                    //View các nhóm người dùng
                    return RedirectToAction("ManageUsers", "Memberships");
                }

                else if (Command.Equals("UploadImage"))
                {
                    // Stores the file and updates the session key. The form comes back so the user
                    // can fill in the rest and then save.
                    UploadFileToServer();
                    // As with the other early returns, the form is shown again without a model.
                    return View("CreateUser");
                }
                // Reached when Command matches neither known value. Nothing is saved.
                return View();
            }
            catch
            {
                // The exception is swallowed with no message in ViewBag, so the user only sees the
                // form again.
                return View();
            }
        }

        /// <summary>
        /// Joins the user's role links to the role table and returns the role names joined with no
        /// separator. For example, roles "Editor" and "Viewer" give "EditorViewer"; with no roles
        /// the result is empty.
        /// </summary>
        private string GetAllRole(Guid userId)
        {
            // selected hiển thị nhóm theo User
            string role = string.Empty;
            // ToArray runs the query right away, so the loop below works on data already in
            // memory.
            var roleNames = sdl.udv_UsersInRoles.Join(sdl.udv_Roles, p => p.RoleId, c => c.RoleId, (p, c) => new { p, c }).Where(h => h.p.UserId.Equals(userId)).Select(h => h.c.RoleName).ToArray<string>();
            foreach (var item in roleNames)
            {
                role += item;
            }
            return role;
        }

        /// <summary>
        /// Deletes accounts by user name; each posted checkbox value is treated as a UserName.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(string[] chkId)
        {
            // Every path ends with a redirect to the user list, whether it succeeds or fails, so
            // failures are not reported.
            try
            {
                // Users are handled one by one with their own saves. If one fails partway, users
                // earlier in the array are already deleted and later ones are left untouched.
                for (int i = 0; i < chkId.Length; i++)
                {
                    // SingleOrDefault throws when more than one user has this name. When none has
                    // it, reading UserID on the result throws. Either way the catch handles it.
                    string tenUser = chkId[i];
                    // The name is resolved to a Guid once, and the three deletes below all use
                    // that Guid.
                    Guid userId = sdl.udv_Users.Where(d => d.UserName.Equals(tenUser)).SingleOrDefault().UserID;
                    // SingleOrDefault means a user linked to more than one role throws here, so
                    // that user is not deleted.
                    udv_UsersInRoles TableUInR = sdl.udv_UsersInRoles.Where(d => d.UserId.Equals(userId)).SingleOrDefault();
                    // The role link and the aspnet row are removed and saved together, before the
                    // profile row.
                    sdl.udv_UsersInRoles.Remove(TableUInR);

                    // The aspnet row shares its UserId with the profile row because CreateUser
                    // gives both the same Guid.
                    udvaspnet_Users aspnetUser = sdl.udvaspnet_Users.Where(d => d.UserId.Equals(userId)).SingleOrDefault();
                    // This removal goes into the same SaveChanges as the role link removal above.
                    sdl.udvaspnet_Users.Remove(aspnetUser);
                    // Commits the first two removals before the profile row is touched.
                    sdl.SaveChanges();

                    // The profile row is looked up again by Guid, not by name.
                    udv_Users TableUser = sdl.udv_Users.Where(d => d.UserID.Equals(userId)).SingleOrDefault();
                    // Removed in a second SaveChanges, so a failure here leaves the user with no
                    // aspnet row and no role link.
                    sdl.udv_Users.Remove(TableUser);
                    // Commits the profile row removal for this user.
                    sdl.SaveChanges();
                }
                // The success path goes to the same place as the failure path.
                return RedirectToAction("ManageUsers", "Memberships");
            }
            catch (Exception)
            {
                return RedirectToAction("ManageUsers", "Memberships");
            }
        }

        /// <summary>
        /// Deletes role groups by name. A role is deleted only if no user is linked to it.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteManager(string[] chkId)
        {
            // Failures are swallowed and end in the same redirect as success.
            try
            {

                // The loop stops at the first role that still has members. Roles earlier in the
                // array are already deleted by then.
                for (int i = 0; i < chkId.Length; i++)
                {
                    // Each posted value is treated as a RoleName.
                    string tenUser = chkId[i];
                    // If no role has this name, reading RoleId on the result throws and the catch
                    // redirects.
                    Guid roleId = sdl.udv_Roles.Where(d => d.RoleName.Equals(tenUser)).SingleOrDefault().RoleId;
                    // Counts the users linked to this role to decide whether it can be deleted.
                    List<udv_UsersInRoles> TableUInR = sdl.udv_UsersInRoles.Where(d => d.RoleId.Equals(roleId)).ToList();
                    // Any linked user blocks the delete for this role and all roles after it in
                    // the array.
                    if (TableUInR.Count() > 0)
                    {
                        // Leaves the loop right away, so the rest of the array is not processed.
                        return RedirectToAction("Index", "Memberships");
                    }
                    else
                    {
                        // The permissions row is removed and saved first, so the role row is never
                        // left without its flags still to remove.
                        udv_Permissions TablePermission = sdl.udv_Permissions.Where(d => d.RoleId.Equals(roleId)).SingleOrDefault();
                        // Expects exactly one permissions row for the role; more than one makes
                        // SingleOrDefault throw.
                        sdl.udv_Permissions.Remove(TablePermission);
                        // Commits the permissions removal on its own.
                        sdl.SaveChanges();

                        // The role is looked up again by id before it is removed.
                        udv_Roles TableRole = sdl.udv_Roles.Where(d => d.RoleId.Equals(roleId)).SingleOrDefault();
                        // Removed in its own SaveChanges after its permission flags are gone.
                        sdl.udv_Roles.Remove(TableRole);
                        // Commits the role removal.
                        sdl.SaveChanges();
                    }
                }
                // Redirects to the group list once every posted role has been handled.
                return RedirectToAction("Index", "Memberships");
            }
            catch (Exception)
            {
                // Any failure also goes back to the group list, with no message.
                return RedirectToAction("Index", "Memberships");
            }
        }

        // Edit khi vào chỉnh sửa toàn bộ thông tin người dùng
        public ActionResult CreateUserEdit(string id, FormCollection collection)
        {
            // A missing user name makes the session lookup throw, and the catch redirects to the
            // user list.
            try
            {
                // Two role sources are set up: a plain list and a SelectList with no value
                // selected.
                ViewBag.aspnet_Roles = sdl.aspnet_Roles.OrderBy(d => d.RoleName).ToList();
                // The SelectList takes its values from RoleId and its labels from RoleName.
                ViewBag.maDanhMucId = new SelectList(sdl.aspnet_Roles, "RoleId", "RoleName", "");
                // Stores the user's Guid as a string. The edit POST parses it back, so this GET
                // must run first in the same session.
                Session["idUser"] = sdl.udvaspnet_Users.Where(d => d.UserName.Equals(id)).SingleOrDefault().UserId.ToString();
                // Reset to empty, then filled with the current image once the user is found below.
                Session["hinhAnhUser"] = "";
                // Model for the edit form, filled from the matching profile row.
                PhanQuyenModel modelUser = new PhanQuyenModel();
                // The whole user table is loaded into memory and scanned for the name.
                List<udv_Users> TableUsers = new List<udv_Users>();
                // The comparison below is done in memory, not in a database query.
                TableUsers = sdl.udv_Users.ToList();
                // The loop returns at the first match, so any later rows with the same name are
                // never reached.
                for (int i = 0; i < TableUsers.Count; i++)
                {
                    // An ordinal string comparison, so letter case must match exactly.
                    if (TableUsers[i].UserName.ToString() == id)
                    {
                        // The password is not copied into the model, so the edit form starts with
                        // the password blank.
                        modelUser.UserName1 = TableUsers[i].UserName.ToString();
                        modelUser.Email1 = TableUsers[i].Email;
                        modelUser.FirstName1 = TableUsers[i].FirstName;
                        modelUser.LasttName1 = TableUsers[i].LastName;
                        modelUser.Phone1 = TableUsers[i].Phone;
                        // The view gets the current image file name to show the existing avatar.
                        modelUser.ImageUrl1 = TableUsers[i].ImageUrl;
                        // Seeds the upload key with the current image, so saving without a new
                        // upload keeps the existing avatar.
                        Session["hinhAnhUser"] = Session["hinhAnhUser1"] = TableUsers[i].ImageUrl;
                        // Returns as soon as the matching user's form is built.
                        return View("CreateUserEdit", modelUser);
                    }
                }
            }
            catch
            {
                // Any exception during the lookup lands on the user list.
                return RedirectToAction("ManageUsers");
            }
            // Reached when the aspnet row exists but no profile row has that exact name.
            return RedirectToAction("ManageUsers");
        }

        //post login khi vào chỉnh sửa toàn bộ thông tin người dùng
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CreateUserEdit(PhanQuyenModel memberShipModel, string Command, FormCollection collection, Guid dropdownDanhMuc)
        {
            // Any exception shows the edit view again without a model.
            try
            {
                // The role list is loaded for the view on every path.
                ViewBag.aspnet_Roles = sdl.aspnet_Roles.OrderBy(d => d.RoleName).ToList();
                #region Khai báo nhóm trước đó

                // Asks the Roles provider for this user name's roles. The result is not read later
                // in this method.
                string[] roles = Roles.GetRolesForUser(memberShipModel.UserName1); //lấy list nhóm đang selected từ table aspnet_Roles, aspnet_UsersInRoles, aspnet_Users

                #endregion

                // An upload saves the file and shows the form again. Nothing is written to the
                // database for it.
                if (Command.Equals("UploadImage"))
                {
                    // Puts the new file name in the session key read by a later save.
                    UploadFileToServer();
                    // The form is shown again without a model after the upload.
                    return View("CreateUserEdit");
                }

                // The save path replaces the role link and then updates the profile and aspnet
                // rows, each with its own SaveChanges.
                if (Command.Equals("Lưu tài khoản"))
                {
                    //lưu thông tin ImageUrl trước. Goals: tạo 3 bảng với giá trị dropdown như trên
                    Guid userId = System.Guid.Parse((string)Session["idUser"]);
                    // The user Guid comes from the session key set by the GET, not from the posted
                    // form.
                    IQueryable<udv_UsersInRoles> TableQUInR = sdl.udv_UsersInRoles.Where(c => c.UserId.Equals(userId));
                    // Every role link the user has is removed, not just one, before the single new
                    // link is added.
                    if (TableQUInR.Count() > 0)
                    {
                        // The query runs when the loop enumerates it; the rows are only marked for
                        // removal here.
                        foreach (udv_UsersInRoles TableUInR in TableQUInR)
                        {
                            // Removal is applied by the SaveChanges call just below.
                            sdl.udv_UsersInRoles.Remove(TableUInR);
                        }
                    }
                    // The old links are committed before the new one is added.
                    sdl.SaveChanges();

                    // The new link uses the Guid picked in the dropdown.
                    udv_UsersInRoles TableUInR1 = new udv_UsersInRoles();
                    TableUInR1.UserId = userId;
                    // dropdownDanhMuc is a non-nullable Guid parameter, so the post must carry a
                    // value for it.
                    TableUInR1.RoleId = dropdownDanhMuc;
                    sdl.udv_UsersInRoles.Add(TableUInR1);
                    // Commits the new role link.
                    sdl.SaveChanges();

                    // Assigns the instance field, not a local variable, and throws if the profile
                    // row is gone.
                    udvUser = sdl.udv_Users.Where(d => d.UserID.Equals(userId)).SingleOrDefault();
                    // Overwrites the image with the session value, which holds the GET's current
                    // image or a newer upload.
                    udvUser.ImageUrl = (string)Session["hinhAnhUser1"];

                    // cập nhật lại thông tin mới
                    udvUser.UserName = memberShipModel.UserName1;
                    // A blank password keeps the stored hash, so the edit form can be saved
                    // without retyping the password.
                    if (!string.IsNullOrEmpty(memberShipModel.Password1))
                        udvUser.Password = PasswordHash.Hash(memberShipModel.Password1);
                    // The remaining fields are overwritten from the form even when they are empty.
                    udvUser.Email = memberShipModel.Email1;
                    udvUser.LastName = memberShipModel.LasttName1;
                    udvUser.FirstName = memberShipModel.FirstName1;
                    udvUser.Phone = memberShipModel.Phone1;
                    // Commits the profile row changes.
                    sdl.SaveChanges();

                    //cập nhật table UsersaspnetUsers như trên
                    udvaspnet_Users aspnetUser = new udvaspnet_Users();
                    // The empty object made on the line above is replaced by the row loaded here.
                    aspnetUser = sdl.udvaspnet_Users.Where(d => d.UserId.Equals(userId)).SingleOrDefault();
                    // The aspnet row's name is kept in step with the profile row's name.
                    aspnetUser.UserName = memberShipModel.UserName1;
                    // As in CreateUser, LoweredUserName stores the name as typed, without
                    // lowercasing it.
                    aspnetUser.LoweredUserName = memberShipModel.UserName1;
                    // LastActivityDate is refreshed on each save.
                    aspnetUser.LastActivityDate = DateTime.Now;
                    // Commits the aspnet row changes.
                    sdl.SaveChanges();
                    //View các nhóm người dùng như cũ
                }
                // Any other Command value skips the save and just returns to the list.
                return RedirectToAction("ManageUsers", "Memberships");
            }
            catch
            {
                // The edit form is shown again without a model after a failure.
                return View("CreateUserEdit");
            }
        }

        //Tạo nhóm người dùng
        public ActionResult CreateGroup(string id, FormCollection collection)
        {
            // A missing role name makes the lookup throw, and the catch returns the bare view.
            try
            {
                // Model for the group form, filled below.
                RoleModel roleModel = new RoleModel();
                // The role is queried twice by name, once for its description and once for its id.
                string description = sdl.udv_Roles.Where(d => d.RoleName.Equals(id)).SingleOrDefault().Description;
                Guid roleId = sdl.udv_Roles.Where(d => d.RoleName.Equals(id)).SingleOrDefault().RoleId;
                // Stores the role id for the update POST, which reads it back from session.
                Session["roleId"] = roleId;
                // The name is taken straight from the route value.
                roleModel.RoleName = id;
                roleModel.Description = description;
                #region Nếu chọn nhóm Adminitrator
                // Administrator gets every module index no matter what its permission row holds.
                if (id == "Administrator")
                {
                    // Each module gets a fixed position from 0 to 24, and the view reads these
                    // ViewBag entries.
                    ViewBag.WebmasterTool = 0;
                    ViewBag.Company = 1;
                    ViewBag.Category = 2;
                    ViewBag.Product = 3;
                    ViewBag.Article = 4;
                    ViewBag.Contact = 5;
                    ViewBag.Watermark = 6;
                    ViewBag.ManagerUser = 7;
                    ViewBag.SlideShow = 8;
                    ViewBag.DownloadFile = 9;
                    ViewBag.SupportOnline = 10;
                    ViewBag.Weblink = 11;
                    ViewBag.GalleryVideo = 12;
                    ViewBag.GalleryImage = 13;
                    ViewBag.NewsLetter = 14;
                    ViewBag.Comment = 15;
                    ViewBag.Vote = 16;
                    ViewBag.Advertising = 17;
                    ViewBag.RewriteURL = 18;
                    ViewBag.Mailserver = 19;
                    ViewBag.MailClient = 20;
                    ViewBag.Calendar = 21;
                    ViewBag.MessageBoards = 22;
                    ViewBag.ChatRoom = 23;
                    ViewBag.GalleryPhoto = 24;
                }

                #region trường hợp các nhóm khác
                else
                {
                    // For any other role, an index is set only for modules whose flag is true;
                    // unset entries stay null. For example, a row with only Company and Vote true
                    // gives ViewBag.Company = 1 and ViewBag.Vote = 16.
                    List<udv_Permissions> permis1 = new List<udv_Permissions>();
                    // All permission rows for the role are read. With several rows, a module is
                    // marked if any row grants it.
                    permis1 = sdl.udv_Permissions.Where(d => d.RoleId.Equals(roleId)).ToList();
                    // Code: if có quyền từ module 1-
                    // Note:  select nếu DB quyền = 1, hiển thị ra số thứ tự = list[SỐ THỨ TỰ]
                    for (int c = 0; c < permis1.Count; c++)
                    {
                        // Comparing with true works whether the flags are bool or bool?, and a
                        // null flag counts as not granted.
                        if (permis1[c].WebmasterTool == true)
                        {
                            ViewBag.WebmasterTool = 0;
                        }
                        if (permis1[c].Company == true)
                        {
                            ViewBag.Company = 1;
                        }
                        if (permis1[c].Category == true)
                        {
                            ViewBag.Category = 2;
                        }
                        if (permis1[c].Product == true)
                        {
                            ViewBag.Product = 3;
                        }
                        if (permis1[c].Article == true)
                        {
                            ViewBag.Article = 4;
                        }
                        if (permis1[c].Contact == true)
                        {
                            ViewBag.Contact = 5;
                        }
                        if (permis1[c].Watermark == true)
                        {
                            ViewBag.Watermark = 6;
                        }
                        if (permis1[c].ManagerUser == true)
                        {
                            ViewBag.ManagerUser = 7;
                        }
                        if (permis1[c].SlideShow == true)
                        {
                            ViewBag.SlideShow = 8;
                        }
                        if (permis1[c].DownloadFile == true)
                        {
                            ViewBag.DownloadFile = 9;
                        }
                        if (permis1[c].SupportOnline == true)
                        {
                            ViewBag.SupportOnline = 10;
                        }
                        if (permis1[c].Weblink == true)
                        {
                            ViewBag.Weblink = 11;
                        }
                        if (permis1[c].GalleryVideo == true)
                        {
                            ViewBag.GalleryVideo = 12;
                        }
                        if (permis1[c].GalleryImage == true)
                        {
                            ViewBag.GalleryImage = 13;
                        }
                        if (permis1[c].NewsLetter == true)
                        {
                            ViewBag.NewsLetter = 14;
                        }
                        if (permis1[c].Comment == true)
                        {
                            ViewBag.Comment = 15;
                        }
                        if (permis1[c].Vote == true)
                        {
                            ViewBag.Vote = 16;
                        }
                        if (permis1[c].Advertising == true)
                        {
                            ViewBag.Advertising = 17;
                        }
                        if (permis1[c].RewriteURL == true)
                        {
                            ViewBag.RewriteURL = 18;
                        }
                        if (permis1[c].Mailserver == true)
                        {
                            ViewBag.Mailserver = 19;
                        }
                        if (permis1[c].MailClient == true)
                        {
                            ViewBag.MailClient = 20;
                        }

                        // The indices follow the same fixed numbering as the Administrator branch.
                        if (permis1[c].Calendar == true)
                        {
                            ViewBag.Calendar = 21;
                        }
                        if (permis1[c].MessageBoards == true)
                        {
                            ViewBag.MessageBoards = 22;
                        }
                        if (permis1[c].ChatRoom == true)
                        {
                            ViewBag.ChatRoom = 23;
                        }
                        if (permis1[c].GalleryPhoto == true)
                        {
                            ViewBag.GalleryPhoto = 24;
                        }
                    }
                }
                #endregion
                #endregion
                // The view gets the model along with the ViewBag markers set above.
                return View("CreateGroup", roleModel);
            }
            catch
            {
                // A failed lookup returns the bare view with no model.
                return View();
            }
        }

        //Updata thông tin nhóm người dùng
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult CreateGroup(RoleModel model, FormCollection collection)
        {
            // Failures show the form again with no message.
            try
            {
                // Both fields are required; a missing one shows the form again before anything is
                // written.
                if (model.Description == null || model.RoleName == null)
                {
                    return View("CreateGroup");
                }
                /*Cập nhật thông tin nhóm người dùng*/
                Guid roleId = (Guid)Session["roleId"];
                // The empty object is replaced by the row loaded on the next line.
                udv_Roles udvrole = new udv_Roles();
                // Only the description is updated; a posted RoleName is checked for null but not
                // saved.
                udvrole = sdl.udv_Roles.Where(d => d.RoleId.Equals(roleId)).SingleOrDefault();
                // The new description is saved before the permission flags are touched.
                udvrole.Description = model.Description;
                // The description is committed on its own, separately from the flags.
                sdl.SaveChanges();

                // The empty object is replaced by the role's permission row.
                udv_Permissions permission = new udv_Permissions();
                // Expects exactly one permission row for the role.
                permission = sdl.udv_Permissions.Where(d => d.RoleId.Equals(roleId)).SingleOrDefault();
                //Khu vực này nghĩa là kiểm tra xem else đang update cho roleId nào
                #region If-else quyền
                permission.WebmasterTool = collection["nWebmasterTool"] == "WebmasterTool";
                // Each flag follows the same rule, keyed by the module name with an "n" prefix.
                permission.Company = collection["nCompany"] == "Company";
                permission.Category = collection["nCategory"] == "Category";
                permission.Product = collection["nProduct"] == "Product";
                permission.Article = collection["nArticle"] == "Article";
                permission.Contact = collection["nContact"] == "Contact";
                permission.Watermark = collection["nWatermark"] == "Watermark";
                permission.ManagerUser = collection["nManagerUser"] == "ManagerUser";
                permission.SlideShow = collection["nSlideShow"] == "SlideShow";
                permission.DownloadFile = collection["nDownloadFile"] == "DownloadFile";
                permission.SupportOnline = collection["nSupportOnline"] == "SupportOnline";
                permission.Weblink = collection["nWeblink"] == "Weblink";
                permission.GalleryVideo = collection["nGalleryVideo"] == "GalleryVideo";
                permission.GalleryPhoto = collection["nGalleryPhoto"] == "GalleryPhoto";
                permission.GalleryImage = collection["nGalleryImage"] == "GalleryImage";
                permission.NewsLetter = collection["nNewsLetter"] == "NewsLetter";
                permission.Comment = collection["nComment"] == "Comment";
                permission.Vote = collection["nVote"] == "Vote";
                permission.Advertising = collection["nAdvertising"] == "Advertising";
                permission.RewriteURL = collection["nRewriteURL"] == "RewriteURL";
                permission.Mailserver = collection["nMailserver"] == "Mailserver";
                permission.MailClient = collection["nMailClient"] == "MailClient";
                permission.Calendar = collection["nCalendar"] == "Calendar";
                permission.MessageBoards = collection["nMessageBoards"] == "MessageBoards";
                permission.ChatRoom = collection["nChatRoom"] == "ChatRoom";
                #endregion
                // One SaveChanges commits all the flags together.
                sdl.SaveChanges();
                // After saving, the user returns to the group list.
                return RedirectToAction("Index", "Memberships");
            }
            catch
            {
                // The form is shown again without a model after a failure.
                return View("CreateGroup");
            }
        }

        //Tạo nhóm người dùng (edit)
        public ActionResult GroupCreateGroup()
        {
            // Shows the empty form for a new group.
            return View();
        }

        //Update thông tin nhóm người dùng (edit)
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult GroupCreateGroup(TaoNhomQuyenModel model, FormCollection collection)
        {
            // A failure shows the form again without a model.
            try
            {
                #region Tạo mã của tbl_Roles
                // The new role's id is generated here instead of coming from the form.
                udv_Roles udvrole = new udv_Roles();
                // The new Guid links the role row to its permissions row below.
                Guid roleId = Guid.NewGuid();
                udvrole.RoleId = roleId;
                udvrole.RoleName = model.RoleName1;
                udvrole.Description = model.Description1;
                // LoweredRoleName is set to the name as typed, without lowercasing it.
                udvrole.LoweredRoleName = model.RoleName1;
                sdl.udv_Roles.Add(udvrole);
                // The role row is committed before its permissions row exists, so a later failure
                // leaves a role with no permissions.
                sdl.SaveChanges();
                #endregion
                #region Tạo mã của tbl_Permissions
                // A single permissions row is created for the new role.
                udv_Permissions tablePermissions = new udv_Permissions();
                // Links the permissions row to the role by the Guid generated above.
                tablePermissions.RoleId = roleId;

                #region if else
                // auto check và uncheck bắt buộc
                string checkRole1 = collection["nWebmasterTool"];
                // The posted value must equal the module name to grant the module. An absent field
                // sets false, and any other value leaves the property unassigned.
                if (checkRole1 == "WebmasterTool") { tablePermissions.WebmasterTool = true; }
                if (checkRole1 == null) { tablePermissions.WebmasterTool = false; }

                // The same match-or-absent pattern is repeated for each module.
                string checkRole2 = collection["nCompany"];
                if (checkRole2 == "Company") { tablePermissions.Company = true; }
                if (checkRole2 == null) { tablePermissions.Company = false; }

                string checkRole3 = collection["nCategory"];
                if (checkRole3 == "Category") { tablePermissions.Category = true; }
                if (checkRole3 == null) { tablePermissions.Category = false; }

                string checkRole4 = collection["nProduct"];
                if (checkRole4 == "Product") { tablePermissions.Product = true; }
                if (checkRole4 == null) { tablePermissions.Product = false; }

                string checkRole5 = collection["nArticle"];
                if (checkRole5 == "Article") { tablePermissions.Article = true; }
                if (checkRole5 == null) { tablePermissions.Article = false; }

                string checkRole6 = collection["nContact"];
                if (checkRole6 == "Contact") { tablePermissions.Contact = true; }
                if (checkRole6 == null) { tablePermissions.Contact = false; }

                string checkRole7 = collection["nWatermark"];
                if (checkRole7 == "Watermark") { tablePermissions.Watermark = true; }
                if (checkRole7 == null) { tablePermissions.Watermark = false; }

                string checkRole8 = collection["nManagerUser"];
                if (checkRole8 == "ManagerUser") { tablePermissions.ManagerUser = true; }
                if (checkRole8 == null) { tablePermissions.ManagerUser = false; }

                string checkRole9 = collection["nSlideShow"];
                if (checkRole9 == "SlideShow") { tablePermissions.SlideShow = true; }
                if (checkRole9 == null) { tablePermissions.SlideShow = false; }

                string checkRole10 = collection["nDownloadFile"];
                if (checkRole10 == "DownloadFile") { tablePermissions.DownloadFile = true; }
                if (checkRole10 == null) { tablePermissions.DownloadFile = false; }

                string checkRole11 = collection["nSupportOnline"];
                if (checkRole11 == "SupportOnline") { tablePermissions.SupportOnline = true; }
                if (checkRole11 == null) { tablePermissions.SupportOnline = false; }

                string checkRole12 = collection["nWeblink"];
                if (checkRole12 == "Weblink") { tablePermissions.Weblink = true; }
                if (checkRole12 == null) { tablePermissions.Weblink = false; }

                string checkRole13 = collection["nGalleryVideo"];
                if (checkRole13 == "GalleryVideo") { tablePermissions.GalleryVideo = true; }
                if (checkRole13 == null) { tablePermissions.GalleryVideo = false; }

                string checkRole14 = collection["nGalleryPhoto"];
                if (checkRole14 == "GalleryPhoto") { tablePermissions.GalleryPhoto = true; }
                if (checkRole14 == null) { tablePermissions.GalleryPhoto = false; }

                string checkRole15 = collection["nGalleryImage"];
                if (checkRole15 == "GalleryImage") { tablePermissions.GalleryImage = true; }
                if (checkRole15 == null) { tablePermissions.GalleryImage = false; }

                string checkRole16 = collection["nNewsLetter"];
                if (checkRole16 == "NewsLetter") { tablePermissions.NewsLetter = true; }
                if (checkRole16 == null) { tablePermissions.NewsLetter = false; }

                string checkRole17 = collection["nComment"];
                if (checkRole17 == "Comment") { tablePermissions.Comment = true; }
                if (checkRole17 == null) { tablePermissions.Comment = false; }

                string checkRole18 = collection["nVote"];
                if (checkRole18 == "Vote") { tablePermissions.Vote = true; }
                if (checkRole18 == null) { tablePermissions.Vote = false; }

                string checkRole19 = collection["nAdvertising"];
                if (checkRole19 == "Advertising") { tablePermissions.Advertising = true; }
                if (checkRole19 == null) { tablePermissions.Advertising = false; }

                string checkRole20 = collection["nRewriteURL"];
                if (checkRole20 == "RewriteURL") { tablePermissions.RewriteURL = true; }
                if (checkRole20 == null) { tablePermissions.RewriteURL = false; }

                string checkRole21 = collection["nMailserver"];
                if (checkRole21 == "Mailserver") { tablePermissions.Mailserver = true; }
                if (checkRole21 == null) { tablePermissions.Mailserver = false; }

                string checkRole22 = collection["nMailClient"];
                if (checkRole22 == "MailClient") { tablePermissions.MailClient = true; }
                if (checkRole22 == null) { tablePermissions.MailClient = false; }

                string checkRole23 = collection["nCalendar"];
                if (checkRole23 == "Calendar") { tablePermissions.Calendar = true; }
                if (checkRole23 == null) { tablePermissions.Calendar = false; }

                string checkRole24 = collection["nMessageBoards"];
                if (checkRole24 == "MessageBoards") { tablePermissions.MessageBoards = true; }
                if (checkRole24 == null) { tablePermissions.MessageBoards = false; }

                string checkRole25 = collection["nChatRoom"];
                if (checkRole25 == "ChatRoom") { tablePermissions.ChatRoom = true; }
                if (checkRole25 == null) { tablePermissions.ChatRoom = false; }
                #endregion
                // All 25 flags are saved in one insert.
                sdl.udv_Permissions.Add(tablePermissions);
                // A failure here leaves the role row saved without its permissions row.
                sdl.SaveChanges();
                #endregion


                // Success returns to the group list.
                return RedirectToAction("Index", "Memberships");
            }
            catch
            {
                // A failure shows the form again without a model.
                return View("GroupCreateGroup");
            }
        }

        //Danh sách tài khoản: chọn để xóa (Delete) hoặc sửa (CreateUserEdit)
        public ActionResult ManageUsers()
        {
            // All users, sorted by name. The Delete and CreateUserEdit actions work from this
            // list.
            return View("ManageUsers", sdl.udv_Users.OrderBy(d => d.UserName).ToList());
        }

        //Quản lý nhóm người dùng
        public ActionResult ManagerGroups()
        {
            // Shows the group management view with no model.
            return View();
        }

        //Quản lý nhóm người dùng
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ManagerGroups(PhanQuyenModel model)
        {
            // The posted model is not read; every post just goes to the user list.
            return RedirectToAction("ManageUsers", "Memberships");
        }

        //Thay đổi mật khẩu cũ
        public ActionResult ChangePassword()
        {
            // Shows the view with no model or data.
            return View();
        }

        //reset mật khẩu
        public ActionResult ResetPassword()
        {
            // Shows the view with no model or data.
            return View();
        }

        #region Phương thức UploadFileToServer
        /// <summary>
        /// Saves posted avatar images under ~/UserUpload/Avatars with a timestamp suffix. It
        /// records the file name in the instance user field, in Session["hinhAnhUser1"] and in
        /// ViewBag.HinhAnh.
        /// </summary>
        private void UploadFileToServer()
        {
            // Any exception is swallowed, so the calling action goes on as if the upload had
            // worked.
            try
            {
                // Declared outside the loop, so it keeps the last accepted name from one file to
                // the next.
                var fileNamenew = string.Empty;
                // Gets the original name with its extension; nothing after that reads it.
                var filenameold = string.Empty;
                // Enumerating Request.Files yields the form field keys, and each key fetches one
                // file.
                foreach (string upload in Request.Files)
                {
                    // The file posted under this field key.
                    var file = Request.Files[upload];
                    // Empty files and files that fail HomeController.IsImageUpload are skipped,
                    // and nothing is written to disk for them.
                    if (file.ContentLength > 0 && HomeController.IsImageUpload(file, Path.GetExtension(file.FileName)))
                    {
                        // A 14-digit timestamp down to the second. For example, "avatar.png" is
                        // saved as "avatar_" plus the timestamp plus ".png".
                        string timeUpload = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                        // Gets the original file name with its extension.
                        filenameold = Path.GetFileNameWithoutExtension(file.FileName) + Path.GetExtension(file.FileName);
                        // The timestamp goes before the extension, so the extension stays last.
                        var filename = Path.GetFileNameWithoutExtension(file.FileName) + "_" + timeUpload;
                        // Keeps the uploaded file's own extension.
                        string extension = Path.GetExtension(file.FileName);
                        // Saving the same name twice in the same second gives the same file name.
                        fileNamenew = filename + extension;

                        // The folder is resolved relative to the application root.
                        var path = Server.MapPath("~/UserUpload/Avatars/");
                        // The folder is created the first time it is needed.
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        // Joins the folder and the new file name into the full save path.
                        var fullPath = Path.Combine(path, fileNamenew);
                        // Writes the uploaded file to disk.
                        file.SaveAs(fullPath);
                    }
                    // Runs for every file field, rejected ones included. A rejected file sets
                    // these to the last accepted name in this request, or to empty if none was
                    // accepted.
                    udvUser.ImageUrl = fileNamenew;
                    // Both create and edit read this key as the avatar when the account is saved.
                    Session["hinhAnhUser1"] = fileNamenew;
                    // Lets the shown-again form display the name of the uploaded image.
                    ViewBag.HinhAnh = fileNamenew;
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
