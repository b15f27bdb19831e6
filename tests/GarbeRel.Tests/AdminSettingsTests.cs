/*
 * Checks the admin site settings, which are stored in the Xml/Setting.xml file and not in the
 * database. It covers saving titles, colours, HTML snippets and uploaded images, showing them on
 * the admin and public pages, and refusing a post from a visitor who has not signed in. It also
 * checks that the forgotten-password page sends exactly one mail, read from the log file that
 * Site.MailLog names.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminSettingsTests
    {
        [Fact]
        public void SettingsAreSavedIntoTheFileAndShownAgain()
        {
            string file = Site.PathOf("Xml/Setting.xml");
            // The whole site shares this file, so its exact bytes are kept and written back in the
            // finally block, even when an assertion fails.
            byte[] before = File.ReadAllBytes(file);
            try
            {
                var browser = Browser.Admin();
                Assert.Contains("name=\"titleWebSite\"", browser.Get("/Admin"));
                // Spaces are removed so the name works as a file name and in the src attribute.
                string title = Site.Unique("Trang"), logo = Site.Unique("logo").Replace(" ", "") + ".png";
                var saved = browser.PostMultipart("/Admin/Index", new Dictionary<string, byte[]> { { logo, Site.Image(logo) }, { "icon.aspx", new byte[] { 60, 37 } } },
                    "titleWebSite", title, "metaKeywords", "k", "metaDescription", "d", "logo", "@file:" + logo, "favicon", "@file:icon.aspx",
                    "linkFacebook", "<a href=\"https://fb.example\">fb</a>", "googleMap", "<iframe src=\"map\"></iframe>", "footerContent", "<b>Chân trang</b>",
                    "colorBody", "#111111", "colorHeader", "#222222", "colorMenu", "#333333", "colorFooter", "#444444");
                Assert.Contains("src=\"/images/Setting/" + logo + "\"", saved);

                var site = XDocument.Load(file).Root;
                Assert.Equal(title, site.Element("titleWebSite").Value);
                Assert.Equal(logo, site.Element("logo").Value);
                // Elements that are not posted, such as banner, are written empty.
                Assert.Equal("", site.Element("banner").Value);
                Assert.Equal("#444444", site.Element("colorFooter").Value);
                // HTML fields are stored encoded in the XML and decode back to the text that was
                // posted.
                Assert.DoesNotContain("<b>", site.Element("footerContent").Value);
                Assert.Equal("<b>Chân trang</b>", WebUtility.HtmlDecode(site.Element("footerContent").Value));
                Assert.Equal(Site.Image(logo), File.ReadAllBytes(Site.PathOf("images/Setting/" + logo)));
                // A favicon that is no picture is not stored.
                Assert.NotEqual("icon.aspx", site.Element("favicon").Value);
                Assert.False(File.Exists(Site.PathOf("images/Setting/icon.aspx")));

                var page = browser.Get("/Admin");
                Assert.Contains("value=\"" + title + "\"", page);
                Assert.Contains("/images/Setting/" + logo, page);
                // The admin page renders the footer as markup, decoded from the stored text.
                Assert.Contains("<b>Chân trang</b>", page);

                page = new Browser().Get("/");
                Assert.Contains("<strong>" + title + "</strong>", page);
                Assert.Contains("/images/Setting/" + logo, page);
                Assert.Contains("<b>Chân trang</b>", page);

                // An empty footer box, with no new upload, keeps the stored images.
                page = browser.PostMultipart("/Admin/Index", new Dictionary<string, byte[]>(), "titleWebSite", title, "footerContent", "");
                Assert.Equal(HttpStatusCode.OK, browser.Status);
                Assert.Equal("", XDocument.Load(file).Root.Element("footerContent").Value);
                Assert.Contains("src=\"/images/Setting/" + logo + "\"", page);
            }
            finally
            {
                File.WriteAllBytes(file, before);
            }
        }

        [Fact]
        public void SettingsPostedWithoutSigningInAreRefused()
        {
            string file = Site.PathOf("Xml/Setting.xml");
            byte[] before = File.ReadAllBytes(file);
            var visitor = new Browser();
            // Nothing is saved by this post, so the file must be unchanged byte for byte after it
            // is refused.
            visitor.PostMultipart("/Admin/Index", new Dictionary<string, byte[]>(), "titleWebSite", "Bị đổi", "footerContent", "");
            Assert.StartsWith("/Admin/Login", visitor.Address);
            Assert.Equal(before, File.ReadAllBytes(file));
        }

        [Fact]
        public void TheForgottenPasswordPageSendsTheMailToTheSink()
        {
            var browser = new Browser();
            Assert.Contains("Gửi mật khẩu", browser.Get("/Admin/ForgetPassword"));
            // The log holds every mail sent so far; only those after this count are new.
            int sent = Mails().Count;
            browser.Post("/Admin/ForgetPassword");
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            // Sending may finish after the reply arrives, so the log is polled up to 50 times at
            // 200 ms, about ten seconds in all.
            for (int i = 0; i < 50 && Mails().Count == sent; i++)
                Thread.Sleep(200);
            // Assert.Single fails if more than one mail arrived.
            var mail = Assert.Single(Mails().GetRange(sent, Mails().Count - sent));
            Assert.Contains("To: recipient@mail.example", mail);
            Assert.Contains("From: \"Support Software\" <support@company.example>", mail);

            // The mail is sent by that page alone, not by an address of its own.
            browser.Get("/Admin/SendMail");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
            // The wait gives any mail this request might send time to reach the log before the
            // count is checked.
            Thread.Sleep(1000);
            Assert.Equal(sent + 1, Mails().Count);
        }

        static List<string> Mails()
        {
            var mails = new List<string>();
            // Singleline lets . match across lines, and the lazy .*? stops at the first end
            // marker, so each mail is its own match, in file order.
            foreach (Match m in Regex.Matches(File.ReadAllText(Site.MailLog), "MESSAGE FOLLOWS(.*?)END MESSAGE", RegexOptions.Singleline))
                mails.Add(m.Groups[1].Value);
            return mails;
        }
    }
}
