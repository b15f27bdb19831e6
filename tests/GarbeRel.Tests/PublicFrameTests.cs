/*
 * PublicRows puts in categories and articles, and points home-page box positions at them, for the
 * public-site tests; it returns the new IDs that Site.Exec yields. PublicFrameTests checks the
 * frame shared by every page: the header menu, the slide, top articles, a footer box, ads, and the
 * settings read from Xml/Setting.xml. It also checks the fixed pages and the newspaper index. A
 * test that points a udv_BoxNewIndex position at a category turns it off again in finally, so
 * other tests see that box off.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Rows the public-site tests put in.</summary>
    static class PublicRows
    {
        public static long Category(string title, long parent, bool active = true)
        {
            // Rows get Remove 1, DisplayOrder 0 and a fixed date; a parent of 0 makes a top-level
            // section.
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder, AddedDate) VALUES (@p0, @p1, @p2, 1, 0, '2026-01-01 00:00:00')", title, parent, active);
        }

        public static long Article(string title, long cate, string added = "2026-01-01 00:00:00", bool approved = true, int status = 1, bool top = false)
        {
            // The defaults give an approved, status-1, non-top article. The same date fills both
            // AddedDate and ReleaseDate.
            return Site.Exec("INSERT INTO udv_Articles (Title, Abstract, Body, CateID, StatusID, IsApproved, IsTop, AddedDate, ReleaseDate) VALUES (@p0, 'Tóm tắt', '<p>Nội dung</p>', @p1, @p2, @p3, @p4, @p5, @p5)",
                title, cate, status, approved, top, added);
        }

        /// <summary>Makes box position pos show cate with at most number articles.</summary>
        public static void Box(int pos, long? cate, int number = 5)
        {
            // A null cate clears CateID and sets IsActive to 0, which turns the box off. This is
            // an update only, so the position's row must already exist.
            Site.Exec("UPDATE udv_BoxNewIndex SET CateID = @p0, IsActive = @p1, NumberArt = @p2 WHERE PositionID = @p3", cate, cate == null ? 0 : 1, number, pos);
        }
    }

    public class PublicFrameTests
    {
        [Fact]
        public void HeaderMenuLinksEachCategoryPage()
        {
            string section = Site.Unique("Mục"), child = Site.Unique("Con"), hidden = Site.Unique("Ẩn");
            long s = PublicRows.Category(section, 0), c = PublicRows.Category(child, s), h = PublicRows.Category(hidden, 0);
            // Three menu rows: the section at the top, its child under it, and the hidden category
            // as an inactive item. The column names are used as the table spells them.
            Site.Exec("INSERT INTO udv_MenuItem (CateId, ParentCateId, Positon, DisplayOder, IsActivce, IsRemove) VALUES (@p0, 0, 1, 1, 1, 1), (@p1, @p0, 1, 1, 1, 1), (@p2, 0, 1, 1, 0, 1)", s, c, h);
            // Any page inside the frame will do. Top-level menu items link to ListPage and child
            // items to ListPageDetail.
            var page = new Browser().Get("/Home/TyGia");
            Assert.Contains("<a href=\"/Home/ListPage/" + s + "\">" + section + "</a>", page);
            Assert.Contains("<a href=\"/Home/ListPageDetail/" + c + "\">" + child + "</a>", page);
            Assert.DoesNotContain(hidden, page);
        }

        [Fact]
        public void FrameShowsSlideTopArticlesFooterBoxAdsAndSettings()
        {
            long cate = PublicRows.Category(Site.Unique("Chân"), 0);
            string slide = Site.Unique("Slide"), top = Site.Unique("Nổi bật"), boxed = Site.Unique("Chân trang"), ad = Site.Unique("QC");
            long a = PublicRows.Article(slide, cate);
            PublicRows.Article(top, cate, top: true);
            long b = PublicRows.Article(boxed, cate);
            // The article a goes into udv_ApproveNews at position 1, the ad goes in at position 6,
            // and box 17 shows cate. The page must link a, show the top article, and list b by its
            // title.
            Site.Exec("INSERT INTO udv_ApproveNews (ArticleID, PostionID, DisplayOder, IsRemove) VALUES (@p0, 1, 0, 1)", a);
            Site.Exec("INSERT INTO udv_Advertise (AdvName, AdvURL, AdvLink, Position, IsActive, DisplayOrder, IsFlash) VALUES (@p0, 'qc.png', 'http://example.com/', 6, 1, 0, 0)", ad);
            PublicRows.Box(17, cate);
            try
            {
                var page = new Browser().Get("/Home/KQXS");
                Assert.Contains("href=\"/Home/Detail/" + a + "\"", page);
                Assert.Contains(slide, page);
                Assert.Contains(top, page);
                Assert.Contains("<a href=\"/Home/Detail/" + b + "\">" + boxed + "</a>", page);
                Assert.Contains("<img src=\"/UserUpload/Advertisings/qc.png\" alt=\"" + ad + "\"", page);
                var settings = new XmlDocument();
                settings.Load(Path.Combine(Site.Folder, "Xml/Setting.xml"));
                // The expected title and keywords come from the settings file, not from fixed
                // strings.
                Assert.Contains("<strong>" + settings.SelectSingleNode("/Site/titleWebSite").InnerText + "</strong>", page);
                Assert.Contains("content=\"" + settings.SelectSingleNode("/Site/metaKeywords").InnerText + "\"", page);
            }
            finally
            {
                PublicRows.Box(17, null);
            }
        }

        [Theory]
        [InlineData("Contact", "Liên hệ")]
        [InlineData("ChungKhoan", "Chứng khoán")]
        [InlineData("DuBaoThoiTiet", "Dự báo thời tiết")]
        [InlineData("TyGia", "Tỷ giá ngoại tệ")]
        [InlineData("GiaVang", "Giá vàng")]
        [InlineData("KQXS", "Kết quả xổ số")]
        [InlineData("DetailMusic", "Âm nhạc")]
        [InlineData("IPage", "IPage")]
        public void FixedPageRendersInsideTheFrameWithItsHeading(string action, string heading)
        {
            var browser = new Browser();
            var page = browser.Get("/Home/" + action);
            // Each fixed page must answer OK with its own heading plus the menu and footer of the
            // frame.
            Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
            Assert.Contains("<h1>" + heading + "</h1>", page);
            Assert.Contains("id=\"menu\"", page);
            Assert.Contains("id=\"site-footer\"", page);
        }

        [Fact]
        public void NewspaperListsTheActiveCategories()
        {
            string shown = Site.Unique("Báo"), hidden = Site.Unique("Tắt");
            long s = PublicRows.Category(shown, 0);
            // The child of a shown section must be linked to its ListPageDetail page.
            long c = PublicRows.Category(shown + " con", s);
            PublicRows.Category(hidden, 0, active: false);
            var page = new Browser().Get("/Home/Newspaper");
            Assert.Contains("<a href=\"/Home/ListPage/" + s + "\">" + shown + "</a>", page);
            Assert.Contains("<a href=\"/Home/ListPageDetail/" + c + "\">" + shown + " con</a>", page);
            Assert.DoesNotContain(hidden, page);
        }
    }
}
