/*
 * Handles gallery image uploads into the album folder ~/UserUpload/GalleryImages/Ablum, and
 * downloads and deletes files there. UploadFiles is the JSON endpoint. With no X-File-Name header
 * it saves each posted file whole and records it as a udv_GalleryImage tied to the posted idUpload
 * value. With that header it appends the posted chunk to a file named by the header. Both paths
 * report ViewDataUploadFilesResult1 entries whose thumbnail is the saved file inlined as a base64
 * data URI, and Download and Delete act only on an existing file in the album folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public class UploadMvc3Controller : BaseController
    {
        /// <summary>
        /// Entity context for this controller instance; UploadWholeFile adds each gallery record
        /// through it and saves.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Passes the album id to the view through ViewData so the page can post it back as
        /// idUpload.
        /// </summary>
        public ActionResult Index(int idUpload)
        {
            ViewData["idUpload"] = idUpload;
            return View();
        }        

        [HttpPost]
        public ActionResult Index(FormCollection collection, HttpPostedFileBase[] files)
        {
            string fileName = string.Empty;           
            string[] hdFileName = collection.GetValues("123456"); // mang
            string[] hdMoTa = collection.GetValues("moTa");

            // For each posted name this builds a stamped name: "photo.png" becomes "photo_" plus a
            // 14-digit yyyyMMddHHmmss time plus ".png". It also creates the album folder if it is
            // absent before combining the full path.
            for (int i = 0; i < hdFileName.Count(); i++)
            {
                string date = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                string baseName = Path.GetFileNameWithoutExtension(hdFileName[i]);
                string stampedName = baseName + "_" + date;
                string extension = Path.GetExtension(hdFileName[i]);
                fileName = stampedName + extension;

                string serverPath = Server.MapPath("~/UserUpload/GalleryImages/Ablum/");
                if (!Directory.Exists(serverPath))
                {
                    Directory.CreateDirectory(serverPath);
                }               

                string result = System.IO.Path.Combine(serverPath, fileName);                                
            }
            return View("Index");
        }


        private string StorageRoot
        {
            // Path.Combine with a single argument returns the mapped folder unchanged.
            get { return Path.Combine(Server.MapPath("~/UserUpload/GalleryImages/Ablum")); }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Administrator")]
        public void Delete(string id)
        {
            // Path.GetFileName keeps only the last segment of id, so only a bare name is joined to
            // the album folder; a missing file is silently ignored.
            string imageName = Path.GetFileName(id);
            string fullPath = System.IO.Path.Combine(Server.MapPath("~/UserUpload/GalleryImages/Ablum"), imageName);
            if (System.IO.File.Exists(fullPath))
            {
                System.IO.File.Delete(fullPath);
            }

        }

        [HttpGet]
        public void Download(string id)
        {
            string imageName = Path.GetFileName(id);
            string fullPath = System.IO.Path.Combine(Server.MapPath("~/UserUpload/GalleryImages/Ablum"), imageName);

            if (System.IO.File.Exists(fullPath))
            {
                // ClearContent runs after the headers are set and before WriteFile, so the body
                // holds only the file bytes sent as an attachment; a missing file yields status
                // 404.
                HttpContext.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + imageName + "\"");
                HttpContext.Response.ContentType = "application/octet-stream";
                HttpContext.Response.ClearContent();
                HttpContext.Response.WriteFile(fullPath);
            }
            else
                HttpContext.Response.StatusCode = 404;
        }

        [HttpPost]
        public ActionResult UploadFiles(FormCollection colection, HttpPostedFileBase[] files)
        {
            var Id_Upload = colection.Get("idUpload");
            var r = new List<ViewDataUploadFilesResult1>();

            // The loop returns on its first pass, so each request is handled once however many
            // files it carries, and a request with no files gets the empty list r.
            foreach (string file in Request.Files)
            {
                var statuses = new List<ViewDataUploadFilesResult1>();
                var headers = Request.Headers;

                if (string.IsNullOrEmpty(headers["X-File-Name"]))
                {
                    UploadWholeFile(Request, statuses, colection);
                }
                else
                {
                    UploadPartialFile(headers["X-File-Name"], Request, statuses);
                  
                }

                JsonResult result = Json(statuses);
                // The JSON body is labelled text/plain instead of the JsonResult default content
                // type.
                result.ContentType = "text/plain";
                return result;

            }
            return Json(r);

        }
        /// <summary>
        /// Indexes the hdFileName titles in UploadWholeFile and advances once per posted file,
        /// rejected ones included.
        /// </summary>
        int k = 0;
        /// <summary>
        /// Reads the whole saved file into memory and returns it as base64 for the thumbnail data
        /// URI.
        /// </summary>
        private string EncodeFile(string fileName)
        {
            return Convert.ToBase64String(System.IO.File.ReadAllBytes(fileName));
        }
        private void UploadPartialFile(string fileName, HttpRequestBase request, List<ViewDataUploadFilesResult1> statuses)
        {
            // Chunked mode requires exactly one file per request, otherwise it throws.
            if (request.Files.Count != 1)
                throw new HttpRequestValidationException("Attempt to upload chunked file containing more than one fragment per request");
            var file = request.Files[0];
            var inputStream = file.InputStream;


            var fullName = Path.Combine(StorageRoot, Path.GetFileName(fileName));
            // A chunk whose name fails VideoClipsController.IsImageExtension returns without
            // adding a status.
            if (!VideoClipsController.IsImageExtension(Path.GetExtension(fullName)))
                return;
            // FileMode.Append creates the file on the first chunk and extends it with later ones,
            // copying in 1024-byte blocks; the thumbnail then encodes everything received so far.
            using (var fs = new FileStream(fullName, FileMode.Append, FileAccess.Write))
            {
                var buffer = new byte[1024];
                var l = inputStream.Read(buffer, 0, 1024);
                while (l > 0)
                {
                    fs.Write(buffer, 0, l);
                    l = inputStream.Read(buffer, 0, 1024);
                }
                fs.Flush();
                fs.Close();
            }
            statuses.Add(new ViewDataUploadFilesResult1()
            {
                name = fileName,
                size = file.ContentLength,
                type = file.ContentType,
                url = "/UploadMvc3/Download/" + fileName,
                delete_url = "/UploadMvc3/Delete/" + fileName,
                thumbnail_url = @"data:image/png;base64," + EncodeFile(fullName),
                delete_type = "POST",
            });
        }

        private void UploadWholeFile(HttpRequestBase request, List<ViewDataUploadFilesResult1> statuses, FormCollection colection)
        {
            for (int i = 0; i < request.Files.Count; i++)
            {
                string[] hdTitle = colection.GetValues("hdFileName");
                string[] hdDes = colection.GetValues("moTa");
                // Titles pair with files by position because k advances before the image check:
                // with files A, B, C and B rejected, A gets hdTitle[0] and C gets hdTitle[2].
                string tenAnh = hdTitle[k++];
                var file = request.Files[i];
                if (!HomeController.IsImageUpload(file, Path.GetExtension(file.FileName)))
                    continue;
                var fullName = Path.Combine(StorageRoot, Path.GetFileName(file.FileName));
                file.SaveAs(fullName);

                udv_GalleryImage image = new udv_GalleryImage();
                image.ImageUrl = file.FileName;
                image.GalleryID = Convert.ToInt32(colection.Get("idUpload"));               
                image.Title = tenAnh;
                // The description is the moTa value at the same position, or the title when no
                // moTa values were posted.
                image.Description = hdDes == null ? tenAnh : hdDes[k - 1];
                sdl.udv_GalleryImage.Add(image);
                // Each file is committed with its own SaveChanges, so earlier files stay stored if
                // a later one fails.
                sdl.SaveChanges();

                statuses.Add(new ViewDataUploadFilesResult1()
                {
                    name = file.FileName,
                    size = file.ContentLength,
                    type = file.ContentType,
                    url = "/UploadMvc3/Download/" + file.FileName,
                    delete_url = "/UploadMvc3/Delete/" + file.FileName,
                    thumbnail_url = @"data:image/png;base64," + EncodeFile(fullName),
                    delete_type = "POST",
                });

            }

        }

    }
}
