/*
 * Serves two pages, a photo list and an add-photo form, each returning the view that matches its
 * action name and passing no model.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Mvc;

namespace GarbeRel.Controllers
{
    /// <summary>
    /// The empty Roles string names no role, so only sign-in is checked.
    /// </summary>
    [Authorize(Roles = "")]
    public class PhotosController : Controller
    {
        //
        // GET: /Photos/
        public ActionResult Index()
        {
            return View();
        }

        //
        // GET: /Photos/AddNewPhoto
        public ActionResult AddNewPhoto()
        {
            return View();
        }

    }
}
