/*
 * Drives the admin pages that build the home page and checks both the database and the public page
 * after each step. Browser.Admin() posts forms as an administrator, while new Browser() reads the
 * site anonymously. Site runs SQL to seed rows and read results back. Every test names its rows
 * with Site.Unique so that runs and tests do not see each other's data. Box tests work on a fresh
 * box at a position the home page ignores, except one test that borrows a shown box and restores
 * it afterwards.
 */
using System;
using System.Linq;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminHomeBoxesTests
    {
        // A box of its own, at the position the home page never shows (13).
        static long Box()
        {
            // Every caller uses Site.Exec's result as the new box's BoxID. These values match the
            // ones the box-12 test writes back when it restores its box.
            return Site.Exec("INSERT INTO udv_BoxNewIndex (CateID, PositionID, IsActive, NumberArt, SortView, SortPosition, SortDateAdd, SortComment, SortTop) VALUES (NULL, 13, 0, 5, 0, 0, 1, 0, 0)");
        }

        /// <summary>
        /// Posts the box editor the way its form would, so the result is the body of the page the
        /// post ends on. IsActive is sent as true then false, the pair that a ticked checkbox and
        /// its hidden field produce, and the stored flag becomes 1. Each child id is sent as a
        /// separate checkBoxChuyenMuc value. For example, Save(b, 7, 3, "capdo1", 9, 10) sends
        /// BoxId=7, Countries=3, NumberArt=4, level=capdo1 and checkBoxChuyenMuc twice.
        /// </summary>
        static string Save(Browser browser, long box, long cate, string level, params long[] children)
        {
            var fields = new[] { "BoxId", box.ToString(), "Countries", cate.ToString(), "NumberArt", "4", "IsActive", "true", "IsActive", "false", "level", level }
                .Concat(children.SelectMany(c => new[] { "checkBoxChuyenMuc", c.ToString() })).ToArray();
            return browser.Post("/Articles/ManageBoxCateIndex/" + box, fields);
        }

        static string Children(long cate)
        {
            // Returns the child category ids stored for cate, in ascending order and comma-joined,
            // or an empty string when none are stored. Tests compare it against a whole expected
            // list.
            return string.Join(",", Site.Column("SELECT CateIDChild FROM udv_CateChildOfCateIndex WHERE CateID = @p0 ORDER BY CateIDChild", cate));
        }

        [Fact]
        public void SlideEventsAndFeaturedArticlesAreAddedAndRemoved()
        {
            string title = Site.Unique("Trang chủ");
            long article = AdminArticlesTests.Article(title, AdminArticlesTests.Category(Site.Unique("Mục"), 0), true);
            var browser = Browser.Admin();
            // Each row holds the position id in udv_ApproveNews, the article and order field
            // names, the add command, the checkbox name of listed rows, and the remove command.
            var lists = new[] {
                new[] { "1", "ArticleID", "DisplayOder", "Thêm mới", "chkId", "Xóa slide" },
                new[] { "2", "ArticleIDSuKien", "DisplayOderSuKien", "Thêm sự kiện", "chkIdSuKien", "Xóa sự kiện" },
                new[] { "3", "ArticleIDNoiBat", "DisplayOderNoiBat", "Thêm nổi bật", "chkIdNoiBat", "Xóa nổi bật" } };
            foreach (var l in lists)
            {
                browser.Post("/Articles/LoadNewsIndex", l[1], article.ToString(), l[2], "3", "Command", l[3]);
                // IsRemove = 1 marks a live entry here. Removal below turns it to 0 instead of
                // deleting the row, so the same id can still be checked after removal.
                var id = Site.Scalar("SELECT ID FROM udv_ApproveNews WHERE ArticleID = @p0 AND PostionID = @p1 AND DisplayOder = 3 AND IsRemove = 1", article, l[0]);
                Assert.NotNull(id);
                Assert.Contains("name=\"" + l[4] + "\" value=\"" + id + "\"", browser.Get("/Articles/LoadNewsIndex"));
                // The article was created approved, so the anonymous home page shows its title
                // while the entry is live.
                Assert.Contains(title, new Browser().Get("/"));

                browser.Post("/Articles/LoadNewsIndex", l[4], id.ToString(), "Command", l[5]);
                // Removal is checked by reading the flag on the same row, which must now be 0.
                Assert.Equal(0L, Site.Scalar("SELECT IsRemove FROM udv_ApproveNews WHERE ID = @p0", id));
                Assert.DoesNotContain("value=\"" + id + "\"", browser.Get("/Articles/LoadNewsIndex"));
                Assert.DoesNotContain(title, new Browser().Get("/"));
            }
        }

        [Fact]
        public void ABoxIsGivenItsCategoryCountAndChildCategories()
        {
            long box = Box(), parent = AdminArticlesTests.Category(Site.Unique("Mục"), 0);
            long one = AdminArticlesTests.Category(Site.Unique("Con"), parent), two = AdminArticlesTests.Category(Site.Unique("Con"), parent);
            var browser = Browser.Admin();
            // The list page must link to a box editor, here the one for box 1.
            Assert.Contains("href=\"/Articles/ManageBoxCateIndex/1\"", browser.Get("/Articles/LoadNewsBoxCategories"));
            // With ?CateId, the editor offers that category's children as checkboxes before
            // anything is saved.
            Assert.Contains("name=\"checkBoxChuyenMuc\" value=\"" + two + "\"", browser.Get("/Articles/ManageBoxCateIndex/" + box + "?CateId=" + parent));

            Save(browser, box, parent, "capdo1", two);
            // Saving redirects to the box list, which Browser.Address reports after following the
            // redirect.
            Assert.Equal("/Articles/LoadNewsBoxCategories", browser.Address);
            // Reads CateID, IsActive and NumberArt back as one string: the parent id, 1 from the
            // true/false pair, and 4 from Save.
            Assert.Equal("" + parent + ",1,4", Site.Scalar("SELECT CateID || ',' || IsActive || ',' || NumberArt FROM udv_BoxNewIndex WHERE BoxID = @p0", box));
            Assert.Equal(two.ToString(), Children(parent));
            var page = browser.Get("/Articles/ManageBoxCateIndex/" + box);
            // Reopened without ?CateId, the editor selects the saved category and ticks only the
            // saved child.
            Assert.Contains("selected=\"selected\" value=\"" + parent + "\"", page);
            Assert.Contains("value=\"" + two + "\" checked=\"checked\"", page);
            Assert.DoesNotContain("value=\"" + one + "\" checked", page);
        }

        // Each level is saved as its own sort flag and shown again as the ticked radio; saving
        // replaces the child categories, and saving none clears them.
        [Fact]
        public void ABoxKeepsOneSortLevelAndTheLastChildCategories()
        {
            long box = Box(), parent = AdminArticlesTests.Category(Site.Unique("Mục"), 0);
            long one = AdminArticlesTests.Category(Site.Unique("Con"), parent), two = AdminArticlesTests.Category(Site.Unique("Con"), parent);
            var browser = Browser.Admin();
            var flags = new[] { "SortPosition", "SortView", "SortDateAdd", "SortComment", "SortTop" };
            // Level index i is posted as capdo + i and must set flags[i] alone, so capdo0 sets
            // SortPosition and capdo2 sets SortDateAdd. A new box starts with SortDateAdd set, so
            // the capdo0 pass also shows that this flag gets cleared.
            for (int level = 0; level < flags.Length; level++)
            {
                Save(browser, box, parent, "capdo" + level, one, two);
                // Keeps the flags whose column reads as true; the assertion needs exactly the one
                // for this level.
                var set = flags.Where(f => Convert.ToBoolean(Site.Scalar("SELECT " + f + " FROM udv_BoxNewIndex WHERE BoxID = @p0", box)));
                Assert.Equal(new[] { flags[level] }, set);
                Assert.Contains("value=\"capdo" + level + "\" checked=\"checked\"", browser.Get("/Articles/ManageBoxCateIndex/" + box));
            }
            // Five saves each posted both children, yet each child is still stored only once.
            Assert.Equal(one + "," + two, Children(parent));
            Save(browser, box, parent, "capdo0", one);
            Assert.Equal(one.ToString(), Children(parent));
            Save(browser, box, parent, "capdo0");
            Assert.Equal("", Children(parent));
        }

        // Box 12 (D4) is one the home page shows; it is put back as the schema seeds it.
        [Fact]
        public void ABoxShowsTheApprovedArticlesOfItsCategoryOnTheHomePage()
        {
            long cate = AdminArticlesTests.Category(Site.Unique("Mục"), 0);
            string shown = Site.Unique("Đã duyệt"), waiting = Site.Unique("Chưa duyệt");
            AdminArticlesTests.Article(shown, cate, true);
            AdminArticlesTests.Article(waiting, cate, false);
            try
            {
                // capdo2 sets SortDateAdd, the same flag box 12 starts with, so only the category
                // and the article count change.
                Save(Browser.Admin(), 12, cate, "capdo2");
                var page = new Browser().Get("/");
                Assert.Contains(shown, page);
                // Only the approved article reaches the anonymous home page; the unapproved one in
                // the same category stays off it.
                Assert.DoesNotContain(waiting, page);
            }
            finally
            {
                // Placed in finally so it runs even when an assertion above throws.
                Site.Exec("UPDATE udv_BoxNewIndex SET CateID = NULL, IsActive = 0, NumberArt = 5, SortView = 0, SortPosition = 0, SortDateAdd = 1, SortComment = 0, SortTop = 0 WHERE BoxID = 12");
            }
        }

        [Fact]
        public void CategoryListsAnswerThePagesRequests()
        {
            string parentTitle = Site.Unique("Mục"), childTitle = Site.Unique("Con");
            long parent = AdminArticlesTests.Category(parentTitle, 0), child = AdminArticlesTests.Category(childTitle, parent);
            var browser = Browser.Admin();
            // CountryList answers with JSON of top-level categories only, so the child's title
            // must be absent.
            var json = browser.Get("/Articles/CountryList?X-Requested-With=XMLHttpRequest");
            Assert.Contains("\"Text\":\"" + parentTitle + "\",\"Value\":\"" + parent + "\"", json);
            Assert.DoesNotContain(childTitle, json);
            json = browser.Get("/Articles/StateList/" + parent + "?X-Requested-With=XMLHttpRequest");
            // StateList/{parent} must return exactly the one child, serialized with Selected, Text
            // and Value in that order.
            Assert.Equal("[{\"Selected\":false,\"Text\":\"" + childTitle + "\",\"Value\":\"" + child + "\"}]", json);
        }

        [Fact]
        public void OutsideLinksAreAddedAndRemovedInTheirGroups()
        {
            var browser = Browser.Admin();
            // Group i is stored with SourcePage i + 1, so FB is 1 and TTMT is 4. Each group has
            // its own Title, UrlArticle, checkbox and Add/Delete command names.
            var groups = new[] { "FB", "TT", "YT", "TTMT" };
            for (int i = 0; i < groups.Length; i++)
            {
                string g = groups[i], title = Site.Unique("Liên kết " + g);
                // AbstractTTMT is posted for every group, but only the TTMT group stores it; the
                // other groups keep a null Abstract.
                browser.Post("/Articles/LinkOutSite", "Title" + g, title, "UrlArticle" + g, "https://news.example/" + g, "AbstractTTMT", "Tóm tắt", "Command", "Add" + g);
                var id = Site.Scalar("SELECT ID FROM udv_LinkOutSite WHERE Title = @p0 AND SourcePage = @p1 AND IsRemove = 1", title, i + 1);
                Assert.NotNull(id);
                Assert.Equal(g == "TTMT" ? "Tóm tắt" : null, Site.Scalar("SELECT Abstract FROM udv_LinkOutSite WHERE ID = @p0", id));
                Assert.Contains("name=\"chkId" + g + "\" value=\"" + id + "\"", browser.Get("/Articles/LinkOutSite"));
                // The anonymous home page renders each live link as an anchor to its URL with the
                // title as text.
                Assert.Contains("<a href=\"https://news.example/" + g + "\">" + title + "</a>", new Browser().Get("/"));

                browser.Post("/Articles/LinkOutSite", "chkId" + g, id.ToString(), "Command", "Delete" + g);
                // Delete clears IsRemove rather than removing the row, and the link then drops off
                // both the admin list and the home page.
                Assert.Equal(false, Convert.ToBoolean(Site.Scalar("SELECT IsRemove FROM udv_LinkOutSite WHERE ID = @p0", id)));
                Assert.DoesNotContain(title, browser.Get("/Articles/LinkOutSite"));
                Assert.DoesNotContain(title, new Browser().Get("/"));
            }
        }
    }
}
