/*
 * Administrators use this MVC controller to list, edit and bulk-delete comments on articles,
 * photos, videos and gallery images. Each list action takes a page number in id and a Search term,
 * counts the matches, passes the count to the base class's PagingController, and fetches one page
 * with the inherited start and offset values. Each edit GET copies a stored row into a form model
 * and ViewBag values. Each edit POST with Command "Lưu" reloads the row through the sdl context by
 * the route id, copies the posted fields onto it, maps the "level" form value to 0–5 and saves.
 * Deletes exist for photo, article and video comments only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using System.Web.Security;

namespace GarbeRel.Controllers
{

    /// <summary>
    /// Because this attribute is on the class, every action below needs a signed-in user in the
    /// Administrator role, including the delete posts.
    /// </summary>
    [Authorize(Roles = "Administrator")]

    public class CommentsController : BaseController
    {

        /// <summary>
        /// Only the edit GET actions use commentModel, to read the row shown in the form. The
        /// updates and deletes go through sdl instead.
        /// </summary>
        CommentModel commentModel = new CommentModel();
        /// <summary>
        /// sdl tracks the entities that the POST actions load, so changing their properties and
        /// then calling SaveChanges on this same context is what writes them to the database.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();

        int idComment = 0;
      
        /// <summary>
        /// The id route value is the page number here, not a comment id. Search filters both the
        /// count and the page fetch.
        /// </summary>
        public ActionResult Articles(int? id,string Search)
        {
            int page = id ?? 0;
            // Page 0 and a missing page both become page 1, so id null → 1, 0 → 1, 3 → 3.
            int pageIndex = page == 0 ? 1 : page;
            ArticlesComment articleComment = new ArticlesComment();
            int totalArticlesComments = articleComment.GetTotalSearch(Search);
            
            // Paging links carry the search term as a query string, so Search "abc" gives
            // "?Search=abc". A null Search gives "?Search=", because concatenation treats null as
            // empty.
            string url = "?Search="+Search;
            // PagingController is called before start and offset are read on the next lines, and
            // it receives the total count and the chosen page.
            PagingController(Url.Action("Articles/"), totalArticlesComments, pageIndex, url);
            List<udv_ArticleComments> listArticlesComments = new List<udv_ArticleComments>();
            // With no matches, the search query is skipped and the view gets an empty list with a
            // count of 0.
            if (totalArticlesComments > 0)
            {
                listArticlesComments = articleComment.GetListSearch(start, offset, Search);
            }
            // BaiVietCount is the number of rows on this page, not the total match count.
            ViewBag.BaiVietCount = listArticlesComments.Count();
            ViewData["search"] = Search;
            return View("Articles", listArticlesComments);
        }


        /// <summary>
        /// Loads one article comment into the edit form, which posts back to the same address, so
        /// the POST action reads the id from it to choose the row to update.
        /// </summary>
        public ActionResult ArticleEdit(int id)
        {
            try
            {
                // If no comment has this id, SingleOrDefault returns null, and reading UserID from
                // it throws. The catch below then sends the user back to the article list instead
                // of showing an empty form.
                string userId = Convert.ToString(sdl.udv_ArticleComments.Where(d => d.CommentID.Equals(id)).SingleOrDefault().UserID);
                List<udv_Users> listUsers = new List<udv_Users>();
                listUsers = sdl.udv_Users.ToList();
                ArticlesComment comment = new ArticlesComment();
                udv_ArticleComments currentComment = commentModel.GetArticlesComment(id);
                // The stored Levels value becomes ViewBag.IsLevels, which lets the form show the
                // comment's current level alongside the model.
                int level = (int)currentComment.Levels;
                ViewBag.IsLevels = level;
                comment.Title = currentComment.Title;
                comment.AddedDate = Convert.ToDateTime(currentComment.AddedDate);
                comment.UpdatedDate = Convert.ToDateTime(currentComment.UpdatedDate);
                comment.Levels = (int)currentComment.Levels;
                comment.Comment = currentComment.Comment;
                comment.IsActive =Convert.ToBoolean( currentComment.IsActive);
                comment.AddedBy = currentComment.AddedBy;

                // NguoiUpdate holds the last updater and NguoiTao the creator, both taken from the
                // stored row for display.
                ViewBag.NguoiUpdate = currentComment.UpdatedBy;
                ViewBag.NguoiTao = currentComment.AddedBy;
                ViewBag.IsUpdate = true;

                return View("ArticleEdit", comment);
            }
            catch (Exception)
            {
                // Any exception while building the form ends up here, whether from a missing row
                // or from a conversion failure.
                return RedirectToAction("Articles");
            }

        }

        /// <summary>
        /// The article edit form binds to PhoToComment. Only its Comment and IsActive values are
        /// copied onto the stored article comment.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ArticleEdit(PhoToComment articleComment, string Command, FormCollection collectionForm)
        {
            // Command is the name of the button that was pressed. "Lưu" saves the changes. "Quay
            // lại", or any other value, returns to the list without saving. Because Equals is
            // called on Command itself, a post without a Command value throws.
            if (Command.Equals("Lưu"))
            {
                
                udv_ArticleComments currentComment = new udv_ArticleComments();
                // The row to update is the id in the address the form posted to, not the posted
                // model's. The CommentID assigned just below is replaced by the query result.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                currentComment.CommentID = articleComment.CommentID;
                currentComment = sdl.udv_ArticleComments.Where(d => d.CommentID.Equals(id)).SingleOrDefault();
                currentComment.Comment = articleComment.Comment;
                currentComment.IsActive = articleComment.IsActive;


                

                // The "level" form value picks the new level: "capdo0" through "capdo5" map to 0
                // through 5, so "capdo3" stores 3. A missing or unmatched value leaves the stored
                // Levels unchanged.
                string levels = collectionForm["level"];

                // The updater's name comes from the "tenNguoiDung" session entry. If that entry is
                // absent, the cast gives null and UpdatedBy is cleared.
                currentComment.UpdatedBy = (String)Session["tenNguoiDung"];

                if (levels == "capdo0")
                {
                    currentComment.Levels = 0;
                }
                else if (levels == "capdo1")
                {
                    currentComment.Levels = 1;
                }
                else if (levels == "capdo2")
                {
                    currentComment.Levels = 2;
                }
                else if (levels == "capdo3")
                {
                    currentComment.Levels = 3;
                }
                else if (levels == "capdo4")
                {
                    currentComment.Levels = 4;
                }
                else if (levels == "capdo5")
                {
                    currentComment.Levels = 5;
                }
                // One save writes Comment, IsActive, UpdatedBy and Levels together. The row is
                // tracked by sdl because the query above loaded it.
                sdl.SaveChanges();
            }
            else if (Command.Equals("Quay lại"))
            {
                // This branch and the fall-through return below lead to the same list, so only
                // "Lưu" has any effect beyond navigation.
                return RedirectToAction("Articles", "Comments");
            }

            return RedirectToAction("Articles", "Comments");

        }
        /// <summary>
        /// This works the same as Articles, for photo comments. The page's row count goes into
        /// ViewBag.PhoToCount.
        /// </summary>
        public ActionResult Photos(int? id,string Search)
        {
            int page = id ?? 0;
            int pageIndex = page == 0 ? 1 : page;
            PhoToComment photoComment = new PhoToComment();
            int totalPhotosComments = photoComment.GetTotalSearch(Search);
           
            string url = "?Search="+Search;
            PagingController(Url.Action("Photos/"), totalPhotosComments, pageIndex, url);
            List<udv_PhotoComments> listPhotosComments = new List<udv_PhotoComments>();
            if (totalPhotosComments > 0)
            {
                listPhotosComments = photoComment.GetListSearch(start, offset, Search);
            }
            ViewBag.PhoToCount = listPhotosComments.Count();
            ViewData["search"] = Search;
            return View("Photos", listPhotosComments);
        }

        /// <summary>
        /// Deletes the checked photo comments. It saves after each id, so rows removed before a
        /// failing id stay deleted; an id already gone is skipped. The exception is swallowed and
        /// the list is shown either way.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                int i = 0;
                // When no boxes are checked, the model binder leaves chkId null. Reading Length
                // then throws into the empty catch, and the action simply redirects.
                while (i < chkId.Length)
                {
                    int commentId = chkId[i];
                    // SingleOrDefault returns null for an id that no longer exists, and that id is
                    // skipped. It throws if more than one row shares the id, which stops the loop
                    // at that point.
                    var photo = sdl.udv_PhotoComments.Where(d => d.CommentID == commentId).SingleOrDefault();
                    if (photo != null)
                    {
                        sdl.udv_PhotoComments.Remove(photo);
                        // Saving inside the loop commits each removal on its own, so a failure
                        // partway through keeps the earlier deletions.
                        sdl.SaveChanges();
                    }
                    i++;

                }
            }
            catch (Exception)
            {

            }
            return RedirectToAction("Photos", "Comments");
        }

        /// <summary>
        /// This follows the same steps as Delete, for article comments. Each removal is saved
        /// separately, missing ids are skipped, exceptions are swallowed, and it always returns to
        /// the article list.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteArticles(int[] chkId)
        {
            try
            {
                int i = 0;
                while (i < chkId.Length)
                {
                    int commentId = chkId[i];
                    var comment = sdl.udv_ArticleComments.Where(d => d.CommentID == commentId).SingleOrDefault();
                    if (comment != null)
                    {
                        sdl.udv_ArticleComments.Remove(comment);
                        sdl.SaveChanges();
                    }
                    i++;

                }
            }
            catch (Exception)
            {

            }
            return RedirectToAction("Articles", "Comments");
        }

        /// <summary>
        /// The collection parameter is not read.
        /// </summary>
        public ActionResult PhotoEdit(int id, FormCollection collection)
        {
            PhoToComment photoComment = new PhoToComment();
            // There is no try block here, so a missing id or a failed conversion surfaces as an
            // unhandled error rather than a redirect.
            udv_PhotoComments currentPhoToComment = commentModel.GetPhotoComment(id);
            int level = (int)currentPhoToComment.Levels;
            ViewBag.IsLevels = level;
            photoComment.Title = currentPhoToComment.Title;
            photoComment.AddedDate = Convert.ToDateTime(currentPhoToComment.AddedDate);
            photoComment.UpdatedDate = Convert.ToDateTime(currentPhoToComment.UpdatedDate);
            // Levels is copied into both the model and ViewBag.IsLevels, as in the other edit
            // forms.
            photoComment.Levels = (int)currentPhoToComment.Levels;
            photoComment.Comment = currentPhoToComment.Comment;

            ViewBag.IsUpdate = true;
           
            return View("PhotoEdit", photoComment);
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult PhotoEdit(PhoToComment photoComment, string Command, FormCollection collectionForm)
        {
            // Any Command other than "Lưu" goes back to the photo list without saving. As in
            // ArticleEdit, a post without a Command value throws.
            if (Command.Equals("Lưu"))
            {
                
                udv_PhotoComments currentPhotoComment = new udv_PhotoComments();
                // The id comes from the address the form posted to, as in ArticleEdit.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                currentPhotoComment.CommentID = photoComment.CommentID;
                currentPhotoComment = sdl.udv_PhotoComments.Where(d => d.CommentID.Equals(id)).SingleOrDefault();
                // Only Comment and the level are copied onto the stored photo comment. IsActive
                // and UpdatedBy keep their stored values.
                currentPhotoComment.Comment = photoComment.Comment;

                // The level mapping is the same as in ArticleEdit: "capdo0" to "capdo5" give 0 to
                // 5, and any other value leaves Levels unchanged.
                string levels = collectionForm["level"];

                if (levels == "capdo0")
                {
                    currentPhotoComment.Levels = 0;
                }
                else if (levels == "capdo1")
                {
                    currentPhotoComment.Levels = 1;
                }
                else if (levels == "capdo2")
                {
                    currentPhotoComment.Levels = 2;
                }
                else if (levels == "capdo3")
                {
                    currentPhotoComment.Levels = 3;
                }
                else if (levels == "capdo4")
                {
                    currentPhotoComment.Levels = 4;
                }
                else if (levels == "capdo5")
                {
                    currentPhotoComment.Levels = 5;
                }
                // This saves the photo comment row loaded by sdl above.
                sdl.SaveChanges();
            }
            else 
            {
                return RedirectToAction("Photos", "Comments");
            }

            return RedirectToAction("Photos", "Comments");

        }

        /// <summary>
        /// Works the same as Articles, for video comments.
        /// </summary>
        public ActionResult Videos(int? id, string Search)
        {
            int page = id ?? 0;
            int pageIndex = page == 0 ? 1 : page;
            VideosComment videoComment = new VideosComment();
            int totalVideosComments = videoComment.GetTotalSearch(Search);
            
            string url = "?Search=" + Search;
            PagingController(Url.Action("Videos/"), totalVideosComments, pageIndex, url);
            List<udv_VideoComments> listVideosComments = new List<udv_VideoComments>();
            if (totalVideosComments > 0)
            {
                listVideosComments = videoComment.GetListSearch(start, offset, Search);
            }
            ViewBag.VideoCount = listVideosComments.Count();
            ViewData["search"] = Search;
            return View("Videos", listVideosComments);
        }

        /// <summary>
        /// This follows the same steps as Delete, for video comments. Rows are removed and saved
        /// one at a time, and any exception is swallowed before the redirect to the video list.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteVideo(int[] chkId)
        {
            try
            {
                int i = 0;
                while (i < chkId.Length)
                {
                    int commentId = chkId[i];
                    var video = sdl.udv_VideoComments.Where(d => d.CommentID == commentId).SingleOrDefault();
                    if (video != null)
                    {
                        sdl.udv_VideoComments.Remove(video);
                        sdl.SaveChanges();
                    }
                    i++;

                }
            }
            catch (Exception)
            {

            }
            return RedirectToAction("Videos", "Comments");
        }

        /// <summary>
        /// Like PhotoEdit, this action has no try block, and the collection parameter is not read.
        /// IsActive is converted to a bool for the form's model.
        /// </summary>
        public ActionResult VideoEdit(int id, FormCollection collection)
        {
            VideosComment videoComment = new VideosComment();
            udv_VideoComments currentVideoComment = commentModel.GetVideosComment(id);
            int level = (int)currentVideoComment.Levels;
            ViewBag.IsLevels = level;
            videoComment.Title = currentVideoComment.Title;
            videoComment.AddedDate = Convert.ToDateTime(currentVideoComment.AddedDate);
            videoComment.UpdatedDate = Convert.ToDateTime(currentVideoComment.UpdatedDate);
            videoComment.Levels = (int)currentVideoComment.Levels;
            videoComment.Comment = currentVideoComment.Comment;
            videoComment.IsActive = Convert.ToBoolean(currentVideoComment.IsActive);

            ViewBag.IsUpdate = true;

            return View("VideoEdit", videoComment);
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult VideoEdit(VideosComment videoComment, string Command, FormCollection collectionForm)
        {
            // Only "Lưu" saves. "Quay lại" and any other command return to the video list
            // unchanged.
            if (Command.Equals("Lưu"))
            { 
                
                udv_VideoComments currentVideoComment = new udv_VideoComments();
                // The id comes from the address the form posted to, as in ArticleEdit.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                currentVideoComment.CommentID = videoComment.CommentID;
                currentVideoComment = sdl.udv_VideoComments.Where(d => d.CommentID.Equals(id)).SingleOrDefault();
                currentVideoComment.Comment = videoComment.Comment;
                // The posted Comment, IsActive and level are written. UpdatedBy is left as stored.
                currentVideoComment.IsActive = videoComment.IsActive;

                // The "capdo0" to "capdo5" values map to levels 0 to 5, and any other value keeps
                // the stored level.
                string levels = collectionForm["level"];

                if (levels == "capdo0")
                {
                    currentVideoComment.Levels = 0;
                }
                else if (levels == "capdo1")
                {
                    currentVideoComment.Levels = 1;
                }
                else if (levels == "capdo2")
                {
                    currentVideoComment.Levels = 2;
                }
                else if (levels == "capdo3")
                {
                    currentVideoComment.Levels = 3;
                }
                else if (levels == "capdo4")
                {
                    currentVideoComment.Levels = 4;
                }
                else if (levels == "capdo5")
                {
                    currentVideoComment.Levels = 5;
                }
                // One save commits all the changes made to the tracked video comment.
                sdl.SaveChanges();
            }
            else if (Command.Equals("Quay lại")) 
            {
                return RedirectToAction("Videos", "Comments");
            }

            return RedirectToAction("Videos", "Comments");

        }


        /// <summary>
        /// Paging links here are built from "Gallery/".
        /// </summary>
        public ActionResult Gallery(int? id, string Search)
        {
            int page = id ?? 0;
            int pageIndex = page == 0 ? 1 : page;
            GalleryImageComment galleryImgComment = new GalleryImageComment();
            int totalGalleriesComments = galleryImgComment.GetTotalSearch(Search);
 
            string url = "?Search="+Search;
            PagingController(Url.Action("Gallery/"), totalGalleriesComments, pageIndex, url);
            List<udv_CateGalleryImageComment> listGalleriesComments = new List<udv_CateGalleryImageComment>();
            if (totalGalleriesComments > 0)
            {
                listGalleriesComments = galleryImgComment.GetListSearch(start, offset, Search);
            }
            // The gallery list reuses the BaiVietCount ViewBag key from the article list, holding
            // the number of rows on this page.
            ViewBag.BaiVietCount = listGalleriesComments.Count();
            ViewData["search"] = Search;
            return View("Gallery", listGalleriesComments);
        }

        /// <summary>
        /// A load failure redirects to the gallery list.
        /// </summary>
        public ActionResult GalleryEdit(int id)
        {
            try
            {
                GalleryImageComment galleryImgComment = new GalleryImageComment();
                // A missing id or a null Levels makes the cast below throw, and the catch sends
                // the user back to the gallery list.
                udv_CateGalleryImageComment currentGalleryComment = commentModel.GetGalleryComment(id);
                int level = (int)currentGalleryComment.Levels;
                ViewBag.IsLevels = level;
                galleryImgComment.Title = currentGalleryComment.Title;
                galleryImgComment.AddedDate = Convert.ToDateTime(currentGalleryComment.AddedDate);
                galleryImgComment.UpdatedDate = Convert.ToDateTime(currentGalleryComment.UpdatedDate);
                galleryImgComment.Levels = (int)currentGalleryComment.Levels;
                galleryImgComment.Comment = currentGalleryComment.Comment;
                galleryImgComment.IsActive = Convert.ToBoolean(currentGalleryComment.IsActive);
                galleryImgComment.AddedBy = currentGalleryComment.AddedBy;

                // NguoiUpdate and NguoiTao carry the last updater and the creator for display, as
                // in ArticleEdit.
                ViewBag.NguoiUpdate = currentGalleryComment.UpdatedBy;
                ViewBag.NguoiTao = currentGalleryComment.AddedBy;
                ViewBag.IsUpdate = true;

                return View("GalleryEdit", galleryImgComment);
            }
            catch (Exception)
            {
                return RedirectToAction("Gallery");
            }

        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult GalleryEdit(GalleryImageComment galleryComment, string Command, FormCollection collectionForm)
        {
            // "Lưu" saves the changes. "Quay lại", or any other value, returns to the gallery list
            // without saving.
            if ( Command.Equals("Lưu"))
            {
                udv_CateGalleryImageComment currentComment = new udv_CateGalleryImageComment();
                // The row is chosen from the id in the address the form posted to, and not from
                // the posted CommentID.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                currentComment.CommentID = galleryComment.CommentID;
                currentComment = sdl.udv_CateGalleryImageComment.Where(d => d.CommentID.Equals(id)).SingleOrDefault();
                currentComment.Comment = galleryComment.Comment;
                currentComment.IsActive = galleryComment.IsActive;
                string levels = collectionForm["level"];

                // The updater's name comes from the "tenNguoiDung" session entry, as in
                // ArticleEdit.
                currentComment.UpdatedBy = (String)Session["tenNguoiDung"];

                // The level mapping matches the other edit posts: "capdo0" through "capdo5" give 0
                // through 5, and anything else keeps the stored level.
                if (levels == "capdo0")
                {
                    currentComment.Levels = 0;
                }
                else if (levels == "capdo1")
                {
                    currentComment.Levels = 1;
                }
                else if (levels == "capdo2")
                {
                    currentComment.Levels = 2;
                }
                else if (levels == "capdo3")
                {
                    currentComment.Levels = 3;
                }
                else if (levels == "capdo4")
                {
                    currentComment.Levels = 4;
                }
                else if (levels == "capdo5")
                {
                    currentComment.Levels = 5;
                }
                // This commits Comment, IsActive, UpdatedBy and Levels for the tracked gallery
                // comment in a single save.
                sdl.SaveChanges();
            }
            else if (Command.Equals("Quay lại"))
            {
                return RedirectToAction("Gallery", "Comments");
            }

            return RedirectToAction("Gallery", "Comments");

        }

    }
}
