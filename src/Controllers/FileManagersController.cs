/*
 * Two actions that each render their default view with no model or data.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;

namespace GarbeRel.Controllers
{
    public class FileManagersController : Controller
    {
        // GET: /FileManagers/

        public ActionResult Index()
        {
            return View();
        }
        public ActionResult UploadFile()
        {
            return View();
        }
    }
}
