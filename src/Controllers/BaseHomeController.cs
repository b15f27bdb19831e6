/*
 * Gives every controller deriving from it an application path prefix and shared paging helpers.
 * The constructor reads the request's application path through HttpContext.Current, so it needs a
 * live request, and stores it in ViewData as appPath. Each PagingController overload builds a
 * Pagination object, puts the link markup and paging values into ViewData, and sets the public
 * fields start and offset, which the caller reads after the call to take one page from its query.
 */
using System;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;
using GarbeRel.AppHelper;

namespace GarbeRel.Controllers
{
    public class BaseHomeController : Controller
    {
        /// <summary>
        /// Zero-based index of the first row on the current page, set by PagingController; offset
        /// holds the page size that goes with it.
        /// </summary>
        public int start;
        public int offset;
        public BaseHomeController()
        {
            ViewData["appPath"] = GetAppPath();
        }

        public string GetAppPath()
        {
            string appPath = System.Web.HttpContext.Current.Request.ApplicationPath;
            // An application at the site root reports "/", which becomes an empty prefix; a
            // virtual directory such as "/app" is kept as is.
            if (string.IsNullOrEmpty(appPath) || appPath.Equals("/"))
                appPath = string.Empty;

            return appPath;
        }

        public string GetRootUrl()
        {
            return Request.Url.GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// Five rows per page with "&lt;" and "&gt;" as the previous and next link text.
        /// </summary>
        public void PagingController(string url, int total, int page, string param)
        {
            Pagination objPage = new Pagination(true);
            objPage.BaseUrl = url;
            objPage.TotalRows = total;
            objPage.CurPage = page;
            objPage.PerPage = 5;
            objPage.Params = param;
            objPage.PrevLink = "<";
            objPage.NextLink = ">";
            string lnks = objPage.GetPageLinks();
            // Worked example: page 3 with 5 per page gives start 10, so rows 10 to 14 are shown;
            // page 1 gives 0.
            start = (page - 1) * objPage.PerPage;
            offset = objPage.PerPage;
            ViewData["total"] = total;
            ViewData["pageLinks"] = lnks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }

        /// <summary>
        /// Ten rows per page with "Prev" and "Next" link text.
        /// </summary>
        public void PagingController(string url, int total, int page, string param, Boolean isDialog)
        {
            Pagination objPage = new Pagination(true);
            objPage.BaseUrl = url;
            objPage.TotalRows = total;
            objPage.CurPage = page;
            objPage.PerPage = 10;
            objPage.Params = param;
            objPage.PrevLink = "Prev";
            objPage.NextLink = "Next";
            string lnks = objPage.GetPageLinks();
            start = (page - 1) * objPage.PerPage;
            offset = objPage.PerPage;
            ViewData["total"] = total;
            ViewData["pageLinks"] = lnks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }

        /// <summary>
        /// Same as the other overloads, but the caller chooses the page size.
        /// </summary>
        public void PagingController(string url, int total, int page, string param, int per, Boolean isDialog)
        {
            Pagination objPage = new Pagination(true);
            objPage.BaseUrl = url;
            objPage.TotalRows = total;
            objPage.CurPage = page;
            objPage.PerPage = per;
            objPage.Params = param;
            objPage.PrevLink = "Prev";
            objPage.NextLink = "Next";
            string lnks = objPage.GetPageLinks();
            start = (page - 1) * objPage.PerPage;
            offset = objPage.PerPage;
            ViewData["total"] = total;
            ViewData["pageLinks"] = lnks;
            ViewData["startIndex"] = start;
            ViewData["param"] = param;
        }
    }
}
