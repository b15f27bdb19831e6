/*
 * Fills ViewBag for the shared footer partial view: one list read with argument 6, then five boxes
 * for positions 17 through 21. Each box goes through the same steps. It loads its settings row,
 * picks a category from it, fetches the first page of that category's articles sized by the box,
 * and reorders them by whichever sort flag is set. It then stores the box and its list under
 * numbered ViewBag keys. A position with no settings row leaves its two keys unset, so reading
 * them yields null.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        #region LayoutFooter
        /// <summary>
        /// All input comes from database calls through sdl, and the result is the partial view at a
        /// fixed path rather than a view found by action name.
        /// </summary>
        public ActionResult LayoutFooter()
        {
            // ToList runs the query here, before the view renders.
            ViewBag.lstAdv = sdl.sp_GetAdvertisingDisplay(6).ToList();

            // SingleOrDefault gives null when position 17 has no row and throws when it has more
            // than one, so each position may have at most one settings row.
            var g1 = sdl.sp_GetPostionBoxNewIndex(17).SingleOrDefault();
            if (g1 != null)
            {
                // When the box's category has child rows, the first child returned is used instead
                // of the parent. For example, with CateID 5 and children returned as 8 then 12,
                // cate becomes 8. Either .Value below throws if the chosen id is null.
                var childG1 = sdl.sp_GetCateChildOfIndex(g1.CateID).ToList();
                int cate = 0;
                if (childG1.Count == 0)
                    cate = g1.CateID.Value;
                else
                {
                    cate = childG1.First().CateIDChild.Value;
                }
                // Page 1 with NumberArt as the size means the box holds at most NumberArt
                // articles; the sorting below only reorders this page and never brings in other
                // rows.
                var articleByID = sdl.sp_GetArticlesByCateID(cate, 1, g1.NumberArt).ToList();
                // The flags are checked in this order, the first one equal to true wins, and a
                // null flag counts as false. With SortComment false and both SortDateAdd and
                // SortTop true, only the date order applies.
                if (g1.SortComment == true)
                {
                    articleByID = articleByID.OrderBy(s => s.TotalRating).ToList();
                }
                else if (g1.SortDateAdd == true)
                {
                    // The only descending sort, so the newest AddedDate comes first.
                    articleByID = articleByID.OrderByDescending(s => s.AddedDate).ToList();
                }
                else if (g1.SortPosition == true)
                {
                    articleByID = articleByID.OrderBy(s => s.DisplayOrder).ToList();
                }
                else if (g1.SortTop == true)
                {
                    articleByID = articleByID.OrderBy(s => s.IsTop).ToList();
                }
                else
                {
                    // Fallback when no flag is true: ascending by ViewCount, so the least-viewed
                    // articles come first.
                    articleByID = articleByID.OrderBy(s => s.ViewCount).ToList();
                }
                // G1 and lstArtG1 pair with position 17; the sections below repeat this pattern
                // with keys 2 to 5 for positions 18 to 21.
                ViewBag.G1 = g1;
                ViewBag.lstArtG1 = articleByID;
            }

            // These are the same steps for position 18. A change to the category choice or the
            // sort rules must be made in all five sections to keep the boxes consistent.
            var g2 = sdl.sp_GetPostionBoxNewIndex(18).SingleOrDefault();
            if (g2 != null)
            {
                var childG2 = sdl.sp_GetCateChildOfIndex(g2.CateID).ToList();
                int cate = 0;
                if (childG2.Count == 0)
                    cate = g2.CateID.Value;
                else
                {
                    cate = childG2.First().CateIDChild.Value;
                }
                var articleByID = sdl.sp_GetArticlesByCateID(cate, 1, g2.NumberArt).ToList();
                if (g2.SortComment == true)
                {
                    articleByID = articleByID.OrderBy(s => s.TotalRating).ToList();
                }
                else if (g2.SortDateAdd == true)
                {
                    articleByID = articleByID.OrderByDescending(s => s.AddedDate).ToList();
                }
                else if (g2.SortPosition == true)
                {
                    articleByID = articleByID.OrderBy(s => s.DisplayOrder).ToList();
                }
                else if (g2.SortTop == true)
                {
                    articleByID = articleByID.OrderBy(s => s.IsTop).ToList();
                }
                else
                {
                    articleByID = articleByID.OrderBy(s => s.ViewCount).ToList();
                }
                ViewBag.G2 = g2;
                ViewBag.lstArtG2 = articleByID;
            }

            // Position 19 fills G3 and lstArtG3.
            var g3 = sdl.sp_GetPostionBoxNewIndex(19).SingleOrDefault();
            if (g3 != null)
            {
                var childG3 = sdl.sp_GetCateChildOfIndex(g3.CateID).ToList();
                int cate = 0;
                if (childG3.Count == 0)
                    cate = g3.CateID.Value;
                else
                {
                    cate = childG3.First().CateIDChild.Value;
                }
                var articleByID = sdl.sp_GetArticlesByCateID(cate, 1, g3.NumberArt).ToList();
                if (g3.SortComment == true)
                {
                    articleByID = articleByID.OrderBy(s => s.TotalRating).ToList();
                }
                else if (g3.SortDateAdd == true)
                {
                    articleByID = articleByID.OrderByDescending(s => s.AddedDate).ToList();
                }
                else if (g3.SortPosition == true)
                {
                    articleByID = articleByID.OrderBy(s => s.DisplayOrder).ToList();
                }
                else if (g3.SortTop == true)
                {
                    articleByID = articleByID.OrderBy(s => s.IsTop).ToList();
                }
                else
                {
                    articleByID = articleByID.OrderBy(s => s.ViewCount).ToList();
                }
                ViewBag.G3 = g3;
                ViewBag.lstArtG3 = articleByID;
            }

            // Position 20 fills G4 and lstArtG4.
            var g4 = sdl.sp_GetPostionBoxNewIndex(20).SingleOrDefault();
            if (g4 != null)
            {
                var childG4 = sdl.sp_GetCateChildOfIndex(g4.CateID).ToList();
                int cate = 0;
                if (childG4.Count == 0)
                    cate = g4.CateID.Value;
                else
                {
                    cate = childG4.First().CateIDChild.Value;
                }
                var articleByID = sdl.sp_GetArticlesByCateID(cate, 1, g4.NumberArt).ToList();
                if (g4.SortComment == true)
                {
                    articleByID = articleByID.OrderBy(s => s.TotalRating).ToList();
                }
                else if (g4.SortDateAdd == true)
                {
                    articleByID = articleByID.OrderByDescending(s => s.AddedDate).ToList();
                }
                else if (g4.SortPosition == true)
                {
                    articleByID = articleByID.OrderBy(s => s.DisplayOrder).ToList();
                }
                else if (g4.SortTop == true)
                {
                    articleByID = articleByID.OrderBy(s => s.IsTop).ToList();
                }
                else
                {
                    articleByID = articleByID.OrderBy(s => s.ViewCount).ToList();
                }
                ViewBag.G4 = g4;
                ViewBag.lstArtG4 = articleByID;
            }

            // Position 21 fills G5 and lstArtG5. Because the positions are fixed numbers, adding a
            // footer box needs a new section and new keys.
            var g5 = sdl.sp_GetPostionBoxNewIndex(21).SingleOrDefault();
            if (g5 != null)
            {
                var childG5 = sdl.sp_GetCateChildOfIndex(g5.CateID).ToList();
                int cate = 0;
                if (childG5.Count == 0)
                    cate = g5.CateID.Value;
                else
                {
                    cate = childG5.First().CateIDChild.Value;
                }
                var articleByID = sdl.sp_GetArticlesByCateID(cate, 1, g5.NumberArt).ToList();
                if (g5.SortComment == true)
                {
                    articleByID = articleByID.OrderBy(s => s.TotalRating).ToList();
                }
                else if (g5.SortDateAdd == true)
                {
                    articleByID = articleByID.OrderByDescending(s => s.AddedDate).ToList();
                }
                else if (g5.SortPosition == true)
                {
                    articleByID = articleByID.OrderBy(s => s.DisplayOrder).ToList();
                }
                else if (g5.SortTop == true)
                {
                    articleByID = articleByID.OrderBy(s => s.IsTop).ToList();
                }
                else
                {
                    articleByID = articleByID.OrderBy(s => s.ViewCount).ToList();
                }
                ViewBag.G5 = g5;
                ViewBag.lstArtG5 = articleByID;
            }
            // The app-relative path finds the view at this exact location instead of searching the
            // controller's view folders.
            return PartialView("~/Views/Shared/_LayoutFooter.cshtml");
        }
        #endregion
    }

}
