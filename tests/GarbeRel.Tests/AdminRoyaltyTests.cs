/*
 * Covers the royalty pages for authors: an overview of totals per author, a statement of one
 * author's articles over a period with an Excel export, and pages to mark articles paid and to
 * rank them. Authors and articles are inserted directly, and figures are read back from page
 * elements with known ids. The expected amounts show that rank 1 pays 300000, rank 2 pays 200000
 * and rank 3 pays 100000. Only articles with status 1 count towards money. Earlier rows stay in
 * the database, so site-wide totals are compared as differences.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminRoyaltyTests
    {
        static long AddAuthor(out string name)
        {
            // The returned id is the author key that articles reference through AddedBy.
            name = Site.Unique("Author");
            return Site.Exec("INSERT INTO udv_Author (AuthorName) VALUES (@p0)", name);
        }

        // A published article (status 1, approved) of the author unless status says otherwise.
        static long AddArticle(string title, long author, string released, int rank, bool paid, int status = 1)
        {
            // The release date also fills AddedDate, category 471 is fixed, and paid becomes
            // IsPayment 1 or 0.
            return Site.Exec("INSERT INTO udv_Articles (Title, CateID, AddedBy, ReleaseDate, AddedDate, StatusID, IsApproved, IsPayment, RankID) " +
                "VALUES (@p0, 471, @p1, @p2, @p2, @p3, 1, @p4, @p5)", title, author, released, status, paid ? 1 : 0, rank);
        }

        /// <summary>
        /// Reads the whole number inside the element with the given id; for example,
        /// id="Count"&gt;2&lt; gives 2. If nothing matches, the group is empty and long.Parse
        /// throws, so a missing figure fails the test instead of reading as zero.
        /// </summary>
        static long Number(string page, string id)
        {
            return long.Parse(Regex.Match(page, "id=\"" + id + "\">(\\d+)<").Groups[1].Value);
        }

        [Fact]
        public void OverviewListsEachAuthorWithTheirArticles()
        {
            string name;
            long author = AddAuthor(out name);
            AddArticle(Site.Unique("Art"), author, "2024-01-01 00:00:00", 1, false);
            // Status 0 marks this article as not published, yet the overview below still counts it
            // and shows 2 for the author.
            AddArticle(Site.Unique("Art"), author, "2024-01-02 00:00:00", 1, false, 0);
            var page = Browser.Admin().Get("/Royalty");
            Assert.Matches(name + "</td><td>2</td>", page);
            // Each author row links to that author's statement.
            Assert.Contains("/Royalty/CalculationOfRoyalties?Author=" + author, page);
        }

        [Fact]
        public void StatementListsTheArticlesOfThePeriodAndExportsThem()
        {
            string name, march5 = Site.Unique("March"), march20 = Site.Unique("March"), may = Site.Unique("May");
            long author = AddAuthor(out name);
            long first = AddArticle(march5, author, "2024-03-05 10:00:00", 1, true);
            long second = AddArticle(march20, author, "2024-03-20 10:00:00", 3, false);
            AddArticle(may, author, "2024-05-01 10:00:00", 2, false);
            var browser = Browser.Admin();
            // The period runs from 1 to 31 March, given day first; GroupStt 1 takes all articles
            // whatever their payment, so only the May article is left out.
            var page = browser.Get("/Royalty/CalculationOfRoyalties?Author=" + author + "&txtFromDate=01/03/2024&txtToDate=31/03/2024&GroupStt=1");
            Assert.Contains(name, page);
            Assert.Equal(2, Number(page, "Count"));
            Assert.Contains(march5, page);
            Assert.Contains(march20, page);
            Assert.DoesNotContain(may, page);

            // Posting the same filter returns an Excel file instead of a page.
            browser.Post("/Royalty/CalculationOfRoyalties", "Author", author.ToString(), "txtFromDate", "01/03/2024", "txtToDate", "31/03/2024", "GroupStt", "1");
            Assert.Contains("Document1.xls", browser.Headers.ContentDisposition.ToString());
            // NPOI reads the bytes as an old-format .xls workbook.
            var sheet = new HSSFWorkbook(new MemoryStream(browser.Bytes)).GetSheet("Sheet 1");
            // LastRowNum is zero-based, so 2 means a header row plus one row for each of the two
            // March articles.
            Assert.Equal(2, sheet.LastRowNum);
            var row = sheet.GetRow(1);
            // The columns are a running number, the article id, title, author, the period bounds
            // as typed, the rank name and the amount, here 300000 for rank 1.
            Assert.Equal(new object[] { 1.0, (double)first, march5, name, "01/03/2024", "31/03/2024", "Loại A", 300000.0 },
                new object[] { row.GetCell(0).NumericCellValue, row.GetCell(1).NumericCellValue, row.GetCell(2).StringCellValue, row.GetCell(3).StringCellValue,
                    row.GetCell(4).StringCellValue, row.GetCell(5).StringCellValue, row.GetCell(6).StringCellValue, row.GetCell(7).NumericCellValue });
            Assert.Equal((double)second, sheet.GetRow(2).GetCell(1).NumericCellValue);
            // The rank-3 article pays 100000, whether or not it is paid.
            Assert.Equal(100000.0, sheet.GetRow(2).GetCell(7).NumericCellValue);
        }

        [Fact]
        public void RoyaltySumsFollowThePaidState()
        {
            string name;
            long author = AddAuthor(out name);
            var browser = Browser.Admin();
            var before = browser.Get("/Royalty");
            AddArticle(Site.Unique("Paid"), author, "2024-02-01 00:00:00", 1, true);
            AddArticle(Site.Unique("Unpaid"), author, "2024-02-02 00:00:00", 3, false);
            AddArticle(Site.Unique("Gone"), author, "2024-02-03 00:00:00", 2, true, 0);
            var after = browser.Get("/Royalty");
            // 400000 is the paid rank-1 article at 300000 plus the unpaid rank-3 article at
            // 100000; the status-0 article adds nothing even though it is marked paid.
            Assert.Equal(400000, Number(after, "ToTalPrice") - Number(before, "ToTalPrice"));
            Assert.Equal(300000, Number(after, "ToTalPricePay") - Number(before, "ToTalPricePay"));
            Assert.Equal(100000, Number(after, "ToTalPriceNoPay") - Number(before, "ToTalPriceNoPay"));
            Assert.Equal(1, Number(after, "TotalArticlePay") - Number(before, "TotalArticlePay"));
            Assert.Equal(1, Number(after, "TotalArticleNoPay") - Number(before, "TotalArticleNoPay"));
            // The article count still grows by 3, so it includes the article that is left out of
            // the money and out of the paid and unpaid counts.
            Assert.Equal(3, Number(after, "TotalArticle") - Number(before, "TotalArticle"));

            // No dates are given, so each statement covers all of the author's articles; GroupStt
            // 1, 2 and 3 select all, paid and unpaid articles.
            string statement = "/Royalty/CalculationOfRoyalties?Author=" + author + "&GroupStt=";
            Assert.Equal(400000, Number(browser.Get(statement + "1"), "TotalPrice"));
            Assert.Equal(300000, Number(browser.Get(statement + "2"), "TotalPrice"));
            var unpaid = browser.Get(statement + "3");
            Assert.Equal(100000, Number(unpaid, "TotalPrice"));
            Assert.Equal(1, Number(unpaid, "Count"));
        }

        [Fact]
        public void ArticlesAreMarkedPaid()
        {
            string name, title = Site.Unique("Pay");
            long id = AddArticle(title, AddAuthor(out name), "2024-04-01 00:00:00", 2, false);
            var browser = Browser.Admin();
            Assert.Contains(title, browser.Get("/Royalty/CheckPayment?Search=" + Uri.EscapeDataString(title)));
            // Payment "true" sets IsPayment to 1, and the page redirects back to itself.
            browser.Post("/Royalty/CheckPayment", "ArticleID", id.ToString(), "Payment", "true");
            Assert.Equal("/Royalty/CheckPayment", browser.Address);
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_Articles WHERE ArticleID = @p0 AND IsPayment = 1", id));
        }

        [Fact]
        public void ArticlesAreRanked()
        {
            string name, title = Site.Unique("Rank");
            long id = AddArticle(title, AddAuthor(out name), "2024-04-01 00:00:00", 0, false);
            var browser = Browser.Admin();
            var page = browser.Get("/Royalty/RankArticles?Search=" + Uri.EscapeDataString(title));
            Assert.Contains(title, page);
            // The rank choices show each name with its amount, here rank 2 at 200000.
            Assert.Contains("Loại B (200000)", page);
            browser.Post("/Royalty/RankArticles", "ArticleID", id.ToString(), "RankID", "2");
            Assert.Equal("/Royalty/RankArticles", browser.Address);
            Assert.Equal(2L, Site.Scalar("SELECT RankID FROM udv_Articles WHERE ArticleID = @p0", id));
        }
    }
}
