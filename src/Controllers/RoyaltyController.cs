/*
 * Admin MVC controller for authors' royalties, backed by one shared entity context field. Index
 * shows article and royalty totals. The GET CalculationOfRoyalties pages one author's articles,
 * filtered by date and group, and sums their royalties. Its POST twin streams the same selection
 * as an Excel 97-2003 file. CheckPayment and RankArticles each have a GET that pages filtered
 * articles and a POST that writes paid flags or ranks back, and ranks decide the royalty values
 * those sums use. Each paged GET calls a base-class paging helper before it reads the start and
 * offset fields for its list query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using Infragistics.Documents.Excel;
using System.Web.UI;
using System.IO;

namespace GarbeRel.Controllers
{
    public class RoyaltyController : BaseController
    {
        /// <summary>
        /// Shared by all actions in one controller instance, so edits made in a POST loop are saved
        /// through this same context.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();

        /// <summary>
        /// Builds one model per author from the stored procedure, then fills ViewData with summary
        /// totals for the page header.
        /// </summary>
        public ActionResult Index()
        {
            List<AuthorModel> lstAuthor = new List<AuthorModel>();
            List<sp_GetAllAuthor_Result> lst = new List<sp_GetAllAuthor_Result>();
            lst = sdl.sp_GetAllAuthor().ToList();
            foreach (var item in lst)
            {
                AuthorModel am = new AuthorModel();
                am.AuthorName = item.AuthorName;
                am.AuthorID = item.Addedby.Value;
                // Counts all of this author's rows in udv_Articles, with no filter on approval,
                // payment or status.
                am.AmountArticle = sdl.udv_Articles.Where(s => s.AddedBy == item.Addedby).Distinct().Count();
                lstAuthor.Add(am);
            }
            // The first count covers every row, while the paid and unpaid counts need StatusID 1
            // and approval. So an unapproved article raises only the first number, and paid plus
            // unpaid can be lower than the total.
            int totalArticleTT = sdl.udv_Articles.Count();
            int totalArticle = sdl.udv_Articles.Where(s => s.IsPayment == true && s.IsApproved == true && s.StatusID == 1).Count();
            int totalArticleNoPay = sdl.udv_Articles.Where(s => s.IsPayment == false && s.IsApproved == true && s.StatusID == 1).Count();
            ViewData["TotalArticle"] = totalArticleTT;
            ViewData["TotalArticlePay"] = totalArticle;
            ViewData["TotalArticleNoPay"] = totalArticleNoPay;
            // Each stored procedure returns a nullable single value, and a missing or null result
            // is shown as 0.
            var toalPriceAll = sdl.sp_GetPriceAllArtice().SingleOrDefault();
            var toalPricePay = sdl.sp_GetPriceAllArticePay().SingleOrDefault();
            var toalPriceNoPay = sdl.sp_GetPriceAllArticeNoPay().SingleOrDefault();
            ViewData["ToTalPrice"] = toalPriceAll == null ? 0 : toalPriceAll.Value;
            ViewData["ToTalPricePay"] = toalPricePay == null ? 0 : toalPricePay.Value;
            ViewData["ToTalPriceNoPay"] = toalPriceNoPay == null ? 0 : toalPriceNoPay.Value; 
            return View("Index", lstAuthor);
        }

        /// <summary>
        /// GroupStt picks the set of articles: 1 or null means all of the author's approved
        /// articles with StatusID 1, 2 means the paid ones, and any other value means the unpaid
        /// ones.
        /// </summary>
        public ActionResult CalculationOfRoyalties(int? id, int Author, string txtFromDate, string txtToDate, int? GroupStt)
        {
            // Turns empty strings into null so the model search gets null rather than "" when a
            // date box is blank.
            txtFromDate = string.IsNullOrEmpty(txtFromDate) ? null : txtFromDate;
            txtToDate = string.IsNullOrEmpty(txtToDate) ? null : txtToDate; 
            // Only one of the three ViewBag flags is set, so the view can tell which group tab is
            // active by which flag exists.
            if (GroupStt == 1 || GroupStt == null)
            {
                ViewBag.WebmasterTool = 1;
            }
            else if (GroupStt == 2)
            {
                ViewBag.Company = 2;
            }
            else
            {
                ViewBag.Category = 3;
            }
            

            string sFromDate = string.Format("{0:dd/MM/yyyy}", txtFromDate);
            // A date typed with dashes is shown with slashes in the view. The raw txtFromDate, not
            // this display copy, still goes to the search.
            sFromDate = sFromDate.Replace("-", "/"); ViewBag.FromDate = sFromDate;                     
            string sToDate = string.Format("{0:dd/MM/yyyy}", txtToDate);
            sToDate = sToDate.Replace("-", "/");  ViewBag.Todate = sToDate;
            // A missing or zero id means page 1, and any other id is used as the page number: id 3
            // gives page 3.
            int count = id == null ? 0 : id.Value;
            int page = count == 0 ? 1 : count;
            RoyaltyModel s = new RoyaltyModel();
            int total = s.GetTotalSearch(txtFromDate, txtToDate, Author, GroupStt.HasValue ? GroupStt.Value : 1);
            string sFind = "";
            List<udv_Articles> lstArtice = new List<udv_Articles>();
            // Rebuilds the filter query string for the paging links, with GroupStt defaulting to
            // 1. For Author 5, blank dates and no group, it gives
            // "?Author=5&txtFromDate=&txtToDate=&GroupStt=1".
            sFind = "?Author=" + Author + "&txtFromDate=" + txtFromDate + "&txtToDate=" + txtToDate + "&GroupStt=" + (GroupStt.HasValue ? GroupStt.Value : 1).ToString();
            PagingController(Url.Action("CalculationOfRoyalties/"), total, page, sFind);

            // The list query runs only when the count found matches, so an empty result skips the
            // database call.
            if (total > 0)
            {
                lstArtice = s.GetListSearch(start, this.offset,txtFromDate, txtToDate, Author, GroupStt.HasValue?GroupStt.Value:1);
            }
            int price = 0;
            if (GroupStt == 1 || GroupStt == null)
            {
                 // Sums the Royalty of each article's rank through the RankID join. The total
                 // covers the author's whole group, not only the date range or the current page.
                 // With no matching rows the sum is null, and ?? turns it into 0.
                 price = sdl.udv_Articles
                           .Join(sdl.udv_RankArticles,
                           p => p.RankID,
                           c => c.RankID,
                           (p, c) => new { p,c })
                           .Where(h => h.p.StatusID == 1 && h.p.IsApproved == true && h.p.AddedBy == Author)
                           .Sum(h => h.c.Royalty) ?? 0;
            }
            else if (GroupStt == 2)
            {
                 price = sdl.udv_Articles
                           .Join(sdl.udv_RankArticles,
                           p => p.RankID,
                           c => c.RankID,
                           (p, c) => new { p, c })
                           .Where(h => h.p.StatusID == 1 && h.p.IsApproved == true && h.p.IsPayment == true && h.p.AddedBy == Author)
                           .Sum(h => h.c.Royalty) ?? 0;
            }
            else
            {
                 price = sdl.udv_Articles
                          .Join(sdl.udv_RankArticles,
                          p => p.RankID,
                          c => c.RankID,
                          (p, c) => new { p, c })
                          .Where(h => h.p.StatusID == 1 && h.p.IsApproved == true && h.p.IsPayment == false && h.p.AddedBy == Author)
                          .Sum(h => h.c.Royalty) ?? 0;
            }
            // Loads the author to show their name next to the count and royalty total.
            var author = sdl.udv_Author.Where(a => a.AuthorID == Author).SingleOrDefault();
            ViewData["Count"] = total;
            ViewData["Name"] = author.AuthorName;
            ViewData["TotalPrice"] = price;
            return View("CalculationOfRoyalties", lstArtice);
        }

        /// <summary>
        /// Takes the same filters as the GET and writes the matching items to a worksheet. Rows
        /// start at index 1, so row 0 is left empty, and column 0 holds the running number 1, 2, 3.
        /// </summary>
        [HttpPost]
        public ActionResult CalculationOfRoyalties(int Author, string txtFromDate, string txtToDate, int? GroupStt)
        {
            List<ExportArticleModel> lstModel = ExportArticleModel.GetItemList(txtFromDate, txtToDate, Author, GroupStt.HasValue ? GroupStt.Value : 1);
            Workbook document = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet sheet = document.Worksheets.Add("Sheet 1");
            int irow = 1;
            var memoryStream = new MemoryStream();
            var streamWriter = new StreamWriter(memoryStream, System.Text.Encoding.UTF8);
            foreach (var item in lstModel)
            {
                sheet.Rows[irow].Cells[0].Value = irow;
                sheet.Rows[irow].Cells[1].Value = item.MaBaiViet;
                sheet.Rows[irow].Cells[2].Value = item.Title;
                sheet.Rows[irow].Cells[3].Value = item.TacGia;
                sheet.Rows[irow].Cells[4].Value = item.TuNgay;
                sheet.Rows[irow].Cells[5].Value = item.DenNgay;
                sheet.Rows[irow].Cells[6].Value = item.XepHang;
                sheet.Rows[irow].Cells[7].Value = item.NhuanBut;
                irow++;
            }
            // Save writes the workbook into the current response and ends it. The redirect after
            // it is the action's return value.
            Save(document);
            return RedirectToAction("CalculationOfRoyalties", new { Author, txtFromDate, txtToDate, GroupStt });
        }

        /// <summary>
        /// Clears any buffered output first so the download holds only the workbook bytes. The
        /// attachment header makes the browser save it as Document1.xls.
        /// </summary>
        void Save(Workbook document)
        {
            string fileName = "Document1.xls";
            Response.Clear();
            Response.AppendHeader("content-disposition", "attachment; filename=" + fileName);
            Response.ContentType = "application/octet-stream";
            document.SetCurrentFormat(WorkbookFormat.Excel97To2003);
            document.Save(Response.OutputStream);
            Response.End();
        }

        /// <summary>
        /// An empty DateRelease becomes DateTime.MinValue. A null one reaches Convert.ToDateTime,
        /// which also returns MinValue for a null string, so both mean no date filter.
        /// </summary>
        public ActionResult CheckPayment(int? id, string Search, int? CateID, int? Writer, string DateRelease, int? Count)
        {
            DateTime sDate = (DateRelease == "") ? DateTime.MinValue : Convert.ToDateTime(DateRelease);
            // Keeps only categories with both IsActive and Remove true for the filter dropdown.
            var lstCate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();   ViewData["lstCate"] = lstCate;
            var lstWriter = sdl.udv_Author.OrderBy(a => a.AuthorID).ToList();  ViewData["lstWriter"] = lstWriter;
            int count = id == null ? 0 : id.Value;
            int page = count == 0 ? 1 : count; 
            RoyaltyModel s = new RoyaltyModel(); 
            int total = s.GetTotalSearch(CateID == null ? 0 : CateID.Value, Search, Writer == null ? 0 : Writer.Value, sDate);
            string sFind = "?Search=" + Search + "&CateID=" + CateID + "&Writer=" + Writer + "&DateRelease=" + DateRelease + "&Count=" + Count;
            // The page size comes from Count and defaults to 10. Count is also put into the links
            // so it carries across pages.
            PagingControllerWidthCount(Url.Action("CheckPayment/"), total, page, sFind, Count == null ? 10 : Count.Value);
            List<udv_Articles> lstArtice = new List<udv_Articles>();
            if (total > 0)
            {
                lstArtice = s.GetListSearch(start, this.offset, CateID == null ? 0 : CateID.Value, Search, Writer == null ? 0 : Writer.Value, sDate);
            }
            // Echoes each filter back with null turned into 0 or "", so the form shows the current
            // search again.
            ViewData["DateRelease"] = (DateRelease == "" || DateRelease == null) ? "" : DateRelease;
            ViewData["CateID"] = CateID == null ? 0 : CateID;
            ViewData["Writer"] = Writer == null ? 0 : Writer;
            ViewData["Count"] = Count;
            ViewData["Search"] = (Search == "" || Search == null) ? "" : Search;
            return View("CheckPayment", lstArtice);
        }

        /// <summary>
        /// ArticleID and Payment are parallel arrays, so Payment[i] belongs to ArticleID[i]. Each
        /// change is saved in its own SaveChanges call, so rows handled before a failure stay
        /// saved.
        /// </summary>
        [HttpPost]
        public ActionResult CheckPayment(int[] ArticleID, bool[] Payment)
        {
            for (int i = 0; i < ArticleID.Length; i++)
            {
                var artID = ArticleID[i];
                udv_Articles checkArt = new udv_Articles();
                checkArt = sdl.udv_Articles.SingleOrDefault(d => d.ArticleID == artID);
                checkArt.IsPayment = Payment[i];
                sdl.SaveChanges();
            }
            // Redirects to the GET list after saving, so a browser refresh does not post the form
            // again.
            return RedirectToAction("CheckPayment", "Royalty");
        }

        /// <summary>
        /// Works like CheckPayment but searches through ArticlesModel, and it also passes every
        /// rank row for the per-article rank choices.
        /// </summary>
        public ActionResult RankArticles(int? id, string Search, int? CateID, int? Writer, string DateRelease, int? Count)
        {
            DateTime sDate = (DateRelease == "") ? DateTime.MinValue : Convert.ToDateTime(DateRelease);
            var lstCate = sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true).ToList();  ViewData["lstCate"] = lstCate;
            var lstWriter = sdl.udv_Author.OrderBy(a => a.AuthorID).ToList();  ViewData["lstWriter"] = lstWriter;
            int count = id == null ? 0 : id.Value;
            int page = count == 0 ? 1 : count;
            ArticlesModel s = new ArticlesModel();
            int total = s.GetTotalSearch(CateID == null ? 0 : CateID.Value, Search, Writer == null ? 0 : Writer.Value, sDate);
            string sFind = "?Search=" + Search + "&CateID=" + CateID + "&Writer=" + Writer + "&DateRelease=" + DateRelease + "&Count=" + Count;
            PagingControllerWidthCount(Url.Action("RankArticles/"), total, page, sFind, Count == null ? 10 : Count.Value);
            List<udv_Articles> lstArtice = new List<udv_Articles>();
            if (total > 0)
            {
                lstArtice = s.GetListSearch(start, this.offset, CateID == null ? 0 : CateID.Value, Search, Writer == null ? 0 : Writer.Value, sDate);
            }
            List<udv_RankArticles> lstRank = sdl.udv_RankArticles.ToList();
            ViewData["lstRank"] = lstRank;
            ViewData["DateRelease"] = (DateRelease == "" || DateRelease == null) ? "" : DateRelease;
            ViewData["CateID"] = CateID == null ? 0 : CateID;
            ViewData["Writer"] = Writer == null ? 0 : Writer;
            ViewData["Count"] = Count;
            ViewData["Search"] = (Search == "" || Search == null) ? "" : Search;
            return View("RankArticles", lstArtice);
        }

        /// <summary>
        /// RankID[i] becomes the rank of ArticleID[i], with each row saved on its own. A new rank
        /// changes which Royalty the CalculationOfRoyalties sums pick up for that article.
        /// </summary>
        [HttpPost]
        public ActionResult RankArticles(int[] ArticleID, int[] RankID)
        {
            for (int i = 0; i < ArticleID.Length; i++)
            {
                var artID = ArticleID[i];
                udv_Articles checkArt = new udv_Articles();
                checkArt = sdl.udv_Articles.SingleOrDefault(d => d.ArticleID == artID);
                checkArt.RankID = RankID[i];
                sdl.SaveChanges();
            }
            return RedirectToAction("RankArticles", "Royalty");
        }
    }
}
