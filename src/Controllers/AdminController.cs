/*
 * Runs the admin area: a settings page that reads and rewrites the site's Setting.xml, a login
 * that checks a hashed password and stores the user's role name in Session["User"], logout, and a
 * forgotten-password post that sends a fixed e-mail. Login must succeed first, because both Index
 * actions redirect to Login while Session["User"] is null. The GET and POST Index actions use the
 * same XML node paths. The POST HTML-encodes three fields, and the GET decodes them again.
 * SendMail builds the message, and SendMail1 adds the sender, signature and credentials before
 * sending it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using GarbeRel.Models;
using System.Xml;
using System.Web;
using System.IO;
using System.Net.Mail;
using GarbeRel.AppHelper;
using System.Net;
using System.Text;

namespace GarbeRel.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// One entity context per controller instance, used by the login POST to read users,
        /// user-role links and roles.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();        
        //
        // GET: /Admin/

        [ValidateInput(false)]
        public ActionResult Index()
        {
            // Session["User"] is set only by a successful login, so a null value sends the visitor
            // to the login page.
            if (Session["User"] == null)
            {
                return RedirectToAction("Login");
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                // Each node below is read with SelectSingleNode, which returns null for a missing
                // node, and the InnerText access then throws. Setting.xml must therefore contain
                // every listed element under /Site.
                doc.Load(Server.MapPath("/Xml/Setting.xml"));
                string txtTitle = doc.DocumentElement.SelectSingleNode(@"/Site/titleWebSite").InnerText;
                string metakeywords = doc.DocumentElement.SelectSingleNode(@"/Site/metaKeywords").InnerText;
                string metadescriptions = doc.DocumentElement.SelectSingleNode(@"/Site/metaDescription").InnerText;
                string favicon = doc.DocumentElement.SelectSingleNode(@"/Site/favicon").InnerText.Trim();
                string logo = doc.DocumentElement.SelectSingleNode(@"/Site/logo").InnerText.Trim();
                string imgBanner = doc.DocumentElement.SelectSingleNode(@"/Site/banner").InnerText.Trim();
                // The POST action stores these three values HTML-encoded, so they are decoded here
                // before they reach the view.
                string linkfacebook = HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode(@"/Site/linkFacebook").InnerText);
                string googlemap = HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode(@"/Site/googleMap").InnerText);
                string footer = HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode(@"/Site/footerContent").InnerText);
                string colorbody = doc.DocumentElement.SelectSingleNode(@"/Site/colorBody").InnerText;
                string colorheader = doc.DocumentElement.SelectSingleNode(@"/Site/colorHeader").InnerText;
                string colormenu = doc.DocumentElement.SelectSingleNode(@"/Site/colorMenu").InnerText;
                string colorfooter = doc.DocumentElement.SelectSingleNode(@"/Site/colorFooter").InnerText;
                SettingItemModel sim = new SettingItemModel();
                sim.titleWebSite = txtTitle;
                sim.metaKeywords = metakeywords;
                sim.metaDescription = metadescriptions;
                sim.favicon = favicon;
                sim.logo = logo;
                sim.banner = imgBanner;
                sim.linkFacebook = linkfacebook;
                sim.googleMap = googlemap;
                sim.footerContent = footer;
                sim.colorBody = colorbody;
                sim.colorHeader = colorheader;
                sim.colorMenu = colormenu;
                sim.colorFooter = colorfooter;
                return View(sim);
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Index(SettingItemModel model , FormCollection collection)
        {
            if (Session["User"] == null)
            {
                return RedirectToAction("Login");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(Server.MapPath("/Xml/Setting.xml"));
            doc.DocumentElement.SelectSingleNode(@"/Site/titleWebSite").InnerText = model.titleWebSite;
            doc.DocumentElement.SelectSingleNode(@"/Site/metaKeywords").InnerText = model.metaKeywords;
            doc.DocumentElement.SelectSingleNode(@"/Site/metaDescription").InnerText = model.metaDescription;
      
            //thiết lập ảnh
            if (Request.Files != null)
            {
                HttpPostedFileBase faviconFile = Request.Files["favicon"];
                if (faviconFile != null && faviconFile.FileName != "" && HomeController.IsImageUpload(faviconFile, Path.GetExtension(faviconFile.FileName)))
                {
                    doc.DocumentElement.SelectSingleNode(@"/Site/favicon").InnerText = faviconFile.FileName;
                    string fileName1 = System.IO.Path.GetFileName(faviconFile.FileName);
                    string InputImg1 = "/images/Setting/" + fileName1;
                    // The file is written under /images/Setting/ using only the name part of the
                    // uploaded file name.
                    faviconFile.SaveAs(Server.MapPath(InputImg1));
                }

                HttpPostedFileBase logoFile = Request.Files["logo"];
                if (logoFile != null && logoFile.FileName != "" && HomeController.IsImageUpload(logoFile, Path.GetExtension(logoFile.FileName)))
                {
                    doc.DocumentElement.SelectSingleNode(@"/Site/logo").InnerText = logoFile.FileName;
                    string fileName2 = System.IO.Path.GetFileName(logoFile.FileName);
                    string InputImg2 = "/images/Setting/" + fileName2;
                    logoFile.SaveAs(Server.MapPath(InputImg2));
                }

                HttpPostedFileBase bannerFile = Request.Files["banner"];
                if (bannerFile != null && bannerFile.FileName != "" && HomeController.IsImageUpload(bannerFile, Path.GetExtension(bannerFile.FileName)))
                {
                    doc.DocumentElement.SelectSingleNode(@"/Site/banner").InnerText = bannerFile.FileName;
                    string fileName = System.IO.Path.GetFileName(bannerFile.FileName);
                    string InputImg = "/images/Setting/" + fileName;
                    bannerFile.SaveAs(Server.MapPath(InputImg));
                }
            }


            // Encoded on save and decoded by the GET action, so any markup these fields hold, such
            // as an embedded map, is stored as text inside the XML node.
            doc.DocumentElement.SelectSingleNode(@"/Site/linkFacebook").InnerText = HttpUtility.HtmlEncode(model.linkFacebook);
            doc.DocumentElement.SelectSingleNode(@"/Site/googleMap").InnerText = HttpUtility.HtmlEncode(model.googleMap);
            doc.DocumentElement.SelectSingleNode(@"/Site/footerContent").InnerText = HttpUtility.HtmlEncode(model.footerContent);
            doc.DocumentElement.SelectSingleNode(@"/Site/colorBody").InnerText = model.colorBody;
            doc.DocumentElement.SelectSingleNode(@"/Site/colorHeader").InnerText = model.colorHeader;
            doc.DocumentElement.SelectSingleNode(@"/Site/colorMenu").InnerText = model.colorMenu;
            doc.DocumentElement.SelectSingleNode(@"/Site/colorFooter").InnerText = model.colorFooter;

            // The image names are read back from the saved document so the returned view shows the
            // stored favicon, logo and banner, whether they were newly uploaded or kept from
            // before.
            doc.Save(Server.MapPath("/Xml/Setting.xml"));
            model.favicon = doc.DocumentElement.SelectSingleNode(@"/Site/favicon").InnerText.Trim();
            model.logo = doc.DocumentElement.SelectSingleNode(@"/Site/logo").InnerText.Trim();
            model.banner = doc.DocumentElement.SelectSingleNode(@"/Site/banner").InnerText.Trim();
            return View(model);
        }


        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Login(LoginModel lgModel)
        {
            try
            {
                // An empty or null user name or password returns the login view without any
                // message.
                if (lgModel.UserName == "" || lgModel.Password == "" || lgModel.UserName == null || lgModel.Password == null)
                    return View("Login");

                Session["tenNguoiDung"] = lgModel.UserName;
                Session["USERID"] = lgModel.UserId;

                // kiểm tra tên và mật khẩu đăng nhập có đúng hay không.
                var user = sdl.udv_Users.Where(d => d.UserName.Equals(lgModel.UserName)).ToList().Where(d => PasswordHash.Verify(lgModel.Password, d.Password)).ToList();
                if (user.Count() > 0)
                {
                    // bắt đầu ghi user đang nhập và quyền cho user đó
                    var userLogin = user.SingleOrDefault();
                    // FirstOrDefault takes the user's first role link. A user with no role link
                    // makes this line throw, which also ends in the catch.
                    string roleIdUser = sdl.udv_UsersInRoles.Where(d => d.UserId.Equals(userLogin.UserID)).FirstOrDefault().RoleId.ToString();
                    var listRole = new List<udv_Roles>();
                    listRole = sdl.udv_Roles.ToList();
                    Session["Quyen"] = listRole;
                    string id = "";
                    string name = "";
                    // Finds the role by comparing the string forms of RoleId. If none matches, id
                    // and name stay empty and Session["User"] becomes an empty but non-null
                    // string, which still passes the Index check.
                    for (int i = 0; i < listRole.Count; i++)
                    {
                        if (listRole[i].RoleId.ToString() == roleIdUser)
                        {
                            id = Convert.ToString(listRole[i].RoleId);
                            name = listRole[i].RoleName.ToString();
                            break;
                        }
                    }
                    Session["User"] = name;
       
                    // The forms-auth cookie carries the role id, not the user name, and is not
                    // persistent.
                    FormsAuthentication.SetAuthCookie(id, false);
                     return RedirectToAction("Index");
                }
                else
                {
                    // Only this branch sets the error text for the view; the catch below returns
                    // the view without it.
                    ViewBag.IsLogin = "Tên đăng nhập và mật khẩu không đúng";
                    return View("Login");
                }
            }
            catch
            {
                return View("Login");
            }
        }

        /// <summary>
        /// Clears every session key, including User, so later Index requests redirect to Login. The
        /// login view is rendered directly, not through a redirect.
        /// </summary>
        public ActionResult Logout()
        {
            // Xóa Session
            Session.RemoveAll();

            // Huy Cookie
            FormsAuthentication.SignOut();
            return View("Login");
        }

        public ActionResult ForgetPassword()
        {
            try
            {
                return View("ForgetPassword");
            }
            catch
            {
                return View("Login");
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ForgetPassword(FormCollection collection)
        { 
            SendMail();
            return View();
        }

        /// <summary>
        /// Builds a high-priority HTML message to one fixed recipient, with Unicode body encoding
        /// and an opening greeting, then passes it to SendMail1, which finishes and sends it.
        /// </summary>
        [NonAction]
        public bool SendMail()
        {
            bool result = false;
            try
            {
                MailMessage mm = new MailMessage();
                mm.To.Add(new MailAddress("recipient@mail.example"));
                int month = 7;int year = 2013;
                mm.Subject = "THÔNG TIN LƯƠNG THÁNG " + month + "/" + year;
                mm.IsBodyHtml = true;
                mm.Priority = MailPriority.High;
                mm.BodyEncoding = System.Text.Encoding.Unicode;
                mm.Body += "Kính gửi: <b>Quý Anh Chị</b></br></br>";               
               SendMail1(mm);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Appends the sign-off and automatic-mail note to the body, sets the sender and
        /// credentials, and sends through an SmtpClient created with no arguments, so the host and
        /// port come from the application's mail settings in configuration. Returns true after a
        /// send and false when any step throws.
        /// </summary>
        [NonAction]
        public bool SendMail1(MailMessage mm)
        {
            bool result = false; try { mm.From = new System.Net.Mail.MailAddress("support@company.example", "Support Software"); mm.Body += "<br><br>Trân trọng!<br><i>Support Software</i>";
                mm.Body += "<br><hr><i>* <u>Note</u>: Đây là email tự động. Anh/Chị vui lòng không Reply!</i></hr></body></html>";
                mm.IsBodyHtml = true;
                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                smtp.Credentials = new System.Net.NetworkCredential("support@company.example", "<SMTP_PASSWORD>");
                smtp.Send(mm);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
