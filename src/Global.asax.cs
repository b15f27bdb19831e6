using System.Web.Mvc;
using System.Web.Routing;

namespace GarbeRel
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // The page links of a section's sub-categories, a category's articles and the photo
            // section carry the page number as the segment after the id.
            routes.MapRoute("ListPage", "Home/ListPage/{Id}/{idpage}", new { controller = "Home", action = "ListPage", idpage = UrlParameter.Optional });
            routes.MapRoute("ListPageDetail", "Home/ListPageDetail/{Id}/{idpage}", new { controller = "Home", action = "ListPageDetail", idpage = UrlParameter.Optional });
            routes.MapRoute("Gallery", "Home/Gallery/{idpage}", new { controller = "Home", action = "Gallery", idpage = UrlParameter.Optional });

            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
