/*
 * Exercises the admin pages for video clips: adding a clip with a thumbnail, deleting selected
 * clips, fetching a clip as JSON and editing it, then reading the public video page. Adding and
 * deleting both post to VideoClips/Index and are told apart by the Command value. Video inserts
 * clips with another user as AddedBy, so the tests can see that an edit keeps the adder and
 * records the admin as the one who updated the clip.
 */
using System;
using System.IO;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Video clips (VideoClips).</summary>
    public class AdminVideoTests
    {
        /// <summary>
        /// Inserts an inactive clip that is not on top, with 7 views, a rating of 3, a fixed video
        /// address and an optional thumbnail name.
        /// </summary>
        static long Video(string title, string image = "")
        {
            // Dated after every clip, so that it is among the newest five that Home/Video lists.
            long year = (long)Site.Scalar("SELECT COALESCE(MAX(CAST(substr(AddedDate, 1, 4) AS INTEGER)), 2026) + 1 FROM udv_Videos");
            return Site.Exec("INSERT INTO udv_Videos (Title, FileURL, ImageUrl, Description, DisplayOrder, IsActive, IsTop, TotalViews, TotalRating, AddedBy, AddedDate) " +
                "VALUES (@p0, 'https://www.youtube.com/watch?v=abcDEF123', @p1, 'Mô tả', 1, 0, 0, 7, 3, 'người khác', @p2)", title, image, year + "-01-02 03:04:05");
        }

        [Fact]
        public void AddNewSavesTheClipWithItsThumbnail()
        {
            var browser = Browser.Admin();
            // A category under parent 210 appears as an option in the clip form's Countries list.
            long cate = Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder) VALUES (@p0, 210, 1, 1, 1)", Site.Unique("Phóng sự"));
            Assert.Contains("<option value=\"" + cate + "\">", browser.Get("/VideoClips"));
            string title = Site.Unique("Clip");
            // Command "Thêm mới" chooses adding, Countries carries the category id, and the
            // true/false pair for IsActive saves 1.
            var page = browser.PostMultipart("/VideoClips/Index", AdminGalleryTests.Files("anh.png"),
                "Countries", cate.ToString(), "title", title, "FileURL", "https://youtu.be/xyz", "FileType", "", "FileSize", "",
                "Description", "<p>Mô tả</p>", "MetaDescription", "", "MetaKeywords", "", "DisplayOrder", "5",
                "IsActive", "true", "IsActive", "false", "IsTop", "false", "file", "@file:anh.png", "Command", "Thêm mới");
            Assert.Equal("/VideoClips", browser.Address);
            Assert.Contains(title, page);
            // AddedBy is the name of the signed-in admin.
            Assert.Equal(cate + "|https://youtu.be/xyz|5|1|admin", Site.Scalar(
                "SELECT CateID || '|' || FileURL || '|' || DisplayOrder || '|' || IsActive || '|' || AddedBy FROM udv_Videos WHERE Title = @p0", title));
            string image = (string)Site.Scalar("SELECT ImageUrl FROM udv_Videos WHERE Title = @p0", title);
            Assert.StartsWith("anh_", image);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Videos/Images/" + image)));
        }

        [Fact]
        public void SelectedClipsAreDeleted()
        {
            var browser = Browser.Admin();
            string title = Site.Unique("Xoá clip");
            long id = Video(title);
            // A different Command value on the same action deletes the ticked chkId rows; here the
            // row is gone from the table, not just hidden.
            var page = browser.Post("/VideoClips/Index", "chkId", id.ToString(), "Command", "Xoá các mục đã chọn");
            Assert.Null(Site.Scalar("SELECT VideoID FROM udv_Videos WHERE VideoID = @p0", id));
            Assert.DoesNotContain(title, page);
        }

        [Fact]
        public void GetVideosAnswersTheClipAsJson()
        {
            var browser = Browser.Admin();
            string title = Site.Unique("Xem nhanh");
            // The clip is inactive, yet it is still returned.
            var json = browser.Post("/VideoClips/GetVideos", "videoId", Video(title).ToString());
            Assert.Contains("\"title\":\"" + title + "\"", json);
            Assert.Contains("\"TotalViews\":7", json);
            Assert.Contains("\"AddedBy\":\"người khác\"", json);
            // Properties keep their own casing, such as title and TotalViews, and a field with no
            // value comes back as null.
            Assert.Contains("\"Description_en\":null", json);
            // An id with no clip gives an empty body.
            Assert.Equal("", browser.Post("/VideoClips/GetVideos", "videoId", "-1"));
        }

        [Fact]
        public void EditSavesTheClipWithANewThumbnailThatTheVideoPageShows()
        {
            var browser = Browser.Admin();
            string old = AdminGalleryTests.NewFile("UserUpload/Videos/Images/", "cu");
            long id = Video(Site.Unique("Sửa clip"), old);
            var page = browser.Get("/VideoClips/DetailsVideo/" + id);
            // The embed address is built from the v parameter of the stored address, with autoplay
            // on.
            Assert.Contains("src=\"//www.youtube.com/embed/abcDEF123?autoplay=1\"", page);
            Assert.Contains("Người đăng: người khác", page);
            string title = Site.Unique("Clip đã sửa");
            // The true/false pair gives IsActive 1, and IsTop sent alone as "true" gives 1.
            browser.PostMultipart("/VideoClips/DetailsVideo", AdminGalleryTests.Files("moi.png"),
                "videoId", id.ToString(), "title", title, "FileURL", "https://youtu.be/new", "Description", "d", "DisplayOrder", "9",
                "IsActive", "true", "IsActive", "false", "IsTop", "true", "MetaDescription", "", "MetaKeywords", "", "file", "@file:moi.png");
            Assert.Equal("/VideoClips", browser.Address);
            // AddedBy keeps the seeded value, while UpdatedBy records the admin.
            Assert.Equal(title + "|https://youtu.be/new|9|1|1|người khác|admin", Site.Scalar(
                "SELECT Title || '|' || FileURL || '|' || DisplayOrder || '|' || IsActive || '|' || IsTop || '|' || AddedBy || '|' || UpdatedBy FROM udv_Videos WHERE VideoID = @p0", id));
            string image = (string)Site.Scalar("SELECT ImageUrl FROM udv_Videos WHERE VideoID = @p0", id);
            Assert.StartsWith("moi_", image);
            Assert.Contains("Người cập nhật: admin", browser.Get("/VideoClips/DetailsVideo/" + id));
            // The public page, seen without signing in, links to the clip and shows the new
            // thumbnail.
            page = new Browser().Get("/Home/Video");
            Assert.Contains("href=\"/Home/VideoDetail/" + id + "\"", page);
            Assert.Contains(title, page);
            Assert.Contains("src=\"/UserUpload/Videos/Images/" + image + "\"", page);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Videos/Images/" + image)));
            // The old thumbnail file is removed once the new one replaces it.
            Assert.False(File.Exists(Site.PathOf("UserUpload/Videos/Images/" + old)));
        }
    }
}
