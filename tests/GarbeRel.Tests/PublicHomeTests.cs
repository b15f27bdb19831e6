/*
 * Checks the lists and boxes on the home page. Seeded rows get a DisplayOrder of -1000 or the
 * far-future Later date, so they sort ahead of rows from other tests. The finally blocks hide
 * those rows or turn the boxes off again afterwards. The box tests point a udv_BoxNewIndex
 * position at a category through PublicRows.Box and then read the rendered home page.
 */
using Xunit;

namespace GarbeRel.Tests
{
    public class PublicHomeTests
    {
        /// <summary>
        /// A date newer than any seeded row, so rows dated with it head lists sorted newest first.
        /// </summary>
        const string Later = "2099-12-31 23:59:59";

        [Fact]
        public void HomeLinksEachListToItsPage()
        {
            string featured = Site.Unique("Sự kiện"), album = Site.Unique("Album"), district = Site.Unique("Quận"),
                outside = Site.Unique("Ngoài"), ad = Site.Unique("Rao"), job = Site.Unique("Tuyển");
            long a = PublicRows.Article(featured, PublicRows.Category(Site.Unique("Mục"), 0));
            // Position 2 of udv_ApproveNews with a DisplayOder of -1000, so the featured article
            // comes first in that list.
            long n = Site.Exec("INSERT INTO udv_ApproveNews (ArticleID, PostionID, DisplayOder, IsRemove) VALUES (@p0, 2, -1000, 1)", a);
            long g = Site.Exec("INSERT INTO udv_CateGalleryImage (Title, ImageUrl, IsActive, Remove, DisplayOrder) VALUES (@p0, 'a.jpg', 1, 1, -1000)", album);
            long d = Site.Exec("INSERT INTO udv_LandPrice (District, IsActive, IsRemove, DisplayOder) VALUES (@p0, 1, 1, -1000)", district);
            long o = Site.Exec("INSERT INTO udv_LinkOutSite (Title, UrlArticle, Abstract, SourcePage, IsRemove, AddedDate) VALUES (@p0, 'http://example.com/x', '', 1, 1, @p1)", outside, Later);
            long r = Site.Exec("INSERT INTO udv_RaoVat (Title, IsActive, IsRemove, AddedDate) VALUES (@p0, 1, 1, @p1)", ad, Later);
            long v = Site.Exec("INSERT INTO udv_ViecLam (Title, IsActive, IsRemove, AddedDate) VALUES (@p0, 1, 1, @p1)", job, Later);
            try
            {
                var page = new Browser().Get("/");
                Assert.Contains("href=\"/Home/Detail/" + a + "\"", page);
                Assert.Contains(featured, page);
                Assert.Contains("href=\"/Home/GalleryDetail/" + g + "\"", page);
                Assert.Contains("<a href=\"/Home/GiaDat/" + d + "\">" + district + "</a>", page);
                Assert.Contains("<a href=\"http://example.com/x\">" + outside + "</a>", page);
                Assert.Contains("<a href=\"/Home/ChiTietRaoVat/" + r + "\">" + ad + "</a>", page);
                Assert.Contains("<a href=\"/Home/ChiTietViecLam/" + v + "\">" + job + "</a>", page);
            }
            finally
            {
                // These rows would stay first in their lists for the other tests.
                Site.Exec("UPDATE udv_ApproveNews SET IsRemove = 0 WHERE ID = @p0", n);
                // The gallery and land-price rows are left as they are.
                Site.Exec("UPDATE udv_LinkOutSite SET IsRemove = 0 WHERE ID = @p0", o);
                Site.Exec("UPDATE udv_RaoVat SET IsActive = 0 WHERE ID = @p0", r);
                Site.Exec("UPDATE udv_ViecLam SET IsActive = 0 WHERE ID = @p0", v);
            }
        }

        [Fact]
        public void BoxShowsTheNewestPublishedArticlesOfItsFirstChildCategoryUpToNumberArt()
        {
            long box = PublicRows.Category(Site.Unique("Box"), 0);
            string first = Site.Unique("Con 1"), second = Site.Unique("Con 2");
            long c1 = PublicRows.Category(first, box), c2 = PublicRows.Category(second, box);
            // Links the box category to its two children. The box must link both children but show
            // articles of the first child only.
            Site.Exec("INSERT INTO udv_CateChildOfCateIndex (CateID, CateIDChild) VALUES (@p0, @p1), (@p0, @p2)", box, c1, c2);
            string oldest = Site.Unique("Cũ"), newer = Site.Unique("Mới"), newest = Site.Unique("Mới nhất"),
                unapproved = Site.Unique("Chưa duyệt"), deleted = Site.Unique("Đã xóa"), other = Site.Unique("Con khác"), own = Site.Unique("Của box");
            // Three dated articles under c1, and two later ones excluded as unapproved or of
            // status 2. Articles under c2 and under the box itself must not appear either.
            PublicRows.Article(oldest, c1, "2026-01-01 00:00:00");
            PublicRows.Article(newer, c1, "2026-01-02 00:00:00");
            PublicRows.Article(newest, c1, "2026-01-03 00:00:00");
            PublicRows.Article(unapproved, c1, "2026-01-04 00:00:00", approved: false);
            PublicRows.Article(deleted, c1, "2026-01-04 00:00:00", status: 2);
            PublicRows.Article(other, c2);
            PublicRows.Article(own, box);
            // Box position 3 with a NumberArt of 2 shows only newest and newer, and leaves out
            // oldest.
            PublicRows.Box(3, box, 2);
            try
            {
                var page = new Browser().Get("/Home/Index");
                Assert.Contains("<a href=\"/Home/ListPageDetail/" + c1 + "\">" + first + "</a>", page);
                Assert.Contains("<a href=\"/Home/ListPageDetail/" + c2 + "\">" + second + "</a>", page);
                Assert.Contains(newest, page);
                Assert.Contains(newer, page);
                foreach (var hidden in new[] { oldest, unapproved, deleted, other, own })
                    Assert.DoesNotContain(hidden, page);
                Assert.Contains("href=\"/Home/ListPage/" + box + "\"", page);
            }
            finally
            {
                PublicRows.Box(3, null);
            }
        }

        [Fact]
        public void BoxSortedByPositionListsItsArticlesByDisplayOrderOnTheHomePageAndInTheFooter()
        {
            long cate = PublicRows.Category(Site.Unique("Xếp"), 0);
            string older = Site.Unique("Vị trí 1"), newer = Site.Unique("Vị trí 2");
            // older has DisplayOrder 1 and the earlier date; newer has DisplayOrder 2 and the
            // later date. Sorting newest first would put newer first, and sorting by position puts
            // older first.
            Site.Exec("UPDATE udv_Articles SET DisplayOrder = 1 WHERE ArticleID = @p0", PublicRows.Article(older, cate, "2026-01-01 00:00:00"));
            Site.Exec("UPDATE udv_Articles SET DisplayOrder = 2 WHERE ArticleID = @p0", PublicRows.Article(newer, cate, "2026-01-02 00:00:00"));
            // The flags are set to opposite values: @p0 = 1 turns on position sorting and turns
            // off date sorting, and 0 restores them.
            const string Flags = "UPDATE udv_BoxNewIndex SET SortPosition = @p0, SortDateAdd = 1 - @p0 WHERE PositionID IN (4, 18)";
            PublicRows.Box(4, cate);
            PublicRows.Box(18, cate);
            Site.Exec(Flags, 1);
            try
            {
                var page = new Browser().Get("/");
                foreach (var box in new[] { "id=\"box-B1\"", "id=\"footer-boxes\"" })
                {
                    // Each check finds a box marker and compares the first place each title
                    // appears after it, so the order is judged inside that box.
                    int at = page.IndexOf(box);
                    Assert.True(at >= 0, box);
                    Assert.True(page.IndexOf(older, at) < page.IndexOf(newer, at), box);
                }
            }
            finally
            {
                // Restores the flags before turning both boxes off.
                Site.Exec(Flags, 0);
                PublicRows.Box(4, null);
                PublicRows.Box(18, null);
            }
        }
    }
}
