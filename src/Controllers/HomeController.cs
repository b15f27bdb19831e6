/*
 * Gathers everything the home page shows and hands it to the "Index" view through ViewBag, after
 * writing two session values. Two short lists of approved news come first. Then fifteen position
 * boxes are filled one after another: for each position number (1–12 and 14–16), a config row
 * gives a category, that category or its first child category supplies the articles, and the
 * config's sort flags choose their order. Gallery, land-price, outside-link and listing data come
 * last. Each step only adds ViewBag keys, so an exception partway through still renders the view
 * with the keys set before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        /// <summary>
        /// Builds the home page view model entirely in ViewBag and always returns the "Index" view,
        /// whether every query succeeded or not.
        /// </summary>
        public ActionResult Index()
        {
            // The whole body is guarded so that any failure (a database error, a null .Value, or a
            // procedure returning more than one config row) still ends in the same view rather
            // than an error page.
            try
            {
                // The session is written before any query runs, so these two values are set even
                // when a later step throws and the catch block renders the page.
                Session["MenuId"] = 163;
                Session["NAV"] = 0;
                // Takes at most the first three rows, in the order the procedure returns them, for
                // each of the two arguments 2 and 3; fewer rows give a shorter list and none gives
                // an empty one.
                List<sp_GetApproveNewsIndex_Result> lstArt2 = sdl.sp_GetApproveNewsIndex(2).Take(3).ToList();
                List<sp_GetApproveNewsIndex_Result> lstArt3 = sdl.sp_GetApproveNewsIndex(3).Take(3).ToList();
                // The view reads these two lists under the keys lstArt2 and lstArt3.
                ViewBag.lstArt2 = lstArt2;
                ViewBag.lstArt3 = lstArt3;
                #region Hot
                // Position 1 box, stored under the A1 keys even though the local is named
                // hotConfig. SingleOrDefault returns null when the procedure yields no row and
                // throws when it yields more than one; the throw is caught below.
                sp_GetPostionBoxNewIndex_Result hotConfig = sdl.sp_GetPostionBoxNewIndex(1).SingleOrDefault();
                // With no config row the box is skipped entirely, so ViewBag.A1, lstCateA1 and
                // lstArtA1 stay unset and read as null in the view.
                if (hotConfig != null)
                {
                    // The full child list is kept because it is also handed to the view as
                    // lstCateA1, not only used to pick a category.
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(hotConfig.CateID).ToList();
                    int childCateID;
                    // Picks which category the articles come from: with no children the box's own
                    // category is used, otherwise the first child returned. Example: CateID 5 with
                    // children 8 and 9 gives childCateID 8; CateID 5 with no children gives 5.
                    if (lstChild.Count == 0)
                    {
                        // If the config row has a null CateID, .Value throws
                        // InvalidOperationException and the rest of the page is abandoned to the
                        // catch block.
                        childCateID = hotConfig.CateID.Value;
                    }
                    else
                    {
                        // Only the first child in the procedure's order is used for articles;
                        // other children reach the view only through the child list. A null
                        // CateIDChild on that row throws here.
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    // NumberArt is passed through unchanged, including null; how many rows come
                    // back is left to the procedure.
                    int? numberArt = hotConfig.NumberArt;
                    // The second argument is the constant 1 for every box in this method.
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    // The sort flags are nullable, so "== true" treats null the same as false.
                    // They are checked in a fixed priority: SortComment, then SortDateAdd,
                    // SortPosition, SortTop, and ViewCount as the fallback when none is set.
                    // Example: SortDateAdd and SortPosition both true gives date order only.
                    if (hotConfig.SortComment == true)
                    {
                        // Ascending by TotalRating, lowest first; LINQ's OrderBy is stable, so
                        // rows with equal ratings keep the procedure's order.
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (hotConfig.SortDateAdd == true)
                    {
                        // The only descending sort here: newest AddedDate first.
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (hotConfig.SortPosition == true)
                    {
                        // Ascending by DisplayOrder, so the smallest value comes first.
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (hotConfig.SortTop == true)
                    {
                        // Ascending by IsTop; rows with equal values keep the order the procedure
                        // returned.
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        // Reached when no flag is true, including when all four are null. Sorts
                        // ascending by ViewCount.
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    // Exposes the config row, the child categories and the sorted articles under
                    // the A1 key names the view expects.
                    ViewBag.A1 = hotConfig;
                    ViewBag.lstCateA1 = lstChild;
                    ViewBag.lstArtA1 = lstArt;
                }
                #endregion
                #region A2
                // Position 2 box. It repeats the lookup, category choice and sort steps of
                // position 1, with results under A2, lstCateA2 and lstArtA2.
                sp_GetPostionBoxNewIndex_Result A2 = sdl.sp_GetPostionBoxNewIndex(2).SingleOrDefault();
                if (A2 != null)
                {
                    // The lstChild, childCateID, numberArt and lstArt names are redeclared in each
                    // region's own block, so each box starts from fresh values.
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(A2.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = A2.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = A2.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    // Same flag priority as the first box; only this box's own config decides its
                    // order.
                    if (A2.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (A2.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (A2.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (A2.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    // Keys for this box are written only after its sorting finishes, so a throw
                    // inside the block leaves all three A2 keys unset.
                    ViewBag.A2 = A2;
                    ViewBag.lstCateA2 = lstChild;
                    ViewBag.lstArtA2 = lstArt;
                }
                #endregion
                #region A3
                // Position 3 box, same steps, results under A3, lstCateA3 and lstArtA3.
                sp_GetPostionBoxNewIndex_Result A3 = sdl.sp_GetPostionBoxNewIndex(3).SingleOrDefault();
                if (A3 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(A3.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = A3.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = A3.NumberArt;
                    // Example: a config with NumberArt null and no child categories calls the
                    // procedure with its own CateID, 1 and null.
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (A3.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (A3.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (A3.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (A3.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.A3 = A3;
                    ViewBag.lstCateA3 = lstChild;
                    ViewBag.lstArtA3 = lstArt;
                }
                #endregion
                #region B1
                // Position 4 box, stored under the B1 keys.
                sp_GetPostionBoxNewIndex_Result B1 = sdl.sp_GetPostionBoxNewIndex(4).SingleOrDefault();
                if (B1 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(B1.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = B1.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = B1.NumberArt;
                    // Articles come from the chosen child category only, never from the parent and
                    // its children combined.
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (B1.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (B1.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (B1.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (B1.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.B1 = B1;
                    ViewBag.lstCateB1 = lstChild;
                    ViewBag.lstArtB1 = lstArt;
                }
                #endregion

                #region B2
                // Position 5 box, stored under the B2 keys.
                sp_GetPostionBoxNewIndex_Result B2 = sdl.sp_GetPostionBoxNewIndex(5).SingleOrDefault();
                if (B2 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(B2.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = B2.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = B2.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    // If the config has all four flags false, the articles end up ordered by
                    // ViewCount ascending.
                    if (B2.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (B2.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (B2.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (B2.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.B2 = B2;
                    ViewBag.lstCateB2 = lstChild;
                    ViewBag.lstArtB2 = lstArt;
                }
                #endregion
                #region C1
                // Position 6 box, stored under the C1 keys.
                sp_GetPostionBoxNewIndex_Result C1 = sdl.sp_GetPostionBoxNewIndex(6).SingleOrDefault();
                if (C1 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(C1.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = C1.CateID.Value;
                    }
                    else
                    {
                        // Example: children returned as 12 then 7 give childCateID 12; the choice
                        // follows the procedure's row order, not the smallest id.
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = C1.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (C1.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (C1.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (C1.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (C1.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.C1 = C1;
                    ViewBag.lstCateC1 = lstChild;
                    ViewBag.lstArtC1 = lstArt;
                }
                #endregion

                #region C2
                // Position 7 box, stored under the C2 keys.
                sp_GetPostionBoxNewIndex_Result C2 = sdl.sp_GetPostionBoxNewIndex(7).SingleOrDefault();
                if (C2 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(C2.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = C2.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = C2.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (C2.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (C2.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (C2.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (C2.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.C2 = C2;
                    ViewBag.lstCateC2 = lstChild;
                    ViewBag.lstArtC2 = lstArt;
                }
                #endregion
                #region C3
                // Position 8 box, stored under the C3 keys.
                sp_GetPostionBoxNewIndex_Result C3 = sdl.sp_GetPostionBoxNewIndex(8).SingleOrDefault();
                if (C3 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(C3.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = C3.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = C3.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (C3.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (C3.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (C3.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (C3.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.C3 = C3;
                    ViewBag.lstCateC3 = lstChild;
                    ViewBag.lstArtC3 = lstArt;
                }
                #endregion
                #region D1
                // Position 9 box, stored under the D1 keys.
                sp_GetPostionBoxNewIndex_Result D1 = sdl.sp_GetPostionBoxNewIndex(9).SingleOrDefault();
                if (D1 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(D1.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = D1.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = D1.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (D1.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (D1.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (D1.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (D1.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.D1 = D1;
                    ViewBag.lstCateD1 = lstChild;
                    ViewBag.lstArtD1 = lstArt;
                }
                #endregion

                #region D2
                // Position 10 box, stored under the D2 keys.
                sp_GetPostionBoxNewIndex_Result D2 = sdl.sp_GetPostionBoxNewIndex(10).SingleOrDefault();
                if (D2 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(D2.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = D2.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = D2.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (D2.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (D2.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (D2.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (D2.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.D2 = D2;
                    ViewBag.lstCateD2 = lstChild;
                    ViewBag.lstArtD2 = lstArt;
                }
                #endregion
                #region D3
                // Position 11 box, stored under the D3 keys.
                sp_GetPostionBoxNewIndex_Result D3 = sdl.sp_GetPostionBoxNewIndex(11).SingleOrDefault();
                if (D3 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(D3.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = D3.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = D3.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (D3.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (D3.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (D3.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (D3.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.D3 = D3;
                    ViewBag.lstCateD3 = lstChild;
                    ViewBag.lstArtD3 = lstArt;
                }
                #endregion
                #region D4
                // Position 12 box, stored under the D4 keys.
                sp_GetPostionBoxNewIndex_Result D4 = sdl.sp_GetPostionBoxNewIndex(12).SingleOrDefault();
                if (D4 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(D4.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = D4.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = D4.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (D4.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (D4.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (D4.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (D4.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.D4 = D4;
                    ViewBag.lstCateD4 = lstChild;
                    ViewBag.lstArtD4 = lstArt;
                }
                #endregion
                #region E2
                // Position 14 box, stored under the E2 keys; the boxes in this method ask for
                // position numbers 1–12 and 14–16.
                sp_GetPostionBoxNewIndex_Result E2 = sdl.sp_GetPostionBoxNewIndex(14).SingleOrDefault();
                if (E2 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(E2.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = E2.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = E2.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (E2.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (E2.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (E2.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (E2.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.E2 = E2;
                    ViewBag.lstCateE2 = lstChild;
                    ViewBag.lstArtE2 = lstArt;
                }
                #endregion
                #region E3
                // Position 15 box, stored under the E3 keys.
                sp_GetPostionBoxNewIndex_Result E3 = sdl.sp_GetPostionBoxNewIndex(15).SingleOrDefault();
                if (E3 != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(E3.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = E3.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = E3.NumberArt;
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (E3.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (E3.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (E3.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (E3.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.E3 = E3;
                    ViewBag.lstCateE3 = lstChild;
                    ViewBag.lstArtE3 = lstArt;
                }
                #endregion
                #region F
                // Position 16 box and the last config-driven one, stored under F, lstCateF and
                // lstArtF.
                sp_GetPostionBoxNewIndex_Result F = sdl.sp_GetPostionBoxNewIndex(16).SingleOrDefault();
                if (F != null)
                {
                    List<sp_GetCateChildOfIndex_Result> lstChild = sdl.sp_GetCateChildOfIndex(F.CateID).ToList();
                    int childCateID;
                    if (lstChild.Count == 0)
                    {
                        childCateID = F.CateID.Value;
                    }
                    else
                    {
                        childCateID = lstChild.First().CateIDChild.Value;
                    }
                    int? numberArt = F.NumberArt;
                    // Like every box above, it runs only after all earlier boxes have completed
                    // without throwing.
                    List<sp_GetArticlesByCateID_Result> lstArt = sdl.sp_GetArticlesByCateID(childCateID, 1, numberArt).ToList();
                    if (F.SortComment == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.TotalRating).ToList();
                    }
                    else if (F.SortDateAdd == true)
                    {
                        lstArt = lstArt.OrderByDescending(s => s.AddedDate).ToList();
                    }
                    else if (F.SortPosition == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.DisplayOrder).ToList();
                    }
                    else if (F.SortTop == true)
                    {
                        lstArt = lstArt.OrderBy(s => s.IsTop).ToList();
                    }
                    else
                    {
                        lstArt = lstArt.OrderBy(s => s.ViewCount).ToList();
                    }
                    ViewBag.F = F;
                    ViewBag.lstCateF = lstChild;
                    ViewBag.lstArtF = lstArt;
                }
                #endregion
                // These closing lists run only if all the boxes above completed; an earlier
                // exception leaves every key from here on unset.
                ViewBag.lstAlbum = sdl.sp_GetGalleryImageIndex().ToList();
                ViewBag.lstGiaDat = sdl.sp_GetLandPriceIndex().ToList();
                // Keeps at most the first two rows returned for argument 4.
                ViewBag.TTMT = sdl.sp_GetLinkOutSiteIndex(4).Take(2).ToList();
                // FirstOrDefault gives null when no row comes back for that argument, so the view
                // can get a null for FB, TT or YT without any exception.
                ViewBag.FB = sdl.sp_GetLinkOutSiteIndex(1).FirstOrDefault();
                ViewBag.TT = sdl.sp_GetLinkOutSiteIndex(2).FirstOrDefault();
                ViewBag.YT = sdl.sp_GetLinkOutSiteIndex(3).FirstOrDefault();
                // Both listing procedures get the same arguments, 1 and 10, passed as-is; the full
                // results are materialised with ToList.
                ViewBag.RaoVat = sdl.sp_GetRaoVatIndex(1,10).ToList();
                ViewBag.ViecLam = sdl.sp_GetViecLamIndex(1, 10).ToList();
                // The view name is given explicitly, so the same template is used however this
                // action was reached.
                return View("Index");
            }
            catch (Exception)
            {
                // Any exception from any step lands here and renders the same view with whatever
                // ViewBag keys and session values were set before the failure. The exception
                // itself is neither logged nor rethrown.
                return View("Index");
            }
        }
    }
}
