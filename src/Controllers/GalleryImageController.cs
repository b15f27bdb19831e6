/*
 * Manages gallery categories (udv_CateGalleryImage rows) and the images under them in an MVC admin
 * area. It lists categories with paging and filters, creates a category with an optional cover
 * upload, and edits a category together with its image titles. It also deletes image files and
 * rows, and marks categories through their Remove flag. The helpers UploadHinh and
 * DeleteFileWhenEdit report back through the instance fields filePathSave and flag, so callers
 * read those fields right after calling them. After creating a category, or editing one with
 * boSuuTap set, control passes to the UploadMvc3 Index action with the gallery id.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.SessionState;
using System.Xml.Linq;
using GarbeRel.Models;


namespace GarbeRel.Controllers
{
    public class GalleryImageController : BaseController
    {
        #region private
        private string fileNameDK = string.Empty;
        /// <summary>
        /// Holds the stored name of the last file UploadHinh saved; it stays empty when no upload
        /// on this instance passed the image check.
        /// </summary>
        private string filePathSave = string.Empty;
        /// <summary>
        /// One data context serves every action on this controller instance, and each action
        /// commits its changes through SaveChanges.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// DeleteFileWhenEdit sets this to 1 when the file existed; nothing in this class sets it
        /// back to 0.
        /// </summary>
        private int flag = 0;
        #endregion
        public ActionResult Index(int? id, string Search, int? MaDanhMuc)
        {
            #region MyRegion
            // The id route value is the page number: null gives 0, and 0 becomes page 1, while id
            // 3 stays page 3.
            int currentPage = id ?? 0;
            currentPage = (currentPage == 0) ? 1 : currentPage;
            #endregion
            CateGalleryImageModel cateGalleryImageModel = new CateGalleryImageModel();
            // A null MaDanhMuc is sent as 0, both for the count here and for the page query below.
            int totalRows = cateGalleryImageModel.GetTotalSearch(MaDanhMuc ?? 0, Search);
            // Page links carry the filters forward, so Search "abc" with no category yields
            // "?Search=abc&MaDanhMuc=".
            string url = "?Search=" + Search + "&MaDanhMuc=" + MaDanhMuc;
            // start and offset used below are base-class members; this method does not set them.
            PagingController(Url.Action("Index/"), totalRows, currentPage, url);
            List<udv_CateGalleryImage> nvList = new List<udv_CateGalleryImage>();
            // With no matching rows the list query is skipped and the view gets an empty list.
            if (totalRows > 0)
            {
                nvList = cateGalleryImageModel.GetListSearch(start, offset, MaDanhMuc ?? 0, Search);
            }
            return View("Index", nvList);
        }
        public ActionResult AddNewGalleryImage()
        {
            ViewBag.Country = GetCountrySelectList();
            // The "/" in a custom format is the culture's date separator, so a culture using "-"
            // gives dd-MM-yyyy. Replace restores the dd/MM/yyyy form that the POST actions parse
            // with ParseExact.
            string ngayDang = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayDang = ngayDang.Replace("-", "/");
            ViewBag.NgayDang = ngayDang;
            string ngayHetHan = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayHetHan = ngayHetHan.Replace("-", "/");
            ViewBag.NgayHetHan = ngayHetHan;
            return View("AddNewGalleryImage");
        }

        /// <summary>
        /// ValidateInput(false) lets posted fields containing HTML, such as Description, pass
        /// request validation.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AddNewGalleryImage(HttpPostedFileBase[] files, FormCollection collection, int? Countries, CateGalleryImageModel galleryImageModel)
        {
            //check null
            try
            {
                #region Upload file





                string filePathSave = "";
                // Only the first file slot is checked; a null there skips the upload, and ImageUrl
                // is saved empty.
                if (files[0] != null)
                {
                    UploadHinh(files);
                    // The local copy takes whatever UploadHinh left in the field, which stays
                    // empty if every file failed the image check.
                    filePathSave = this.filePathSave;
                }
                #endregion

                #region insert
                udv_CateGalleryImage info = new udv_CateGalleryImage();
                info.IsActive = galleryImageModel.IsActive;
                info.IsTop = galleryImageModel.IsTop;
                info.Title = galleryImageModel.Title;
                info.MetaDescription = galleryImageModel.MetaDescription;
                info.MetaKeywords = galleryImageModel.MetaKeywords;
                info.Description = galleryImageModel.Description;
                info.CateID = Countries ;
                info.ImageUrl = filePathSave;
                info.AddedDate = DateTime.Now;
                // New rows start with Remove true; the Delete action later sets it to false.
                info.Remove = true;
                info.AddedBy = (string)Session["tenNguoiDung"];
                string ngayDang = collection["ngayDang"];
                string ngayHetHan = collection["ngayHetHan"];

                // ParseExact throws if either date field is not exactly dd/MM/yyyy, and the catch
                // below rethrows it, so nothing is inserted.
                DateTime ngayDangInsert = DateTime.ParseExact(ngayDang, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime ngayHetHanInsert = DateTime.ParseExact(ngayHetHan, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                info.ReleaseDate = ngayDangInsert;
                info.ExpireDate = ngayHetHanInsert;
                info.DisplayOrder = galleryImageModel.DisplayOrder;
                sdl.udv_CateGalleryImage.Add(info);
                sdl.SaveChanges();
                #endregion

                // The redirect uses info.GalleryID as read after SaveChanges, so the upload page
                // opens for the new row.
                return RedirectToAction("Index", "UploadMvc3", new { idUpload = info.GalleryID });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves each file that passes HomeController.IsImageUpload into
        /// ~/UserUpload/GalleryImages/, creating the folder when absent. For example, beach.jpg is
        /// stored as beach_ followed by a yyyyMMddHHmmss timestamp and .jpg. Two files with the
        /// same base name in the same second get the same name, and the second overwrites the
        /// first. filePathSave ends with the last saved name only.
        /// </summary>
        public void UploadHinh(HttpPostedFileBase[] files)
        {
            try
            {
                foreach (var file in files)
                {
                    if (!HomeController.IsImageUpload(file, Path.GetExtension(file.FileName)))
                        continue;
                    string mytime = DateTime.Now.ToString("yyyyMMddHHmmss");
                    fileNameDK = Path.GetFileNameWithoutExtension(file.FileName) + Path.GetExtension(file.FileName);
                    string fileName = Path.GetFileNameWithoutExtension(file.FileName) + "_" + mytime; //lay ten hinh
                    string extension = Path.GetExtension(file.FileName); //lay phan mo rong
                    filePathSave = fileName + extension; //full name file save db

                    string dirPath = Server.MapPath("~/UserUpload/GalleryImages/");
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    string sFilePath = Path.Combine(dirPath, filePathSave);
                    file.SaveAs(sFilePath);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Puts today's date, in dd/MM/yyyy form, into ViewBag as both the release date and the
        /// expiry date.
        /// </summary>
        public void Datetime()
        {

            string ngayDang = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayDang = ngayDang.Replace("-", "/");
            ViewBag.NgayDang = ngayDang;
            string ngayHetHan = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            ngayHetHan = ngayHetHan.Replace("-", "/");
            ViewBag.NgayHetHan = ngayHetHan;
        }
        public SelectList GetCountrySelectList()
        {
            // Code becomes the option value and Name the text; the chosen value posts back as
            // Countries and is stored as CateID.
            return new SelectList(CategoryParent.GetCountriesGalleryImage().ToArray(), "Code", "Name");
        }

        /// <summary>
        /// Loads the gallery's images into ViewData and copies the category's fields into a new
        /// model for the edit form. A missing gallery, or a null DisplayOrder, IsActive or IsTop,
        /// throws inside the try and sends the user back to Index.
        /// </summary>
        public ActionResult DetailsGalleryImage(int id)
        {
            try
            {
                #region lay thong tin chung
                ViewData["galleryImage"] = sdl.udv_GalleryImage.Where(d => d.GalleryID == id).ToList();

                ViewBag.Country = GetCountrySelectList();
                ViewBag.Id = id;
                #endregion
                CateGalleryImageModel cateGalleryImageModel = new CateGalleryImageModel();


                #region hien thi tat ca

                var gallery = cateGalleryImageModel.GetCateGalleryImage(id);
                cateGalleryImageModel.Title = gallery.Title;
                cateGalleryImageModel.MetaDescription = gallery.MetaDescription;
                cateGalleryImageModel.MetaKeywords = gallery.MetaKeywords;
                cateGalleryImageModel.Description = gallery.Description;
                ViewBag.ImageUrl = gallery.ImageUrl;
                ViewBag.CateId = gallery.CateID;
                cateGalleryImageModel.DisplayOrder = gallery.DisplayOrder.Value;
                cateGalleryImageModel.IsActive = gallery.IsActive.Value;
                cateGalleryImageModel.IsTop = gallery.IsTop.Value;
                // boSuuTap starts false, so saving the form returns to the list unless the form
                // sets it.
                cateGalleryImageModel.boSuuTap = false;
                DateTime releaseDate = Convert.ToDateTime(gallery.ReleaseDate);
                string ngayDang = string.Format("{0:dd/MM/yyyy}", gallery.ReleaseDate);
                ngayDang = ngayDang.Replace("-", "/");
                ViewBag.Releasedate = ngayDang;
                string ngayHetHan = string.Format("{0:dd/MM/yyyy}", gallery.ExpireDate);
                ngayHetHan = ngayHetHan.Replace("-", "/");
                ViewBag.ExpireDate = ngayHetHan;
                #endregion
                return View("DetailsGalleryImage", cateGalleryImageModel);
            }
            catch
            {
                return RedirectToAction("Index");
            }

        }
        /// <summary>
        /// Takes the stored image name, replaces it if an upload succeeds, and renames the posted
        /// images. It then overwrites the category's fields and saves. boSuuTap decides the
        /// redirect.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult DetailsGalleryImage(FormCollection collection, HttpPostedFileBase[] files, int? Countries, CateGalleryImageModel cateModel)
        {
            try
            {
                #region anh
                int galleryId = Convert.ToInt32(collection["galleryId"]);
                //picture

                //picture current of user
                string fileCurrentName = sdl.udv_CateGalleryImage.Where(d => d.GalleryID == galleryId).SingleOrDefault().ImageUrl.ToString();

                //picture upload
                if (files[0] != null)
                {
                    UploadHinh(files);
                    // The stored name changes only when some file passed the image check;
                    // otherwise the current image is kept.
                    if (filePathSave != "")
                        fileCurrentName = filePathSave;
                }
                // Titles and ids pair up by index: ids [7, 9] with titles ["a", "b"] give image 7
                // "a" and image 9 "b". The loop runs over the id count, so there must be at least
                // as many titles as ids.
                string[] imgTitle = collection.GetValues("imageGallery");
                string[] imgId = collection.GetValues("imageId");
                if (imgTitle != null && imgId != null && imgTitle.Count() > 0 && imgId.Count() > 0)
                {
                    udv_GalleryImage Hinhinfo = new udv_GalleryImage();
                    for (int i = 0; i < imgId.Count(); i++)
                    {
                        Hinhinfo = new udv_GalleryImage();
                        int imageId = Convert.ToInt32(imgId[i]);
                        Hinhinfo = sdl.udv_GalleryImage.Where(d => d.ImageID == imageId).SingleOrDefault();
                        Hinhinfo.Title = imgTitle[i];
                        // Each title change is committed on its own, so changes made before a
                        // failure stay saved.
                        sdl.SaveChanges();
                    }

                }

                #endregion

                #region source
                udv_CateGalleryImage udv_cateGalleryInfo = new udv_CateGalleryImage();
                udv_cateGalleryInfo = sdl.udv_CateGalleryImage
                    .Where(d => d.GalleryID == galleryId).SingleOrDefault();
                udv_cateGalleryInfo.Title = cateModel.Title;
                udv_cateGalleryInfo.Description = cateModel.Description;
                udv_cateGalleryInfo.MetaDescription = cateModel.MetaDescription;
                udv_cateGalleryInfo.MetaKeywords = cateModel.MetaKeywords;
                // CateID takes the posted Countries value as given, including null.
                udv_cateGalleryInfo.CateID = Countries;
                udv_cateGalleryInfo.DisplayOrder = cateModel.DisplayOrder;

                udv_cateGalleryInfo.IsActive = cateModel.IsActive;
                udv_cateGalleryInfo.IsTop = cateModel.IsTop;
                string ngayDang = collection["ngayDang"];
                string ngayHetHan = collection["ngayHetHan"];

                DateTime ngayDangUpdate = DateTime.ParseExact(ngayDang, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                DateTime ngayHetHanUpdate = DateTime.ParseExact(ngayHetHan, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                udv_cateGalleryInfo.ReleaseDate = ngayDangUpdate;
                udv_cateGalleryInfo.ExpireDate = ngayHetHanUpdate;
                udv_cateGalleryInfo.UpdatedBy = (string)Session["tenNguoiDung"];
                udv_cateGalleryInfo.UpdatedDate = DateTime.Now;
                udv_cateGalleryInfo.ImageUrl = fileCurrentName;
                sdl.SaveChanges();
                #endregion
                // With boSuuTap set, the user goes on to the upload page for this gallery instead
                // of the list.
                if (cateModel.boSuuTap == true)
                {

                    return RedirectToAction("Index", "UploadMvc3", new { idUpload = galleryId });
                }
                else
                {
                    return RedirectToAction("Index", "GalleryImage");
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes the category's image file and clears ImageUrl only when flag shows the file
        /// existed. These JsonResults use the default behavior, which refuses GET requests. Only
        /// the file-name part of tenHinh is used to build the path.
        /// </summary>
        public JsonResult DeleteImageUrl(string tenHinh, int galleryyId)
        {
            try
            {
                DeleteFileWhenEdit(tenHinh);
                if (flag == 1)
                {
                    udv_CateGalleryImage acountInfo = new udv_CateGalleryImage();
                    acountInfo = sdl.udv_CateGalleryImage.Where(d => d.GalleryID == galleryyId).FirstOrDefault();
                    acountInfo.ImageUrl = "";
                    sdl.SaveChanges();
                    return Json("Thành Công");
                }
                else
                {
                    return Json("Thất bại");
                }


            }
            catch
            {
                return Json("Thất bại");
            }
        }
        public JsonResult DeleteNhanVien(int imageId, string ImageUrl)
        {
            try
            {
                // Album images live in the Ablum subfolder. A missing file is skipped, and the row
                // is still removed.
                FileInfo fi = new FileInfo(HttpContext.Server.MapPath("~/UserUpload/GalleryImages/Ablum/") + Path.GetFileName(ImageUrl));
                if (fi.Exists) fi.Delete();
                //xoa tren db
                udv_GalleryImage acountInfo = sdl.udv_GalleryImage.Where(d => d.ImageID == imageId).SingleOrDefault();
                sdl.udv_GalleryImage.Remove(acountInfo);
                sdl.SaveChanges();
                return Json("Thành Công");
            }
            catch
            {
                return Json("Thất bại");
            }
        }

        /// <summary>
        /// Deletes the named file from ~/UserUpload/GalleryImages/ and sets flag only when the file
        /// existed before deletion.
        /// </summary>
        public void DeleteFileWhenEdit(string tenFileLuu)
        {
            //xac dinh thu muc luu file xoa
            FileInfo fi = new FileInfo(HttpContext.Server.MapPath("~/UserUpload/GalleryImages/") + Path.GetFileName(tenFileLuu));


            //kiem tra neu ton tai thi xoa
            if (fi.Exists)
            {
                flag = 1;
                fi.Delete();
            }
        }

        /// <summary>
        /// Marks each checked category by setting Remove to false and saving row by row, without
        /// deleting it. A failure partway keeps the earlier rows changed, and the user is
        /// redirected to the list either way.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                for (int i = 0; i < chkId.Length; i++)
                {
                    int galleryId = chkId[i];
                    
                    #region cap nhat thong tin tài khoản
                    udv_CateGalleryImage aTinInfo = sdl.udv_CateGalleryImage.Where(d => d.GalleryID == galleryId).SingleOrDefault();
                    aTinInfo.Remove = false;
                    sdl.SaveChanges();
                    #endregion
                }
                return RedirectToAction("Index", "GalleryImage");
            }
            catch
            {
                return RedirectToAction("Index", "GalleryImage");
            }
        }
    }
}
