/*
 * Covers the photo section, the album page and the video page, and the comments visitors post on
 * them. The Album and Video helpers insert rows; each Video call also makes its own child category
 * under 210 and dates the video a year after the newest. A posted comment must be stored inactive
 * with the page's title. It must go to the ID in the URL it was posted under, even if another
 * video was opened since.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>The photo section, albums and videos with the comments visitors post on them.</summary>
    public class PublicMediaTests
    {
        static long Album(string title)
        {
            // Returns the new album's ID, for its detail URL.
            return Site.Exec("INSERT INTO udv_CateGalleryImage (Title, Description, ImageUrl, DisplayOrder, IsActive, Remove) VALUES (@p0, 'Mô tả album', 'cover.jpg', 1, 1, 1)", title);
        }

        static long Video(string title, string url)
        {
            // Each call makes a new child category, so videos from different tests do not share
            // one.
            long cate = Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove) VALUES (@p0, 210, 1, 1)", Site.Unique("Video con"));
            // Dated a year after every video, so that it is among the newest.
            long year = (long)Site.Scalar("SELECT COALESCE(MAX(CAST(substr(AddedDate, 1, 4) AS INTEGER)), 2000) + 1 FROM udv_Videos");
            // The year comes back from Scalar as a long and is joined into the date text.
            return Site.Exec("INSERT INTO udv_Videos (CateID, FileURL, ImageUrl, Title, Description, AddedDate, IsActive, DisplayOrder) VALUES (@p0, @p1, 'thumb.jpg', @p2, 'Mô tả video', @p3, 1, 1)", cate, url, title, year + "-01-01 00:00:00");
        }

        [Fact]
        public void PhotoSectionListsTheSubSectionsOf482ThreeAPage()
        {
            var titles = new string[4];
            for (int i = 0; i < 4; i++)
                Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove) VALUES (@p0, 482, 1, 1)", titles[i] = Site.Unique("Ảnh con"));
            // Counts every live child of 482, other tests' rows included, since the paging depends
            // on all of them.
            long total = (long)Site.Scalar("SELECT COUNT(*) FROM udv_Categories WHERE ParentID = 482 AND IsActive = 1 AND Remove = 1");
            // Divides by three, rounding up, to get the last page: 7 children give (7 + 2) / 3 =
            // 3.
            long last = (total + 2) / 3;
            var browser = new Browser();

            var first = browser.Get("/Home/Gallery");
            // The live child with the lowest CateID must be on page 1. titles[3], inserted last,
            // is expected on the last page.
            Assert.Contains((string)Site.Scalar("SELECT Title FROM udv_Categories WHERE ParentID = 482 AND IsActive = 1 AND Remove = 1 ORDER BY CateID LIMIT 1"), first);
            Assert.Contains("href=\"/Home/Gallery/2\"", first);
            Assert.DoesNotContain(titles[3], first);
            Assert.Contains(titles[3], browser.Get("/Home/Gallery/" + last));
        }

        [Fact]
        public void AlbumShowsItsImagesAndApprovedCommentsAndStoresANewOneAwaitingApproval()
        {
            string title = Site.Unique("Album");
            long id = Album(title);
            // Two images and two comments, one approved and one not; only the approved comment may
            // be shown.
            Site.Exec("INSERT INTO udv_GalleryImage (GalleryID, ImageUrl, Title, DisplayOrder, IsTop) VALUES (@p0, 'anh-1.jpg', 'Ảnh một', 1, 1)", id);
            Site.Exec("INSERT INTO udv_GalleryImage (GalleryID, ImageUrl, Title, DisplayOrder, IsTop) VALUES (@p0, 'anh-2.jpg', 'Ảnh hai', 2, 0)", id);
            Site.Exec("INSERT INTO udv_CateGalleryImageComment (GalleryID, Comment, AddedBy, IsActive) VALUES (@p0, 'Đẹp quá', 'An', 1)", id);
            Site.Exec("INSERT INTO udv_CateGalleryImageComment (GalleryID, Comment, AddedBy, IsActive) VALUES (@p0, 'Chưa duyệt', 'Bình', 0)", id);
            var browser = new Browser();

            var page = browser.Get("/Home/GalleryDetail/" + id);
            Assert.Contains(title, page);
            Assert.Contains("/UserUpload/GalleryImages/cover.jpg", page);
            // The album images are served from the Ablum folder, as the path is spelled.
            Assert.Contains("/UserUpload/GalleryImages/Ablum/anh-2.jpg", page);
            Assert.Contains("href=\"/Home/GalleryDetail/" + id + "\"", page);
            Assert.Contains("Đẹp quá", page);
            Assert.DoesNotContain("Chưa duyệt", page);

            string comment = Site.Unique("Ý kiến");
            // The comment field here is named txtYkien. The reply shows the album but not the new
            // comment.
            page = browser.Post("/Home/GalleryDetail/" + id, "name", "Cường", "txtYkien", comment, "CaptchaValue", "", "InvisibleCaptchaValue", "");
            Assert.Contains(title, page);
            Assert.DoesNotContain(comment, page);
            // The new comment is stored inactive, with the album title as its Title.
            Assert.False((bool)Site.Scalar("SELECT IsActive FROM udv_CateGalleryImageComment WHERE GalleryID = @p0 AND Comment = @p1 AND AddedBy = 'Cường' AND Title = @p2", id, comment, title));
        }

        [Fact]
        public void AlbumCommentWithNoAlbumViewedStoresNothing()
        {
            var browser = new Browser();
            string comment = Site.Unique("Lạc");
            // The post carries no album ID. It must still answer OK and store no comment.
            browser.Post("/Home/GalleryDetail", "name", "X", "txtYkien", comment);
            Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_CateGalleryImageComment WHERE Comment = @p0", comment));
        }

        [Fact]
        public void VideoPlaysItsYouTubeLinkAndStoresANewCommentAwaitingApproval()
        {
            string title = Site.Unique("Video");
            // A short-form video link; the page must embed the ID after the slash, with autoplay
            // on.
            long id = Video(title, "https://youtu.be/Zyx987_-abc");
            Site.Exec("INSERT INTO udv_VideoComments (VideoID, Comment, AddedBy, IsActive) VALUES (@p0, 'Hay lắm', 'An', 1)", id);
            Site.Exec("INSERT INTO udv_VideoComments (VideoID, Comment, AddedBy, IsActive) VALUES (@p0, 'Chưa duyệt', 'Bình', 0)", id);
            var browser = new Browser();

            var page = browser.Get("/Home/VideoDetail/" + id);
            Assert.Contains(title, page);
            Assert.Contains("src=\"//www.youtube.com/embed/Zyx987_-abc?autoplay=1\"", page);
            Assert.Contains("Hay lắm", page);
            Assert.DoesNotContain("Chưa duyệt", page);

            string comment = Site.Unique("Ý kiến");
            page = browser.Post("/Home/VideoDetail/" + id, "name", "Cường", "txtYKien", comment, "CaptchaValue", "", "InvisibleCaptchaValue", "");
            Assert.Contains(title, page);
            // The stored comment must be inactive and carry the video title.
            Assert.False((bool)Site.Scalar("SELECT IsActive FROM udv_VideoComments WHERE VideoID = @p0 AND Comment = @p1 AND AddedBy = 'Cường' AND Title = @p2", id, comment, title));
        }

        [Fact]
        public void VideoCommentGoesToTheVideoItWasPostedUnderEvenWithAnotherOpenedSince()
        {
            // The file URLs are left empty; only the IDs matter for where the comment goes.
            long first = Video(Site.Unique("Video 1"), ""), second = Video(Site.Unique("Video 2"), "");
            string comment = Site.Unique("Ý kiến");
            var browser = new Browser();
            browser.Get("/Home/VideoDetail/" + first);
            browser.Get("/Home/VideoDetail/" + second);
            // The first video is opened, then the second, and the comment is posted to the first's
            // URL. It must be stored under the first.
            browser.Post("/Home/VideoDetail/" + first, "name", "An", "txtYKien", comment);
            Assert.Equal(first, Site.Scalar("SELECT VideoID FROM udv_VideoComments WHERE Comment = @p0", comment));
        }
    }
}
