/*
 * Seeds rows straight into the shared database with Site.Exec, then reads the public pages with a
 * fresh Browser and checks which rows show. The power-cut and TV schedules share one helper, since
 * each is a dated table filtered by a posted date. The document tests check the ten-a-page library
 * and that a document's page links a file the site serves.
 */
using System.IO;
using System.Text;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>The power-cut and TV schedules, and the document library.</summary>
    public class PublicSchedulesTests
    {
        // Puts a live row on each of two days and a hidden one on the first, then checks that the
        // page lists the live rows and that posting a date (yyyy-MM-dd, as the date box sends it)
        // keeps that day's only.
        static void ChecksScheduleByDate(string table, string dateColumn, string path, string year)
        {
            string first = Site.Unique("Lịch"), second = Site.Unique("Lịch"), hidden = Site.Unique("Lịch ẩn");
            // Only the IsActive value passed as @p2 tells the hidden row apart, since every row
            // gets IsRemove 1. Table and column names are joined into the SQL text because
            // parameters carry only values.
            string sql = "INSERT INTO " + table + " (" + dateColumn + ", Description, IsActive, IsRemove) VALUES (@p0, @p1, @p2, 1)";
            Site.Exec(sql, year + "-03-05 00:00:00", first, 1);
            Site.Exec(sql, year + "-03-06 00:00:00", second, 1);
            Site.Exec(sql, year + "-03-05 00:00:00", hidden, 0);
            var browser = new Browser();

            var page = browser.Get(path);
            Assert.Contains(first, page);
            Assert.Contains(second, page);
            Assert.DoesNotContain(hidden, page);
            // The page shows dates day first, so 5 March 2093 appears as 05/03/2093.
            Assert.Contains("05/03/" + year, page);

            page = browser.Post(path, "txtTime", year + "-03-05");
            Assert.Contains(first, page);
            Assert.DoesNotContain(second, page);
            Assert.DoesNotContain(hidden, page);
        }

        [Fact]
        public void PowerCutScheduleListsLiveCutsAndFiltersByDate()
        {
            ChecksScheduleByDate("udv_PowerCutSchedule", "DateCut", "/Home/LichCatDien", "2093");
        }

        [Fact]
        public void TvScheduleListsLiveBroadcastsAndFiltersByDate()
        {
            ChecksScheduleByDate("udv_TVSchedule", "DateBroadcast", "/Home/TruyenHinh", "2094");
        }

        /// <summary>
        /// Adds one document row and returns its id. Its file name is the title with spaces turned
        /// to underscores, plus .pdf, which the download test rebuilds.
        /// </summary>
        static long Document(string title, int active)
        {
            return Site.Exec("INSERT INTO udv_Files (Title, FileURL, FileType, FileSize, Description, UnitsDistribute, AddedDate, DisplayOrder, IsActive, IsRemove) VALUES (@p0, @p1, '.pdf', 0.5, 'Mô tả', 'UBND tỉnh', '2026-02-01 00:00:00', 1, @p2, 1)",
                title, title.Replace(' ', '_') + ".pdf", active);
        }

        [Fact]
        public void DocumentLibraryListsLiveDocumentsTenAPage()
        {
            var titles = new string[11];
            for (int i = 0; i < 11; i++)
                Document(titles[i] = Site.Unique("Tài liệu"), 1);
            string hidden = Site.Unique("Tài liệu ẩn");
            Document(hidden, 0);
            // The database is shared, so live rows from other tests count too, and this total
            // fixes the page count.
            long total = (long)Site.Scalar("SELECT COUNT(*) FROM udv_Files WHERE IsActive = 1 AND IsRemove = 1");
            var browser = new Browser();

            var page = browser.Get("/Home/DownloadTaiLieu");
            // Eleven new live rows cannot fit on one page, so a page-two link must appear. The
            // test counts on the eleventh landing on the last page.
            Assert.DoesNotContain(titles[10], page);
            Assert.Contains("href=\"/Home/DownloadTaiLieu/2\"", page);
            // Rounds the page count up: with 23 live documents, (23 + 9) / 10 = 3.
            page = browser.Get("/Home/DownloadTaiLieu/" + (total + 9) / 10);
            Assert.Contains(titles[10], page);
            Assert.DoesNotContain(hidden, page);
        }

        [Fact]
        public void DocumentPageLinksItsFileForDownload()
        {
            string title = Site.Unique("Quyết định");
            long id = Document(title, 1);
            string file = title.Replace(' ', '_') + ".pdf";
            string folder = Site.PathOf("UserUpload/TaiLieuHanhChinh");
            Directory.CreateDirectory(folder);
            // The row only names the file, so the test writes it into the upload folder for the
            // link to lead somewhere.
            File.WriteAllText(Path.Combine(folder, file), "%PDF-1.4 nội dung");
            var browser = new Browser();

            var page = browser.Get("/Home/DetailFile/" + id);
            Assert.Contains(title, page);
            Assert.Contains("UBND tỉnh", page);
            Assert.Contains("href=\"/UserUpload/TaiLieuHanhChinh/" + file + "\"", page);
            browser.Get("/UserUpload/TaiLieuHanhChinh/" + file);
            // Bytes holds the raw body, so the served file must match what was written once read
            // as UTF-8.
            Assert.Equal("%PDF-1.4 nội dung", Encoding.UTF8.GetString(browser.Bytes));
        }
    }
}
