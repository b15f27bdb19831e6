/*
 * Serves as a base for controllers that need the application path and paged lists. The constructor
 * puts the virtual application path into ViewData["appPath"] for views. Each paging method builds
 * a Pagination for the given URL, total and page, and stores its link HTML and the first row index
 * in ViewData. It also sets the public start and offset fields, which a derived action can use to
 * take one page of rows, so a paging method must run before those fields are read.
 */
using System;
using System.Web;
using System.Web.Mvc;
using GarbeRel.AppHelper;

namespace GarbeRel.Controllers
{
    public class BaseController : Controller
    {
        /// <summary>
        /// Zero-based index of the first row on the current page, set by the paging methods.
        /// </summary>
        public int start;
        /// <summary>
        /// Rows per page, set by the paging methods.
        /// </summary>
        public int offset;
        public BaseController()
            : base()
        {
            // Runs during construction, so it reads the request through HttpContext.Current; the
            // controller's own Request property is not yet available at this point.
            ViewData["appPath"] = GetAppPath();
        }

        public string GetAppPath()
        {
            string appPath = System.Web.HttpContext.Current.Request.ApplicationPath;
            // A root site gives "/", which becomes an empty string so views can prefix paths
            // without doubling the slash. An application under /shop keeps "/shop".
            if (String.IsNullOrEmpty(appPath) || appPath.Equals("/"))
            {
                //Нет подкаталога в имени хоста
                appPath = String.Empty;
            }
            return appPath;
        }

        public string GetRootUrl()
        {
            return Request.Url.GetLeftPart(UriPartial.Authority);
        }

        public void PagingController(string url, int total, int page, string param)
        {
           

            Pagination pag = new Pagination(true);
            pag.BaseUrl = url;
            pag.TotalRows = total;
            pag.CurPage = page;
            pag.PerPage = 10;
            pag.Params = param;
            pag.PrevLink = "<li class=\"pre dis\">&lt; Trước</li>"; ;
            pag.NextLink = "<li class=\"aft\">Tiếp theo &gt;</li>";
            // Hiển thị kết quả phân trang
            String pageLinks = pag.GetPageLinks();

            // For example, page 3 with 10 per page gives start 20 and offset 10, and page 1 gives
            // start 0. The page must be 1 or more, since page 0 gives start -10.
            start = (page - 1) * pag.PerPage;
            offset = pag.PerPage;

            ViewData["total"] = total;
            ViewData["pageLinks"] = pageLinks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }

        public void PagingControllerWidthCount(string url, int total, int page, string param,int cout)
        {


            Pagination pag = new Pagination(true);
            pag.BaseUrl = url;
            pag.TotalRows = total;
            pag.CurPage = page;
            // Same as the first overload, except the page size comes from cout instead of being
            // fixed at 10.
            pag.PerPage = cout;
            pag.Params = param;
            pag.PrevLink = "<li class=\"pre dis\">&lt; Trước</li>"; ;
            pag.NextLink = "<li class=\"aft\">Tiếp theo &gt;</li>";
            // Hiển thị kết quả phân trang
            String pageLinks = pag.GetPageLinks();

            start = (page - 1) * pag.PerPage;
            offset = pag.PerPage;

            ViewData["total"] = total;
            ViewData["pageLinks"] = pageLinks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }

        public void PagingController(string url, int total, int page, string param, bool isDialog)
        {
            Pagination pag = new Pagination(true);
            pag.BaseUrl = url;
            pag.TotalRows = total;
            pag.CurPage = page;
            pag.PerPage = 10;
            pag.Params = param;
            // Uses plain Prev/Next link text instead of the list-item markup of the first two
            // methods, with the page size fixed at 10.
            pag.PrevLink = "Prev";
            pag.NextLink = "Next";
            // Hiển thị kết quả phân trang
            String pageLinks = pag.GetPageLinks();

            start = (page - 1) * pag.PerPage;
            offset = pag.PerPage;

            ViewData["total"] = total;
            ViewData["pageLinks"] = pageLinks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }

        public void PagingController(string url, int total, int page, string param, int per, bool isDialog)
        {
            Pagination pag = new Pagination(true);
            pag.BaseUrl = url;
            pag.TotalRows = total;
            pag.CurPage = page;
            // Like the overload above, but the page size comes from per.
            pag.PerPage = per;
            pag.Params = param;
            pag.PrevLink = "Prev";
            pag.NextLink = "Next";
            // Hiển thị kết quả phân trang
            String pageLinks = pag.GetPageLinks();

            start = (page - 1) * pag.PerPage;
            offset = pag.PerPage;

            ViewData["total"] = total;
            ViewData["pageLinks"] = pageLinks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }
    }
}
