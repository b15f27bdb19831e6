/*
 * Lists land-price records (udv_LandPrice) by Year with paging, and creates, edits and flags them
 * through one Entity Framework context field used by every action. Index calls the inherited
 * PagingController before GetListSearch, which then reads the inherited start and offset. AddNew
 * and Edit copy posted model fields onto an entity and save. Delete sets IsRemove to false instead
 * of removing rows; new records get true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;

using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public class GiaDatController : BaseController
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
        public ActionResult Index(int? id, string Year)
        {
            try
            {
                // A missing id or id 0 gives page 1; any other value, e.g. 3, is used unchanged.
                var i = id ?? 0;
                var page = i == 0 ? 1 : i;

                var gd = new GiaDatModel();
                var total = gd.GetTotalSearch(Year);
                // Carries the Year filter into the paging links; a null Year gives "?Year=".
                string param = "?Year=" + Year;
                PagingController(Url.Action("Index/"),  total,page, param);

                var list = new List<udv_LandPrice>();
                // With no matches the query is skipped and the view gets an empty list.
                if (total > 0)
                {
                    list = gd.GetListSearch(start, offset, Year);
                }
                ViewData["Year"] = Year;
                return View("Index", list);
            }
            catch (Exception ex)
            {
                // Any failure renders the view without a model.
                return View("Index");
            }
        }

        public ActionResult AddNew()
        {
            return View("AddNew");
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult AddNew(FormCollection collection, GiaDatModel model)
        {
            try
            {
                var dt = new udv_LandPrice();
                dt.District = model.District;
                dt.Title = model.Title;
                dt.Decision = model.Decision;
                dt.Description = model.Description;
                dt.DisplayOder = model.DisplayOder;
                dt.IsActive = model.IsActive;
                dt.IsRemove = true;
                // Year comes from the raw form, not from the bound model.
                dt.Year = collection["Year"].ToString();
                sdl.udv_LandPrice.Add(dt);
                sdl.SaveChanges();

                return RedirectToAction("Index");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public ActionResult Edit(int id)
        {
            // Returns null when no record has this ID.
            var dt = sdl.udv_LandPrice.Where(s => s.ID == id).SingleOrDefault<udv_LandPrice>();
            return View("Edit", GiaDatModel.MappingToModel(dt));
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Edit(FormCollection collection, GiaDatModel model)
        {
            try
            {
                // With no matching ID this is null, and the next assignment throws.
                var dt = sdl.udv_LandPrice.Where(s => s.ID == model.ID).SingleOrDefault<udv_LandPrice>();
                dt.District = model.District;
                dt.Title = model.Title;
                dt.Decision = model.Decision;
                dt.Description = model.Description;
                dt.DisplayOder = model.DisplayOder;
                dt.IsActive = model.IsActive;
                dt.Year = collection["Year"].ToString();
                sdl.SaveChanges();

                return RedirectToAction("Index");
            }
            catch (Exception)
            {
                throw;
            }
        }

        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                // If no boxes are ticked, chkId is null and nothing is changed.
                for (int i = 0; chkId != null && i < chkId.Length; i++)
                {
                    int id = chkId[i];
                    var dt = sdl.udv_LandPrice.SingleOrDefault(d => d.ID == id);
                    dt.IsRemove = false;
                    // Saves after each record, so records handled before a failing one stay
                    // changed.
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
