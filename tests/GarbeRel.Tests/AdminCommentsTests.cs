/*
 * Tests the admin moderation pages for four comment tables: article, photo, video and gallery.
 * Each test seeds rows with Insert, drives the list, edit and delete actions through a signed-in
 * Browser, and reads the stored columns back with Row. Row joins columns with SQLite's || so that
 * one compare checks several fields, and it gives null once the row is gone. The level is posted
 * as a capdoN radio value, and the Command field picks between saving with Lưu and going back
 * without saving with Quay lại.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminCommentsTests
    {
        /// <summary>
        /// The table name is joined into the SQL, so callers pass only the fixed table names.
        /// Title, level and approval go in as parameters. Every seeded comment has the same text,
        /// and its level is 0 unless one is given.
        /// </summary>
        static long Insert(string table, string title, bool active, int level = 0)
        {
            return Site.Exec("INSERT INTO " + table + " (Title, Comment, Levels, IsActive, AddedDate, AddedBy) VALUES (@p0, 'Ý kiến gốc', @p1, @p2, '2026-01-02 10:00:00', 'Bạn đọc')", title, level, active);
        }

        /// <summary>
        /// Reads one expression from a row by CommentID. Passing a || concatenation as columns
        /// yields strings such as "text|1|3|admin".
        /// </summary>
        static object Row(string table, long id, string columns)
        {
            return Site.Scalar("SELECT " + columns + " FROM " + table + " WHERE CommentID = @p0", id);
        }

        [Fact]
        public void ArticleCommentsAreListedApprovedAndDeleted()
        {
            string title = Site.Unique("Bài bình luận");
            long id = Insert("udv_ArticleComments", title, false);
            var admin = Browser.Admin();
            // The Search filter narrows the list to this title, so its edit link and the label
            // shown for an inactive comment can be found.
            var page = admin.Get("/Comments/Articles?Search=" + Uri.EscapeDataString(title));
            Assert.Contains("href=\"/Comments/ArticleEdit/" + id + "\">" + title, page);
            Assert.Contains("Chưa duyệt", page);

            page = admin.Get("/Comments/ArticleEdit/" + id);
            Assert.Contains("Tiêu đề: " + title, page);
            Assert.Contains("Ý kiến gốc", page);
            // Level 0 from Insert shows as the checked capdo0 radio.
            Assert.Contains("value=\"capdo0\" checked=checked", page);
            // A photo comment opened since does not take this form's save.
            long photo = Insert("udv_PhotoComments", title, true);
            admin.Get("/Comments/PhotoEdit/" + photo);
            admin.Post("/Comments/ArticleEdit/" + id, "Comment", "Ý kiến đã sửa", "IsActive", "true", "level", "capdo3", "Command", "Lưu");
            Assert.Equal("/Comments/Articles", admin.Address);
            // The save stored the edited text, approval 1, level 3 read from capdo3, and the
            // signed-in user admin as UpdatedBy. The photo row below keeps its seeded text and
            // level 0.
            Assert.Equal("Ý kiến đã sửa|1|3|admin", Row("udv_ArticleComments", id, "Comment || '|' || IsActive || '|' || Levels || '|' || UpdatedBy"));
            Assert.Equal("Ý kiến gốc|0", Row("udv_PhotoComments", photo, "Comment || '|' || Levels"));

            // Delete takes the checked ids as chkId fields and removes the row outright, so Row
            // then finds nothing.
            admin.Post("/Comments/DeleteArticles", "chkId", id.ToString());
            Assert.Null(Row("udv_ArticleComments", id, "CommentID"));
        }

        [Fact]
        public void BackSavesNothingAndAnUnknownLevelKeepsTheStoredOne()
        {
            // Seeded inactive at level 2, so both the back command and the unknown-level save can
            // be seen to leave Levels alone.
            long id = Insert("udv_ArticleComments", Site.Unique("Bài bình luận"), false, 2);
            var admin = Browser.Admin();
            admin.Get("/Comments/ArticleEdit/" + id);
            // With the back command nothing posted is saved, yet the action still redirects to the
            // list.
            admin.Post("/Comments/ArticleEdit/" + id, "Comment", "Không lưu", "IsActive", "true", "level", "capdo5", "Command", "Quay lại");
            Assert.Equal("/Comments/Articles", admin.Address);
            Assert.Equal("Ý kiến gốc|0|2", Row("udv_ArticleComments", id, "Comment || '|' || IsActive || '|' || Levels"));

            // With capdo9 the stored level 2 is kept, while the new text and IsActive false are
            // saved.
            admin.Post("/Comments/ArticleEdit/" + id, "Comment", "Đã lưu", "IsActive", "false", "level", "capdo9", "Command", "Lưu");
            Assert.Equal("Đã lưu|0|2", Row("udv_ArticleComments", id, "Comment || '|' || IsActive || '|' || Levels"));
        }

        [Fact]
        public void PhotoCommentsAreListedEditedAndDeleted()
        {
            string title = Site.Unique("Ảnh bình luận");
            long id = Insert("udv_PhotoComments", title, true);
            var admin = Browser.Admin();
            Assert.Contains("href=\"/Comments/PhotoEdit/" + id + "\">" + title, admin.Get("/Comments/Photos?Search=" + Uri.EscapeDataString(title)));

            Assert.Contains("Ý kiến gốc", admin.Get("/Comments/PhotoEdit/" + id));
            // The photo form posts no IsActive field, so only the text and level 4 from capdo4 are
            // checked.
            admin.Post("/Comments/PhotoEdit/" + id, "Comment", "Ảnh đẹp", "level", "capdo4", "Command", "Lưu");
            Assert.Equal("/Comments/Photos", admin.Address);
            Assert.Equal("Ảnh đẹp|4", Row("udv_PhotoComments", id, "Comment || '|' || Levels"));

            // Photo comments are deleted through /Comments/Delete, while the other lists have
            // their own delete actions.
            admin.Post("/Comments/Delete", "chkId", id.ToString());
            Assert.Null(Row("udv_PhotoComments", id, "CommentID"));
        }

        [Fact]
        public void VideoCommentsKeepTheirApprovalWhenEditedAndAreDeleted()
        {
            string title = Site.Unique("Video bình luận");
            long id = Insert("udv_VideoComments", title, true);
            var admin = Browser.Admin();
            Assert.Contains("href=\"/Comments/VideoEdit/" + id + "\">" + title, admin.Get("/Comments/Videos?Search=" + Uri.EscapeDataString(title)));

            // The form shows the stored approval, so saving it as shown keeps the comment approved.
            Assert.Contains("checked=\"checked\" id=\"IsActive\" name=\"IsActive\"", admin.Get("/Comments/VideoEdit/" + id));
            // IsActive is posted twice, true and then false, the way a checked MVC checkbox posts
            // alongside its hidden field. The stored 1 shows the first, checked value is the one
            // bound.
            admin.Post("/Comments/VideoEdit/" + id, "Comment", "Video hay", "IsActive", "true", "IsActive", "false", "level", "capdo1", "Command", "Lưu");
            Assert.Equal("/Comments/Videos", admin.Address);
            Assert.Equal("Video hay|1|1", Row("udv_VideoComments", id, "Comment || '|' || IsActive || '|' || Levels"));

            admin.Post("/Comments/DeleteVideo", "chkId", id.ToString());
            Assert.Null(Row("udv_VideoComments", id, "CommentID"));
        }

        [Fact]
        public void GalleryCommentsAreListedAndApproved()
        {
            string title = Site.Unique("Album bình luận");
            long id = Insert("udv_CateGalleryImageComment", title, false);
            var admin = Browser.Admin();
            Assert.Contains("href=\"/Comments/GalleryEdit/" + id + "\">" + title, admin.Get("/Comments/Gallery?Search=" + Uri.EscapeDataString(title)));

            Assert.Contains("Ý kiến gốc", admin.Get("/Comments/GalleryEdit/" + id));
            admin.Post("/Comments/GalleryEdit/" + id, "Comment", "Album đẹp", "IsActive", "true", "level", "capdo2", "Command", "Lưu");
            Assert.Equal("/Comments/Gallery", admin.Address);
            // Gallery saves record approval, level 2 from capdo2 and UpdatedBy admin, the same as
            // article saves.
            Assert.Equal("Album đẹp|1|2|admin", Row("udv_CateGalleryImageComment", id, "Comment || '|' || IsActive || '|' || Levels || '|' || UpdatedBy"));
        }

        [Fact]
        public void EachListsSecondPageOpens()
        {
            var admin = Browser.Admin();
            // Each pair holds the list's URL segment and the table that list reads.
            foreach (var list in new[] { new[] { "Articles", "udv_ArticleComments" }, new[] { "Photos", "udv_PhotoComments" }, new[] { "Videos", "udv_VideoComments" }, new[] { "Gallery", "udv_CateGalleryImageComment" } })
            {
                string prefix = Site.Unique("Trang");
                // Two-digit suffixes keep text order the same as number order for 00 to 10. With
                // eleven rows, page 2 holds " 10" but not " 09", as the checks below expect.
                for (int i = 0; i < 11; i++)
                    Insert(list[1], prefix + " " + i.ToString("00"), true);
                string search = "?Search=" + Uri.EscapeDataString(prefix);
                // The first page must link to page 2 and carry the Search term along.
                Assert.Contains("href=\"/Comments/" + list[0] + "/2?Search=" + prefix + "\"", admin.Get("/Comments/" + list[0] + search));
                var page = admin.Get("/Comments/" + list[0] + "/2" + search);
                Assert.Contains(prefix + " 10", page);
                Assert.DoesNotContain(prefix + " 09", page);
            }
        }
    }
}
