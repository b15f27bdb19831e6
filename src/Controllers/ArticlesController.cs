/*
 * Runs the administrator back office for articles. It lists and filters articles, creates and
 * edits them with a cover image, attaches album images and marks articles deleted by status, and
 * it manages home page placements, category boxes and outside links. Actions that touch data use
 * one Entity Framework context held in a field: they load or create entities, change them, call
 * SaveChanges, then render a view filled through ViewData and ViewBag or redirect to a GET action.
 * Creating an article takes two kinds of post: posts with a Command upload the cover image through
 * UploadFileToServer and send its stored name back in a hidden tenFileLuu field, and the final
 * post without a Command saves the article and opens the album page. GetDate and
 * UploadFileToServer write into the shared baiViet field and into Session, so the create action
 * calls them before it fills and adds baiViet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    /// <summary>
    /// The Administrator role requirement applies to each action below, so every request here needs
    /// a signed-in user in that role.
    /// </summary>
    [Authorize(Roles="Administrator")]
    public class ArticlesController : BaseController
    {
        //
        // GET: /Articles/
        udv_Articles baiViet = new udv_Articles();
        /// <summary>
        /// One context per controller instance, and ASP.NET MVC creates a controller per request.
        /// Entities loaded through it are tracked, so setting their properties and calling
        /// SaveChanges writes them back without an explicit update. The baiViet field above is the
        /// article the create post fills, and GetDate and UploadFileToServer write into it before
        /// it is added here.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Set by UploadFileToServer: fileNameDK holds the uploaded file's own name and
        /// filePathSave the timestamped name it was stored under.
        /// </summary>
        public string fileNameDK = string.Empty;
        public string filePathSave = string.Empty;

        /// <summary>
        /// danh sách bài viết
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Search"></param>
        /// <param name="CateID"></param>
        /// <param name="Writer"></param>
        /// <param name="DateRelease"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public ActionResult Index(int? id, string Search, int? CateID, int? Writer, string DateRelease, int? Count)
        {
            // An empty DateRelease means no date filter and becomes DateTime.MinValue. A null one
            // also gives MinValue through Convert.ToDateTime, while text that does not parse as a
            // date in the current culture throws out of the action.
            DateTime date = DateRelease == "" ? DateTime.MinValue : Convert.ToDateTime(DateRelease);
            //load chuyên mục
            var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
            ViewData["lstCate"] = cate;
            //load tác giả
            var wri = sdl.udv_Author.OrderBy(s => s.AuthorID).ToList();
            ViewData["lstWriter"] = wri;

            // A missing or zero page id means page 1: id null gives 0 and then 1, while id 3 stays
            // 3.
            int pageNumber = id ?? 0;
            pageNumber = pageNumber == 0 ? 1 : pageNumber;
            ArticlesModel artModel = new ArticlesModel();
            // The total is counted with the same filters as the page query, so the pager and the
            // rows agree. A null category or writer is passed as 0.
            int count = artModel.GetTotalSearch(CateID ?? 0, Search, Writer ?? 0, date);
            // The filters are carried into every pager link. For example, Search abc with CateID 2
            // and nothing else gives "?Search=abc&CateID=2&Writer=&DateRelease=&Count=", because
            // null ints concatenate as empty text.
            string varSearch = "?Search=" + Search + "&CateID=" + CateID + "&Writer=" + Writer + "&DateRelease=" + DateRelease + "&Count=" + Count;
            // Page size is 10 when Count is absent. The list query below reads start and offset
            // only after this call has been given the total, the page number and the size.
            PagingControllerWidthCount(Url.Action("Index/"), count, pageNumber, varSearch, Count ?? 10);
            List<udv_Articles> articleModel = new List<udv_Articles>();

            // With no matches the list query is skipped, and the view gets an empty list rather
            // than null.
            if (count > 0)
            {
                articleModel = artModel.GetListSearch(start, offset, CateID ?? 0, Search, Writer ?? 0, date);
            }
            // The filter values are echoed back so the view can refill its search form. Null text
            // becomes "" and null ids become 0, while Count is passed on as it came.
            ViewData["DateRelease"] = DateRelease == "" || DateRelease == null ? "" : DateRelease;
            ViewData["CateID"] = CateID == null ? 0 : CateID;
            ViewData["Writer"] = Writer == null ? 0 : Writer;
            ViewData["Count"] = Count;
            ViewData["Search"] = Search == "" || Search == null ? "" : Search;
            return View("Index", articleModel);
        }
        /// <summary>
        /// bài viết đã được duyệt đăng
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Search"></param>
        /// <param name="CateID"></param>
        /// <param name="Writer"></param>
        /// <param name="DateRelease"></param>
        /// <returns></returns>
        public ActionResult Approved(int? id, string Search, int? CateID, int? Writer, string DateRelease, int? Count)
        {
            // Filtering works as in Index, with the same date rule and the same category and
            // author lists.
            DateTime date = DateRelease == "" ? DateTime.MinValue : Convert.ToDateTime(DateRelease);
            //load chuyên mục
            var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
            ViewData["lstCate"] = cate;
            //load tác giả
            var wri = sdl.udv_Author.OrderBy(s => s.AuthorID).ToList();
            ViewData["lstWriter"] = wri;

            int pageNumber = id ?? 0;
            pageNumber = pageNumber == 0 ? 1 : pageNumber;
            ArticlesModel artModel = new ArticlesModel();
            int count = artModel.GetTotalSearch(CateID ?? 0, Search, Writer ?? 0, date);
            string varSearch = "?Search=" + Search + "&CateID=" + CateID + "&Writer=" + Writer + "&DateRelease=" + DateRelease + "&Count=" + Count;
            // The pager base URL is the Approved action, so page links keep the query string built
            // above and paging stays on this page.
            PagingControllerWidthCount(Url.Action("Approved/"), count, pageNumber, varSearch, Count ?? 10);

            List<udv_Articles> articleModel = new List<udv_Articles>();

            if (count > 0)
            {
                articleModel = artModel.GetListSearch(start, offset, CateID ?? 0, Search, Writer ?? 0, date);
            }
            ViewData["DateRelease"] = DateRelease == "" || DateRelease == null ? "" : DateRelease;
            ViewData["CateID"] = CateID == null ? 0 : CateID;
            ViewData["Writer"] = Writer == null ? 0 : Writer;
            ViewData["Count"] = Count;
            ViewData["Search"] = Search == "" || Search == null ? "" : Search;
            return View("Approved", articleModel);
        }

        /// <summary>
        /// cập nhật trạng thái bài viết mới là Site xem được hay không
        /// </summary>
        /// <param name="ArticleID"></param>
        /// <param name="Active"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Approved(int[] ArticleID, bool[] Active)
        {

            // ArticleID and Active are paired by index, so Active needs at least as many entries
            // as ArticleID. For ArticleID {4, 9} and Active {true, false}, article 4 gets
            // IsApproved true and article 9 false. Each row is saved on its own, so rows before a
            // failing one stay changed. With no try here, a null array or an id with no article
            // throws out of the action.
            for (int i = 0; i < ArticleID.Length; i++)
            {
                udv_Articles art = new udv_Articles();
                var artID = ArticleID[i];
                art = sdl.udv_Articles.Where(d => d.ArticleID.Equals(artID)).SingleOrDefault();
                art.IsApproved = Active[i];
                sdl.SaveChanges();
            }
            // Redirects to the GET Approved with no filters, so the list reopens on page 1.
            return RedirectToAction("Approved");
        }

        /// <summary>
        /// show bài viết cho trang chủ
        /// </summary>
        /// <returns></returns>
        public ActionResult LoadNewsIndex()
        {
            List<udv_ApproveNews> Slide = new List<udv_ApproveNews>();
            // Home page entries are grouped by PostionID: 1 goes to Slide, 2 to dongSuKien and 3
            // to suKienNoiBat. Only rows with IsRemove 1 are listed, the value the add commands
            // write. The remove commands set 0, so removed entries stay in the table but leave
            // these lists.
            Slide = sdl.udv_ApproveNews.Where(d => d.IsRemove.Value.Equals(1) && d.PostionID.Value.Equals(1)).ToList();
            ViewData["Slide"] = Slide;
            List<udv_ApproveNews> SuKienMoi = new List<udv_ApproveNews>();
            SuKienMoi = sdl.udv_ApproveNews.Where(d => d.IsRemove.Value.Equals(1) && d.PostionID.Value.Equals(2)).ToList();
            ViewData["dongSuKien"] = SuKienMoi;
            List<udv_ApproveNews> SuKienNoiBat = new List<udv_ApproveNews>();
            SuKienNoiBat = sdl.udv_ApproveNews.Where(d => d.IsRemove.Value.Equals(1) && d.PostionID.Value.Equals(3)).ToList();
            ViewData["suKienNoiBat"] = SuKienNoiBat;
            return View("LoadNewsIndex");
        }
        /// <summary>
        /// lưu thông tin chấp nhận bài viết hiển thị ra trang chủ
        /// </summary>
        /// <param name="approveNewModels"></param>
        /// <param name="Command"></param>
        /// <param name="chkId"></param>
        /// <param name="chkIdSuKien"></param>
        /// <param name="chkIdNoiBat"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult LoadNewsIndex(ApproveNewsModel approveNewModels, string Command, int[] chkId, int[] chkIdSuKien, int[] chkIdNoiBat)
        {
            // Command holds the caption of the submit button that was pressed and must match one
            // of six literal strings exactly. A null Command throws inside Equals, and the outer
            // catch turns that, like any other failure, into a redirect, so every path ends at the
            // GET LoadNewsIndex.
            try
            {
                if (Command.Equals("Thêm mới"))
                {
                    // Each add command creates one placement with IsRemove 1. The three add
                    // commands differ only in which model fields they read and in PostionID: 1
                    // here, 2 for the event add and 3 for the highlight add. The article id is
                    // stored as posted.
                    udv_ApproveNews approveNews = new udv_ApproveNews();
                    approveNews.ArticleID = approveNewModels.ArticleID;
                    approveNews.PostionID = 1;
                    approveNews.DisplayOder = approveNewModels.DisplayOder;
                    approveNews.IsRemove = 1;
                    sdl.udv_ApproveNews.Add(approveNews);
                    sdl.SaveChanges();
                    return RedirectToAction("LoadNewsIndex");
                }
                else if (Command.Equals("Thêm sự kiện"))
                {
                    udv_ApproveNews approveNews = new udv_ApproveNews();
                    // Reads the SuKien fields of the model, not the fields the slide add uses.
                    approveNews.ArticleID = approveNewModels.ArticleIDSuKien;
                    approveNews.PostionID = 2;
                    approveNews.DisplayOder = approveNewModels.DisplayOderSuKien;
                    approveNews.IsRemove = 1;
                    sdl.udv_ApproveNews.Add(approveNews);
                    sdl.SaveChanges();
                    return RedirectToAction("LoadNewsIndex");
                }
                else if (Command.Equals("Thêm nổi bật"))
                {
                    udv_ApproveNews approveNews = new udv_ApproveNews();
                    // Reads the NoiBat fields of the model for the article id and display order.
                    approveNews.ArticleID = approveNewModels.ArticleIDNoiBat;
                    approveNews.PostionID = 3;
                    approveNews.DisplayOder = approveNewModels.DisplayOderNoiBat;
                    approveNews.IsRemove = 1;
                    sdl.udv_ApproveNews.Add(approveNews);
                    sdl.SaveChanges();
                    return RedirectToAction("LoadNewsIndex");
                }

                else if (Command.Equals("Xóa slide"))
                {
                    // Removal is soft: the checked placements get IsRemove 0. With no box checked
                    // the array binds as null, Length throws and the inner catch redirects. An id
                    // with no row throws on the assignment, and placements saved before it stay
                    // removed.
                    try
                    {
                        for (int i = 0; i < chkId.Length; i++)
                        {
                            var approveNewsId = chkId[i];
                            var approveNews = sdl.udv_ApproveNews.Where(d => d.ID.Equals(approveNewsId)).SingleOrDefault();
                            approveNews.IsRemove = 0;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LoadNewsIndex");
                    }


                    return RedirectToAction("LoadNewsIndex");

                }

                else if (Command.Equals("Xóa sự kiện"))
                {
                    try
                    {
                        // Same soft removal for the event list, taking ids from chkIdSuKien.
                        for (int i = 0; i < chkIdSuKien.Length; i++)
                        {
                            var approveNewsId = chkIdSuKien[i];
                            var approveNews = sdl.udv_ApproveNews.Where(d => d.ID.Equals(approveNewsId)).SingleOrDefault();
                            approveNews.IsRemove = 0;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LoadNewsIndex");
                    }


                    return RedirectToAction("LoadNewsIndex");

                }

                else if (Command.Equals("Xóa nổi bật"))
                {
                    try
                    {
                        // Same soft removal for the highlight list, taking ids from chkIdNoiBat.
                        for (int i = 0; i < chkIdNoiBat.Length; i++)
                        {
                            var approveNewsId = chkIdNoiBat[i];
                            var approveNews = sdl.udv_ApproveNews.Where(d => d.ID.Equals(approveNewsId)).SingleOrDefault();
                            approveNews.IsRemove = 0;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LoadNewsIndex");
                    }


                    return RedirectToAction("LoadNewsIndex");

                }





                // A Command that matches none of the six strings changes nothing.
                return RedirectToAction("LoadNewsIndex");
            }
            catch
            {
                return RedirectToAction("LoadNewsIndex");
            }
        }
        
        /// <summary>
        /// load bài viết hiển thị trên box chuyên mục
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult LoadNewsBoxCategories(int? id)
        {
            // Paging works as in Index but without filters, so the pager links carry an empty
            // query string.
            int pageNumber = id ?? 0;
            pageNumber = pageNumber == 0 ? 1 : pageNumber;
            BoxNewIndexModel boxModel = new BoxNewIndexModel();
            int count = boxModel.GetTotalSearch();
            string varSearch = "";
            PagingController(Url.Action("LoadNewsBoxCategories/"), count, pageNumber, varSearch);
            List<udv_BoxNewIndex> boxNewIndexModel = new List<udv_BoxNewIndex>();

            if (count > 0)
            {
                // Rows for the current page of home page boxes, fetched only when at least one
                // exists.
                boxNewIndexModel = boxModel.GetListSearch(start, offset);
            }
            return View("LoadNewsBoxCategories", boxNewIndexModel);
        }
        /// <summary>
        /// show chi tiết thông tin một bài viết trên một box
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult ManageBoxCateIndex(int id, int? CateId)
        {
            // Any failure in this block, such as an id with no box row or a missing position,
            // renders the view without a model.
            try
            {
                BoxNewIndexModel boxModel = new BoxNewIndexModel();

                //load menu
                ViewBag.Country = GetListCateGory();

                int? vitriId = -1;
                int? TrangThaiId = -1;
                int? soBaiVietId = -1;

                // The stored procedure returns the box row. PositionID, IsActive and NumberArt are
                // cast to int and feed the model below.
                var temp = sdl.sp_GetBoxNewIdex(id).SingleOrDefault();
                vitriId = (int)temp.PositionID;
                TrangThaiId = (int)temp.IsActive;
                soBaiVietId = (int)temp.NumberArt;
                //kiểm tra level hiển thị bài viết
                if ((temp.SortComment.Value))
                {
                    ViewBag.IsLevels = 1;
                }
                if ((temp.SortView.Value))
                {
                    ViewBag.IsLevels = 2;
                }
                if ((temp.SortPosition.Value))
                {
                    ViewBag.IsLevels = 3;
                }
                if ((temp.SortTop.Value))
                {
                    ViewBag.IsLevels = 4;
                }
                if ((temp.SortDateAdd.Value))
                {
                    ViewBag.IsLevels = 5;
                }
                // Only the stored value 1 counts as active; 0 or any other number shows as
                // inactive.
                if (TrangThaiId == 1)
                    boxModel.IsActive = true;
                else
                    boxModel.IsActive = false;
                // The position's display name is looked up by its id. A missing position makes
                // .Name throw and ends in the catch.
                var vitri = sdl.sp_GetPositionNewIndex(vitriId).SingleOrDefault().Name;
                boxModel.CateID = temp.CateID;
                boxModel.BoxId = id;
                boxModel.tenViTri = vitri;
                boxModel.NumberArt = (int)soBaiVietId;


                //load menu level 1
                if (CateId == null)
                {                  
                    // With no CateId in the request, the child lists are built for the box's own
                    // category; a CateId chosen in the page replaces it. In both branches
                    // ViewBag.CateId matches the id the lists were built for.
                    CateIdChild(boxModel.CateID);
                    ViewBag.CateId = boxModel.CateID;
                }
                //load menu level 2
                else
                {
                    CateIdChild(CateId);
                    ViewBag.CateId = CateId;
                }

                return View("ManageBoxCateIndex", boxModel);

            }
            catch
            {

                return View("ManageBoxCateIndex");
            }

        }
        /// <summary>
        /// cập nhật lại thông tin một box bài viết trên trang chủ
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="checkBoxChuyenMuc"></param>
        /// <param name="boxNewIndexModel"></param>
        /// <param name="Countries"></param>
        /// <returns></returns>
        [ValidateInput(false), HttpPost]
        public ActionResult ManageBoxCateIndex(FormCollection collection, int[] checkBoxChuyenMuc, BoxNewIndexModel boxNewIndexModel, int Countries)
        {
            try
            {


                // The box is found by the BoxId posted back in the model. If none matches, the
                // assignment below throws and the catch redirects without saving.
                var boxId = boxNewIndexModel.BoxId;
                udv_BoxNewIndex box = new udv_BoxNewIndex();
                box = sdl.udv_BoxNewIndex.Where(d => d.BoxID.Equals(boxId)).SingleOrDefault();
                //
                box.CateID = Countries;
                // Countries, assigned above, is the category id chosen for the box, and NumberArt
                // is stored as posted.
                box.NumberArt = boxNewIndexModel.NumberArt;

                // The checkbox bool is stored as the integer 1 or 0, the values the GET reads
                // back.
                bool chkIsActive = boxNewIndexModel.IsActive;
                if (chkIsActive)
                {
                    box.IsActive = 1;
                }
                else
                {
                    box.IsActive = 0;
                }
                // The level radio value sets exactly one sort flag and clears the other four. A
                // missing or unknown value leaves all five as they were.
                string capDo = collection["level"];
                if (capDo == "capdo0")
                {
                    box.SortPosition = true;
                    box.SortView = false;
                    box.SortTop = false;
                    box.SortDateAdd = false;
                    box.SortComment = false;
                }
                else if (capDo == "capdo1")
                {
                    box.SortView = true;
                    box.SortPosition = false;
                    box.SortTop = false;
                    box.SortDateAdd = false;
                    box.SortComment = false;
                }
                else if (capDo == "capdo2")
                {
                    box.SortDateAdd = true;
                    box.SortView = false;
                    box.SortTop = false;
                    box.SortPosition = false;
                    box.SortComment = false;
                }
                else if (capDo == "capdo3")
                {
                    box.SortComment = true;
                    box.SortView = false;
                    box.SortTop = false;
                    box.SortDateAdd = false;
                    box.SortPosition = false;
                }
                else if (capDo == "capdo4")
                {
                    box.SortTop = true;
                    box.SortView = false;
                    box.SortPosition = false;
                    box.SortDateAdd = false;
                    box.SortComment = false;
                }
                // The box is saved before the child categories are rebuilt, so a failure further
                // down still leaves these changes in place.
                sdl.SaveChanges();

                //cập nhật lại chuyên mục phụ        
                var tempUpdateChild = sdl.sp_TestCateChildOfCateIndex(Countries);
                // The child list of the chosen category is replaced, not merged: existing rows are
                // deleted through a stored procedure when any exist, then one row is added per
                // checked box. For Countries 5 and checked {7, 8}, the result is the two rows 5→7
                // and 5→8. With nothing checked the array is null and Count() throws after the
                // delete, so the category ends with no child rows and the catch redirects.
                if (tempUpdateChild.Count() > 0)
                {
                    sdl.sp_DeleteCateChildOfCateIndex(Countries);
                }
                //
                udv_CateChildOfCateIndex cateChild;
                // Each row is saved as it is added, so a failure partway through keeps the rows
                // already written.
                for (int i = 0; i < checkBoxChuyenMuc.Count(); i++)
                {

                    cateChild = new udv_CateChildOfCateIndex();
                    cateChild.CateID = Countries;
                    cateChild.CateIDChild = checkBoxChuyenMuc[i];
                    sdl.udv_CateChildOfCateIndex.Add(cateChild);
                    sdl.SaveChanges();

                }

                // Both success and failure return to the paged box list.
                return RedirectToAction("LoadNewsBoxCategories");
            }
            catch
            {
                return RedirectToAction("LoadNewsBoxCategories");
            }
        }
        /// <summary>
        /// Control Add new Articles
        /// </summary>
        /// <returns></returns>
        public ActionResult AddNewArticles()
        {
            try
            {
                // Author dropdown built from every author row, keyed by AuthorId and showing
                // AuthorName.
                ViewBag.AuthorId = new SelectList(sdl.udv_Author, "AuthorId", "AuthorName");
                var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
                ViewData["lstCate"] = cate;
                string currDate;
                // Both date fields start at today. The "/" in the format is the current culture's
                // date separator, so the Replace turns a "-" separator into "/" to give the
                // dd/MM/yyyy shape that GetDate parses on post. A culture using "." keeps its
                // dots.
                currDate = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
                currDate = currDate.Replace("-", "/");

                //begin update
                ViewBag.NgayDang = currDate;
                string currDate1;
                currDate1 = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
                currDate1 = currDate1.Replace("-", "/");
                //end update
                ViewBag.NgayHetHan = currDate1;
                return View("AddNewArticles");
            }
            catch 
            {
                // On failure the Index view is rendered from this action, with no model.
                return View("Index");
            }
        }
        /// <summary>
        /// pass ArticlesModel collection to controler
        /// </summary>
        /// <param name="acticlesModel"></param>
        /// <returns></returns>
        [HttpPost, ValidateInput(false)]
        public ActionResult AddNewArticles(ArticlesModel acticlesModel, int? AuthorId, FormCollection collection, string title, string Command)
        {
            try
            {
                // Any non-null Command means an upload round trip: the form is redrawn with the
                // new image and the typed values, and no article is written. A post with no
                // Command is the final save.
                if (Command != null)
                {
                    ViewBag.AuthorId = new SelectList(sdl.udv_Author, "AuthorId", "AuthorName");
                    // tenFileLuu holds the stored name from an earlier upload round. That file is
                    // deleted before the new one is stored, so repeated uploads leave only the
                    // latest image on disk.
                    if (!string.IsNullOrEmpty(collection["tenFileLuu"]))
                    {
                        DeleteFileWhenEdit(collection["tenFileLuu"]);
                    }
                    // The stored name goes back to the form through ViewBag.TenFileLuu, to be
                    // posted again as tenFileLuu, which the save branch copies into ImageUrl. If
                    // nothing was stored both names are "".
                    UploadFileToServer();
                    ViewBag.TenFile = fileNameDK;
                    ViewBag.TenFileLuu = filePathSave;

                    var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
                    ViewData["lstCate"] = cate;

                    // The chosen category and both dates are sent back so the redrawn form keeps
                    // them. A missing ddlCate field makes ToString throw and ends in the catch.
                    ViewData["CateID"] = collection["ddlCate"].ToString();
                    // These dates are parsed with Convert.ToDateTime in the current culture, while
                    // GetDate needs exactly dd/MM/yyyy.
                    DateTime ngayDang = Convert.ToDateTime(collection["ngayDang"]);
                    DateTime ngayHetHan = Convert.ToDateTime(collection["ngayHetHan"]);
                    //begin update
                    string currDate = String.Format("{0:dd/MM/yyyy}", ngayDang);
                    currDate = currDate.Replace("-", "/");
                    //end update
                    ViewBag.NgayDang = currDate;

                    string currDate1 = String.Format("{0:dd/MM/yyyy}", ngayHetHan);
                    currDate1 = currDate1.Replace("-", "/");
                    ViewBag.NgayHetHan = currDate1;
                    return View("AddNewArticles");
                }
                else
                {
                    ViewBag.AuthorId = new SelectList(sdl.udv_Author, "AuthorId", "AuthorName");
                    ViewBag.Country = GetCountrySelectList();
                    //TEST NEW TACGIA
                    var stAuthor = sdl.sp_TestAuthorName(acticlesModel.Name.ToString());
                    if (stAuthor.Count() > 0)
                    {
                        baiViet.AddedBy = AuthorId;
                    }
                    else
                    {
                        udv_Author author = new udv_Author();
                        author.AuthorName = acticlesModel.Name;
                        sdl.udv_Author.Add(author);
                        sdl.SaveChanges();
                        baiViet.AddedBy = author.AuthorID;
                    }
                    // GetDate must run before the save, because it sets ReleaseDate and ExpireDate
                    // on the shared baiViet field that this branch fills and adds. Dates not in
                    // dd/MM/yyyy throw here before the article is written, though an author
                    // inserted above stays.
                    GetDate(collection);
                    //begin update
                    baiViet.Title = acticlesModel.Title;
                    baiViet.Abstract = acticlesModel.Abstract;
                    baiViet.CateID = int.Parse(collection["ddlCate"]);
                    baiViet.MetaDescription = acticlesModel.MetaDescription;
                    baiViet.MetaKeywords = acticlesModel.MetaKeywords;
                    baiViet.Body = acticlesModel.Body;
                    baiViet.DisplayOrder = acticlesModel.DisplayOrder;
                    baiViet.CommentsEnabled = acticlesModel.CommentsEnabled;
                    baiViet.OnlyForMembers = acticlesModel.OnlyForMembers;
                    baiViet.ImageAlt = acticlesModel.ImageAlt;
                    // New articles start with no rating, no views, StatusID 1 and IsPayment false;
                    // Delete later sets StatusID to 0.
                    baiViet.TotalRating = 0;
                    baiViet.ViewCount = 0;
                    baiViet.StatusID = 1;
                    baiViet.IsPayment = false;
                    baiViet.ApprovedComments = acticlesModel.ApprovedComments;
                    baiViet.AddedDate = DateTime.Now;
                    // ImageUrl is the stored name from the last upload round, read from the hidden
                    // field. It is null or "" when no image was uploaded.
                    baiViet.ImageUrl = collection.Get("tenFileLuu");
                    baiViet.IsApproved = acticlesModel.IsApproved;
                    baiViet.IsTop = acticlesModel.IsTop;
                    baiViet.IsPhoto = acticlesModel.IsPhoto;
                    baiViet.IsVideo = acticlesModel.IsVideo;
                    //end update
                    sdl.udv_Articles.Add(baiViet);
                    sdl.SaveChanges();
                    // SaveChanges fills the generated ArticleID, and the album page needs it to
                    // attach images to this article.
                    int id = baiViet.ArticleID;
                    return RedirectToAction("AddAblumArticles", new { id });
                }
            }
            catch (Exception)
            {
                // On failure the form is redrawn with ViewBag.Categories ordered by title.
                ViewBag.Categories = sdl.udv_Categories.OrderBy(d => d.Title).ToList();
                return View("AddNewArticles");
            }
        }
        /// <summary>
        /// cập nhật bài viết
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult DetailsArticles(int id, FormCollection collection)
        {
            // Any failure here, such as an id that yields no article, or a null AddedBy,
            // TotalRating or ViewCount, redirects to Index.
            try
            {
                ViewBag.AuthorId = new SelectList(sdl.udv_Author, "AuthorId", "AuthorName");
                var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
                ViewData["lstCate"] = cate;
                ArticlesModel model = new ArticlesModel();
                //Load bài viết lên
                var temp = model.GetArticle(id);
                model.Title = temp.Title;
                model.Title = temp.Title;
                model.AuthorId = temp.AddedBy.Value;
                model.Abstract = temp.Abstract;
                DateTime releaseDate = Convert.ToDateTime(temp.ReleaseDate);
                // Dates are shown as dd/MM/yyyy with any "-" separator turned into "/", the shape
                // GetDate accepts when the form is posted back.
                string currDate = String.Format("{0:dd/MM/yyyy}", temp.ReleaseDate);
                currDate = currDate.Replace("-", "/");
                //begin update
                ViewBag.Releasedate = currDate;
                string currDate1 = String.Format("{0:dd/MM/yyyy}", temp.ExpireDate);
                currDate1 = currDate1.Replace("-", "/");
                ViewBag.ExpireDate = currDate1;
                //end update
                model.MetaDescription = temp.MetaDescription;
                model.MetaKeywords = temp.MetaKeywords;
                model.Body = temp.Body;
                model.CateID = temp.CateID;
                model.DisplayOrder = Convert.ToInt32(temp.DisplayOrder);
                model.StatusID = Convert.ToInt32(temp.StatusID);
                model.CommentsEnabled = Convert.ToBoolean(temp.CommentsEnabled);
                model.OnlyForMembers = Convert.ToBoolean(temp.OnlyForMembers);
                // The current image name goes to Session and to ViewBag.TenFileLuu for the form's
                // stored-name field. The update branch keeps the image when that field comes back
                // blank.
                Session["hinhAnh"] = temp.ImageUrl;
                Session["giDo"] = temp.ImageUrl;
                ViewBag.TenFileLuu = temp.ImageUrl;
                model.ImageUrl = temp.ImageUrl;
                model.ImageAlt = temp.ImageAlt;
                model.ApprovedComments = Convert.ToBoolean(temp.ApprovedComments);
                model.IsApproved = Convert.ToBoolean(temp.IsApproved);
                model.IsTop = Convert.ToBoolean(temp.IsTop);
                model.IsPhoto = Convert.ToBoolean(temp.IsPhoto);
                model.IsVideo = Convert.ToBoolean(temp.IsVideo);
                // Name and AddedBy both take the author's name through the udv_Author navigation
                // property. A missing author throws and redirects.
                model.Name = temp.udv_Author.AuthorName;
                model.AddedDate = temp.AddedDate;
                model.AddedBy = temp.udv_Author.AuthorName;
                model.UpdatedDate = Convert.ToDateTime(temp.UpdatedDate);
                model.UpdatedBy = temp.UpdatedBy;
                model.TotalRating = temp.TotalRating.Value;
                model.ViewCount = temp.ViewCount.Value;
                return View("DetailsArticles", model);
            }
            catch
            {
                return RedirectToAction("Index", "Articles");
            }
        }
        /// <summary>
        /// update ArticlesModel collection to controler
        /// </summary>
        /// <param name="articlesModel"></param>
        /// <returns></returns>

        [HttpPost, ValidateInput(false)]
        public ActionResult DetailsArticles(ArticlesModel articlesModel, FormCollection collection, string Command)
        {
            try
            {
                // The form posts back to /Articles/DetailsArticles/{id}. A missing id gives 0,
                // which matches no article, and the catch then redirects to Index.
                int id = Convert.ToInt32(RouteData.Values["id"]);
                // Command picks the branch. "UploadImage" redraws the form with a newly stored
                // image and writes no article. "Cập nhật bài viết" saves the article. Any other
                // value only reloads the details page. A null Command throws, and the catch
                // redirects to Index.
                if (Command.Equals("UploadImage"))
                {
                    ViewBag.AuthorId = new SelectList(sdl.udv_Author, "AuthorId", "AuthorName");
                    var cate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();
                    ViewData["lstCate"] = cate;

                    ViewData["CateID"] = collection["ddlCate"].ToString();
                    // GetDate runs here for its Session values: it stores the parsed dates, which
                    // are read back just below to refill the date boxes.
                    GetDate(collection);

                    string currDate = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(Session["ngayBatDaus"]));
                    currDate = currDate.Replace("-", "/");
                    ViewBag.Releasedate = currDate;
                    string currDate1 = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(Session["ngayKetThucs"]));
                    currDate1 = currDate1.Replace("-", "/");
                    ViewBag.ExpireDate = currDate1;
                    // An image already stored stays on disk until the article is saved with the
                    // new one.
                    UploadFileToServer();
                    // The new stored name replaces the image name in Session and is handed to the
                    // form, which posts it back as tenFileLuu on save.
                    Session["hinhAnh"] = filePathSave;
                    ViewBag.TenFile = fileNameDK;
                    ViewBag.TenFileLuu = filePathSave;
                    return View("DetailsArticles");
                }
                else if (Command.Equals("Cập nhật bài viết"))
                {
                    GetDate(collection);
                    // This local baiViet hides the field of the same name, so GetDate's writes to
                    // the field do not reach it. Its dates come from the Session values GetDate
                    // stored instead.
                    udv_Articles baiViet = new udv_Articles();
                    baiViet = sdl.udv_Articles.Where(d => d.ArticleID.Equals(id)).SingleOrDefault();
                    // The old image name is kept before the fields are overwritten, so that file
                    // can be deleted after the save.
                    string tenFileLuu = baiViet.ImageUrl;
                    //begin update
                    baiViet.ReleaseDate = Convert.ToDateTime(Session["ngayBatDaus"]);
                    baiViet.ExpireDate = Convert.ToDateTime(Session["ngayKetThucs"]);
                    baiViet.Title = articlesModel.Title;
                    baiViet.Abstract = articlesModel.Abstract;
                    baiViet.CateID = int.Parse(collection["ddlCate"]);
                    baiViet.MetaDescription = articlesModel.MetaDescription;
                    baiViet.MetaKeywords = articlesModel.MetaKeywords;
                    baiViet.Body = articlesModel.Body;
                    baiViet.DisplayOrder = articlesModel.DisplayOrder;
                    baiViet.IsApproved = articlesModel.IsApproved;
                    baiViet.IsTop = articlesModel.IsTop;
                    baiViet.IsPhoto = articlesModel.IsPhoto;
                    baiViet.IsVideo = articlesModel.IsVideo;
                    baiViet.CommentsEnabled = articlesModel.CommentsEnabled;
                    baiViet.OnlyForMembers = articlesModel.OnlyForMembers;
                    baiViet.ImageAlt = articlesModel.ImageAlt;
                    // A blank stored-name field keeps the current image; only a non-empty stored
                    // name replaces it.
                    if (collection.Get("tenFileLuu") != "" && collection.Get("tenFileLuu") != null)
                    {
                        baiViet.ImageUrl = collection.Get("tenFileLuu");
                    }
                    baiViet.ApprovedComments = articlesModel.ApprovedComments;
                    baiViet.ReleaseDate = Convert.ToDateTime(Session["NgayBatDaus"]);
                    baiViet.ExpireDate = Convert.ToDateTime(Session["NgayKetThucs"]);
                    baiViet.UpdatedDate = DateTime.Now;
                    // UpdatedBy comes from Session["tenNguoiDung"]; when that key is absent, the
                    // cast gives null.
                    baiViet.UpdatedBy = (string)Session["tenNguoiDung"];
                    //end update
                    baiViet.TotalRating = articlesModel.TotalRating;
                    baiViet.ViewCount = articlesModel.ViewCount;
                    sdl.SaveChanges();
                    // The replaced image is deleted only once the saved article points at the new
                    // one.
                    if (!string.IsNullOrEmpty(tenFileLuu) && tenFileLuu != baiViet.ImageUrl)
                    {
                        DeleteFileWhenEdit(tenFileLuu);
                    }
                }
                // Both a save and an unrecognised command return to the GET details page for the
                // same id, which reloads the saved values.
                return RedirectToAction("DetailsArticles", new { id = id });
            }
            catch
            {
                return RedirectToAction("Index", "Articles");
            }
        }

        /// <summary>
        /// show tên tác giả
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public JsonResult GetTacGia(int id)
        {
            // Sends the first name the procedure yields for the author id as a JSON string.
            try
            {
                List<string> authorNames = sdl.sp_TestAddedBy(id).ToList();
                // If the author id has no row, authorNames[0] throws and the catch returns an empty JSON
                // string.
                return Json(authorNames[0]);
            }
            catch
            {
                return Json("");
            }
        }

        /// <summary>
        /// Shows the album form for one article, with its id in ViewBag.Id and its title in the
        /// model. An id with no article throws on .Title and redirects to Index. The POST also
        /// calls this method directly to redraw the form after an error, which keeps its ModelState
        /// error.
        /// </summary>
        public ActionResult AddAblumArticles(int id)
        {
            try
            {
                ViewBag.Id = id;

                ArticlesModel model = new ArticlesModel();
                model.ArticleID = id;
                model.Title = sdl.udv_Articles.Where(d => d.ArticleID.Equals(id)).SingleOrDefault().Title;
                return View("AddAblumArticles", model);
            }
            catch
            {
                return RedirectToAction("Index", "Articles");
            }
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult AddAblumArticles(int id, FormCollection collection, ArticlesModel articles, HttpPostedFileBase[] files)
        {
            try
            {
                string fileName = string.Empty;
                string newName = string.Empty;
                var hinhMoTaAnh = collection.GetValues("txtDescription");
                // dem is the slot index shared by files and the txtDescription values. It advances
                // for skipped slots too, so with files {a, blank, c} file c still takes the third
                // description. Fewer descriptions than files makes the index throw, which the
                // catch reports.
                int dem = 0;
                foreach (HttpPostedFileBase file in files)
                {
                    // A blank file input binds as null, and a file that is not an image of its
                    // extension is passed over like one; its description is passed over with it.
                    if (file == null || !HomeController.IsImageUpload(file, Path.GetExtension(file.FileName)))
                    {
                        dem++;
                        continue;
                    }
                    // Example: "cover.jpg" is saved as "cover_" + 14 digits + ".jpg".
                    var date = DateTime.Now.ToString("yyyyMMddHHmmss");
                    fileName = Path.GetFileNameWithoutExtension(file.FileName) + Path.GetExtension(file.FileName);
                    var stampedName = Path.GetFileNameWithoutExtension(file.FileName) + "_" + date;
                    var ext = Path.GetExtension(file.FileName);
                    newName = stampedName + ext;
                    // Each album goes into a folder named after the posted Title field and is
                    // created on first use.
                    var path = Server.MapPath("~/UserUpload/Articles/Ablum/" + collection.Get("Title") + "/");
                    // If the Title resolves outside UserUpload/Articles/Ablum (for example through
                    // ".."), the throw is caught, nothing more from this post is saved and the
                    // error is shown.
                    if (!IsInsideFolder(Server.MapPath("~/UserUpload/Articles/Ablum/"), path))
                    {
                        throw new InvalidOperationException("Invalid album folder.");
                    }
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    // Only the stamped file name is stored in ImageUrl; the title folder is not
                    // part of it.
                    string pathSave = Path.Combine(path, newName);
                    file.SaveAs(pathSave);
                    udv_ArticleImages articleImage = new udv_ArticleImages();
                    articleImage.ArticleID = id;
                    articleImage.ImageUrl = newName;
                    articleImage.ImageAlt = hinhMoTaAnh[dem].ToString();
                    articleImage.AddedDate = DateTime.Now;
                    sdl.udv_ArticleImages.Add(articleImage);
                    // Each image row is saved right after its file, so files and rows written
                    // before a failure remain.
                    sdl.SaveChanges();
                    dem++;
                }
                return RedirectToAction("Index", "Articles");
            }
            catch (Exception ex)
            {
                // The album page is shown again with the error; the images saved before it stay.
                ModelState.AddModelError("", "Không lưu được album: " + ex.Message);
                return AddAblumArticles(id);
            }
        }

        public void GetDate(FormCollection collection)
        {
            // The ngayDang and ngayHetHan fields must be exactly dd/MM/yyyy with two-digit day and
            // month. A missing field gives ArgumentNullException and any other shape gives
            // FormatException, both left to the caller's catch. The parsed dates go to Session for
            // actions that read them back, and to the baiViet field, which only the create path
            // saves.
            string ngayBatDau = collection["ngayDang"];
            string ngayKetThuc = collection["ngayHetHan"];

            DateTime ngayBatDaus = DateTime.ParseExact(ngayBatDau, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateTime ngayKetThucs = DateTime.ParseExact(ngayKetThuc, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            Session["NgayBatDaus"] = ngayBatDaus;
            Session["NgayKetThucs"] = ngayKetThucs;
            baiViet.ReleaseDate = ngayBatDaus;
            baiViet.ExpireDate = ngayKetThucs;

         
        }

        public void DeleteFileWhenEdit(string tenFileLuu)
        {
            // Deletes one stored article image by name from UserUpload/Articles. A name that
            // resolves outside that folder, for example through "..", is ignored, and a file that
            // does not exist is not an error.
            string folder = HttpContext.Server.MapPath(@"~/UserUpload/Articles/");
            string fullPath = folder + tenFileLuu;
            if (!IsInsideFolder(folder, fullPath))
            {
                return;
            }
            FileInfo file = new FileInfo(fullPath);
            if (file.Exists)
            {
                file.Delete();
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths are made absolute with GetFullPath, which resolves "." and ".." segments,
            // so "Articles/../x.jpg" no longer counts as inside Articles. Invalid path characters
            // make GetFullPath throw to the caller.
            string root = Path.GetFullPath(folder);
            // The appended separator stops a sibling folder whose name starts the same, such as
            // "Articles2", from passing the prefix test against "Articles".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            // The prefix test ignores case.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Handles every file input in the request. Each non-empty image is stored, and the last one
        /// sets fileNameDK and filePathSave. Both are cleared first, so an empty upload leaves them
        /// as "".
        /// </summary>
        private void UploadFileToServer()
        {
            try
            {
                fileNameDK = string.Empty;
                filePathSave = string.Empty;
                // Request.Files enumerates input names, and each name then looks up its posted
                // file.
                foreach (string inputTagName in Request.Files)
                {
                    HttpPostedFileBase file = Request.Files[inputTagName];
                    // A file that is not an image of its extension is taken as an empty input.
                    if (file.ContentLength > 0 && HomeController.IsImageUpload(file, Path.GetExtension(file.FileName)))
                    {
                        // For example, "photo.png" is stored as "photo_" plus 14 timestamp digits
                        // plus ".png", while fileNameDK keeps "photo.png" for display.
                        var date = DateTime.Now.ToString("yyyyMMddHHmmss");
                        fileNameDK = Path.GetFileNameWithoutExtension(file.FileName) + Path.GetExtension(file.FileName);
                        var stampedName = Path.GetFileNameWithoutExtension(file.FileName) + "_" + date;
                        var ext = Path.GetExtension(file.FileName);
                        filePathSave = stampedName + ext;

                        // All cover images share the UserUpload/Articles folder, which
                        // DeleteFileWhenEdit also uses.
                        var path = Server.MapPath("~/UserUpload/Articles/");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        string pathSave = Path.Combine(path, filePathSave);
                        file.SaveAs(pathSave);
                    }
                    // These run for every input, empty or not, so after the loop they hold the
                    // name of the last image actually stored, or "" if none was.
                    baiViet.ImageUrl = filePathSave;
                    Session["hinhAnh"] = filePathSave;
                    ViewBag.ThuNghiem = filePathSave;

                }

            }
            catch
            {
                // A file that could not be stored is taken as no file.
                fileNameDK = string.Empty;
                filePathSave = string.Empty;
            }

        }

        /// <summary>
        /// The anti-forgery check requires the posting form to include its token, or the request is
        /// rejected before this action runs.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                // Deletion here only sets StatusID to 0; the row stays in the table. Any
                // exception, including a null chkId when nothing is checked or an id with no row,
                // ends the loop quietly, and rows saved before it keep their new status.
                for (int i = 0; i < chkId.Length; i++)
                {
                    var articleId = chkId[i];
                    udv_Articles art = new udv_Articles();
                    art = sdl.udv_Articles.Where(d => d.ArticleID.Equals(articleId)).SingleOrDefault();

                    art.StatusID = 0;
                    sdl.SaveChanges();
                }

            }
            catch (Exception)
            {
            }

            return RedirectToAction("Index", "Articles");
        }
        #region menu động

        /// <summary>
        /// Load nước
        /// </summary>
        /// <returns></returns>
        public SelectList GetCountrySelectList()
        {
            // Wraps the CategoryParent list in a SelectList, with Code as the value and Name as
            // the text.
            var q = CategoryParent.GetCountries();

            return new SelectList(q.ToArray(), "Code", "Name");
        }
        /// <summary>
        /// load chuyên mục
        /// </summary>
        /// <returns></returns>
        public SelectList GetListCateGory()
        {
            // Same Code and Name wrapping for the category list that ManageBoxCateIndex puts in
            // ViewBag.Country.
            var q = CategoryParent.GetListCateGory();
            return new SelectList(q.ToArray(), "Code", "Name");
        }

        /// <summary>
        /// Json Resuit Country list
        /// </summary>
        /// <returns></returns>
        public ActionResult CountryList()
        {
            var q = CategoryParent.GetCountries();

            // Ajax callers get the list as JSON, with GET allowed. Other requests are redirected
            // to the action named in Session["State"], which must be set, because a missing key
            // throws on ToString.
            if (Request.IsAjaxRequest())
                return Json(GetCountrySelectList(), JsonRequestBehavior.AllowGet);
            else
                return RedirectToAction(Session["State"].ToString());
        }
        /// <summary>
        /// Json resuit State list
        /// </summary>
        /// <returns></returns>
        public ActionResult StateList(int ID)
        {
            // Keeps only states whose Code equals ID; the result is sent as a SelectList with
            // StateID as the value and StateName as the text.
            var q = CategoryChild.GetStates().Where(s => s.Code == ID);

            if (Request.IsAjaxRequest())
                return Json(new SelectList(q.ToArray(), "StateID", "StateName"), JsonRequestBehavior.AllowGet);
            else
                return RedirectToAction(Session["State"].ToString());
        }
        #endregion


        /// <summary>
        /// chọn chuyên mục
        /// </summary>
        /// <param name="cateId"></param>
        public void CateIdChild(int? cateId)
        {

            // ManageBoxCateIndex calls this with either the box's own category or the one chosen
            // in the page. The view gets two lists for that same id: the rows of sp_TestCategories
            // as cateIdChild and those of sp_GetCateChildOfIndex as cateIdChildOfIndex.
            ViewData["cateIdChild"] = sdl.sp_TestCategories(cateId).ToList();
            var temp = sdl.sp_GetCateChildOfIndex(cateId).ToList();

            ViewData["cateIdChildOfIndex"] = sdl.sp_GetCateChildOfIndex(cateId).ToList();
        }

        public ActionResult LinkOutSite()
        {
            List<udv_LinkOutSite> FB = new List<udv_LinkOutSite>();
            // Outside links are split by SourcePage 1 to 4 into FB, TT, YT and TTMT, newest
            // AddedDate first. Only rows with IsRemove true are listed: the add commands write
            // true and the delete commands set false.
            FB = sdl.udv_LinkOutSite.OrderByDescending(s => s.AddedDate).Where(d => d.IsRemove == true && d.SourcePage == 1).ToList();
            ViewData["FB"] = FB;
            List<udv_LinkOutSite> TT = new List<udv_LinkOutSite>();
            TT = sdl.udv_LinkOutSite.OrderByDescending(s => s.AddedDate).Where(d => d.IsRemove == true && d.SourcePage == 2).ToList();
            ViewData["TT"] = TT;
            List<udv_LinkOutSite> YT = new List<udv_LinkOutSite>();
            YT = sdl.udv_LinkOutSite.OrderByDescending(s => s.AddedDate).Where(d => d.IsRemove == true && d.SourcePage == 3).ToList();
            ViewData["YT"] = YT;
            List<udv_LinkOutSite> TTMT = new List<udv_LinkOutSite>();
            TTMT = sdl.udv_LinkOutSite.OrderByDescending(s => s.AddedDate).Where(d => d.IsRemove == true && d.SourcePage == 4).ToList();
            ViewData["TTMT"] = TTMT;
            return View("LinkOutSite");
        }
        [HttpPost]
        public ActionResult LinkOutSite(LinkOutSiteModel model, string Command, int[] chkIdFB, int[] chkIdTT, int[] chkIdYT, int[] chkIdTTMT)
        {
            try
            {
                // Commands are dispatched as for the home page placements. Each add command
                // inserts a link with IsRemove true and the SourcePage of its list, and only
                // AddTTMT also stores an Abstract. A null Command throws and the outer catch
                // redirects.
                if (Command.Equals("AddFB"))
                {
                    udv_LinkOutSite artitect = new udv_LinkOutSite();
                    artitect.Title = model.TitleFB;
                    artitect.UrlArticle = model.UrlArticleFB;
                    artitect.AddedDate = DateTime.Now;
                    artitect.IsRemove = true;
                    artitect.SourcePage = 1;
                    sdl.udv_LinkOutSite.Add(artitect);
                    sdl.SaveChanges();
                    return RedirectToAction("LinkOutSite");
                }
                else if (Command.Equals("AddTT"))
                {
                    udv_LinkOutSite artitect = new udv_LinkOutSite();
                    artitect.Title = model.TitleTT;
                    artitect.UrlArticle = model.UrlArticleTT;
                    artitect.AddedDate = DateTime.Now;
                    artitect.IsRemove = true;
                    artitect.SourcePage = 2;
                    sdl.udv_LinkOutSite.Add(artitect);
                    sdl.SaveChanges();
                    return RedirectToAction("LinkOutSite");
                }
                else if (Command.Equals("AddYT"))
                {
                    udv_LinkOutSite artitect = new udv_LinkOutSite();
                    artitect.Title = model.TitleYT;
                    artitect.UrlArticle = model.UrlArticleYT;
                    artitect.AddedDate = DateTime.Now;
                    artitect.IsRemove = true;
                    artitect.SourcePage = 3;
                    sdl.udv_LinkOutSite.Add(artitect);
                    sdl.SaveChanges();
                    return RedirectToAction("LinkOutSite");
                }
                else if (Command.Equals("AddTTMT"))
                {
                    udv_LinkOutSite artitect = new udv_LinkOutSite();
                    artitect.Title = model.TitleTTMT;
                    artitect.UrlArticle = model.UrlArticleTTMT;
                    artitect.AddedDate = DateTime.Now;
                    artitect.Abstract = model.AbstractTTMT;
                    artitect.IsRemove = true;
                    artitect.SourcePage = 4;
                    sdl.udv_LinkOutSite.Add(artitect);
                    sdl.SaveChanges();
                    return RedirectToAction("LinkOutSite");
                }
                else if (Command.Equals("DeleteFB"))
                {
                    try
                    {
                        // Deleting sets IsRemove false on each checked link and saves it at once.
                        // A null array when nothing is checked, or an id with no row, throws, and
                        // the inner catch redirects, keeping links already updated.
                        for (int i = 0; i < chkIdFB.Length; i++)
                        {
                            var linkId = chkIdFB[i];
                            var linkOutSite = sdl.udv_LinkOutSite.Where(d => d.ID.Equals(linkId)).SingleOrDefault();
                            linkOutSite.IsRemove = false;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LinkOutSite");
                    }
                    return RedirectToAction("LinkOutSite");

                }
                else if (Command.Equals("DeleteTT"))
                {
                    try
                    {
                        // Same soft delete for the TT list, taking ids from chkIdTT.
                        for (int i = 0; i < chkIdTT.Length; i++)
                        {
                            var linkId = chkIdTT[i];
                            var linkOutSite = sdl.udv_LinkOutSite.Where(d => d.ID.Equals(linkId)).SingleOrDefault();
                            linkOutSite.IsRemove = false;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LinkOutSite");
                    }

                    return RedirectToAction("LinkOutSite");

                }
                else if (Command.Equals("DeleteYT"))
                {
                    try
                    {
                        // Same soft delete for the YT list, taking ids from chkIdYT.
                        for (int i = 0; i < chkIdYT.Length; i++)
                        {
                            var linkId = chkIdYT[i];
                            var linkOutSite = sdl.udv_LinkOutSite.Where(d => d.ID.Equals(linkId)).SingleOrDefault();
                            linkOutSite.IsRemove = false;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LinkOutSite");
                    }
                    return RedirectToAction("LinkOutSite");

                }

                else if (Command.Equals("DeleteTTMT"))
                {
                    try
                    {
                        // Same soft delete for the TTMT list, taking ids from chkIdTTMT.
                        for (int i = 0; i < chkIdTTMT.Length; i++)
                        {
                            var linkId = chkIdTTMT[i];
                            var linkOutSite = sdl.udv_LinkOutSite.Where(d => d.ID.Equals(linkId)).SingleOrDefault();
                            linkOutSite.IsRemove = false;
                            sdl.SaveChanges();
                        }

                    }
                    catch (Exception)
                    {
                        return RedirectToAction("LinkOutSite");
                    }
                    return RedirectToAction("LinkOutSite");

                }
                // A Command that matches none of the eight strings changes nothing and reloads the
                // page.
                return RedirectToAction("LinkOutSite");
            }
            catch
            {
                return RedirectToAction("LinkOutSite");
            }
        }
    }
}
