/*
 * Tests the admin document library in udv_Files through its DownloadFile pages and the public
 * pages that show the same rows. Insert seeds a live row, and Fields builds the form body that
 * each add or edit posts, with extra name/value pairs appended for file fields or an edit's
 * FileID. The tests cover stored uploads, a file replaced on edit, refused non-document uploads,
 * the error shown when a save fails, soft deletion, update details, paging with a page size, and
 * the photo pages sending visitors to sign in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminDocumentsTests
    {
        /// <summary>
        /// Uploaded documents and covers are stored under this folder, which the tests resolve with
        /// Site.PathOf.
        /// </summary>
        static readonly string Folder = "UserUpload/TaiLieuHanhChinh/";

        /// <summary>
        /// IsRemove = 1 is the live state, and deletion turns it to 0. fileUrl may be null for a
        /// row with no file.
        /// </summary>
        static long Insert(string title, string fileUrl = null)
        {
            return Site.Exec("INSERT INTO udv_Files (Title, FileURL, IsActive, IsRemove, DisplayOrder, AddedDate, AddedBy) VALUES (@p0, @p1, 1, 1, 1, '2026-01-04 09:00:00', 'admin')", title, fileUrl);
        }

        /// <summary>
        /// Values are in name, value order, so anything passed in more must keep that pairing.
        /// </summary>
        static string[] Fields(string title, params string[] more)
        {
            var fields = new List<string> { "Title", title, "UnitsDistribute", "UBND tỉnh", "Abstract", "Tóm tắt", "Description", "Mô tả", "ImageAlt", "Bìa",
                "MetaDescription", "md", "MetaKeywork", "mk", "DisplayOrder", "2", "TotalDown", "0", "IsActive", "true" };
            fields.AddRange(more);
            return fields.ToArray();
        }

        [Fact]
        public void ADocumentIsAddedWithItsFileAndCover()
        {
            string title = Site.Unique("Văn bản");
            var admin = Browser.Admin();
            Assert.Contains("name=\"FFile\"", admin.Get("/DownloadFile/Add"));
            var files = new Dictionary<string, byte[]> { { "quyet-dinh.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 test") }, { "bia.png", Site.Image("bia.png") } };
            // FFile and FImage refer to the keys of the files map: the document and its cover.
            var page = admin.PostMultipart("/DownloadFile/Add", files, Fields(title, "FFile", "@file:quyet-dinh.pdf", "FImage", "@file:bia.png"));

            // The add stored the extension as FileType and the signed-in user as AddedBy. The id
            // read here must match the edit page the add redirected to.
            long id = (long)Site.Scalar("SELECT FileID FROM udv_Files WHERE Title = @p0 AND IsRemove = 1 AND FileType = '.pdf' AND AddedBy = 'admin' AND UnitsDistribute = 'UBND tỉnh'", title);
            Assert.Equal("/DownloadFile/Edit/" + id, admin.Address);
            string file = (string)Site.Scalar("SELECT FileURL FROM udv_Files WHERE FileID = @p0", id), cover = (string)Site.Scalar("SELECT ImageUrl FROM udv_Files WHERE FileID = @p0", id);
            // The stored name is the upload's base name followed by an underscore, and the file
            // content is saved unchanged.
            Assert.StartsWith("quyet-dinh_", file);
            Assert.Equal("%PDF-1.4 test", File.ReadAllText(Site.PathOf(Folder + file)));
            Assert.True(File.Exists(Site.PathOf(Folder + cover)));
            Assert.Contains("value=\"" + title + "\"", page);

            // The public list is ordered by FileID, so the new document is on its last page.
            long live = (long)Site.Scalar("SELECT COUNT(*) FROM udv_Files WHERE IsActive = 1 AND IsRemove = 1");
            var visitor = new Browser();
            // (live + 9) / 10 rounds the count up to whole pages of ten. For example, 23 live rows
            // give 32 / 10 = 3.
            Assert.Contains("/UserUpload/TaiLieuHanhChinh/" + file + "\">", visitor.Get("/Home/DownloadTaiLieu/" + ((live + 9) / 10)));
        }

        [Fact]
        public void AnEditSavesTheFieldsAndReplacesTheFile()
        {
            string title = Site.Unique("Văn bản");
            // The folder is created first, so the old file can be written even when no upload has
            // made the folder yet.
            Directory.CreateDirectory(Site.PathOf(Folder));
            // Spaces are removed from the unique name so it can be used as a file name.
            string old = Site.Unique("cu").Replace(" ", "") + ".doc";
            File.WriteAllText(Site.PathOf(Folder + old), "old");
            long id = Insert(title, old);
            var admin = Browser.Admin();
            Assert.Contains("value=\"" + title + "\"", admin.Get("/DownloadFile/Edit/" + id));

            var files = new Dictionary<string, byte[]> { { "moi.doc", Encoding.ASCII.GetBytes("new") } };
            // Posting FileID with a new FFile replaces the stored file. The checks below find the
            // old file gone from disk and the new FileURL present.
            var page = admin.PostMultipart("/DownloadFile/Edit/" + id, files, Fields(title + " sửa", "FileID", id.ToString(), "FFile", "@file:moi.doc"));
            Assert.Contains("value=\"" + title + " sửa\"", page);
            Assert.Equal(title + " sửa|admin", Site.Scalar("SELECT Title || '|' || UpdatedBy FROM udv_Files WHERE FileID = @p0", id));
            Assert.False(File.Exists(Site.PathOf(Folder + old)));
            Assert.True(File.Exists(Site.PathOf(Folder + Site.Scalar("SELECT FileURL FROM udv_Files WHERE FileID = @p0", id))));
        }

        [Fact]
        public void AFileOfAnotherKindIsNotStoredAndAFailedSaveIsShown()
        {
            string title = Site.Unique("Văn bản");
            // An .aspx document and a .cshtml cover are not kept. The row is still saved, but
            // without FileURL, FileType or ImageUrl.
            var files = new Dictionary<string, byte[]> { { "trang.aspx", Encoding.ASCII.GetBytes("<%@ Page %>") }, { "bia.cshtml", Encoding.ASCII.GetBytes("@{ }") } };
            Browser.Admin().PostMultipart("/DownloadFile/Add", files, Fields(title, "FFile", "@file:trang.aspx", "FImage", "@file:bia.cshtml"));
            // ifnull maps null to '', so "||" means all three columns are null or empty.
            Assert.Equal("||", Site.Scalar("SELECT ifnull(FileURL, '') || '|' || ifnull(FileType, '') || '|' || ifnull(ImageUrl, '') FROM udv_Files WHERE Title = @p0", title));
            // No file named after the upload exists anywhere under the site folder.
            Assert.Empty(Directory.GetFiles(Site.Folder, "trang_*", SearchOption.AllDirectories));

            // A save that fails (here: a session that has ended) says so on the form it came from.
            var page = new Browser().PostMultipart("/DownloadFile/Add", new Dictionary<string, byte[]>(), Fields(title + " lỗi"));
            Assert.Contains("Không lưu được tài liệu", page);
            // The posted title is written back into the form along with the error.
            Assert.Contains("value=\"" + title + " lỗi\"", page);
            long id = Insert(title + " cũ");
            // An edit from a browser with no session fails the same way, and the row keeps its old
            // title.
            page = new Browser().PostMultipart("/DownloadFile/Edit/" + id, new Dictionary<string, byte[]>(), Fields(title + " sửa", "FileID", id.ToString()));
            Assert.Contains("Không lưu được tài liệu", page);
            Assert.Equal(title + " cũ", Site.Scalar("SELECT Title FROM udv_Files WHERE FileID = @p0", id));
        }

        [Fact]
        public void ADeletedDocumentIsKeptButHidden()
        {
            string title = Site.Unique("Văn bản");
            long id = Insert(title);
            var admin = Browser.Admin();
            string list = "/DownloadFile/Index?Search=" + Uri.EscapeDataString(title);
            Assert.Contains("href=\"/DownloadFile/Edit/" + id + "\">" + title, admin.Get(list));

            admin.Post("/DownloadFile/Delete", "chkId", id.ToString());
            Assert.Equal("/DownloadFile", admin.Address);
            // The row is kept with IsRemove false, and the list no longer links to it.
            Assert.Equal(false, Site.Scalar("SELECT IsRemove FROM udv_Files WHERE FileID = @p0", id));
            Assert.DoesNotContain("/DownloadFile/Edit/" + id + "\"", admin.Get(list));
        }

        [Fact]
        public void ADocumentWithNoOrderOpensWithItsUpdateDate()
        {
            string title = Site.Unique("Văn bản");
            long id = Insert(title);
            // With DisplayOrder null, the edit page still opens and shows the updater and the date
            // as dd/MM/yyyy HH:mm, e.g. 2026-01-05 10:30:00 shows as 05/01/2026 10:30.
            Site.Exec("UPDATE udv_Files SET DisplayOrder = NULL, UpdatedDate = '2026-01-05 10:30:00', UpdatedBy = 'admin' WHERE FileID = @p0", id);
            Assert.Contains("cập nhật bởi admin, ngày 05/01/2026 10:30", Browser.Admin().Get("/DownloadFile/Edit/" + id));
            Assert.Contains("<h1>" + title + "</h1>", new Browser().Get("/Home/DetailFile/" + id));
        }

        [Fact]
        public void TheSecondPageKeepsThePageSize()
        {
            string prefix = Site.Unique("Trang");
            // With Count=2, three rows fill two pages: page 2 shows suffix 2 but not suffix 1.
            for (int i = 0; i < 3; i++)
                Insert(prefix + " " + i);
            var admin = Browser.Admin();
            string search = "?Search=" + Uri.EscapeDataString(prefix);
            // The page-2 link carries Count, so the page size is kept across pages.
            Assert.Contains("href=\"/DownloadFile/Index/2?Search=" + prefix + "&Count=2\"", admin.Get("/DownloadFile/Index" + search + "&Count=2"));
            var page = admin.Get("/DownloadFile/Index/2" + search + "&Count=2");
            Assert.Contains(prefix + " 2", page);
            Assert.DoesNotContain(prefix + " 1", page);
        }

        [Fact]
        public void ThePhotoPagesAskForSignIn()
        {
            var visitor = new Browser();
            visitor.Get("/Photos/Index");
            // A visitor who has not signed in ends up on the admin login page.
            Assert.StartsWith("/Admin/Login", visitor.Address);
        }
    }
}
