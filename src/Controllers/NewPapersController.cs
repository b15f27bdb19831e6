/*
 * Manages NewPaper records and the image files attached to them. It covers a searched, paged list,
 * creating and editing a record with an optional uploaded cover image, renumbering the record's
 * DetailPapers rows, deleting image files, and marking records by setting IsRemove to false
 * instead of deleting rows. Uploads go through UploadHinh, which leaves the saved file name in
 * filePathSave for the calling action to store in ImageUrl. File deletions go through
 * DeleteFileWhenEdit, which picks one of two folders and sets flag only when a file is actually
 * deleted. All database work shares the sdl context field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using GarbeRel.Controllers;
using System.Data.Objects;
 
namespace GarbeRel.Controllers
{
    public class NewPapersController : BaseController
    {
        /// <summary>
        /// The original name of the last file UploadHinh saved, with its extension but no
        /// timestamp.
        /// </summary>
        string fileNameDK = string.Empty;
        /// <summary>
        /// The timestamped name of the last file UploadHinh saved; it stays empty when no file
        /// passes the image check.
        /// </summary>
        string filePathSave = string.Empty;
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Set to 1 by DeleteFileWhenEdit only when a file was removed; DeleteImageUrl reads it
        /// right after that call.
        /// </summary>
        int flag = 0;
        //
        // GET: /NewPapers/
        public ActionResult Index(int? id,string Search)
        {
            try {
            // The route id is the page number; null or 0 both mean page 1.
            int tempPage = id ?? 0;
            int iCurPage = (tempPage == 0) ?  1 : tempPage;
            NewPaperModel newPaperModel =new NewPaperModel();
            int count = newPaperModel.GetTotalSearch(Search);
            var list = new List<NewPaper>();
            string qStr = "?Search=" + Search;
            
                // start and offset are inherited members, read below only after PagingController
                // has run with this count and page.
                PagingController(Url.Action("Index/"), count, iCurPage, qStr);
                if (count > 0)
                {
                    list = newPaperModel.GetListSearch(start, offset, Search);
                }
                return View("Index", list); 
            }
            catch
            {
                // Any failure in counting or paging shows an empty list instead of an error page.
                var list = new List<NewPaper>();
                return View("Index", list); 
            }
            
        }

        public ActionResult AddNewPaper()
        {
            return View("AddNewPaper");
        }

        [HttpPost,ValidateInput(false)]
        public ActionResult AddNewPaper(HttpPostedFileBase[] files, FormCollection collection,NewPaperModel paperModel)
        {
            try
            {
                string strImg = "";
                // Only the first slot decides whether an upload is attempted; if every file fails
                // the image check, filePathSave stays empty and so does ImageUrl.
                if (files[0] != null)
                {
                    UploadHinh(files);
                    strImg = filePathSave;
                }

                NewPaper collectionBai = new NewPaper();
                collectionBai.Number = paperModel.Number;
                collectionBai.ImageAlt = paperModel.ImageAlt;
                collectionBai.ImageUrl = strImg;
                // New records start with IsRemove true; Delete later sets it to false.
                collectionBai.IsRemove = true;
                collectionBai.IsActive = paperModel.IsActive;
                collectionBai.Datetime = DateTime.Now;
                collectionBai.Number = paperModel.Number;
                sdl.NewPaper.Add(collectionBai);
                sdl.SaveChanges();
                // idPaper is read after SaveChanges, so the redirect goes to the gallery upload
                // page of the row just saved.
                return RedirectToAction("Index", "UploadPaperMvc3", new { id = collectionBai.idPaper });
            }
            catch
            {
                throw;
            }
        }

        public void Datetime() {
            string NgayDauTien = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            // A format of dd/MM/yyyy emits the culture's date separator, so a culture using '-'
            // would give 01-02-2024 style text; the Replace turns it back into slashes.
            NgayDauTien = NgayDauTien.Replace("-", "/");
            ViewBag.NgayDang = NgayDauTien;
            NgayDauTien = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            NgayDauTien = NgayDauTien.Replace("-", "/");
            ViewBag.NgayHetHan = NgayDauTien;
        }

        public SelectList GetCountrySelectList()
        {
            var parentCategories = CategoryParent.GetCountriesGalleryImage();
            // Code becomes each option's value and Name its shown text.
            return new SelectList(parentCategories.ToArray(), "Code", "Name");
        }

        public ActionResult DetailsPaperGalleryImage(int id)
        {
            try
            {
                List<GarbeRel.Models.DetailPapers> list = new List<DetailPapers>();
                list = sdl.DetailPapers.Where(d => d.idPaper == id).ToList();
                ViewData["galleryImage"] = list;
                ViewBag.Id = id;
                NewPaperModel paperModel = new NewPaperModel();
                NewPaper dm = paperModel.GetPaper(id);
                // The .Value reads throw when Number or IsActive is null, and the catch then sends
                // the user back to Index.
                paperModel.Number = dm.Number.Value;
                paperModel.IsActive = dm.IsActive.Value;
                paperModel.ImageAlt = dm.ImageAlt;
                ViewBag.ImageUrl = dm.ImageUrl;
                return View("DetailsPaperGalleryImage", paperModel);
            }
            catch
            {
                return RedirectToAction("Index");
            }
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult DetailsPaperGalleryImage(FormCollection collection, HttpPostedFileBase[] files, NewPaperModel cateModel)
        {
            try
            {
                // The record id comes from the form field galleryId, not the route; its current
                // ImageUrl is kept unless a new upload saves a file.
                var galleryId = Convert.ToInt32(collection["galleryId"]);
                //Tên Gallery Cũ
                var nameImageUrl = sdl.NewPaper.Where(d => d.idPaper == galleryId).SingleOrDefault().ImageUrl.ToString();
            
                if (files[0] != null)
                {
                    UploadHinh(files);
                    if (filePathSave != string.Empty)
                        nameImageUrl = filePathSave;
                }
                //Chỉnh sửa gallery
                var imageGallery = collection.GetValues("imageGallery");
                // imageGallery and imageId are parallel arrays: entry i of imageGallery is the new
                // Number for the DetailPapers row whose DetailId is imageId[i].
                var imageId = collection.GetValues("imageId");
                if(imageGallery != null && imageId != null)
                {
                if (imageGallery.Count() > 0 && imageId.Count() > 0)
                {
                    DetailPapers dm = new DetailPapers();
                    for (int i = 0; i < imageId.Count(); i++)
                    {
                        dm = new DetailPapers();
                        var id = Convert.ToInt32(imageId[i]);
                        dm = sdl.DetailPapers.Where(d => d.DetailId == id).SingleOrDefault();
                        // Changes are saved row by row, so rows renumbered before a failure stay
                        // saved.
                        dm.Number = Convert.ToInt32(imageGallery[i]);
                        sdl.SaveChanges();
                    }
                }
            }

                NewPaper collectionBai = new NewPaper();
                collectionBai = sdl.NewPaper.Where(d => d.idPaper == galleryId).SingleOrDefault();
                collectionBai.Number = cateModel.Number;
                collectionBai.IsActive = cateModel.IsActive;
                collectionBai.ImageAlt = cateModel.ImageAlt;
                collectionBai.ImageUrl = nameImageUrl;
                sdl.SaveChanges();
                // boSuuTap chooses where to go next: true opens the detail upload page for this
                // record, otherwise the list.
                if (cateModel.boSuuTap == true)
                {
                    return RedirectToAction("Index", "UploadPaperMvc3", new { id = galleryId });
                }
                else
                    return RedirectToAction("Index", "NewPapers");
            }
            catch
            {
                throw;
            }
        }

        public void UploadHinh(HttpPostedFileBase[] files)
        {
            try
            {
                foreach (var file in files)
                {
                    // Files that fail the image check are skipped without an error.
                    if (!HomeController.IsImageUpload(file, System.IO.Path.GetExtension(file.FileName)))
                        continue;
                    string strDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                    // With several files, each pass overwrites both name fields, so the caller
                    // sees only the last saved file.
                    fileNameDK = System.IO.Path.GetFileNameWithoutExtension(file.FileName) + System.IO.Path.GetExtension(file.FileName);
                    var strName = System.IO.Path.GetFileNameWithoutExtension(file.FileName) + "_" + strDate;
                    var strExt = System.IO.Path.GetExtension(file.FileName);
                    // Example: cover.jpg becomes cover_ plus the 14-digit yyyyMMddHHmmss stamp
                    // plus .jpg, so repeated uploads of one name differ unless they fall in the
                    // same second.
                    filePathSave = strName + strExt;
                    var path = Server.MapPath("~/UserUpload/NewPapers/");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    string physicalPath = Path.Combine(path, filePathSave);
                    file.SaveAs(physicalPath);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <param name="tenHinh">Tên Hình trong DB</param>
        public JsonResult DeleteImageUrl(string tenHinh, int galleryyId)
        {
            try
            {
                int k = 0;
                DeleteFileWhenEdit(tenHinh, k);
                // The record's ImageUrl is cleared only when a file was really deleted; a missing
                // file or a path outside the folder returns the failure message.
                if (flag == 1)
                {
                    var Dm = new NewPaper();
                    Dm = sdl.NewPaper.Where(d => d.idPaper == galleryyId).FirstOrDefault();
                    Dm.ImageUrl = "";
                    sdl.SaveChanges();
                    return Json("Thành Công");
                }
                else
                    return Json("Thất bại");

            }
            catch
            {
                return Json("Thất bại");
            }
        }
        /// <param name="imageId">Detail Papers</param>
        public JsonResult DeleteNhanVien(int imageId,string ImageUrl)
        {
            try 
            {
                int k = 1;
                // k = 1 selects the detail image folder instead of the NewPapers upload folder.
                DeleteFileWhenEdit(ImageUrl, k);
                //XÓa hình trong db
                var Dm = new DetailPapers();
                // The row is removed even if no file was deleted; an unknown imageId makes Remove
                // throw and returns the failure message.
                Dm = sdl.DetailPapers.Where(d => d.DetailId == imageId).SingleOrDefault();
                sdl.DetailPapers.Remove(Dm);
                sdl.SaveChanges();
                return Json("Thành Công");
            }
            catch {
                return Json("Thất bại");
            }
        }

        public void DeleteFileWhenEdit(string tenFileLuu, int k)
        {
            // k = 0 targets ~/UserUpload/NewPapers/; any other value targets
            // ~/megazine/src/baibao/.
            if (k == 0)
            {
                string folder = HttpContext.Server.MapPath("~/UserUpload/NewPapers/");
                FileInfo newFile = new FileInfo(folder + tenFileLuu);
                if (IsInsideFolder(folder, newFile.FullName) && newFile.Exists)
                {
                    flag = 1;
                    newFile.Delete();
                }
            }
            else 
            { 
            string folder = HttpContext.Server.MapPath("~/megazine/src/baibao/");
            FileInfo newFile = new FileInfo(folder + tenFileLuu);
                if (IsInsideFolder(folder, newFile.FullName) && newFile.Exists)
                {
                    flag = 1;
                    newFile.Delete();
                }
            }
        }

        private static bool IsInsideFolder(string folder, string fullPath)
        {
            string root = Path.GetFullPath(folder);
            // The trailing separator keeps a sibling such as NewPapers2 from matching the prefix
            // NewPapers.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // The case-insensitive match means paths that differ only in letter case count as
            // inside.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        //Delete
        [HttpPost]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                // A null chkId skips the loop and just redirects.
                for (int i = 0; chkId != null && i < chkId.Length; i++)
                {
                    var paperId = chkId[i];
                    var Dm = new NewPaper();
                    Dm = sdl.NewPaper.Where(d => d.idPaper == paperId).SingleOrDefault();
                    
                    // Rows are kept and only flagged with IsRemove false; each change is saved on
                    // its own, so ids processed before a missing one stay changed.
                    Dm.IsRemove = false;
                    sdl.SaveChanges();
                }
                return RedirectToAction("Index", "NewPapers");
            }
            catch
            {
                throw;
            }
        }
    }
}
