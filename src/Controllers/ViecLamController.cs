/*
 * Lists job ads with a career, text and day filter and with paging, edits an ad's text and active
 * flag, and hides the ads that are checked. Index counts the matching ads first and loads a page
 * only when that count is above zero. The filter values go back into ViewData and into the page
 * links' query string, so the next page keeps the same filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    /// <summary>
    /// Moderating the job ads that visitors post (Home/DangViecLam stores them unapproved), as
    /// RaoVatController does for the classified ads.
    /// </summary>
    public class ViecLamController : BaseController
    {
        //Khai bao entites
        GarbeRelEntities sdl = new GarbeRelEntities();
        [HttpGet]
        public ActionResult Index(int? id, string Time, int? CarrerID, string Search)
        {
            try
            {
                // An empty Time means no day filter. Text that Convert.ToDateTime cannot parse
                // throws and ends up in the catch below.
                DateTime time = Time == "" ? DateTime.MinValue : Convert.ToDateTime(Time);

                ViewData["lstCarrer"] = sdl.udv_Carrer.ToList();

                // A missing or 0 id shows page 1; for example, /Index/3 asks for page 3.
                int ids = id ?? 0;
                int page = ids == 0 ? 1 : ids;
                ViecLamModel vlModels = new ViecLamModel();
                int totalRecord = vlModels.GetTotalSearch(CarrerID ?? 0, Search, time);
                string url = "?Search=" + Search + "&CarrerID=" + CarrerID + "&Time=" + Time;
                PagingController(Url.Action("Index/"), totalRecord, page, url);

                // start and offset are inherited members, read after the PagingController call.
                List<udv_ViecLam> vlModel = totalRecord > 0
                    ? vlModels.GetListSearch(start, offset, CarrerID ?? 0, Search, time)
                    : new List<udv_ViecLam>();
                ViewData["Time"] = string.IsNullOrEmpty(Time) ? "" : Time;
                ViewData["CarrerID"] = CarrerID == null ? 0 : CarrerID;
                ViewData["Search"] = string.IsNullOrEmpty(Search) ? "" : Search;
                return View("Index", vlModel);
            }
            catch (Exception)
            {
                // Any failure renders the view with no model.
                return View("Index");
            }
        }
        public ActionResult Edit(int id)
        {
            udv_ViecLam vlModel = sdl.udv_ViecLam.Where(s => s.ID == id).SingleOrDefault();

            return View("Edit", ViecLamModel.MappingToModel(vlModel));
        }

        /// <summary>
        /// ValidateInput(false) lets the posted Description and the other fields carry HTML.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult Edit(ViecLamModel vlModel, FormCollection collection)
        {
            try
            {
                udv_ViecLam vl = sdl.udv_ViecLam.Where(s => s.ID == vlModel.ID).SingleOrDefault();
                vl.Title = vlModel.Title;
                vl.Abstract = vlModel.Abstract;
                vl.Description = vlModel.Description;
                vl.IsActive = vlModel.IsActive;
                sdl.SaveChanges();

                return RedirectToAction("Index");
            }
            catch (Exception)
            {
                throw;
            }
        }

        [ValidateInput(false), HttpPost]
        public ActionResult Delete(int[] chkId)
        {

            try
            {
                // A null chkId, meaning nothing was checked, skips the loop and just redirects.
                for (int i = 0; chkId != null && i < chkId.Length; i++)
                {
                    int id = chkId[i];
                    udv_ViecLam d = sdl.udv_ViecLam.Where(d1 => d1.ID == id).SingleOrDefault();
                    // IsRemove false hides the ad, but the row stays in the table:
                    // sp_GetViecLamIndex lists only ads whose IsRemove and IsActive are both true.
                    d.IsRemove = false;
                    sdl.SaveChanges();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return RedirectToAction("Index");
        }
    }
}
