/*
 * Actions that list active power-cut and TV schedule rows, optionally narrowed to one posted date,
 * and that page through and show downloadable file records. Each action sets the NAV session value
 * to 0 before it queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using System.Web.Security;
using System.Data.Entity;
namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        /// <summary>
        /// One context per controller instance, shared by every action here; a query runs only when
        /// ToList or SingleOrDefault is called.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        [HttpPost]
        public ActionResult LichCatDien(DateTime txtTime)
        {
            Session["NAV"] = 0;
            List<udv_PowerCutSchedule> list = new List<udv_PowerCutSchedule>();
            // The date filter is exact equality, so a stored DateCut whose time part differs from
            // the posted value is left out.
            list = sdl.udv_PowerCutSchedule.OrderByDescending(s => s.DateCut).Where(s => s.IsActive == true && s.IsRemove == true && s.DateCut == txtTime).ToList();
            return View("LichCatDien", list);
        }
        public ActionResult TruyenHinh()
        {
            Session["NAV"] = 0;
            List<udv_TVSchedule> list = new List<udv_TVSchedule>();
            list = sdl.udv_TVSchedule.OrderByDescending(s => s.DateBroadcast).Where(s => s.IsActive == true && s.IsRemove == true).ToList();
            return View("TruyenHinh", list);
        }
        [HttpPost]
        public ActionResult TruyenHinh(DateTime txtTime)
        {
            Session["NAV"] = 0;
            List<udv_TVSchedule> list = new List<udv_TVSchedule>();
            list = sdl.udv_TVSchedule.OrderByDescending(s => s.DateBroadcast).Where(s => s.IsActive == true && s.IsRemove == true && s.DateBroadcast == txtTime).ToList();
            return View("TruyenHinh", list);
        }
        public ActionResult DownloadTaiLieu(int? id)
        {
            Session["NAV"] = 0;
            var page = id ?? 0;
            // A missing or zero id becomes page 1 (null gives 0, which gives 1); a negative id
            // passes through unchanged.
            page = page == 0 ? 1 : page;
            FileModel fmd = new FileModel();
            int total = fmd.GetTotalSearch2(qsearch: null);
            // start and offset below are not locals; they are read only after this call, which
            // takes total, page and a size of 10.
            PagingControllerWidthCount(Url.Action("DownloadTaiLieu/"), total, page, null, 10);
            List<udv_Files> list = new List<udv_Files>();
            // With no matches the list stays empty and no page query is made.
            if (total > 0)
            {
                list = fmd.GetListSearch2(qsearch: null, start: start, offset: offset);
            }
            return View("DownloadTaiLieu", list);
        }
        public ActionResult DetailFile(int id)
        {
            Session["NAV"] = 0;
            // SingleOrDefault gives null for an unknown id and throws if more than one row has
            // that id.
            udv_Files obj = sdl.udv_Files.Where(s => s.FileID == id).SingleOrDefault();
            FileModel item = FileModel.MappingToModel(obj);
            return View("DetailFile", item);
        }
    }
}
