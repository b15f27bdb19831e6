/*
 * Covers the public article pages: a section page listing its sub-categories, a category page
 * listing its articles, and the article page with its comment form. PublicRows inserts every row
 * with a unique title, so the tests can share one database. A posted comment is read back from
 * udv_ArticleComments and then made visible by setting IsActive directly, before the page is read
 * again.
 */
using System.Text;
using Xunit;

namespace GarbeRel.Tests
{
    public class PublicArticleTests
    {
        [Fact]
        public void SectionListsItsLiveSubCategoriesThreeAPage()
        {
            // A new top-level section with four live children; the inactive fifth must be neither
            // counted nor listed.
            long section = PublicRows.Category(Site.Unique("Mục"), 0);
            var titles = new string[4];
            for (int i = 0; i < 4; i++)
                PublicRows.Category(titles[i] = Site.Unique("Con " + i), section);
            string hidden = Site.Unique("Ẩn");
            PublicRows.Category(hidden, section, active: false);
            var browser = new Browser();
            var page = browser.Get("/Home/ListPage/" + section);
            // At three a page, in insert order, titles[0] to titles[2] fill page 1 and titles[3]
            // moves to page 2.
            Assert.Contains("4 chuyên mục", page);
            Assert.Contains(titles[0], page);
            Assert.Contains(titles[2], page);
            Assert.DoesNotContain(titles[3], page);
            Assert.DoesNotContain(hidden, page);
            Assert.Contains("href=\"/Home/ListPage/" + section + "/2\"", page);
            page = browser.Get("/Home/ListPage/" + section + "/2");
            Assert.Contains(titles[3], page);
            Assert.DoesNotContain(titles[0], page);
        }

        [Fact]
        public void CategoryListsItsPublishedArticlesTenAPageNewestFirst()
        {
            // The category sits under a fresh parent, so only this test's articles are in it.
            long cate = PublicRows.Category(Site.Unique("Mục"), PublicRows.Category(Site.Unique("Cha"), 0));
            var titles = new string[11];
            for (int i = 0; i < 11; i++)
                PublicRows.Article(titles[i] = Site.Unique("Bài " + i), cate, "2026-02-" + (i + 10) + " 00:00:00");
            string unapproved = Site.Unique("Chưa duyệt");
            // The unapproved article keeps the default January date, and the count of 11 must not
            // include it.
            PublicRows.Article(unapproved, cate, approved: false);
            var browser = new Browser();
            var page = browser.Get("/Home/ListPageDetail/" + cate);
            Assert.Contains("11 bài viết", page);
            Assert.Contains(titles[10], page);
            Assert.Contains(titles[1], page);
            Assert.DoesNotContain(titles[0], page);
            Assert.DoesNotContain(unapproved, page);
            Assert.Contains("href=\"/Home/ListPageDetail/" + cate + "/2\"", page);
            page = browser.Get("/Home/ListPageDetail/" + cate + "/2");
            Assert.Contains(titles[0], page);
            Assert.DoesNotContain(titles[1], page);
        }

        [Fact]
        public void CommentIsStoredAwaitingApprovalAndListedOnceApproved()
        {
            // The comment text carries markup, so the test can check how it is escaped.
            string title = Site.Unique("Bài"), name = Site.Unique("Bạn đọc"), text = Site.Unique("Ý kiến <b>hay</b>");
            long id = PublicRows.Article(title, PublicRows.Category(Site.Unique("Mục"), PublicRows.Category(Site.Unique("Cha"), 0)));
            var browser = new Browser();
            var page = browser.Get("/Home/Detail/" + id);
            Assert.Contains("<h1>" + title + "</h1>", page);
            Assert.Contains("<p>Nội dung</p>", page);
            Assert.Contains("name=\"txtYKien\"", page);

            // The captcha fields are posted empty. The reply shows the article again but not the
            // commenter's name, since the comment awaits approval.
            page = browser.Post("/Home/Detail/" + id, "name", name, "txtYKien", text, "CaptchaValue", "", "InvisibleCaptchaValue", "");
            Assert.Contains("<h1>" + title + "</h1>", page);
            Assert.DoesNotContain(name, page);
            // The comment must be stored inactive, at level 0, with the article's title as its
            // Title.
            Assert.Equal(false, Site.Scalar("SELECT IsActive FROM udv_ArticleComments WHERE ArticleID = @p0 AND AddedBy = @p1 AND Comment = @p2 AND Title = @p3 AND Levels = 0", id, name, text, title));

            Site.Exec("UPDATE udv_ArticleComments SET IsActive = 1 WHERE ArticleID = @p0", id);
            // A fresh Browser reads the page as a new visitor once the comment is approved.
            browser = new Browser();
            page = browser.Get("/Home/Detail/" + id);
            Assert.Contains("Ý kiến bạn đọc (1)", page);
            Assert.Contains("<strong>" + name + "</strong>: " + text, page);
            // The page text above shows the comment with its tags, while the raw response bytes
            // must hold them HTML-escaped.
            string raw = Encoding.UTF8.GetString(browser.Bytes);
            Assert.Contains("&lt;b&gt;hay&lt;/b&gt;", raw);
            Assert.DoesNotContain("<b>hay</b>", raw);
        }

        [Fact]
        public void CommentGoesToTheArticleItWasPostedUnderEvenWithAnotherOpenedSince()
        {
            long cate = PublicRows.Category(Site.Unique("Mục"), PublicRows.Category(Site.Unique("Cha"), 0));
            long first = PublicRows.Article(Site.Unique("Bài 1"), cate), second = PublicRows.Article(Site.Unique("Bài 2"), cate);
            string text = Site.Unique("Ý kiến");
            var browser = new Browser();
            // The browser opens the first article and then the second, and posts to the first's
            // URL. The comment must go to the ID in the posted URL, not to the page viewed last.
            browser.Get("/Home/Detail/" + first);
            browser.Get("/Home/Detail/" + second);
            browser.Post("/Home/Detail/" + first, "name", "An", "txtYKien", text);
            Assert.Equal(first, Site.Scalar("SELECT ArticleID FROM udv_ArticleComments WHERE Comment = @p0", text));

            // With no article to comment on, back to the home page and nothing stored.
            browser = new Browser();
            browser.Post("/Home/Detail", "name", "An", "txtYKien", text + "!");
            Assert.Equal("/", browser.Address);
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_ArticleComments WHERE Comment = @p0", text + "!"));
        }

        [Fact]
        public void UnknownArticleGoesBackToTheHomePage()
        {
            var browser = new Browser();
            // An ID with no article row behind it.
            browser.Get("/Home/Detail/99999999");
            Assert.Equal("/", browser.Address);
        }
    }
}
