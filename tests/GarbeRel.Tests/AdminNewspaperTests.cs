/*
 * Drives the admin pages for newspaper issues and the uploader of their page images through a
 * browser session, then checks the outcome in the database and the upload folders. Small helpers
 * insert issue and page rows directly through Site.Exec, and each test uses the value it returns
 * as the new row's id. This lets most tests start from a known issue without going through the
 * forms. Issue numbers are random six-digit values, so a search by number picks out one test's
 * rows among those other tests leave behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Newspaper issues (NewPapers) and the uploader of their pages (UploadPaperMvc3).</summary>
    public class AdminNewspaperTests
    {
        /// <summary>
        /// Yields a value from 100000 to 999999: the mask keeps the hash non-negative, and the
        /// remainder of 900000 is shifted up by 100000; a masked hash of 1234567 leaves 334567 and
        /// gives 434567.
        /// </summary>
        static int Number()
        {
            return 100000 + (Guid.NewGuid().GetHashCode() & 0x7ffffff) % 900000;
        }

        /// <summary>
        /// Inserts an issue that is already active and, with IsRemove 1, not deleted; the Delete
        /// test below shows that removing an issue sets IsRemove to 0. By default the issue has no
        /// cover.
        /// </summary>
        static long Issue(int number, string cover = "")
        {
            return Site.Exec("INSERT INTO NewPaper (Number, ImageUrl, ImageAlt, IsActive, IsRemove, Datetime) VALUES (@p0, @p1, 'Bìa', 1, 1, '2026-03-01 00:00:00')", number, cover);
        }

        /// <summary>
        /// Adds one page image to an issue at the given position; the uploader numbers new pages
        /// after the highest Number stored here.
        /// </summary>
        static long Page(long issue, int number, string file)
        {
            return Site.Exec("INSERT INTO DetailPapers (idPaper, Number, ImageUrl) VALUES (@p0, @p1, @p2)", issue, number, file);
        }

        [Fact]
        public void NewIssueIsSavedWithItsCoverAndGoesToItsPageUploader()
        {
            var browser = Browser.Admin();
            // The add form must render before the post, which confirms the admin session reaches
            // it.
            Assert.Contains("name=\"Number\"", browser.Get("/NewPapers/AddNewPaper"));
            int number = Number();
            // IsActive is posted as "true" then "false", the pair that a ticked checkbox sends
            // along with its hidden field; the query below expects it saved as 1. Files supplies
            // the upload that "@file:bia.jpg" refers to.
            var page = browser.PostMultipart("/NewPapers/AddNewPaper", AdminGalleryTests.Files("bia.jpg"),
                "Number", number.ToString(), "ImageAlt", "Bìa số mới", "IsActive", "true", "IsActive", "false", "files", "@file:bia.jpg");
            // The random number ties the row to this post; the cast holds because the id comes
            // back as a 64-bit integer.
            long id = (long)Site.Scalar("SELECT idPaper FROM NewPaper WHERE Number = @p0 AND IsRemove = 1 AND IsActive = 1", number);
            // After saving, the browser is redirected to the page uploader for the new issue,
            // whose form carries the issue id as idUpload.
            Assert.Equal("/UploadPaperMvc3/Index/" + id, browser.Address);
            Assert.Contains("name=\"idUpload\" value=\"" + id + "\"", page);
            string cover = (string)Site.Scalar("SELECT ImageUrl FROM NewPaper WHERE idPaper = @p0", id);
            // The stored cover name begins with the upload's base name and an underscore, and the
            // file lies under UserUpload/NewPapers.
            Assert.StartsWith("bia_", cover);
            Assert.True(File.Exists(Site.PathOf("UserUpload/NewPapers/" + cover)));
        }

        [Fact]
        public void ACoverThatIsNotAnImageIsNotStoredAndTheOldCoverStays()
        {
            var browser = Browser.Admin();
            // A body that is not an image, under a .pdf name, to exercise the cover check.
            var pdf = new Dictionary<string, byte[]> { { "bia.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4") } };
            int number = Number();
            browser.PostMultipart("/NewPapers/AddNewPaper", pdf, "Number", number.ToString(), "ImageAlt", "Bìa", "IsActive", "true", "files", "@file:bia.pdf");
            // The issue is still saved, only without a cover.
            Assert.Equal("", Site.Scalar("SELECT ImageUrl FROM NewPaper WHERE Number = @p0", number));
            long id = Issue(Number(), "old.jpg");
            // Editing an existing issue with the same non-image keeps its old cover instead of
            // clearing it.
            browser.PostMultipart("/NewPapers/DetailsPaperGalleryImage", pdf, "galleryId", id.ToString(), "Number", "1", "ImageAlt", "Bìa",
                "IsActive", "true", "boSuuTap", "false", "files", "@file:bia.pdf");
            Assert.Equal("old.jpg", Site.Scalar("SELECT ImageUrl FROM NewPaper WHERE idPaper = @p0", id));
        }

        [Fact]
        public void ListSearchesByNumberAndTakesAnEmptySearchBoxAndDeleteHidesIssues()
        {
            var browser = Browser.Admin();
            int number = Number(), other = Number();
            long id = Issue(number);
            Issue(other);
            // The search matches the issue number, and the list shows each issue as "Số " followed
            // by its number.
            var page = browser.Get("/NewPapers/Index?Search=" + number);
            Assert.Contains("Số " + number, page);
            Assert.DoesNotContain("Số " + other, page);
            // An empty Search parameter still lists issues, each with a chkId checkbox, instead of
            // failing.
            Assert.Contains("name=\"chkId\"", browser.Get("/NewPapers/Index?Search="));

            // Delete takes the ticked chkId values and only marks the row: IsRemove goes to 0 and
            // the row stays in the table.
            browser.Post("/NewPapers/Delete", "chkId", id.ToString());
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT IsRemove FROM NewPaper WHERE idPaper = @p0", id)));
            Assert.DoesNotContain("Số " + number, browser.Get("/NewPapers/Index?Search=" + number));
        }

        [Fact]
        public void UploadedPagesBecomeRowsOfTheIssueAfterItsLastPage()
        {
            var browser = Browser.Admin();
            long id = Issue(Number());
            // An existing page numbered 4 makes the uploads go after it, so they take 5 and 6
            // instead of starting at 1.
            Page(id, 4, "old.jpg");
            // The reply is JSON naming the stored files under /megazine/src/baibao/, each named
            // after the upload's base name with an underscore.
            var json = browser.PostMultipart("/UploadPaperMvc3/UploadFiles", AdminGalleryTests.Files("p1.jpg", "p2.jpg"),
                "idUpload", id.ToString(), "files", "@file:p1.jpg", "files", "@file:p2.jpg");
            Assert.Contains("/megazine/src/baibao/p1_", json);
            var files = Site.Column("SELECT ImageUrl FROM DetailPapers WHERE idPaper = @p0 AND Number > 4 ORDER BY Number", id);
            Assert.Equal(2, files.Count);
            Assert.StartsWith("p1_", (string)files[0]);
            Assert.StartsWith("p2_", (string)files[1]);
            // The second stored file's bytes equal Site.Image("p2.jpg"), so uploads are written
            // unchanged and in the order they were posted.
            Assert.Equal(Site.Image("p2.jpg"), File.ReadAllBytes(Site.PathOf("megazine/src/baibao/" + files[1])));
            // Together with the old page, the issue holds exactly pages 4, 5 and 6.
            Assert.Equal(new List<object> { 4L, 5L, 6L }, Site.Column("SELECT Number FROM DetailPapers WHERE idPaper = @p0 ORDER BY Number", id));
        }

        [Fact]
        public void EditSavesTheIssueAndItsPageOrder()
        {
            var browser = Browser.Admin();
            long id = Issue(Number(), "old.jpg");
            long first = Page(id, 1, "a.jpg"), second = Page(id, 2, "b.jpg");
            var page = browser.Get("/NewPapers/DetailsPaperGalleryImage/" + id);
            // The edit page lists each page with a hidden imageId, checked here for the second
            // page.
            Assert.Contains("name=\"imageId\" value=\"" + second + "\"", page);
            int number = Number();
            // Each imageId is paired with the imageGallery value that follows it: the first page
            // gets position 2 and the second gets position 1, so ordering by Number reverses them.
            // IsActive sent alone as "false" saves 0.
            browser.PostMultipart("/NewPapers/DetailsPaperGalleryImage", AdminGalleryTests.Files("bia2.jpg"),
                "galleryId", id.ToString(), "Number", number.ToString(), "ImageAlt", "Bìa mới", "IsActive", "false",
                "imageId", first.ToString(), "imageGallery", "2", "imageId", second.ToString(), "imageGallery", "1",
                "boSuuTap", "false", "files", "@file:bia2.jpg");
            // A successful edit redirects to the issue list.
            Assert.Equal("/NewPapers", browser.Address);
            Assert.Equal(new List<object> { second, first }, Site.Column("SELECT DetailId FROM DetailPapers WHERE idPaper = @p0 ORDER BY Number", id));
            Assert.Equal(number + "|Bìa mới|0", Site.Scalar("SELECT Number || '|' || ImageAlt || '|' || IsActive FROM NewPaper WHERE idPaper = @p0", id));
            Assert.StartsWith("bia2_", (string)Site.Scalar("SELECT ImageUrl FROM NewPaper WHERE idPaper = @p0", id));
        }

        [Fact]
        public void CoverAndPageAreRemovedFromTheEditPage()
        {
            var browser = Browser.Admin();
            // NewFile creates a real file in each folder and returns its name, so the deletions
            // below can be seen on disk.
            string cover = AdminGalleryTests.NewFile("UserUpload/NewPapers/", "bia"), file = AdminGalleryTests.NewFile("megazine/src/baibao/", "trang");
            long id = Issue(Number(), cover);
            long page = Page(id, 1, file);
            // DeleteImageUrl takes the file name as tenHinh and the issue as galleryyId; it
            // removes the file and sets the issue's ImageUrl to an empty string.
            Assert.Contains("Thành Công", browser.Post("/NewPapers/DeleteImageUrl", "tenHinh", cover, "galleryyId", id.ToString()));
            Assert.False(File.Exists(Site.PathOf("UserUpload/NewPapers/" + cover)));
            Assert.Equal("", Site.Scalar("SELECT ImageUrl FROM NewPaper WHERE idPaper = @p0", id));
            // DeleteNhanVien removes a page: both the DetailPapers row keyed by imageId and the
            // file named by ImageUrl. Here the row leaves the table entirely, unlike the issue
            // delete above.
            Assert.Contains("Thành Công", browser.Post("/NewPapers/DeleteNhanVien", "imageId", page.ToString(), "ImageUrl", file));
            Assert.False(File.Exists(Site.PathOf("megazine/src/baibao/" + file)));
            Assert.Null(Site.Scalar("SELECT DetailId FROM DetailPapers WHERE DetailId = @p0", page));
        }
    }
}
