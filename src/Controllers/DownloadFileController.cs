/*
 * Manages downloadable documents: a searchable paged list, creating and editing records with an
 * optional document and cover image, and soft-removing records. Uploads in Add and Edit follow the
 * same steps: check the extension or image, delete the file the record currently names, save the
 * upload under ~/UserUpload/TaiLieuHanhChinh/ with a timestamp added to its name, and store that
 * name on the entity. Entity changes go through the sdl context and are committed once per
 * request, except in Delete, which commits per item. DeleteFileWhenEdit resolves stored names
 * against the same folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    public class DownloadFileController : BaseController
    {
        /// <summary>
        /// One context per controller instance, used for loading, tracking and saving udv_Files
        /// rows.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        // The kinds of document that may be stored in the web-served folder.
        static readonly string[] DocumentExtensions = { ".pdf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".odt", ".ods", ".odp", ".rtf", ".txt", ".zip", ".rar", ".7z" };

        public ActionResult Index(int? id, string Search, int? Count)
        {
            // A missing or zero page number becomes page 1; any other value passes through
            // unchanged.
            int currentPage = (id ?? 0) == 0 ? 1 : (id ?? 0);
            FileModel model = new FileModel();
            int totalRecord = model.GetTotalSearch(Search);
            string param = "?Search=" + Search + "&Count=" + Count;
            // Count sets the page size, defaulting to 10 rows when absent, and both Search and
            // Count are carried in the query string param.
            PagingControllerWidthCount(Url.Action("Index/"), totalRecord, currentPage, param, Count ?? 10);
            List<udv_Files> lstCate = new List<udv_Files>();
            if (totalRecord > 0)
            {
                // start and offset are inherited from BaseController and are read only after the
                // paging call.
                lstCate = model.GetListSearch(start, offset, Search);
            }
            // A null search is handed to the view as an empty string.
            ViewData["Search"] = string.IsNullOrEmpty(Search) ? "" : Search;
            ViewData["Count"] = Count;
            return View("Index", lstCate);
        }

        // GET: /DownloadFile/Add

        public ActionResult Add()
        {
            return View("Add");
        }

        // POST: /DownloadFile/Add

        [HttpPost, ValidateInput(false)]
        public ActionResult Add(FileModel model, FormCollection collection, HttpPostedFileBase FFile, HttpPostedFileBase FImage)
        {
            // ValidateInput(false) lets fields such as Description carry HTML markup without
            // ASP.NET request validation rejecting the post.
            try
            {
                string thongbao = string.Empty;
                string filename = string.Empty;

                udv_Files csdl = new udv_Files();
                csdl.Title = model.Title;
                csdl.UnitsDistribute = model.UnitsDistribute;
                csdl.Abstract = model.Abstract;
                csdl.Description = model.Description;
                csdl.ImageAlt = model.ImageAlt;
                csdl.MetaDescription = model.MetaDescription;
                csdl.MetaKeywork = model.MetaKeywork;
                csdl.DisplayOrder = model.DisplayOrder;
                csdl.TotalDown = model.TotalDown;
                csdl.IsActive = model.IsActive;
                csdl.AddedDate = DateTime.Now;
                // This throws if the session has no tenNguoiDung value, and the catch below
                // reports it as a save error.
                csdl.AddedBy = Session["tenNguoiDung"].ToString();
                // New records start with IsRemove true; Delete sets it to false.
                csdl.IsRemove = true;


                if (FFile != null)
                {
                    // The extension is compared in lower case, so Report.PDF passes as .pdf, while
                    // FileType below keeps the original .PDF.
                    if (FFile.ContentLength > 0 && DocumentExtensions.Contains(Path.GetExtension(FFile.FileName).ToLowerInvariant()))
                    {
                        string folder = "~/UserUpload/TaiLieuHanhChinh/";
                        DeleteFileWhenEdit(csdl.FileURL);
                        // A timestamp to the second in yyyyMMddHHmmss form, used only to make the
                        // stored name distinct.
                        string sRandomOTP = DateTime.Now.ToString("yyyyMMddHHmmss");

                        thongbao = Path.GetFileNameWithoutExtension(FFile.FileName) + Path.GetExtension(FFile.FileName);
                        string ssfilename = Path.GetFileNameWithoutExtension(FFile.FileName) + "_" + sRandomOTP;
                        string ssdd = Path.GetExtension(FFile.FileName);
                        // For report.pdf this gives report_ plus the 14-digit timestamp plus .pdf,
                        // so names differ only across different seconds.
                        filename = ssfilename + ssdd;

                        var path = Server.MapPath(folder);
                        // The folder is created on first upload so SaveAs has a directory to write
                        // into.
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        string destinationPath = Path.Combine(path, filename);
                        FFile.SaveAs(destinationPath);
                        // Only the generated name is stored, not the folder; DeleteFileWhenEdit
                        // puts the folder back in front of it.
                        csdl.FileURL = filename;
                        csdl.FileType = ssdd;
                        // Bytes to megabytes rounded to two places: 3,000,000 bytes / 1024 / 1024
                        // is about 2.861, stored as 2.86.
                        csdl.FileSize = Math.Round((((FFile.ContentLength / 1024f) / 1024f)), 2);
                    }
                }
                if (FImage != null)
                {
                    // Whether an image is accepted is decided by HomeController.IsImageUpload from
                    // the upload and its extension.
                    if (FImage.ContentLength > 0 && HomeController.IsImageUpload(FImage, Path.GetExtension(FImage.FileName)))
                    {
                        string folder = "~/UserUpload/TaiLieuHanhChinh/";
                        DeleteFileWhenEdit(csdl.ImageUrl);
                        string sRandomOTP = DateTime.Now.ToString("yyyyMMddHHmmss");

                        thongbao = Path.GetFileNameWithoutExtension(FImage.FileName) + Path.GetExtension(FImage.FileName);
                        string ssfilename = Path.GetFileNameWithoutExtension(FImage.FileName) + "_" + sRandomOTP;
                        string ssdd = Path.GetExtension(FImage.FileName);
                        filename = ssfilename + ssdd;

                        var path = Server.MapPath(folder);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        string destinationPath = Path.Combine(path, filename);
                        // The image goes into the same folder as the document and sets no FileType
                        // or FileSize.
                        FImage.SaveAs(destinationPath);
                        csdl.ImageUrl = filename;
                    }
                }

                sdl.udv_Files.Add(csdl);
                sdl.SaveChanges();

                // FileID is read after SaveChanges, when the inserted row's key is on the entity,
                // so the redirect opens the new record.
                return RedirectToAction("Edit", new { id = csdl.FileID });
            }
            catch (Exception ex)
            {
                // Any failure, whether in the upload or in the database write, re-shows the form
                // with the exception message in the model state.
                ModelState.AddModelError("", "Không lưu được tài liệu: " + ex.Message);
                return View("Add", model);
            }
        }

        // GET: /DownloadFile/Edit/5

        public ActionResult Edit(int id)
        {
            try
            {
                udv_Files csdl = new udv_Files();
                // SingleOrDefault returns null for an unknown ID and throws if more than one row
                // matches.
                csdl = sdl.udv_Files.Where(s => s.FileID == id).SingleOrDefault();

                FileModel model = new FileModel();
                model = FileModel.MappingToModel(csdl);

                return View("Edit", model);
            }
            catch (Exception)
            {
                // Any failure renders the Index view without a list model.
                return View("Index");
            }
        }

        // POST: /DownloadFile/Edit/5
        [HttpPost, ValidateInput(false)]
        public ActionResult Edit(FileModel model, FormCollection collection, HttpPostedFileBase FFile, HttpPostedFileBase FImage)
        {
            try
            {
                string thongbao = string.Empty;
                string filename = string.Empty;

                udv_Files csdl = new udv_Files();
                // The tracked entity is loaded and edited in place, so SaveChanges below updates
                // this row only.
                csdl = sdl.udv_Files.Where(s => s.FileID == model.FileID).SingleOrDefault();

                csdl.Title = model.Title;
                csdl.UnitsDistribute = model.UnitsDistribute;
                csdl.Abstract = model.Abstract;
                csdl.Description = model.Description;
                csdl.ImageAlt = model.ImageAlt;
                csdl.MetaDescription = model.MetaDescription;
                csdl.MetaKeywork = model.MetaKeywork;
                csdl.DisplayOrder = model.DisplayOrder;
                csdl.TotalDown = model.TotalDown;
                csdl.IsActive = model.IsActive;
                csdl.UpdatedDate = DateTime.Now;
                csdl.UpdatedBy = Session["tenNguoiDung"].ToString();

                if (FFile != null)
                {
                    if (FFile.ContentLength > 0 && DocumentExtensions.Contains(Path.GetExtension(FFile.FileName).ToLowerInvariant()))
                    {
                        string folder = "~/UserUpload/TaiLieuHanhChinh/";
                        // The current document is removed from disk before the upload is written,
                        // so the old file is gone even if a later step fails.
                        DeleteFileWhenEdit(csdl.FileURL);
                        string sRandomOTP = DateTime.Now.ToString("yyyyMMddHHmmss");

                        thongbao = Path.GetFileNameWithoutExtension(FFile.FileName) + Path.GetExtension(FFile.FileName);
                        string ssfilename = Path.GetFileNameWithoutExtension(FFile.FileName) + "_" + sRandomOTP;
                        string ssdd = Path.GetExtension(FFile.FileName);
                        filename = ssfilename + ssdd;

                        var path = Server.MapPath(folder);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        string destinationPath = Path.Combine(path, filename);
                        FFile.SaveAs(destinationPath);
                        csdl.FileURL = filename;
                        csdl.FileType = ssdd;
                        csdl.FileSize = Math.Round((((FFile.ContentLength / 1024f) / 1024f)), 2);
                    }
                }
                if (FImage != null)
                {
                    if (FImage.ContentLength > 0 && HomeController.IsImageUpload(FImage, Path.GetExtension(FImage.FileName)))
                    {
                        string folder = "~/UserUpload/TaiLieuHanhChinh/";
                        // The current image is removed the same way before the new one is written.
                        DeleteFileWhenEdit(csdl.ImageUrl);
                        string sRandomOTP = DateTime.Now.ToString("yyyyMMddHHmmss");

                        thongbao = Path.GetFileNameWithoutExtension(FImage.FileName) + Path.GetExtension(FImage.FileName);
                        string ssfilename = Path.GetFileNameWithoutExtension(FImage.FileName) + "_" + sRandomOTP;
                        string ssdd = Path.GetExtension(FImage.FileName);
                        filename = ssfilename + ssdd;

                        var path = Server.MapPath(folder);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        string destinationPath = Path.Combine(path, filename);
                        FImage.SaveAs(destinationPath);
                        csdl.ImageUrl = filename;
                    }
                }

                // Nothing reaches the database until here; an upload that fails its check leaves
                // the stored name and file as they were.
                sdl.SaveChanges();
                // The record is reloaded and mapped back so the form shows the stored values, such
                // as the newly generated file names.
                csdl = sdl.udv_Files.Where(s => s.FileID == model.FileID).SingleOrDefault();
                model = FileModel.MappingToModel(csdl);

                return View("Edit", model);
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", "Không lưu được tài liệu: " + ex.Message);
                // The form is re-shown with the values as posted.
                return View("Edit", model);
            }
        }

        // POST: /DownloadFile/Delete/5
        [HttpPost, ValidateInput(false)]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                // A post with no ticked boxes can leave chkId null, so .Length throws; the empty
                // catch absorbs it and the action still redirects.
                for (int i = 0; i < chkId.Length; i++)
                {
                    int id = chkId[i];
                    udv_Files csdl = sdl.udv_Files.Where(d => d.FileID == id).SingleOrDefault<udv_Files>();
                    // Rows are not deleted but marked with IsRemove false, and their files stay on
                    // disk.
                    csdl.IsRemove = false;
                    // Committing per item means items before a failing ID stay updated while the
                    // rest are skipped.
                    sdl.SaveChanges();
                }
            }
            catch (Exception)
            {

            }

            return RedirectToAction("Index");
        }
        /// <summary>
        /// Deletes a stored upload by its name within the upload folder; a name with no file there
        /// is ignored.
        /// </summary>
        public void DeleteFileWhenEdit(string url)
        {
            // The name is appended directly to the mapped folder path, which ends in a separator.
            FileInfo file = new FileInfo(HttpContext.Server.MapPath("~/UserUpload/TaiLieuHanhChinh/") + url);
            if (file.Exists)
                file.Delete();
        }
    }
}
