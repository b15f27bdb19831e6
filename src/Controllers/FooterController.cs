/*
 * Builds the site footer model by loading /Xml/Setting.xml on every request and copying the text
 * of elements under /Site into a SettingItemModel for the default Index view. Nothing is cached.
 * If an element is missing, SelectSingleNode returns null, and reading .InnerText then throws,
 * since there is no catch here.
 */
using System.Web.Mvc;
using GarbeRel.Models;
using System.Xml;

namespace GarbeRel.Controllers
{
    public class FooterController : Controller
    {
        // GET: /Footer/

        public ActionResult Index()
        {
            SettingItemModel model = new SettingItemModel();

            XmlDocument doc = new XmlDocument();
            doc.Load(Server.MapPath("/Xml/Setting.xml"));

            model.titleWebSite = doc.DocumentElement.SelectSingleNode("/Site/titleWebSite").InnerText;
            model.metaKeywords = doc.DocumentElement.SelectSingleNode("/Site/metaKeywords").InnerText;
            model.metaDescription = doc.DocumentElement.SelectSingleNode("/Site/metaDescription").InnerText;
            // Surrounding whitespace, such as line breaks in the XML, is trimmed from favicon,
            // logo and banner only.
            model.favicon = doc.DocumentElement.SelectSingleNode("/Site/favicon").InnerText.Trim();
            model.logo = doc.DocumentElement.SelectSingleNode("/Site/logo").InnerText.Trim();
            model.banner = doc.DocumentElement.SelectSingleNode("/Site/banner").InnerText.Trim();
            // HtmlDecode turns entity-encoded text back into markup, so &lt;iframe&gt; becomes
            // <iframe>; this is done for the Facebook link, map and footer content.
            model.linkFacebook = System.Web.HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode("/Site/linkFacebook").InnerText);
            model.googleMap = System.Web.HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode("/Site/googleMap").InnerText);
            model.footerContent = System.Web.HttpUtility.HtmlDecode(doc.DocumentElement.SelectSingleNode("/Site/footerContent").InnerText);

            // Colours are passed through exactly as stored, without trimming.
            model.colorBody = doc.DocumentElement.SelectSingleNode("/Site/colorBody").InnerText;
            model.colorHeader = doc.DocumentElement.SelectSingleNode("/Site/colorHeader").InnerText;
            model.colorMenu = doc.DocumentElement.SelectSingleNode("/Site/colorMenu").InnerText;
            model.colorFooter = doc.DocumentElement.SelectSingleNode("/Site/colorFooter").InnerText;

            return View(model);
        }

    }
}
