/*
 * Serves the public article, photo-gallery and category-listing pages, plus the shared slide
 * partial. Both Detail and GalleryDetail follow the same path: load the item, gather its active
 * comments into ViewData BinhLuan and their count into ViewBag.Ykien, then render. Their POST
 * versions first save a new inactive comment and then rebuild the same view data. The listing
 * actions turn idpage into a 1-based page, get a total from a model class, call
 * PagingControllerWidthCount, then query one slice using the start and offset members. Most
 * actions also write NAV, and often MenuId, into the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Security;
using System.Xml.Serialization;
using System.Net.Mail;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        /// <summary>
        /// Top articles go to ViewBag.lstTopArt, and approved news rows become the model of the
        /// shared slide partial.
        /// </summary>
        public ActionResult LayoutSlide()
        {
            var toparticles = sdl.sp_GetTopArticles(1, 7).ToList();

            ViewBag.lstTopArt = toparticles;
            var cNewsSlideShow = sdl.sp_GetApproveNewsIndex(1).ToList();
            return PartialView("~/Views/Shared/_LayoutSlide.cshtml", cNewsSlideShow);        
        }
        /// <summary>
        /// Any exception leads to a redirect to Index instead of an error page. That includes a
        /// null model when no article has this id, which throws at the IsPhoto check.
        /// </summary>
        public ActionResult Detail(int id, FormCollection collection)
        {
            try
            {
                var model = sdl.udv_Articles.Where(s => s.ArticleID == id).FirstOrDefault();
                // Image rows are loaded only for photo articles, so the view has to cope with
                // lstImgArt being absent.
                if (model.IsPhoto == true)
                {
                    var lstImg = sdl.udv_ArticleImages.Where(s => s.ArticleID == model.ArticleID).ToList();
                    ViewData["lstImgArt"] = lstImg;
                }
                // MenuId is the parent of the article's category. First throws if the category row
                // is missing, and .Value throws if ParentID is null; both end in the Index
                // redirect.
                int MenuId = sdl.udv_Categories.Where(s => s.CateID == model.CateID).First().ParentID.Value; 
                Session["MenuId"] = MenuId;
                Session["NAV"] = model.CateID;
                var bl = new List<udv_ArticleComments>();
                // Every comment row in the table is loaded and then filtered in memory. YKien
                // always equals lst.Count; for example, 3 rows for this article with 2 active
                // gives YKien 2 and two entries.
                bl = sdl.udv_ArticleComments.ToList();
                int YKien = 0;
                ArticlesComment binhluan = new ArticlesComment();
                List<ArticlesComment> lst = new List<ArticlesComment>();
                for (int i = 0; (i < bl.Count); i++)
                {
                    if ((bl[i].ArticleID == id) && (bl[i].IsActive == true))
                    {
                        YKien = YKien + 1;
                        binhluan = new ArticlesComment();
                        binhluan.Comment = bl[i].Comment;
                        binhluan.AddedBy = bl[i].AddedBy;
                        lst.Add(binhluan);
                    }
                }
                ViewData["BinhLuan"] = lst;                // Gan y kien len viewbag 
                ViewBag.Ykien = YKien;              // Gan y kien len viewbag
                return View("Detail", model);
            }
            catch
            {
                return RedirectToAction("Index");
            }
        }
        /// <summary>
        /// ValidateInput(false) lets comment text that contains markup pass request validation and
        /// reach the database as typed.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult Detail(FormCollection collection, string CaptchaValue, string InvisibleCaptchaValue)
        {            
             udv_Articles model = new udv_Articles();
            // The article id is the one in the URL the page's form posts to, so a comment goes to
            // the article it was written under; with no id or no approved article it gives no match.
            int id = Convert.ToInt32(RouteData.Values["id"]);
             // Only approved articles accept comments here, while GET Detail shows any article by
             // id.
             model =  sdl.udv_Articles.OrderBy(t=>t.DisplayOrder).Where(d => d.IsApproved == true && d.ArticleID == id).FirstOrDefault();
            // Like the GET Detail action, an article that cannot be shown goes back to Index.
            if (model == null)
            {
                return RedirectToAction("Index");
            }
            string title = model.Title;
             try
             {

                 // The new comment is stored with IsActive false, so the list built below leaves
                 // it out and the shown count is the same as before posting.
                 udv_ArticleComments ykientype = new udv_ArticleComments();
                 ykientype.ArticleID = id;
                 ykientype.IsActive = false;
                 ykientype.AddedDate = DateTime.Now;
                 ykientype.Comment = collection["txtYKien"];
                 ykientype.AddedBy = collection["name"];
                 ykientype.Levels = 0;
                 ykientype.Title = title;
                 sdl.udv_ArticleComments.Add(ykientype);
                 // The row is saved before the reload, so it is in bl, but it is filtered out
                 // because it is inactive.
                 sdl.SaveChanges();
                 var bl = new List<udv_ArticleComments>();
                 bl = sdl.udv_ArticleComments.ToList();
                 int YKien = 0;
                 ArticlesComment binhluan = new ArticlesComment();
                 List<ArticlesComment> lst = new List<ArticlesComment>();
                 for (int i = 0; (i < bl.Count); i++)
                 {
                     if ((bl[i].ArticleID == id) && (bl[i].IsActive == true))
                     {
                         YKien = YKien + 1;
                         binhluan = new ArticlesComment();
                         binhluan.Comment = bl[i].Comment;
                         binhluan.AddedBy = bl[i].AddedBy;
                         lst.Add(binhluan);
                     }
                 }
                 ViewData["BinhLuan"] = lst;                // Gan y kien len viewbag 
                 ViewBag.Ykien = YKien;              // Gan y kien len viewbag
                 // The page is rendered directly from the POST, so refreshing the browser
                 // resubmits the form and adds another comment row.
                 return View("Detail", model);
             }
           
            catch
             {
                 // Save failures are rethrown here, unlike GET Detail, which redirects.
                 throw;
             }
        }
        //----------------------- Gallery ------------------
        public ActionResult Gallery(int? idpage)
        {
            // The gallery listing is fixed to category 482, which it uses for the count, the list,
            // ViewData and both session keys.
            int ShortID = 482;
            // A missing idpage or 0 becomes page 1; idpage 3 stays 3. Negative values pass through
            // unchanged.
            int currentPageIndex = idpage.HasValue ? idpage.GetValueOrDefault() : 0;
            int page = (currentPageIndex == 0 ? 1 : currentPageIndex);
            var objModel = new CategoriesModel();
            int total = objModel.GetTotalSearch(ShortID);
            // The paging call receives the total and the current page before the list query, which
            // then reads start and offset.
            PagingControllerWidthCount(Url.Action("Gallery/"), total, page, null, 3);
            var lst = objModel.GetListSearch(start, offset, ShortID);
            ViewData["PareCateID"] = ShortID;
            Session["NAV"] = ShortID;
            Session["MenuId"] = ShortID;
            return View("Gallery", lst);
        }
        /// <summary>
        /// On any exception this renders the Index view without a model.
        /// </summary>
        public ActionResult GalleryDetail(int id, FormCollection collection)
        {
            try
            {
                // NAV is fixed at 196 for every gallery, and MenuId is left as it was.
                Session["NAV"] = 196;
                #region Gallery Comment
                var bl = new List<udv_CateGalleryImageComment>();
                bl = sdl.udv_CateGalleryImageComment.ToList();
                int YKien = 0;
                GalleryImageComment binhluan = new GalleryImageComment();
                List<GalleryImageComment> lst = new List<GalleryImageComment>();
                // The loop filters the whole comment table in memory by GalleryID and IsActive,
                // just as Detail does for articles.
                for (int i = 0; (i < bl.Count()); i++)
                {
                    if ((bl[i].GalleryID == id) && (bl[i].IsActive == true))
                    {
                        YKien = YKien + 1;
                        binhluan = new GalleryImageComment();
                        binhluan.Comment = bl[i].Comment;
                        binhluan.AddedBy = bl[i].AddedBy;
                        lst.Add(binhluan);
                    }
                }
                ViewData["BinhLuan"] = lst;                // Gan y kien len viewbag 
                ViewBag.Ykien = YKien;              // Gan y kien len viewbag
                #endregion
                var boanh = new List<udv_GalleryImage>();
                // BoAnh holds the IsTop images of all galleries in DisplayOrder, whatever the id.
                boanh = sdl.udv_GalleryImage.OrderBy(t=>t.DisplayOrder).Where(d=>d.IsTop==true).ToList();
                ViewData["BoAnh"] = boanh;
                // This stays a deferred query and runs only when the view enumerates it. The key
                // is spelled Ablum, and the view must read it that way.
                var album = sdl.udv_GalleryImage.Where(p => p.GalleryID == id);
                ViewData["Ablum"] = album;
                var model = new List<udv_CateGalleryImage>();
                model = sdl.udv_CateGalleryImage.OrderBy(t=> t.DisplayOrder).Where(d => d.GalleryID.Equals(id)).ToList();
                return View("GalleryDetail", model);
            }
            catch
            {
                return View("Index");
            }
        }
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult GalleryDetail(FormCollection collection, GalleryImageComment galleryCommnet, string CaptchaValue, string InvisibleCaptchaValue)
        {
            try
            {
                // Gallery id comes from the URL the page's form posts to; 0 if it has none.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                // SingleOrDefault throws when more than one row has this GalleryID. .Title throws
                // when there is no row, and ToString throws when Title is null. Each case goes to
                // the catch before anything is saved.
                string title = sdl.udv_CateGalleryImage.OrderBy(t => t.DisplayOrder).Where(d => d.GalleryID.Equals(id)).SingleOrDefault().Title.ToString();
                #region Gallery Commnet
                udv_CateGalleryImageComment ykien_Gallery = new udv_CateGalleryImageComment();
                ykien_Gallery.GalleryID = id;
                ykien_Gallery.Title = title;
                ykien_Gallery.Levels = 0;
                ykien_Gallery.DisplayOrder = 0;
                // As with article comments, the new entry is inactive and is left out of the list
                // rebuilt below.
                ykien_Gallery.IsActive = false;
                ykien_Gallery.AddedDate = DateTime.Now;
                ykien_Gallery.UpdatedDate = DateTime.Now;
                ykien_Gallery.AddedBy = collection["name"];
                ykien_Gallery.Comment = collection["txtYkien"];
                sdl.udv_CateGalleryImageComment.Add(ykien_Gallery);
                sdl.SaveChanges();

                var bl = new List<udv_CateGalleryImageComment>();
                bl = sdl.udv_CateGalleryImageComment.ToList();
                int YKien = 0;
                GalleryImageComment binhluan = new GalleryImageComment();
                List<GalleryImageComment> lst = new List<GalleryImageComment>();
                for (int i = 0; (i < bl.Count()); i++)
                {
                    if ((bl[i].GalleryID == id) && (bl[i].IsActive == true))
                    {
                        YKien = YKien + 1;
                        binhluan = new GalleryImageComment();
                        binhluan.Comment = bl[i].Comment;
                        binhluan.AddedBy = bl[i].AddedBy;
                        lst.Add(binhluan);
                    }
                }
                ViewData["BinhLuan"] = lst;                // Gan y kien len viewbag 
                ViewBag.Ykien = YKien;              // Gan y kien len viewbag
                #endregion Gallery Commnet 
                var boanh = new List<udv_GalleryImage>();
                boanh = sdl.udv_GalleryImage.OrderBy(t=>t.DisplayOrder).Where(d=>d.IsTop==true).ToList();
                ViewData["BoAnh"] = boanh;
                var album = sdl.udv_GalleryImage.Where(p => p.GalleryID == id);
                ViewData["Ablum"] = album;
                var model = new List<udv_CateGalleryImage>();
                model = sdl.udv_CateGalleryImage.OrderBy(t => t.DisplayOrder).Where(d => d.GalleryID.Equals(id)).ToList();
                return View("GalleryDetail", model);              
            }
            catch
            {
               
                // The fallback renders GalleryDetail with a null model and none of the ViewData
                // keys set.
                return View("GalleryDetail");
            }
        }
        //----------------------- End Gallery --------------
        //---------------- Chuyen Muc Noi Dung --------------
        public ActionResult ListPage(int Id, int? idpage)
        {
            int currentPageIndex = idpage.HasValue ? idpage.GetValueOrDefault() : 0;
            int page = (currentPageIndex == 0 ? 1 : currentPageIndex);
            var objModel = new CategoriesModel();
            int total = objModel.GetTotalSearch(Id);
            PagingControllerWidthCount(Url.Action("ListPage/" + Id + "/"), total, page, null, 3);
            var lstArt = new List<udv_Categories>();
            // When total is 0 the query is skipped and the view gets an empty list, not null.
            if (total > 0)
            {
                lstArt = objModel.GetListSearch(start, offset, Id);                
            }            
            Session["NAV"] = Id;
            ViewData["PareCateID"] = Id;
            Session["MenuId"] = Id;

            return View("ListPage", lstArt);
        }

        /// <summary>
        /// Lists the articles of category Id, passing 10 as the last paging argument.
        /// </summary>
        public ActionResult ListPageDetail(int Id, int? idpage)
        {
            int currentPageIndex = idpage.HasValue ? idpage.GetValueOrDefault() : 0;
            int page = (currentPageIndex == 0 ? 1 : currentPageIndex);
            var objModel = new ArticlesModel();
            int total = objModel.GetTotalSearch2(Id);
            PagingControllerWidthCount(Url.Action("ListPageDetail/" + Id + "/"), total, page, null, 10);
            var lstArt = new List<udv_Articles>();
            if (total > 0)
            {
                lstArt = objModel.GetListSearch2(start, offset, Id);
            }
            Session["NAV"] = Id;
            ViewData["PareCateID"] = Id;
            var parentCate = sdl.sp_GetCateParentArticle(Id).SingleOrDefault();
            // .Value throws when the procedure returns no row or a null. This action has no catch,
            // so the exception propagates.
            int MenuId = parentCate.Value;
            Session["MenuId"] = MenuId;

            return View("ListPageDetail", lstArt);
        }
        /// <summary>
        /// Active categories in DisplayOrder go to ViewData Cate; the view itself gets no model.
        /// </summary>
        public ActionResult Newspaper()
        {
            var model = new List<udv_Categories>();
           
            model = sdl.udv_Categories.OrderBy(t => t.DisplayOrder).Where(d => d.IsActive == true).ToList();

            ViewData["Cate"] = model;
            return View();
        }
    }
}
