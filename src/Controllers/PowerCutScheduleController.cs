/*
 * Lists, creates, edits and hides power cut schedule rows stored through the GarbeRelEntities
 * context held in sdl. Index pages through PowerCutScheduleModel search methods, while Add, Edit
 * and Delete build or load udv_PowerCutSchedule entities, save them on sdl and redirect back to
 * Index. Rows are never deleted: IsRemove is set true on insert and false on Delete, so it marks
 * which rows remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
namespace GarbeRel.Controllers
{
    public class PowerCutScheduleController : BaseController
    {
        //Khai bao entites
        GarbeRelEntities sdl = new GarbeRelEntities();

        //Index
        public ActionResult Index(int? id)
        {
            try
            {
                // A null or zero id both give page 1, while id 3 gives page 3.
                int ids = id ?? 0;
                int page = ids == 0 ? 1 : ids;
                
                PowerCutScheduleModel pcsModels = new PowerCutScheduleModel();
                //Lay tong record cua table va phan trang.
                int totalRecord = pcsModels.GetTotalSearch();

                // Called before the inherited start and offset members are passed to GetListSearch
                // below.
                PagingController(Url.Action("Index/"), totalRecord, page, "");

                //Tao List<...> 
                List<udv_PowerCutSchedule> vbModels = new List<udv_PowerCutSchedule>();
                //Lay danh sach model bang cach su dung phuong thuc lay danh sach trong model.
                vbModels = totalRecord > 0
                    ? pcsModels.GetListSearch(start, offset)
                    : new List<udv_PowerCutSchedule>();
                // The count covers only the rows of the current page, not totalRecord.
                ViewBag.BaiVietCount = vbModels.Count();

                return View("Index", vbModels);
            }
            catch (Exception)
            {

                // Any failure renders Index with no model.
                return View("Index");
            }
        }

         //Add
        public ActionResult Add()
        {
            // Today's date in dd/MM/yyyy gives the form a default value for the cut date.
            ViewData["Time"] = string.Format("{0:dd/MM/yyyy}", DateTime.Now);
            return View("Add");
        }
        [HttpPost, ValidateInput(false)]
        public ActionResult Add(PowerCutScheduleModel pcsModels, FormCollection collectionForm)
        {
            udv_PowerCutSchedule pcsModel = new udv_PowerCutSchedule();
            // The date comes from the raw txtTime form field, parsed with the current culture;
            // with no try block here a value that won't parse throws out of the action.
            pcsModel.DateCut = Convert.ToDateTime(collectionForm["txtTime"]);
            pcsModel.Description = pcsModels.Description;
            pcsModel.IsActive = pcsModels.IsActive;
            // New rows start with IsRemove true, the flag that Delete later clears.
            pcsModel.IsRemove = true;
            sdl.udv_PowerCutSchedule.Add(pcsModel);
            sdl.SaveChanges();
            return RedirectToAction("Index", "PowerCutSchedule");
        }

        //Edit
        public ActionResult Edit(int id)
        {
            try
            {
                udv_PowerCutSchedule vbModels = new udv_PowerCutSchedule();

                // Lay ra 1 model PowerCutSchedule
                vbModels = sdl.udv_PowerCutSchedule.Where(s => s.ScheduleID == id).SingleOrDefault();

                PowerCutScheduleModel pcsModels = new PowerCutScheduleModel();

                pcsModels.Id = id;
                // If no row has this id, vbModels is null, these reads throw and the catch renders
                // Index instead; Convert turns null column values into DateTime.MinValue and
                // false.
                pcsModels.DateCut = Convert.ToDateTime(vbModels.DateCut);
                pcsModels.Description = vbModels.Description;
                pcsModels.IsActive = Convert.ToBoolean(vbModels.IsActive);

                return View("Edit", pcsModels);
            }
            catch (Exception)
            {
                return View("Index");
            }
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult Edit(PowerCutScheduleModel pcsModels, FormCollection collectionForm)
        {
            try
            {
                udv_PowerCutSchedule vbModels = new udv_PowerCutSchedule();
                // Lay ra 1 model PowerCutSchedule
                vbModels = sdl.udv_PowerCutSchedule.Where(s => s.ScheduleID == pcsModels.Id).SingleOrDefault();
                // The cut date is again read from txtTime rather than from the bound model.
                vbModels.DateCut = Convert.ToDateTime(collectionForm["txtTime"]);
                vbModels.Description = pcsModels.Description;
                vbModels.IsActive = pcsModels.IsActive;
                
                // The entity is tracked by sdl, so SaveChanges writes just the three assigned
                // fields.
                sdl.SaveChanges();

                return RedirectToAction("Index", "PowerCutSchedule");
            }
            catch (Exception)
            {
                throw;
            }

        }

        //Delete
        [ValidateInput(false), HttpPost]
        public ActionResult Delete(int[] chkId)
        {
            try
            {
                // A null chkId, as when no boxes are ticked, skips the loop and just redirects.
                for (int i = 0; chkId != null && i < chkId.Length; i++)
                {
                    int id = chkId[i];
                    udv_PowerCutSchedule d = sdl.udv_PowerCutSchedule.Where(d1 => d1.ScheduleID == id).SingleOrDefault();
                    // Hides the row instead of deleting it; each row is saved on its own, so rows
                    // handled before a failure stay hidden.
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
