/*
 * Tests photo albums in udv_CateGalleryImage and their photos in udv_GalleryImage, through the
 * GalleryImage admin pages, the UploadMvc3 uploader and the public album page. Helpers seed
 * categories, albums and photo rows straight into the database and write small files to disk, so
 * each test can start from the state it needs. A saved album redirects to the uploader for that
 * album. Covers are stored under UserUpload/GalleryImages and photos under its Ablum subfolder,
 * and the tests check both the rows and the files. Non-picture uploads and deletes that need the
 * uploader page's request token are covered as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Photo albums (GalleryImage) and their photo uploader (UploadMvc3).</summary>
    public class AdminGalleryTests
    {
        /// <summary>
        /// Maps each name to the bytes Site.Image gives for it, and a repeated name keeps one
        /// entry. The method is internal, so other classes in the test assembly can use it.
        /// </summary>
        internal static Dictionary<string, byte[]> Files(params string[] names)
        {
            var files = new Dictionary<string, byte[]>();
            foreach (var name in names)
                files[name] = Site.Image(name);
            return files;
        }

        /// <summary>
        /// Seeds a live category with a unique title under the given parent and returns the
        /// Site.Exec result as its id.
        /// </summary>
        static long Category(int parent)
        {
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder) VALUES (@p0, @p1, 1, 1, 1)",
                Site.Unique("Mục"), parent);
        }

        /// <summary>
        /// Seeds a live, non-top album released 2026-02-03 and expiring 2026-12-31. A null cateId
        /// leaves it without a category, and cover defaults to an empty ImageUrl.
        /// </summary>
        static long Album(string title, long? cateId = null, string cover = "")
        {
            return Site.Exec("INSERT INTO udv_CateGalleryImage (Title, CateID, ImageUrl, Remove, IsActive, IsTop, DisplayOrder, ReleaseDate, ExpireDate) " +
                "VALUES (@p0, @p1, @p2, 1, 1, 0, 1, '2026-02-03 00:00:00', '2026-12-31 00:00:00')", title, cateId, cover);
        }

        /// <summary>
        /// Seeds one photo row with a file name and title but writes no file, so tests that touch
        /// the disk use NewFile.
        /// </summary>
        static long Photo(long albumId, string file, string title)
        {
            return Site.Exec("INSERT INTO udv_GalleryImage (GalleryID, ImageUrl, Title) VALUES (@p0, @p1, @p2)", albumId, file, title);
        }

        /// <summary>
        /// Builds a unique file name ending in .jpg, with spaces turned into underscores.
        /// </summary>
        internal static string Name(string prefix)
        {
            return Site.Unique(prefix).Replace(' ', '_') + ".jpg";
        }

        /// <summary>
        /// Writes a one-character file "x" and returns its name. The name is appended straight to
        /// folder, so folder must end with a slash.
        /// </summary>
        internal static string NewFile(string folder, string prefix)
        {
            string name = Name(prefix);
            Directory.CreateDirectory(Site.PathOf(folder));
            File.WriteAllText(Site.PathOf(folder + name), "x");
            return name;
        }

        [Fact]
        public void NewAlbumIsSavedWithItsCoverAndGoesToItsUploader()
        {
            var browser = Browser.Admin();
            long cate = Category(482);
            Assert.Contains("name=\"ngayDang\"", browser.Get("/GalleryImage/AddNewGalleryImage"));
            string title = Site.Unique("Album");
            // ngayDang and ngayHetHan are posted as dd/MM/yyyy, so 05/02/2026 is stored as
            // 2026-02-05, as the check below shows.
            var page = browser.PostMultipart("/GalleryImage/AddNewGalleryImage", Files("cover.jpg"),
                "Countries", cate.ToString(), "Title", title, "Description", "Mô tả", "MetaDescription", "md", "MetaKeywords", "mk",
                "DisplayOrder", "3", "ngayDang", "05/02/2026", "ngayHetHan", "31/12/2026", "IsActive", "true", "IsTop", "false", "files", "@file:cover.jpg");
            long id = (long)Site.Scalar("SELECT GalleryID FROM udv_CateGalleryImage WHERE Title = @p0", title);
            // The uploader the save redirects to carries the album id in its hidden idUpload
            // field.
            Assert.Equal("/UploadMvc3?idUpload=" + id, browser.Address);
            Assert.Contains("name=\"idUpload\" value=\"" + id + "\"", page);
            Assert.Equal(cate + "|2026-02-05", Site.Scalar("SELECT CateID || '|' || substr(ReleaseDate, 1, 10) FROM udv_CateGalleryImage WHERE GalleryID = @p0", id));
            string cover = (string)Site.Scalar("SELECT ImageUrl FROM udv_CateGalleryImage WHERE GalleryID = @p0", id);
            Assert.StartsWith("cover_", cover);
            Assert.True(File.Exists(Site.PathOf("UserUpload/GalleryImages/" + cover)));
            // A visitor's Browser sees the album page with its title and cover.
            page = new Browser().Get("/Home/GalleryDetail/" + id);
            Assert.Contains("<h1>" + title + "</h1>", page);
            Assert.Contains("src=\"/UserUpload/GalleryImages/" + cover + "\"", page);
        }

        [Fact]
        public void ListFiltersByTitleAndCategoryAndDeleteHidesAlbums()
        {
            var browser = Browser.Admin();
            long cate = Category(482);
            string word = Site.Unique("Lọc");
            long inCate = Album(word + " một", cate), other = Album(word + " hai");
            // MaDanhMuc filters by category id. When it is empty, the album without a category
            // also matches the search.
            var page = browser.Get("/GalleryImage/Index?Search=" + Uri.EscapeDataString(word) + "&MaDanhMuc=" + cate);
            Assert.Contains(word + " một", page);
            Assert.DoesNotContain(word + " hai", page);
            Assert.Contains(word + " hai", browser.Get("/GalleryImage/Index?Search=" + Uri.EscapeDataString(word) + "&MaDanhMuc="));

            // Several chkId fields delete several albums in one post. Deletion sets Remove to 0
            // and keeps the row.
            browser.Post("/GalleryImage/Delete", "chkId", inCate.ToString(), "chkId", other.ToString());
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT Remove FROM udv_CateGalleryImage WHERE GalleryID = @p0", other)));
            Assert.DoesNotContain(word + " một", browser.Get("/GalleryImage/Index?Search=" + Uri.EscapeDataString(word)));
        }

        [Fact]
        public void EditSavesTheAlbumAndItsPhotoTitlesThenGoesToTheUploader()
        {
            var browser = Browser.Admin();
            long cate = Category(482);
            long id = Album(Site.Unique("Sửa"), null, "old.jpg");
            long photo = Photo(id, "p.jpg", "Tiêu đề cũ");
            // The edit page shows each photo title in an input and the release date 2026-02-03 as
            // 03/02/2026.
            var page = browser.Get("/GalleryImage/DetailsGalleryImage/" + id);
            Assert.Contains("value=\"Tiêu đề cũ\"", page);
            Assert.Contains("value=\"03/02/2026\"", page);
            string title = Site.Unique("Đã sửa");
            // imageId and imageGallery pair each photo with its new title. The new cover upload
            // replaces the stored ImageUrl with a name starting with new_.
            browser.PostMultipart("/GalleryImage/DetailsGalleryImage", Files("new.jpg"),
                "galleryId", id.ToString(), "Countries", cate.ToString(), "Title", title, "Description", "d", "MetaDescription", "", "MetaKeywords", "",
                "DisplayOrder", "2", "IsActive", "true", "IsTop", "true", "ngayDang", "01/03/2026", "ngayHetHan", "01/04/2026",
                "imageId", photo.ToString(), "imageGallery", "Tiêu đề mới", "boSuuTap", "true", "files", "@file:new.jpg");
            Assert.Equal("/UploadMvc3?idUpload=" + id, browser.Address);
            Assert.Equal("Tiêu đề mới", Site.Scalar("SELECT Title FROM udv_GalleryImage WHERE ImageID = @p0", photo));
            Assert.Equal(title, Site.Scalar("SELECT Title FROM udv_CateGalleryImage WHERE GalleryID = @p0 AND CateID = @p1 AND IsTop = 1", id, cate));
            Assert.StartsWith("new_", (string)Site.Scalar("SELECT ImageUrl FROM udv_CateGalleryImage WHERE GalleryID = @p0", id));
        }

        [Fact]
        public void CoverAndPhotoAreRemovedFromTheEditPage()
        {
            var browser = Browser.Admin();
            // Real files are created so the deletes can be seen to remove them from disk.
            string cover = NewFile("UserUpload/GalleryImages/", "cover");
            string file = NewFile("UserUpload/GalleryImages/Ablum/", "photo");
            long id = Album(Site.Unique("Xoá ảnh"), null, cover);
            long photo = Photo(id, file, "t");

            // DeleteImageUrl takes the cover name and the album id, posted as galleryyId. It
            // deletes the file and clears ImageUrl to '', and a second request for the same cover
            // reports failure.
            Assert.Contains("Thành Công", browser.Post("/GalleryImage/DeleteImageUrl", "tenHinh", cover, "galleryyId", id.ToString()));
            Assert.False(File.Exists(Site.PathOf("UserUpload/GalleryImages/" + cover)));
            Assert.Equal("", Site.Scalar("SELECT ImageUrl FROM udv_CateGalleryImage WHERE GalleryID = @p0", id));
            Assert.Contains("Thất bại", browser.Post("/GalleryImage/DeleteImageUrl", "tenHinh", cover, "galleryyId", id.ToString()));

            // DeleteNhanVien removes a photo by imageId, taking away both its file in the Ablum
            // folder and its row.
            Assert.Contains("Thành Công", browser.Post("/GalleryImage/DeleteNhanVien", "imageId", photo.ToString(), "ImageUrl", file));
            Assert.False(File.Exists(Site.PathOf("UserUpload/GalleryImages/Ablum/" + file)));
            Assert.Null(Site.Scalar("SELECT ImageID FROM udv_GalleryImage WHERE ImageID = @p0", photo));
        }

        [Fact]
        public void TwoUploadBatchesInARowBothSaveTheirPhotos()
        {
            var browser = Browser.Admin();
            long id = Album(Site.Unique("Tải"));
            Assert.Contains("name=\"idUpload\" value=\"" + id + "\"", browser.Get("/UploadMvc3/Index?idUpload=" + id));
            string a = Name("a"), b = Name("b"), c = Name("c");
            // files and hdFileName are repeated in the same order, so the n-th title goes with the
            // n-th file. The reply is JSON with a Download url for each file.
            var json = browser.PostMultipart("/UploadMvc3/UploadFiles", Files(a, b),
                "idUpload", id.ToString(), "files", "@file:" + a, "files", "@file:" + b, "hdFileName", "Ảnh A", "hdFileName", "Ảnh B");
            Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
            Assert.Contains("\"url\":\"/UploadMvc3/Download/" + a + "\"", json);
            // A second batch to the same album also saves. The rows come back in ImageID order as
            // a, b, c with titles matching their upload order.
            browser.PostMultipart("/UploadMvc3/UploadFiles", Files(c), "idUpload", id.ToString(), "files", "@file:" + c, "hdFileName", "Ảnh C");
            Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);

            Assert.Equal(new List<object> { a, b, c }, Site.Column("SELECT ImageUrl FROM udv_GalleryImage WHERE GalleryID = @p0 ORDER BY ImageID", id));
            Assert.Equal(new List<object> { "Ảnh A", "Ảnh B", "Ảnh C" }, Site.Column("SELECT Title FROM udv_GalleryImage WHERE GalleryID = @p0 ORDER BY ImageID", id));
            // The stored photos hold exactly the uploaded bytes.
            foreach (var name in new[] { a, b, c })
                Assert.Equal(Site.Image(name), File.ReadAllBytes(Site.PathOf("UserUpload/GalleryImages/Ablum/" + name)));
            var page = new Browser().Get("/Home/GalleryDetail/" + id);
            Assert.Contains("src=\"/UserUpload/GalleryImages/Ablum/" + c + "\"", page);
            Assert.Contains("Ảnh C", page);
        }

        [Fact]
        public void OnlyPicturesAreStoredAsCoversAndPhotos()
        {
            var browser = Browser.Admin();
            // The script name is a unique name with its .jpg ending swapped for .aspx.
            string title = Site.Unique("Album"), script = Name("trang").Replace(".jpg", ".aspx");
            var files = new Dictionary<string, byte[]> { { script, Encoding.ASCII.GetBytes("<%@ Page %>") } };
            browser.PostMultipart("/GalleryImage/AddNewGalleryImage", files, "Countries", Category(482).ToString(), "Title", title,
                "DisplayOrder", "1", "ngayDang", "05/02/2026", "ngayHetHan", "31/12/2026", "IsActive", "true", "IsTop", "false", "files", "@file:" + script);
            // The album is still created, but its ImageUrl is empty because the .aspx cover was
            // refused.
            long id = (long)Site.Scalar("SELECT GalleryID FROM udv_CateGalleryImage WHERE Title = @p0 AND ImageUrl = ''", title);
            browser.PostMultipart("/UploadMvc3/UploadFiles", files, "idUpload", id.ToString(), "files", "@file:" + script, "hdFileName", "Trang");
            // The uploader also keeps no photo row, and no file named after the script exists
            // anywhere under the site folder.
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_GalleryImage WHERE GalleryID = @p0", id));
            Assert.Empty(Directory.GetFiles(Site.Folder, Path.GetFileNameWithoutExtension(script) + "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void DownloadAndDeleteServeTheAlbumFolder()
        {
            var browser = Browser.Admin();
            string file = NewFile("UserUpload/GalleryImages/Ablum/", "dl");
            // Download serves the file from the Ablum folder, with its name in
            // Content-Disposition.
            browser.Get("/UploadMvc3/Download/" + file);
            Assert.Equal("x", Encoding.UTF8.GetString(browser.Bytes));
            Assert.Contains(file, browser.Headers.ContentDisposition.ToString());
            // A link followed, or a post from a visitor, deletes nothing; the uploader page's post does.
            browser.Get("/UploadMvc3/Delete/" + file);
            new Browser().Post("/UploadMvc3/Delete/" + file);
            Assert.True(File.Exists(Site.PathOf("UserUpload/GalleryImages/Ablum/" + file)));
            // The anti-forgery token comes from the hidden __RequestVerificationToken field on an
            // uploader page. Posting it with the delete is what removes the file.
            string token = System.Text.RegularExpressions.Regex.Match(browser.Get("/UploadMvc3/Index?idUpload=1"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            browser.Post("/UploadMvc3/Delete/" + file, "__RequestVerificationToken", token);
            Assert.False(File.Exists(Site.PathOf("UserUpload/GalleryImages/Ablum/" + file)));
            // Once the file is deleted, Download answers 404.
            browser.Get("/UploadMvc3/Download/" + file);
            Assert.Equal(System.Net.HttpStatusCode.NotFound, browser.Status);
        }
    }
}
