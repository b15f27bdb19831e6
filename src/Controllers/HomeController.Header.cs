/*
 * Renders the shared header partial view, passing it menu entries from sp_GetMenuIndex through
 * ViewBag.Menu.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public partial class HomeController : BaseController
    {
        public ActionResult LayoutHeader() {
            // ToList fetches all menu rows before the view renders.
            ViewBag.Menu = sdl.sp_GetMenuIndex().ToList();
            return PartialView("~/Views/Shared/_LayoutHeader.cshtml");
        }
    }
}
