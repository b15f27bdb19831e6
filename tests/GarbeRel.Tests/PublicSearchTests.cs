/*
 * Seeds articles whose titles carry a fresh random keyword, so counts see only this test's rows.
 * It then drives /Home/Search and reads the result count and the titles on each page.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class PublicSearchTests
    {
        static string Keyword()
        {
            return "tk" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        [Fact]
        public void SearchCountsThePublishedMatchesAndPagesThemWithTheKeyword()
        {
            string kw = Keyword();
            long cate = PublicRows.Category(Site.Unique("Mục"), 0);
            var titles = new string[7];
            // Every other title in capitals: the match is without regard to case, Vietnamese letters too.
            for (int i = 0; i < 7; i++)
                PublicRows.Article(titles[i] = "Bài " + (i % 2 == 0 ? "ĐÀ " + kw.ToUpper() : kw) + " số " + i, cate, "2026-03-0" + (i + 1) + " 00:00:00");
            PublicRows.Article("Chưa duyệt " + kw, cate, approved: false);
            var browser = new Browser();
            // Newest first, five a page: page one holds titles 6 down to 2, and page two holds
            // titles 1 and 0. The unapproved article never counts.
            var page = browser.Get("/Home/Search?Keyword=" + kw + "&PageSize=5");
            Assert.Contains("Tìm thấy 7 kết quả", page);
            Assert.Contains(titles[6], page);
            Assert.Contains(titles[2], page);
            Assert.DoesNotContain(titles[1], page);
            Assert.DoesNotContain("Chưa duyệt", page);

            // Takes the page-two link from the HTML, which must carry the keyword and page size
            // forward.
            var next = Regex.Match(page, "href=\"(/Home/Search/2\\?[^\"]*)\"").Groups[1].Value;
            Assert.Contains("Keyword=" + kw, next);
            Assert.Contains("PageSize=5", next);
            page = browser.Get(next);
            Assert.Contains("Tìm thấy 7 kết quả", page);
            Assert.Contains(titles[1], page);
            Assert.Contains(titles[0], page);
            Assert.DoesNotContain(titles[2], page);
            // Lowercase đà must match the capital ĐÀ in titles 0, 2, 4 and 6.
            Assert.Contains("Tìm thấy 4 kết quả", browser.Get("/Home/Search?Keyword=" + Uri.EscapeDataString("đà " + kw)));
        }

        [Fact]
        public void SearchNarrowsByCategoryAndReleaseDate()
        {
            string kw = Keyword();
            long c1 = PublicRows.Category(Site.Unique("Mục 1"), 0), c2 = PublicRows.Category(Site.Unique("Mục 2"), 0);
            PublicRows.Article("Một " + kw, c1, "2026-04-01 08:00:00");
            PublicRows.Article("Hai " + kw, c1, "2026-04-02 08:00:00");
            PublicRows.Article("Ba " + kw, c2, "2026-04-02 09:00:00");
            var browser = new Browser();
            var page = browser.Get("/Home/Search?Keyword=" + kw + "&CateID=" + c1);
            Assert.Contains("Tìm thấy 2 kết quả", page);
            Assert.DoesNotContain("Ba " + kw, page);
            // The date is day first and picks 2 April across both categories, whatever the hour.
            page = browser.Get("/Home/Search?Keyword=" + kw + "&Date=02/04/2026");
            Assert.Contains("Tìm thấy 2 kết quả", page);
            Assert.DoesNotContain("Một " + kw, page);
            Assert.Contains("Ba " + kw, page);
        }
    }
}
