/*
 * Lists udv_RaoVat rows filtered by category, search text and date, and lets them be edited or
 * hidden. Index reads the filters from the query, pages through RaoVatModel search methods and
 * echoes the filters back to the view through ViewData. Edit and Delete load rows by ID on the
 * shared sdl context and save changes there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    public class RaoVatController : BaseController
    {
        //Khai bao entites
        GarbeRelEntities sdl = new GarbeRelEntities();
        [HttpGet]
        public ActionResult Index(int? id, string Time, int? CateID, string Search)
        {
            try
            {
                // An empty or missing Time gives DateTime.MinValue, since Convert.ToDateTime
                // returns it for null; text that won't parse throws and the catch renders Index
                // with no model.
                DateTime time = Time == "" ? DateTime.MinValue : Convert.ToDateTime(Time);

                // Only active, non-removed children of category 471 fill the category list.
                var categories = sdl.udv_Categories.Where(s => s.ParentID == 471 && s.Remove == true && s.IsActive == true).ToList();
                ViewData["lstCate"] = categories;

                int ids = id ?? 0;
                int page = ids == 0 ? 1 : ids;
                RaoVatModel rvModels = new RaoVatModel();
                int totalRecord = rvModels.GetTotalSearch(CateID ?? 0, Search, time);
                // Carries the filters into the paging links; Search "abc" with no CateID or Time
                // gives "?Search=abc&CateID=&Time=".
                string url = "?Search=" + Search + "&CateID=" + CateID + "&Time=" + Time;
                PagingController(Url.Action("Index/"), totalRecord, page, url);

                List<udv_RaoVat> rvModel = new List<udv_RaoVat>();
                rvModel = totalRecord > 0
                    ? rvModels.GetListSearch(start, offset, CateID ?? 0, Search, time)
                    : new List<udv_RaoVat>();
                ViewData["Time"] = string.IsNullOrEmpty(Time) ? "" : Time;
                // Null filters are stored as 0 or "" so the view always gets a value.
                ViewData["CateID"] = CateID == null ? 0 : CateID;
                ViewData["Search"] = string.IsNullOrEmpty(Search) ? "" : Search;
                return View("Index", rvModel);
            }
            catch (Exception)
            {
                return View("Index");
            }
        }
        public ActionResult Edit(int id)
        {
            udv_RaoVat rvModel = sdl.udv_RaoVat.Where(s => s.ID == id).SingleOrDefault();

            // A missing id passes null to MappingToModel.
            return View("Edit", RaoVatModel.MappingToModel(rvModel));
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult Edit(RaoVatModel rvModel, FormCollection collection)
        {
            try
            {
                udv_RaoVat rv = sdl.udv_RaoVat.Where(s => s.ID == rvModel.ID).SingleOrDefault();
                rv.Title = rvModel.Title;
                rv.Abstract = rvModel.Abstract;
                rv.Description = rvModel.Description;
                // Only these four fields are copied, so other columns keep their stored values.
                rv.IsActive = rvModel.IsActive;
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
                for (int i = 0; chkId != null && i < chkId.Length; i++)
                {
                    int id = chkId[i];
                    udv_RaoVat d = sdl.udv_RaoVat.Where(d1 => d1.ID == id).SingleOrDefault();
                    // Hides the row rather than deleting it, saving after each one, so earlier
                    // rows stay hidden if a later id fails.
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
