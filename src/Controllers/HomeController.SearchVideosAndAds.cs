/*
 * Serves the site's public pages for search, videos with reader comments, land prices, classified
 * ads, job posts, power cut schedules and several static info pages, all on the shared
 * HomeController data context sdl. Most actions reset Session["NAV"] (and sometimes
 * Session["MenuId"]) before rendering, and the video detail page sets both from the video's
 * category. List pages take a 1-based page number from the route id, call
 * PagingControllerWidthCount, and then fetch one page of rows. The two posting actions fill the
 * bound model from the form, optionally save a checked image under UserUpload, store the entity,
 * and redirect to its detail page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using System.IO;
using System.Web.Security;

namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        #region Tìm kiếm

        public ActionResult Search(int? id, string Keyword, string Date, int? CateID, int? PageSize)
        {
            // A missing id and an id of 0 both mean page 1, and the page size defaults to 10 rows.
            int pageId = id ?? 0;
            int PageIndex = pageId == 0 ? 1 : pageId;
            int CatID = CateID ?? 0;
            int PageSizes = PageSize ?? 10;
            // An empty Date string means no date filter and is passed as DateTime.MinValue; any
            // other text must parse as a date, or Convert.ToDateTime throws.
            DateTime dt = Date == "" ? DateTime.MinValue : Convert.ToDateTime(Date);

            //lay so ban ghi tim kiem
            // tong so ban ghi
            var total = sdl.sp_GetTotalSearchResult(Keyword, CatID, dt).SingleOrDefault().TotalRecord.Value;

            // tinh toc do tra cuu
            float totalms = sdl.sp_GetTotalSearchResult(Keyword, CatID, dt).SingleOrDefault().TimeQuery.Value;
            // The query time from the procedure is divided by 100 before display, so a stored 250
            // is shown as 2.5.
            totalms = totalms / 100;

            ViewBag.Time = totalms;
            ViewBag.TotalRecord = total;

            // Null CateID or PageSize values concatenate as empty strings, so the paging links
            // carry the raw query values rather than the defaults applied above.
            string linkpaging = "?Keyword=" + HttpUtility.UrlEncode(Keyword) + "&CateID=" + CateID + "&PageSize=" + PageSize + "&Date=" + HttpUtility.UrlEncode(Date);

            // The total from the count procedure drives the pager, which must agree with the page
            // that sp_GetSearchResult returns for the same keyword, category, date and size.
            PagingControllerWidthCount(Url.Action("Search/"), total, PageIndex, linkpaging, PageSizes);

            // List ket qua tim kiem
            var lstSearchDoc = sdl.sp_GetSearchResult(Keyword, CatID, dt, PageIndex, PageSizes).ToList();

            //Danh muc chuyen muc
            var lstCate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
            ViewData["lstCate"] = lstCate;

            // Search belongs to no menu or left-nav section, so both session markers are cleared
            // to 0.
            Session["NAV"] = 0;
            Session["MenuId"] = 0;

            ViewBag.Keyword = Keyword;
            ViewBag.CateID = CatID;
            ViewBag.Date = Date;

            return View("Search", lstSearchDoc);
        }

        #endregion Tìm kiếm

        #region Video

        public ActionResult Video()
        {
            Session["NAV"] = 210;
            // Session["NAV"] set just above marks the video section, and the same list goes to
            // both ViewData and the view model.
            var lstVideo = sdl.sp_GetNewVideo(1, 5).ToList();
            ViewData["Video"] = lstVideo;
            return View("Video", lstVideo);
        }

        public ActionResult VideoDetail(int id)
        {
            try
            {
                // If no video has this id, VideoItem is null and the next line throws; the catch
                // then sends the user to Index.
                var VideoItem = sdl.udv_Videos.Where(s => s.VideoID == id).FirstOrDefault();

                //Id chuyen muc
                var idChuyenMuc = sdl.udv_Categories.Where(s => s.CateID == VideoItem.CateID).First().ParentID;

                //Id menu
                int MenuId = idChuyenMuc.Value;
                Session["MenuId"] = MenuId;

                //Id ben trai
                Session["NAV"] = VideoItem.CateID;

                //Phan binh luan
                var lstBinhLuan = new List<udv_VideoComments>();

                // Every comment row is loaded and then filtered in memory by video id and
                // IsActive.
                lstBinhLuan = sdl.udv_VideoComments.ToList();

                int BinhLuan = 0;
                udv_VideoComments Binhluan1 = new udv_VideoComments();
                var lstBinhLuan1 = new List<udv_VideoComments>();
                // Only the Comment and AddedBy fields are copied into new objects, so the view
                // gets no ids or dates, and BinhLuan ends up equal to lstBinhLuan1.Count.
                for (int i = 0; i < lstBinhLuan.Count; i++)
                {
                    if (lstBinhLuan[i].VideoID == id && lstBinhLuan[i].IsActive == true)
                    {
                        BinhLuan = BinhLuan + 1;
                        Binhluan1 = new udv_VideoComments();
                        Binhluan1.Comment = lstBinhLuan[i].Comment;
                        Binhluan1.AddedBy = lstBinhLuan[i].AddedBy;
                        lstBinhLuan1.Add(Binhluan1);
                    }
                }
                ViewData["BinhLuan"] = lstBinhLuan1;
                ViewBag.Ykien = BinhLuan;
                return View("VideoDetail", VideoItem);
            }
            catch
            {
                return RedirectToAction("Index");
            }
        }

        // thêm bình luận video
        [HttpPost, ValidateInput(false)]
        public ActionResult VideoDetail(FormCollection collection, string CaptchaValue, string InvisibleCaptchaValue)
        {
            var item = new udv_Videos();
            // The video id is the one in the URL the page's form posts to.
            int id = Convert.ToInt32(RouteData.Values["id"]);
            // Only active videos accept comments; posting to an inactive or unknown id redirects
            // to Index without saving.
            item = sdl.udv_Videos.OrderBy(t => t.DisplayOrder).Where(d => d.IsActive == true
                    && d.VideoID == id).FirstOrDefault();
            if (item == null)
            {
                return RedirectToAction("Index");
            }
            string title = item.Title;
            try
            {
                udv_VideoComments BinhLuans = new udv_VideoComments();
                BinhLuans.VideoID = id;
                // New comments are stored inactive, so the list rebuilt below, which keeps only
                // IsActive rows, does not yet show the comment just posted.
                BinhLuans.IsActive = false;
                BinhLuans.AddedDate = DateTime.Now;
                BinhLuans.Comment = collection["txtYKien"];
                BinhLuans.AddedBy = collection["name"];
                BinhLuans.Levels = 0;
                // Each comment row carries a copy of the video title taken when the comment is
                // saved.
                BinhLuans.Title = title;
                sdl.udv_VideoComments.Add(BinhLuans);
                // The save runs before the reload, so the list and count below come from the
                // database state that includes the new row.
                sdl.SaveChanges();
                // BinhLuan
                var lstBinhLuan = new List<udv_VideoComments>();
                lstBinhLuan = sdl.udv_VideoComments.ToList();
                int BinhLuan = 0;
                var Binhluan1 = new udv_VideoComments();
                var lstBinhLuan1 = new List<udv_VideoComments>();
                for (int i = 0; i < lstBinhLuan.Count; i++)
                {
                    if (lstBinhLuan[i].VideoID == id && lstBinhLuan[i].IsActive == true)
                    {
                        BinhLuan = BinhLuan + 1;
                        Binhluan1 = new udv_VideoComments();
                        Binhluan1.Comment = lstBinhLuan[i].Comment;
                        Binhluan1.AddedBy = lstBinhLuan[i].AddedBy;
                        lstBinhLuan1.Add(Binhluan1);
                    }
                }
                ViewData["BinhLuan"] = lstBinhLuan1;
                ViewBag.Ykien = BinhLuan;
                return View("VideoDetail", item);
            }
            catch
            {
                throw;
            }
        }

        #endregion Video

        #region IPage

        public ActionResult IPage()
        {
            return View();
        }

        #endregion IPage

        #region Detail Music

        public ActionResult DetailMusic()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Detail Music

        #region Liên hệ

        public ActionResult Contact()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Liên hệ

        #region Tra cứu bảng giá đất

        public ActionResult GiaDat(int id)
        {
            try
            {
                // SingleOrDefault throws if two rows share this ID; that failure, and any failure
                // in the mapping, lands in the catch and redirects home.
                var GiaDat = sdl.udv_LandPrice.SingleOrDefault(s => s.ID == id);
                Session["NAV"] = 0;
                GiaDatModel gd = GiaDatModel.MappingToModel(GiaDat);
                return View("GiaDat", gd);
            }
            catch
            {
                return RedirectToAction("Index", "Home");
            }
        }

        #endregion Tra cứu bàng giá đất

        #region Rao vặt

        public ActionResult RaoVat(int? id)
        {
            Session["NAV"] = 0;
            int pageId = id ?? 0;
            int PageIndex = pageId == 0 ? 1 : pageId;
            RaoVatModel raovat = new RaoVatModel();
            // The total decides whether a page is fetched at all; with zero rows the view gets an
            // empty list.
            int total = raovat.GetTotalSearch2();
            // Five ads per page; start and offset are read only after this paging call.
            PagingControllerWidthCount(Url.Action("RaoVat/"), total, PageIndex, null, 5);
            List<udv_RaoVat> lstRaoVat = new List<udv_RaoVat>();
            if (total > 0)
            {
                lstRaoVat = raovat.GetListSearch2(start, offset);
            }
            return View("RaoVat", lstRaoVat);
        }

        public ActionResult ChiTietRaoVat(int id)
        {
            try
            {
                // As in GiaDat, duplicate IDs or a failed mapping fall through to the redirect
                // home.
                var RaoVat = sdl.udv_RaoVat.SingleOrDefault(s => s.ID == id);
                Session["NAV"] = 0;
                RaoVatModel rv = RaoVatModel.MappingToModel(RaoVat);
                return View("ChiTietRaoVat", rv);
            }
            catch
            {
                return RedirectToAction("Index", "Home");
            }
        }

        public ActionResult DangRaoVat()
        {
            Session["NAV"] = 0;
            List<udv_Categories> lstCate = new List<udv_Categories>();
            // Only active categories whose Remove flag is true and whose parent is category 471
            // appear in the ad category dropdown, ordered by DisplayOrder.
            lstCate = sdl.udv_Categories.OrderBy(t => t.DisplayOrder).Where(d => d.IsActive == true
                && d.Remove == true
                && d.ParentID == 471).ToList();
            ViewData["Cate"] = lstCate;
            List<udv_Province> lst = sdl.udv_Province.ToList();
            ViewData["lstpro"] = lst;
            return View();
        }

        [HttpPost]
        public ActionResult DangRaoVat(RaoVatModel rvModels, FormCollection collectionForm, HttpPostedFileBase fImage)
        {
            try
            {
                //tin
                rvModels.AddedDate = DateTime.Now;
                // New ads start inactive with IsRemove true, the same flag pair that other
                // listings, such as the power cut schedule, filter on.
                rvModels.IsActive = false;
                rvModels.IsRemove = true;
                // A missing or non-numeric dropdown value makes Int32.Parse throw, and the catch
                // sends the user back to the empty form.
                rvModels.ProvinceID = Int32.Parse(collectionForm["ddlProvince"]);
                rvModels.CateID = Int32.Parse(collectionForm["ddlCate"]);
                #region Image File

                if (fImage != null)
                {
                    string pic = string.Empty;
                    string newpic = string.Empty;
                    // The file is saved only when it is non-empty and IsImageUpload confirms that
                    // its decoded format matches its extension.
                    if (fImage.ContentLength > 0 && IsImageUpload(fImage, System.IO.Path.GetExtension(fImage.FileName)))
                    {
                        string timeday = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                        //full path
                        pic = System.IO.Path.GetFileNameWithoutExtension(fImage.FileName) + System.IO.Path.GetExtension(fImage.FileName);
                        //fichier next
                        string name = System.IO.Path.GetFileNameWithoutExtension(fImage.FileName) + "_" + timeday;
                        //extentionfile
                        string extension = System.IO.Path.GetExtension(fImage.FileName);
                        //fichier + extensionfile =fichier complete
                        newpic = name + extension;

                        //path name
                        string path = Server.MapPath("~/UserUpload/RaoVat/");
                        // The folder is created on first use so that SaveAs has a target
                        // directory.
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        //full path name
                        string pathname = Path.Combine(path, newpic);
                        fImage.SaveAs(pathname);
                    }
                    // When a file is posted but rejected, newpic is still empty, so ImageUrl
                    // becomes an empty string rather than staying unset.
                    rvModels.ImageUrl = newpic;
                }

                #endregion Image File

                udv_RaoVat rv = RaoVatModel.MappingToEntity(rvModels);

                sdl.udv_RaoVat.Add(rv);
                sdl.SaveChanges();
                // rv.ID is read after SaveChanges, which fills in the key of the inserted row.
                return RedirectToAction("ChiTietRaoVat", new { id = rv.ID });
            }
            catch
            {
                return RedirectToAction("DangRaoVat", "Home");
            }
        }

        #endregion Rao vặt

        #region Việc làm

        /// <summary>
        /// Job listings page the same way as RaoVat, with 10 rows per page.
        /// </summary>
        public ActionResult ViecLam(int? id)
        {
            Session["NAV"] = 0;
            int pageId = id ?? 0;
            int PageIndex = pageId == 0 ? 1 : pageId;
            ViecLamModel viecLam = new ViecLamModel();
            int total = viecLam.GetTotalSearch2();
            PagingControllerWidthCount(Url.Action("ViecLam/"), total, PageIndex, null, 10);
            List<udv_ViecLam> lstViecLam = new List<udv_ViecLam>();
            if (total > 0)
            {
                lstViecLam = viecLam.GetListSearch2(start, offset);
            }
            return View("ViecLam", lstViecLam);
        }

        public ActionResult DangViecLam()
        {
            Session["NAV"] = 0;
            List<udv_Province> lstpro = sdl.udv_Province.ToList();
            ViewData["lstpro"] = lstpro;
            List<udv_Carrer> lstcarrer = sdl.udv_Carrer.ToList();
            ViewData["lstcarrer"] = lstcarrer;
            return View();
        }

        /// <summary>
        /// Unlike the ad form, this post has no try/catch, so a bad dropdown value or a failed save
        /// is not turned into a redirect.
        /// </summary>
        [ValidateInput(false), HttpPost]
        public ActionResult DangViecLam(ViecLamModel vlModels, FormCollection collectionForm, HttpPostedFileBase fImage)
        {
            //tin
            vlModels.AddedDate = DateTime.Now;
            vlModels.IsActive = false;
            vlModels.IsRemove = true;
            vlModels.ProvinceID = Int32.Parse(collectionForm["ddlProvince"]);
            // The career dropdown fills CarrerID in the same way the category dropdown fills
            // CateID for ads.
            vlModels.CarrerID = Int32.Parse(collectionForm["ddlCarrer"]);

            #region Image File

            if (fImage != null)
            {
                string pic = string.Empty;
                string newpic = string.Empty;
                if (fImage.ContentLength > 0 && IsImageUpload(fImage, System.IO.Path.GetExtension(fImage.FileName)))
                {
                    string timeday = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    //full path
                    pic = System.IO.Path.GetFileNameWithoutExtension(fImage.FileName) + System.IO.Path.GetExtension(fImage.FileName);
                    //fichier next
                    string name = System.IO.Path.GetFileNameWithoutExtension(fImage.FileName) + "_" + timeday;
                    //extentionfile
                    string extension = System.IO.Path.GetExtension(fImage.FileName);
                    //fichier + extensionfile =fichier complete
                    newpic = name + extension;

                    //path name
                    string path = Server.MapPath("~/UserUpload/TuyenDung/");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    //full path name
                    string pathname = Path.Combine(path, newpic);
                    fImage.SaveAs(pathname);
                }
                vlModels.ImageUrl = newpic;
            }

            #endregion Image File

            udv_ViecLam vl = ViecLamModel.MappingToEntity(vlModels);

            sdl.udv_ViecLam.Add(vl);
            sdl.SaveChanges();
            // The redirect goes to ChiTietViecLam with the key filled in by SaveChanges.
            return RedirectToAction("ChiTietViecLam", new { id = vl.ID });
        }

        /// <summary>
        /// An upload passes only if System.Drawing can decode the stream and the decoder for the
        /// detected format lists the given extension; for example, a JPEG posted as ".jpg" matches
        /// the decoder entry "*.JPG" once the asterisk is trimmed and case is ignored.
        /// </summary>
        internal static bool IsImageUpload(HttpPostedFileBase file, string extension)
        {
            // An empty extension fails before the stream is touched, so the finally block still
            // resets a stream that was not read.
            if (string.IsNullOrEmpty(extension))
            {
                return false;
            }
            try
            {
                using (var image = System.Drawing.Image.FromStream(file.InputStream))
                {
                    var codec = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders()
                        .FirstOrDefault(c => c.FormatID == image.RawFormat.Guid);
                    return codec != null && codec.FilenameExtension.Split(';')
                        .Any(e => string.Equals(e.Trim().TrimStart('*'), extension, StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                // Decoding moves the stream forward; rewinding it lets the later SaveAs write the
                // whole file instead of a truncated tail.
                file.InputStream.Position = 0;
            }
        }

        public ActionResult ChiTietViecLam(int id)
        {
            try
            {
                // Duplicate IDs or a failed mapping end in the redirect to Home/Index.
                var VieLam = sdl.udv_ViecLam.SingleOrDefault(s => s.ID == id);
                Session["NAV"] = 0;
                ViecLamModel vl = ViecLamModel.MappingToModel(VieLam);
                return View("ChiTietViecLam", vl);
            }
            catch
            {
                return RedirectToAction("Index", "Home");
            }
        }

        #endregion Việc làm

        #region Chứng khoán

        public ActionResult ChungKhoan()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Chứng khoán

        #region Dự báo thời tiết

        public ActionResult DuBaoThoiTiet()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Dự báo thời tiết

        #region Tỷ giá ngoại tệ

        public ActionResult TyGia()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Tỷ giá ngoại tệ

        #region Giá vàng

        public ActionResult GiaVang()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Giá vàng

        #region Kết quả xổ số

        public ActionResult KQXS()
        {
            Session["NAV"] = 0;
            return View();
        }

        #endregion Kết quả xổ số

        #region Lịch cắt điện

        public ActionResult LichCatDien()
        {
            Session["NAV"] = 0;
            // Only rows with both IsActive and IsRemove true are shown, with the latest DateCut
            // first.
            var CutSchedule = sdl.udv_PowerCutSchedule.OrderByDescending(s => s.DateCut)
                                                    .Where(s => s.IsActive == true && s.IsRemove == true).ToList();
            return View("LichCatDien", CutSchedule);
        }

        #endregion Lịch cắt điện

    }
}
