/*
 * Admin-only MVC controller that lists, creates, edits and deletes advertisement records in the
 * Entity Framework context, and stores their uploaded JPEG or Flash files under
 * ~/UserUpload/Advertisings. The create and edit forms post back with a Command value:
 * "UploadImage" stores a file and shows the form again with the stored name, and "Lưu" copies the
 * form values onto a udv_Advertise and saves it. Instance fields only live for one request, so the
 * upload and date helpers pass results both through fields (quangCao, fileNameDK, filePathSave)
 * and through the Session keys hinhAnh, ngayBatDau and ngayKetThuc. GetDate must therefore run
 * before any save reads those dates. LoadLenComBoBox puts a three-level category tree in ViewData
 * for the forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.IO;
using GarbeRel.Models;
using Microsoft.Win32;
using System.Globalization;


namespace GarbeRel.Controllers
{
    /// <summary>
    /// Only authenticated users in the Administrator role reach any action here; everyone else gets
    /// the authentication challenge instead.
    /// </summary>
    [Authorize(Roles = "Administrator")]
    public class AdvertisingsController : BaseController
    {
        /// <summary>
        /// One context per controller instance, shared by every action and helper, so an entity
        /// loaded in an action is tracked by the same context that SaveChanges later runs on.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Ad being built or edited; UploadFileToServer and GetDate write AdvURL and the dates onto
        /// it, and the create action adds this same object to the context.
        /// </summary>
        udv_Advertise quangCao = new udv_Advertise();
        string duongDanhHinhAnh = "";
        /// <summary>
        /// Upload name as the user sent it; shown back through ViewBag.TenFile, and empty when
        /// nothing was stored.
        /// </summary>
        public string fileNameDK = string.Empty;
        /// <summary>
        /// Timestamped name the file was stored under; it goes to ViewBag.TenFileLuu so the form
        /// posts it back as tenFileLuu for the save.
        /// </summary>
        public string filePathSave = string.Empty;
        /// <summary>
        /// Type label put in ViewData["TatCa"] by an upload, which replaces it with "Hình ảnh" or
        /// "Flash".
        /// </summary>
        string setComBoBox = "Tất cả";

        #region Cac ham
        // GET: /Advertisings/
        public ActionResult Index(int ? id, string Search)
        {
            // The route id is the page number; null or 0 gives page 1, so /Index/3 shows page 3.
            int requestedPage = id ?? default(int);
            int page = requestedPage == 0 ? 1 : requestedPage;
            AdvertisingsModel advertisingModel = new AdvertisingsModel();
            // The match count is taken first because PagingController needs it with the page, and
            // the start and offset read below are used only after that call.
            int totalRecord = advertisingModel.GetTotalSearch(Search);
            // Appended to the paging links so the search term survives moving between pages.
            string param = "?Search=" + Search; ;
            this.PagingController(this.Url.Action("Index/"), totalRecord, page, param);
            List<udv_Advertise> ltsAdvertising = new List<udv_Advertise>();
            udv_Advertise advertising = new udv_Advertise();
            // The list query runs only when something matches; otherwise the view gets an empty
            // list.
            if(totalRecord > 0)
            {
                ltsAdvertising = advertisingModel.GetListSearch( start, offset,Search);
            }
            // Kept so the search box shows the term again.
            ViewData["search"] = Search;
            return View("Index", ltsAdvertising);
        }

        /// <summary>
        /// Prepares an empty create form with both date fields set to today.
        /// </summary>
        public ActionResult AddNewAdvertising()
        {
            // In a custom format "/" is the culture's date separator, so a culture using "-"
            // yields dd-MM-yyyy; the Replace turns that back into the dd/MM/yyyy text that GetDate
            // parses with the invariant culture.
            string ngayDang = String.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayDang = ngayDang.Replace("-", "/");
            ViewBag.NgayDang = ngayDang;

            string ngayHetHan = String.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayHetHan = ngayHetHan.Replace("-", "/");
            ViewBag.NgayHetHan = ngayHetHan;
            // Cleared so a file name from an earlier form is not taken as an upload for this one.
            Session["hinhAnh"] = "";
            Session["flash"] = "";
            // Empty, so no category is preselected.
            ViewData["maDanhMuc"] = string.Empty;
            // Position dropdown: value PAID, text NamePA, nothing selected.
            ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
            LoadLenComBoBox();
            return View("AddNewAdvertising");
        }

        /// <summary>
        /// ValidateInput(false) lets fields that contain HTML markup through without request
        /// validation; Command holds the value of the submit button that was clicked.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AddNewAdvertising(AdvertisingsModel advertisingModel, String cmbLoaiQuangCao, int? maDanhMucId, int dropdownDanhMuc, FormCollection collection, String Command, string Them, HttpPostedFileBase file)
        {
            if (Command.Equals("UploadImage"))
            {
                ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                // tenFileLuu names a file stored by an earlier upload on this form; deleting it
                // first means repeated uploads leave only the latest file on disk.
                if(!string.IsNullOrEmpty(collection["tenFileLuu"]))
                {
                    DeleteFileWhenEdit(collection["tenFileLuu"]);
                }
                UploadFileToServer();
                LoadLenComBoBox();
                string ngayDang = String.Format("{0:dd/MM/yyyy}", DateTime.Now);
                ngayDang = ngayDang.Replace("-", "/");
                ViewBag.NgayDang = ngayDang;
                string ngayHetHan = String.Format("{0:dd/MM/yyyy}", DateTime.Now);
                ngayHetHan = ngayHetHan.Replace("-", "/");
                ViewBag.NgayHetHan = ngayHetHan;
                // Keeps the chosen ad type selected when the form is shown again.
                ViewData["maDanhMuc"] = cmbLoaiQuangCao;
                ViewBag.TenFile = fileNameDK;
                ViewBag.TenFileLuu = filePathSave;
                return View("AddNewAdvertising");
            }
            else if (Command.Equals("Lưu"))
            {
                try
                {
                    // Only an exactly empty field counts as missing; an absent date field gives
                    // null, which makes GetDate throw into the catch below.
                    if (collection["tenKhachHang"] == "" || collection["email"] == "" || collection["tenQuangCao"] == "" || collection["chieuDai"] == "" || collection["chieuRong"] == "" || collection["ngayDang"] == "" || collection["ngayHetHan"] == "")
                    {
                        ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                        return View("AddNewAdvertising");
                    }
                    // Parses both dates onto quangCao and Session; text that is not dd/MM/yyyy
                    // throws into the catch, which shows the form again.
                    GetDate(collection);
                    quangCao.CustomerName = advertisingModel.CustomerName;
                    quangCao.Address = advertisingModel.Address;
                    quangCao.Fax = advertisingModel.Fax;
                    quangCao.Phone = advertisingModel.Phone;
                    quangCao.Email = advertisingModel.Email;

                    quangCao.AdvName = advertisingModel.AdvName;
                    quangCao.AdvName_en = advertisingModel.AdvName_en;
                    // Type "1" is image and takes IsFlash from the form, "2" forces Flash; any
                    // other value leaves IsFlash and AdvURL unset. The file name comes from the
                    // hidden tenFileLuu field, not from an upload in this request.
                    if (cmbLoaiQuangCao == "1")
                    {
                        quangCao.IsFlash = advertisingModel.IsFlash;
                        quangCao.AdvURL = collection.Get("tenFileLuu");
                    }
                    if (cmbLoaiQuangCao == "2")
                    {
                        quangCao.IsFlash = true;
                        quangCao.AdvURL = collection.Get("tenFileLuu");
                    }
                    quangCao.AddedDate = DateTime.Now;
                    quangCao.DisplayOrder = advertisingModel.DisplayOrder;
                    // Position comes from the position dropdown and CateID from the category tree
                    // dropdown.
                    quangCao.Position = maDanhMucId;
                    quangCao.CateID = dropdownDanhMuc;
                    quangCao.AdvWidth = advertisingModel.AdvWidth;
                    quangCao.AdvHeight = advertisingModel.AdvHeight;
                    quangCao.AdvLink = advertisingModel.AdvLink;
                    quangCao.IsActive = advertisingModel.IsActive;
                    // Add then SaveChanges inserts the row; redirecting afterwards means a browser
                    // refresh does not post the form again.
                    sdl.udv_Advertise.Add(quangCao);
                    sdl.SaveChanges();
                    return RedirectToAction("Index", "Advertisings");
                }
                catch
                {
                    // Any failure in parsing or saving shows the form again with the category
                    // tree; the list page is reached only after a successful save.
                    LoadLenComBoBox();
                    return View("AddNewAdvertising");
                }
            }
            else
                return View("AddNewAdvertising");
        }
        /// <summary>
        /// Fills the edit form for ad id with its stored values, type, position, category, dates
        /// and file.
        /// </summary>
        public ActionResult DetailsAdvertising(int id, FormCollection collection)
        {
            try
            {
                ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                LoadLenComBoBox();


                // The ad is looked up several times by id; an unknown id makes SingleOrDefault
                // return null, the member access throws, and the catch returns to the list.
                ViewData["maDanhMuc"] = sdl.udv_Advertise.Where(d => d.AdvID.Equals(id)).SingleOrDefault().CateID.ToString();


                // IsFlash text maps to the type codes the post actions read: "False" to 1 (image),
                // "True" to 2 (Flash); any other text sets no type.
                string maLoaiQuangCao = sdl.udv_Advertise.Where(d => d.AdvID.Equals(id)).SingleOrDefault().IsFlash.ToString();

                if (maLoaiQuangCao == "False")
                {
                    ViewData["maLoaiQuangCao"] = "1";
                }
                if (maLoaiQuangCao == "True")
                {
                    ViewData["maLoaiQuangCao"] = "2";
                }
                


                ViewData["loaiViTri"] = sdl.udv_Advertise.Where(d => d.AdvID.Equals(id)).SingleOrDefault().Position.ToString();
                AdvertisingsModel advertising = new AdvertisingsModel();
                // The model object both fetches the stored ad and becomes the view's model.
                udv_Advertise storedAd = advertising.GetAdvertising(id);
                //Thong tin nguoi gui
                advertising.CustomerName = storedAd.CustomerName;
                advertising.Address = storedAd.Address;
                advertising.Fax = storedAd.Fax;
                advertising.Phone = storedAd.Phone;
                advertising.Email = storedAd.Email;
                //Thong tin Quang cao
                advertising.AdvName = storedAd.AdvName;
                advertising.AdvName_en = storedAd.AdvName_en;
                // Convert turns the nullable columns into the model's plain values; a null column
                // becomes 0 or false instead of throwing.
                advertising.AddedDate = Convert.ToDateTime(storedAd.AddedDate);

                advertising.DisplayOrder = Convert.ToInt32(storedAd.DisplayOrder);
                advertising.AdvWidth = Convert.ToInt32(storedAd.AdvWidth);
                advertising.AdvHeight = Convert.ToInt32(storedAd.AdvHeight);
                advertising.AdvLink = storedAd.AdvLink;
                advertising.IsActive = Convert.ToBoolean(storedAd.IsActive);

                DateTime Releasedate = Convert.ToDateTime(storedAd.ReleaseDate);
                // A null date formats as an empty string, so the field shows blank; the Replace
                // has the same reason as in the create form.
                String ngayDang = String.Format("{0:dd/MM/yyyy}", storedAd.ReleaseDate);
                ngayDang = ngayDang.Replace("-", "/");
                ViewBag.Releasedate = ngayDang;

                String ExpireDate = String.Format("{0:dd/MM/yyyy}", storedAd.ExpireDate);
                ExpireDate = ExpireDate.Replace("-", "/");
                ViewBag.ExpireDate = ExpireDate;

                // Creator, current user name from Session["tenNguoiDung"] and the current time are
                // for display only; the save below does not write them.
                ViewBag.TaoBoiAi = storedAd.AddedBy;
                ViewBag.NguoiUpdate = (string)Session["tenNguoiDung"];
                ViewBag.NgayUpdate = DateTime.Now;

                // The stored name goes into the form so a save without a new upload posts it back
                // unchanged.
                ViewBag.TenFileLuu = storedAd.AdvURL;
                ViewBag.LuongClick = storedAd.ClickCount;

                // The stored file is previewed in the Flash or the image slot according to
                // IsFlash.
                if (storedAd.IsFlash == true)
                {
                    ViewBag.TenFileFlash = storedAd.AdvURL;
                }
                if (storedAd.IsFlash == false)
                {
                    ViewBag.TenFileImage = storedAd.AdvURL;
                }
                return View("DetailsAdvertising", advertising);
            }
            catch
            {
                // Any failure, an unknown id included, returns to the list.
                return RedirectToAction("Index", "Advertisings");
            }
        }

        /// <summary>
        /// Handles both buttons of the edit form; any other Command value saves nothing and returns
        /// to the list.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult DetailsAdvertising(AdvertisingsModel advertisingModel, String cmbLoaiQuangCao, String Command, FormCollection collection, int? dropdownDanhMuc, int? maDanhMucId)
        {
            try
            {
                // The form posts back to the address it was opened at, so the id is the route's;
                // a missing id gives 0, which matches no ad and makes the lookups below throw
                // into the catch.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                if (Command.Equals("UploadImage"))
                {
                    ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                    LoadLenComBoBox();
                    // Runs before the upload so the dates typed by the user are kept in Session
                    // and shown again below.
                    GetDate(collection);
                    // The stored file stays until the ad is saved with the new one.
                    UploadFileToServer();
                    // Set for Flash uploads too, which UploadFileToServer does not do; an empty
                    // value here means the next save keeps the stored file.
                    Session["hinhAnh"] = filePathSave;
                    ViewBag.TenFile = fileNameDK;
                    ViewBag.TenFileLuu = filePathSave;
                    String LoaiQuangCao = sdl.udv_Advertise.Where(d => d.AdvID.Equals(id)).SingleOrDefault().IsFlash.ToString();
                    // The new file is previewed in the slot for the type chosen in the form.
                    if (cmbLoaiQuangCao == "1")
                    {
                        ViewBag.TenFileImage = filePathSave;
                        ViewData["maLoaiQuangCao"] = "1";
                    }
                    if (cmbLoaiQuangCao == "2")
                    {
                        ViewBag.TenFileFlash = filePathSave;
                        ViewData["maLoaiQuangCao"] = "2";
                    }
                    // Keeps the chosen category and position selected in the redisplayed form.
                    ViewData["maDanhMuc"] = dropdownDanhMuc;
                    ViewData["loaiViTri"] = maDanhMucId;
                    // Reads back the dates GetDate just stored, in the same dd/MM/yyyy form as the
                    // GET action.
                    String ngayDang = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime( Session["ngayBatDau"]));
                    ngayDang = ngayDang.Replace("-", "/");
                    ViewBag.Releasedate = ngayDang;
                    String ngayHetHan = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(Session["ngayKetThuc"]));
                    ngayHetHan = ngayHetHan.Replace("-", "/");
                    ViewBag.ExpireDate = ngayHetHan;
                    return View("DetailsAdvertising");
                }
                if (Command.Equals("Lưu"))
                {
                    if (collection["tenKhachHang"] == "" || collection["email"] == "" || collection["tenQuangCao"] == "" || collection["chieuDai"] == "" || collection["chieuRong"] == "" || collection["ngayDang"] == "" || collection["ngayHetHan"] == "")
                    {
                        ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                        return View("DetailsAdvertising");
                    }
                    GetDate(collection);
                    // Replaces the field object, so the dates GetDate set on the old one must be
                    // written again below; an unknown id gives null and throws into the catch.
                    quangCao = sdl.udv_Advertise.Where(d => d.AdvID.Equals(id)).SingleOrDefault();
                    // Old name kept so its file can be deleted after the save succeeds.
                    string duongDanHinhCu = quangCao.AdvURL;
                    quangCao.CustomerName = advertisingModel.CustomerName;
                    quangCao.Address = advertisingModel.Address;
                    quangCao.Fax = advertisingModel.Fax;
                    quangCao.Phone = advertisingModel.Phone;
                    quangCao.Email = advertisingModel.Email;
                    // File and type change only when this session recorded an upload; switching
                    // type from 1 to 2 without uploading keeps both IsFlash and AdvURL as stored.
                    if (cmbLoaiQuangCao == "1")
                    {
                        if ((string)Session["hinhAnh"] != "" && (string)Session["hinhAnh"] != null)
                        {
                            quangCao.IsFlash = advertisingModel.IsFlash;
                            quangCao.AdvURL = collection.Get("tenFileLuu");
                        }
                    }
                    if (cmbLoaiQuangCao == "2")
                    {
                        if ((string)Session["hinhAnh"] != "" && (string)Session["hinhAnh"] != null)
                        {
                            quangCao.IsFlash = true;
                            quangCao.AdvURL = collection.Get("tenFileLuu");
                        }
                    }
                    quangCao.AdvName = advertisingModel.AdvName;
                    quangCao.AdvName_en = advertisingModel.AdvName_en;
                    quangCao.DisplayOrder = advertisingModel.DisplayOrder;
                    quangCao.AdvWidth = advertisingModel.AdvWidth;
                    quangCao.AdvHeight = advertisingModel.AdvHeight;
                    quangCao.AdvLink = advertisingModel.AdvLink;
                    quangCao.IsActive = advertisingModel.IsActive;
                    // Dates come from Session as set by GetDate earlier in this request.
                    quangCao.ReleaseDate = Convert.ToDateTime(Session["ngayBatDau"]);
                    quangCao.ExpireDate = Convert.ToDateTime(Session["ngayKetThuc"]);
                    quangCao.Position = maDanhMucId;
                    quangCao.CateID = dropdownDanhMuc;
                    // The loaded entity is tracked, so SaveChanges writes the changed columns as
                    // an update.
                    sdl.SaveChanges();
                    // The replaced file is deleted only once the saved ad points at its new one.
                    if (!string.IsNullOrEmpty(quangCao.AdvURL) && quangCao.AdvURL != duongDanHinhCu)
                    {
                        DeleteFileWhenEdit(duongDanHinhCu);
                    }
                }
                return RedirectToAction("Index", "Advertisings");
            }
            catch (Exception ex)
            {
                // The form is shown again with the error, as for a missing field above.
                ModelState.AddModelError("", "Không lưu được quảng cáo: " + ex.Message);
                // ViewBag does not survive between requests, so the position list is built again
                // for the redisplay.
                ViewBag.maDanhMucId = new SelectList(sdl.udv_PostionAdv, "PAID", "NamePA", "");
                return View("DetailsAdvertising");
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// Stores each posted file part under a timestamped name and reports it through fields,
        /// ViewData, quangCao and Session; with several parts the last one handled decides
        /// filePathSave.
        /// </summary>
        private void UploadFileToServer()
        {
            try
            {
                // Reset so a part that is not stored leaves both names empty.
                fileNameDK = string.Empty;
                filePathSave = string.Empty;
                // Enumerating Request.Files yields the form field names, used here as keys.
                foreach (string upload in Request.Files)
                {
                    HttpPostedFileBase hpf = Request.Files[upload];
                    // Only image/jpeg and application/x-shockwave-flash are handled; any other
                    // content type leaves filePathSave empty and saves nothing. A JPEG must decode
                    // as an image of its extension and a Flash file must end in .swf; any other is
                    // taken as an empty part.
                    if (hpf.ContentType == "image/jpeg")
                    {
                        // Type label shown by the form's type selector.
                        setComBoBox = "Hình ảnh";
                        ViewData["TatCa"] = setComBoBox;
                        if (hpf.ContentLength > 0 && HomeController.IsImageUpload(hpf, Path.GetExtension(hpf.FileName)))
                        {
                            // e.g. "banner.jpg" at 21:05:07 on 3 Jan 2024 becomes
                            // "banner_20240103210507.jpg".
                            string timeUpload = DateTime.Now.ToString("yyyyMMddHHmmss");
                            // Only the file name is kept, so a full client path such as
                            // C:\pics\banner.jpg gives banner.jpg.
                            fileNameDK = Path.GetFileNameWithoutExtension(hpf.FileName) + Path.GetExtension(hpf.FileName);
                            string filename = Path.GetFileNameWithoutExtension(hpf.FileName) + "_" + timeUpload;
                            string extension = Path.GetExtension(hpf.FileName);
                            filePathSave = filename + extension;
                            string path = Server.MapPath("~/UserUpload/Advertisings/");

                            // Creates the folder on the first upload.
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            string fullPath = Path.Combine(path, filePathSave);
                            hpf.SaveAs(fullPath);
                        }
                        // Runs even when the check above failed, writing an empty name into AdvURL
                        // and Session["hinhAnh"], so an edit save then keeps the stored file.
                        duongDanhHinhAnh = filePathSave;
                        quangCao.AdvURL = filePathSave;
                        Session["hinhAnh"] = filePathSave;
                    }
                    else if (hpf.ContentType == "application/x-shockwave-flash")
                    {
                        setComBoBox = "Flash";
                        ViewData["TatCa"] = setComBoBox;
                        // Extension compared ignoring case, so ".SWF" is accepted as well.
                        if (hpf.ContentLength > 0 && string.Equals(Path.GetExtension(hpf.FileName), ".swf", StringComparison.OrdinalIgnoreCase))
                        {
                            string timeUpload = DateTime.Now.ToString("yyyyMMddHHmmss");
                            fileNameDK = Path.GetFileNameWithoutExtension(hpf.FileName) + Path.GetExtension(hpf.FileName);
                            string filename = Path.GetFileNameWithoutExtension(hpf.FileName) + "_" + timeUpload;
                            string extension = Path.GetExtension(hpf.FileName);
                            filePathSave = filename + extension;
                            string path = Server.MapPath("~/UserUpload/Advertisings/");

                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            string fullPath = Path.Combine(path, filePathSave);
                            hpf.SaveAs(fullPath);
                        }
                        // Unlike the JPEG branch, Session["hinhAnh"] is not set here; the edit
                        // action sets it after the call.
                        duongDanhHinhAnh = filePathSave;
                        quangCao.AdvURL = filePathSave;
                        ViewData["flash"] = filePathSave;
                    }
                }
            }
            catch
            {
                // A file that could not be stored is taken as no file.
                fileNameDK = string.Empty;
                filePathSave = string.Empty;
            }
        }
        #endregion Cac ham

        #region Ham xu ly file va ngay
        //ham xóa file khi up load lại
        public void DeleteFileWhenEdit(string tenFileLuu)
        {
            // No stored name means nothing to delete.
            if (string.IsNullOrEmpty(tenFileLuu))
            {
                return;
            }
            // Full path with a trailing separator, so the prefix test below cannot match a sibling
            // folder such as AdvertisingsOld.
            string thuMucGoc = Path.GetFullPath(HttpContext.Server.MapPath("~/UserUpload/Advertisings/"));
            if (!thuMucGoc.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                thuMucGoc += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves "..", so "..\x.jpg" lands outside the folder, and an absolute
            // name replaces the folder in Path.Combine; both fail the prefix test and nothing is
            // deleted.
            string duongDanDayDu = Path.GetFullPath(Path.Combine(thuMucGoc, tenFileLuu));
            if (!duongDanDayDu.StartsWith(thuMucGoc, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            System.IO.FileInfo file = new System.IO.FileInfo(duongDanDayDu);
            // A file already gone is a no-op.
            if (file.Exists)
            {
                file.Delete();
            }
        }

        //ham lay ngay
        public void GetDate(FormCollection collection)
        {
            // Both form dates must be exactly dd/MM/yyyy, read with the invariant culture, so
            // "05/03/2024" is 5 March and not 3 May; null throws ArgumentNullException, other text
            // FormatException, both left to the caller's catch.
            String ngayDang = collection["ngayDang"];
            String ngayHetHan = collection["ngayHetHan"];

            DateTime releaseDate = DateTime.ParseExact(ngayDang, "dd/MM/yyyy",CultureInfo.InvariantCulture);
            DateTime expireDate = DateTime.ParseExact(ngayHetHan, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Kept in Session for the edit save and for the UploadImage redisplay.
            Session["ngayBatDau"] = releaseDate;
            Session["ngayKetThuc"] = expireDate;

            // Also set on quangCao, which the create action inserts.
            quangCao.ReleaseDate = releaseDate;
            quangCao.ExpireDate = expireDate;
            
        }
        #endregion Ham xu ly file va ngay
        #region ham xoa
        //Xoa thong tin quang cao
        [HttpPost]
        public ActionResult Delete(int [] chkId)
        {
            try
            {
                // Each id is saved separately, so a failure stops the loop but keeps earlier
                // deletions; an id already gone is skipped, and a null chkId ends in the empty
                // catch.
                for (int i = 0; i < chkId.Length; i++)
                {
                    // Copied to a local because LINQ to Entities cannot translate array indexing
                    // inside the query.
                    int advId = chkId[i];
                    var quangCao = sdl.udv_Advertise.Where(d => d.AdvID.Equals(advId)).SingleOrDefault();
                    if (quangCao != null)
                    {
                        sdl.udv_Advertise.Remove(quangCao);
                        sdl.SaveChanges();
                    }
                }
                
            }
            catch(Exception )
            {

            }
            // Redirects to the list whether or not every deletion succeeded.
            return RedirectToAction("Index", "Advertisings");
        }

        #endregion ham xoa

        #region ham nap danh muc
        /// <summary>
        /// Builds a three-level category tree: roots, their children as MenuConModel, and each
        /// child's children as raw entities in titleChau; deeper levels are not loaded.
        /// </summary>
        public void LoadLenComBoBox()
        {


            List<udv_Categories> ctgList = new List<udv_Categories>();
            // ParentID null and 0 both count as root.
            ctgList = sdl.udv_Categories.Where(d => (d.ParentID ?? 0) == 0).ToList();
            List<MenuModel> MenuList = new List<MenuModel>();
            MenuModel menu = new MenuModel();


            foreach (udv_Categories intem in ctgList)
            {
                //bên ngoài
                menu = new MenuModel();
                menu.title = intem.Title;
                menu.CateID = intem.CateID;
                List<MenuConModel> menuCon = new List<MenuConModel>();

                List<udv_Categories> LtsCon = new List<udv_Categories>();
                LtsCon = sdl.udv_Categories.Where(d => ((d.ParentID ?? 0)).Equals(intem.CateID)).ToList();

                MenuConModel dsMenuCon = new MenuConModel();
                foreach (udv_Categories dsCon in LtsCon)
                {
                    //bên trong
                    dsMenuCon = new MenuConModel();
                    dsMenuCon.title = dsCon.Title;
                    dsMenuCon.CateID = dsCon.CateID;
                    List<udv_Categories> LtsChau = new List<udv_Categories>();
                    LtsChau = sdl.udv_Categories.Where(d => ((d.ParentID ?? 0)).Equals(dsCon.CateID)).ToList();
                    dsMenuCon.titleChau = LtsChau;
                    menuCon.Add(dsMenuCon);
                    //hết bên trong
                }
                menu.titleCon = menuCon;
                MenuList.Add(menu);
                //hết bên ngoài
            }



            // Read by the form views; an action that returns a form without calling this leaves
            // menuModels unset.
            ViewData["menuModels"] = MenuList;
        }
        #endregion ham nap danh muc
    }
}
