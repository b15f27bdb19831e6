/*
 * Admin screens for video records: a searchable, paged list with an add form and bulk delete, plus
 * a details page for editing one record, with thumbnail images saved under
 * ~/UserUpload/Videos/Images/. All reads and writes go through one entity context per controller
 * instance, and records are loaded by id through the sp_GetVideos stored procedure.
 * UploadFileToServer writes the stored image name into the filePathSave field, and the add and
 * edit actions read it afterwards, so the upload must run before that field is used. Both POST
 * actions end with a redirect rather than rendering a view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Drawing.Imaging;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    public class VideoClipsController : BaseController
    {
        // GET: /VideoClips/
        GarbeRelEntities sdl = new GarbeRelEntities();
        
        #region FileManagement

        /// <summary>
        /// Set by UploadFileToServer to the uploaded file's name as sent, with extension; reset to
        /// empty on each upload call.
        /// </summary>
        public string fileNameDK = string.Empty;
        /// <summary>
        /// Stored file name only, not a full path, of the last image saved by UploadFileToServer;
        /// empty when no image was saved.
        /// </summary>
        public string filePathSave = string.Empty;
        #endregion FileManagement
      
        public ActionResult Index(int? id, string Search)
        { 
            // A null or zero id means page 1; any other value is used as given, so id=3 gives page
            // 3.
            int page = (id == null || id == 0) ? 1 : id.Value;
            VideoClipsModel videos = new VideoClipsModel();
            int totalRecord = videos.GetTotalSearch(Search);
            // Passed to the pager so page links keep the search term; a null Search yields
            // "?Search=".
            string url = "?Search="+Search;
            PagingController(Url.Action("Index/"), totalRecord, page, url);
            //Lay danh sach
            List<udv_Videos> lstLoad = new List<udv_Videos>();
            udv_Videos lstCountries = new udv_Videos();
            // With no matches the list query is skipped and the view gets an empty list.
            if (totalRecord > 0)
            {
                 // start and offset are read only after the PagingController call above, so that
                 // call must come first.
                 lstLoad = videos.GetListSearch(start, offset, Search);                 
            }          
            ViewData["search"] = Search;
            ViewData["lst"] = lstLoad;
            VideoClipsModel video_modal = new VideoClipsModel();
            ViewBag.Country = GetCountrySelectList();
            ViewBag.CateId = new SelectList(sdl.udv_Categories.Where(d=> d.ParentID == 210), "CateId", "Title","");
            // The model passed is empty and serves the add form; the rows travel through
            // ViewData["lst"].
            return View("Index", video_modal);
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Index(FormCollection collection, int? Countries, string Command, HttpPostedFileBase file, VideoClipsModel videoModel, int[] chkId)
        {
            try{
                //Xu ly phan them moi
                udv_Videos videos = new udv_Videos(); 
                // Command must match the submit button caption exactly. A null Command throws.
                if (Command.Equals("Thêm mới"))
                {
                    // Must run before ImageUrl is set below; with no valid image file ImageUrl
                    // becomes an empty string.
                    UploadFileToServer();
                    // The category comes from the Countries dropdown value, not from the model,
                    // and is null when none is chosen.
                    videos.CateID = Countries;
                    videos.FileURL = videoModel.FileURL;
                    videos.FileType = videoModel.FileType;
                    videos.FileSize = videoModel.FileSize;
                    videos.ImageUrl = filePathSave;
                    videos.Title = videoModel.title;    
                    videos.DisplayOrder = videoModel.DisplayOrder;
                    videos.MetaDescription = videoModel.MetaDescription;
                    videos.MetaKeywords = videoModel.MetaKeywords;
                    videos.Description = videoModel.Description;                   
                    videos.IsActive = videoModel.IsActive;
                    videos.IsTop = videoModel.IsTop;
                    // Null when the session has no user name stored.
                    videos.AddedBy = (string)Session["tenNguoiDung"];
                    sdl.udv_Videos.Add(videos);
                    sdl.SaveChanges();
                }
                // Checked separately from the add branch; any caption matching neither command
                // just redirects.
                if (Command.Equals("Xoá các mục đã chọn"))
                {
                    Delete(chkId);
                    return RedirectToAction("Index");
                }
                // Redirecting after the post keeps a browser refresh from resubmitting the form.
                return RedirectToAction("Index");
            }
            catch
            {
                throw;
            }
        }

               

        public JsonResult GetVideos(int videoId)
        {
            try
            {
                VideoClipsModel videos = new VideoClipsModel();
                // With no row, vi is null and the next line throws; the catch below turns that, or
                // a null IsActive or IsTop, into Json(null).
                sp_GetVideos_Result vi = sdl.sp_GetVideos(videoId).FirstOrDefault();
                videos.title = vi.Title;
                videos.CateID = vi.CateID;
                videos.AddedBy = vi.AddedBy;
                videos.Description = vi.Description;
                videos.ImageUrl = vi.ImageUrl;
                videos.FileURL = vi.FileURL;
                
                string videoID = GarbeRel.Models.UtilsModel.GetYouTubeVideoID(videos.FileURL);
                // Side effect: the YouTube id is kept in session, replaced on each call.
                Session["FileUrl"] = videoID; 
                
                videos.DisplayOrder = vi.DisplayOrder;
                videos.IsActive = vi.IsActive.Value;
                videos.IsTop = vi.IsTop.Value;
                videos.TotalViews = vi.TotalViews;
                videos.TotalRating = vi.TotalRating;
                videos.MetaDescription = vi.MetaDescription;
                videos.MetaKeywords = vi.MetaKeywords;
                return Json(videos);
            }
            catch 
            {
                return Json(null);
            }
       }
        
       /// <summary>
       /// Any failure, including an unknown id that leaves vi null, sends the user back to the
       /// list.
       /// </summary>
       public ActionResult DetailsVideo(int id)
       {
           try
           {
               ViewData["videoId"] = id;
               ViewBag.Country = GetCountrySelectList();
               VideoClipsModel videos = new VideoClipsModel();
               sp_GetVideos_Result vi = sdl.sp_GetVideos(id).FirstOrDefault();
               videos.videoId = id;
               videos.title = vi.Title;
               videos.CateID = vi.CateID;
               ViewData["CountriesID"] = vi.CateID;
               videos.Description = vi.Description;
               videos.ImageUrl = vi.ImageUrl;
               ViewBag.Image = vi.ImageUrl;
               // The view gets only the extracted YouTube id, while the model keeps the full URL.
               ViewBag.FileUrl = GarbeRel.Models.UtilsModel.GetYouTubeVideoID(vi.FileURL);
               videos.FileURL = vi.FileURL;
               videos.DisplayOrder = vi.DisplayOrder;
               // Convert.ToBoolean turns a null flag into false, whereas GetVideos reads .Value
               // and fails on null.
               videos.IsActive = Convert.ToBoolean(vi.IsActive);
               videos.IsTop = Convert.ToBoolean(vi.IsTop);
               videos.MetaDescription = vi.MetaDescription;
               videos.MetaKeywords = vi.MetaKeywords;
               ViewBag.SoLuotXem = vi.TotalViews;
               ViewBag.SoLuotDanhGia = vi.TotalRating;
               ViewBag.NguoiDang = vi.AddedBy;
               ViewBag.NgayTao = vi.AddedDate;
               ViewBag.NguoiCapNhap = vi.UpdatedBy;
               return View("DetailsVideo", videos);
           }
           catch
           { return RedirectToAction("Index");  }
       }


       [HttpPost]
       [ValidateInput(false)]
       public ActionResult DetailsVideo(VideoClipsModel videoModel, int? Countries, HttpPostedFileBase file, FormCollection collection)
       {
           udv_Videos videos = new udv_Videos();
           try
           {
               // Throws when the form has no videoId; the catch then redirects with a null id.
               int videoId = videoModel.videoId.Value;
               videos = sdl.udv_Videos.Where(d => d.VideoID.Equals(videoId)).SingleOrDefault();
               UploadFileToServer();
               // The image is replaced only when a new one was saved; otherwise the stored
               // ImageUrl stays.
               if (filePathSave != "" && filePathSave != null)
               {
                   videos.ImageUrl = filePathSave;
                   // The stored procedure reads the database, where the old ImageUrl is still
                   // present because SaveChanges has not run yet.
                   sp_GetVideos_Result vi = sdl.sp_GetVideos(videoId).FirstOrDefault();
                   string ten = vi.ImageUrl;
                   DeleteFileWhenEdit(ten);
               }

               videos.Title = videoModel.title ;
               videos.CateID = Countries;
               videos.Description = videoModel.Description;
               videos.FileURL = videoModel.FileURL;
               videos.DisplayOrder = videoModel.DisplayOrder;
               videos.IsActive = videoModel.IsActive;
               videos.IsTop = videoModel.IsTop; 
               videos.MetaDescription = videoModel.MetaDescription;
               videos.MetaKeywords = videoModel.MetaKeywords;
               videos.UpdatedBy = (string)Session["tenNguoiDung"];
               videos.UpdatedDate = DateTime.Now;
               // Writes the edits made to the tracked entity loaded above.
               sdl.SaveChanges();
               return RedirectToAction("Index");
           }
           catch
           {
               return RedirectToAction("DetailsVideo", new { id = videoModel.videoId });
           }
       }
       public void DeleteFileWhenEdit(string tenFileLuu)
       {
           // MapPath of the folder ends in a slash, so the name is simply appended; the file is
           // removed only if it exists.
           FileInfo file = new FileInfo(HttpContext.Server.MapPath("~/UserUpload/Videos/Images/") + tenFileLuu);
           if (file.Exists)
           {
               file.Delete();
           }
       }


       /// <summary>
       /// Called from the Index POST; any exception is rethrown to that caller.
       /// </summary>
       public void Delete(int[] chkId)
       {
           try
           {
               // Each delete is saved on its own, so rows removed before a failure stay removed. A
               // null array (no box ticked) deletes nothing; an unknown id throws and stops the loop.
               for (int i = 0; chkId != null && i < chkId.Length; i++)
               { 
                   int videoId = chkId[i];
                   udv_Videos videos = sdl.udv_Videos.Where(d => d.VideoID.Equals(videoId)).SingleOrDefault();
                   sdl.udv_Videos.Remove(videos);
                   sdl.SaveChanges();
               }

           }
           catch 
           {
               throw;
           }
       }

       public SelectList GetCountrySelectList()
       {
           IQueryable<GarbeRel.Models.CategoryParent> lImageCategory =
               GarbeRel.Models.CategoryParent.GetCountriesChuyenMuc();
           // The query is run right away; the option value is Code and the text is Name, with
           // nothing preselected.
           return new SelectList(lImageCategory.ToArray(), "Code", "Name");
       }

        /// <summary>
        /// Saves every image file in the request, not just the parameter named file; with several
        /// images all are saved but filePathSave keeps only the last.
        /// </summary>
        private void UploadFileToServer()
        {
            try
            {
                // Cleared first so a name from an earlier call on this instance never carries
                // over.
                fileNameDK = string.Empty;
                filePathSave = string.Empty;
                foreach (string file in Request.Files)
                {
                    HttpPostedFileBase asset = Request.Files[file];
                    // Empty file inputs and files whose extension no image decoder accepts are
                    // skipped.
                    if (asset.ContentLength > 0)
                    {
                        if (!IsImageExtension(Path.GetExtension(asset.FileName)))
                            continue;
                        // The name is stamped to the second on a 24-hour clock; photo.jpg becomes
                        // photo_ followed by 14 digits, then .jpg.
                        string date_curr = DateTime.Now.ToString("yyyyMMddHHmmss");
                        fileNameDK = Path.GetFileNameWithoutExtension(asset.FileName) + Path.GetExtension(asset.FileName);
                        // Two uploads with the same name in the same second get the same stored
                        // name.
                        string fileNameSave = Path.GetFileNameWithoutExtension(asset.FileName) + "_" + date_curr;
                        string extension = Path.GetExtension(asset.FileName);

                        filePathSave = fileNameSave + extension;
                        var savePath = Server.MapPath("~/UserUpload/Videos/Images/");

                        // The folder is created on first use.
                        if (!Directory.Exists(savePath))
                            Directory.CreateDirectory(savePath);
                        string VideoImgSave = Path.Combine(savePath, filePathSave);

                        asset.SaveAs(VideoImgSave);
                    }
                }
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Builds a pattern such as "*.PNG" from ".PNG" and compares it, ignoring case, with each
        /// GDI+ decoder's semicolon-separated extension list; an empty or null extension is
        /// rejected before any decoder is checked.
        /// </summary>
        internal static bool IsImageExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return false;
            string pattern = "*" + extension;
            return ImageCodecInfo.GetImageDecoders().Any(codec =>
                codec.FilenameExtension != null &&
                codec.FilenameExtension.Split(';').Any(p => string.Equals(p.Trim(), pattern, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
