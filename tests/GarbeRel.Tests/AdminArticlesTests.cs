/*
 * Runs the admin article pages end to end, with direct SQL helpers for setup and checks. Category
 * and Article insert rows, Field reads one column back, and Hidden pulls a form field's value out
 * of a page. Covers and album photos go through an upload post before the saving post, which the
 * tests follow by posting the same field list twice with FieldList.With. Several tests also open
 * the public pages to confirm what a visitor sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminArticlesTests
    {
        /// <summary>
        /// Remove 1 keeps the category live and PagingSize 10 sets its list size. Returns the new
        /// CateID.
        /// </summary>
        internal static long Category(string title, long parent)
        {
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder, PagingSize, AddedDate) VALUES (@p0, @p1, 1, 1, 1, 10, '2026-01-01 00:00:00')", title, parent);
        }

        internal static long Article(string title, long cate, bool approved)
        {
            long author = Site.Exec("INSERT INTO udv_Author (AuthorName) VALUES (@p0)", Site.Unique("Tác giả"));
            return Site.Exec("INSERT INTO udv_Articles (Title, Abstract, Body, CateID, StatusID, IsApproved, AddedDate, ReleaseDate, TotalRating, ViewCount, AddedBy) " +
                "VALUES (@p0, @p0, @p0, @p1, 1, @p2, '2026-01-02 08:00:00', '2026-01-02 08:00:00', 7, 9, @p3)", title, cate, approved ? 1 : 0, author);
        }

        /// <summary>
        /// The column name goes into the SQL text as it is, so pass only the fixed column names
        /// used here.
        /// </summary>
        static object Field(string column, long article)
        {
            return Site.Scalar("SELECT " + column + " FROM udv_Articles WHERE ArticleID = @p0", article);
        }

        /// <summary>
        /// The name attribute must come before value within the same tag. When nothing matches, the
        /// empty capture gives "".
        /// </summary>
        static string Hidden(string page, string name)
        {
            return Regex.Match(page, "name=\"" + name + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void ArticlesAreListedSearchedAndPaged()
        {
            long cate = Category(Site.Unique("Mục"), 0);
            string alpha = Site.Unique("Alpha"), beta = Site.Unique("Beta");
            Article(alpha, cate, false);
            Article(beta, cate, true);
            var browser = Browser.Admin();

            // The title search must return the matching article and leave out the other one in the
            // same category.
            var page = browser.Get("/Articles/Index?Search=" + Uri.EscapeDataString(alpha));
            Assert.Contains(alpha, page);
            Assert.DoesNotContain(beta, page);

            // Count=1 makes pages of one row. The test expects beta alone on the first page and
            // alpha on the second.
            page = browser.Get("/Articles/Index?CateID=" + cate + "&Count=1");
            Assert.Contains(beta, page);
            Assert.DoesNotContain(alpha, page);
            // The paging link repeats every filter in a fixed order, the empty ones included, so
            // the next page keeps the category and the page size.
            Assert.Contains("href=\"/Articles/Index/2?Search=&CateID=" + cate + "&Writer=&DateRelease=&Count=1\"", page);
            Assert.Contains(alpha, browser.Get("/Articles/Index/2?Search=&CateID=" + cate + "&Writer=&DateRelease=&Count=1"));
        }

        [Fact]
        public void AnArticleIsCreatedWithItsCoverAndItsAuthorFromTheList()
        {
            long cate = Category(Site.Unique("Mục"), 0);
            string author = Site.Unique("Tác giả"), title = Site.Unique("Bài mới");
            long authorId = Site.Exec("INSERT INTO udv_Author (AuthorName) VALUES (@p0)", author);
            var browser = Browser.Admin();
            Assert.Contains("name=\"ddlCate\"", browser.Get("/Articles/AddNewArticles"));
            // GetTacGia answers with the author's name as a quoted JSON string.
            Assert.Equal("\"" + author + "\"", browser.Post("/Articles/GetTacGia/" + authorId));

            var fields = new List<string> { "AuthorId", authorId.ToString(), "Name", author, "Title", title, "Abstract", "Tóm tắt", "Body", "<p>Nội dung</p>",
                "ddlCate", cate.ToString(), "ngayDang", "05/11/2026", "ngayHetHan", "05/12/2026", "DisplayOrder", "2", "IsApproved", "true", "IsApproved", "false" };
            // The UploadImage command stores the cover and shows the form again, with the typed
            // fields still in it.
            var page = browser.PostMultipart("/Articles/AddNewArticles", new Dictionary<string, byte[]> { { "cover.jpg", Site.Image("cover.jpg") } },
                fields.With("file", "@file:cover.jpg", "Command", "UploadImage"));
            string cover = Hidden(page, "tenFileLuu");
            // The stored name is the original base name, an underscore, 14 digits and the original
            // extension.
            Assert.Matches(@"^cover_\d{14}\.jpg$", cover);
            Assert.Contains("value=\"" + title + "\"", page);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Articles/" + cover)));

            // Posting the same fields with tenFileLuu and no Command saves the article, then
            // redirects to its album page.
            browser.Post("/Articles/AddNewArticles", fields.With("tenFileLuu", cover));
            long id = (long)Site.Scalar("SELECT ArticleID FROM udv_Articles WHERE Title = @p0", title);
            Assert.Equal("/Articles/AddAblumArticles/" + id, browser.Address);
            Assert.Equal(cate, Field("CateID", id));
            Assert.Equal(cover, Field("ImageUrl", id));
            Assert.Equal(authorId, Field("AddedBy", id));
            // ngayDang is read day first, so the first two digits give the day and the next two
            // the month.
            Assert.Equal(new DateTime(2026, 11, 5), Convert.ToDateTime(Field("ReleaseDate", id)));
            Assert.Equal(1L, Field("StatusID", id));
            Assert.True(Convert.ToBoolean(Field("IsApproved", id)));
        }

        [Fact]
        public void ANewAuthorNameAddsTheAuthor()
        {
            string author = Site.Unique("Tác giả mới"), title = Site.Unique("Bài");
            // An empty AuthorId with a new Name creates the author. The article's AddedBy must
            // then equal that author's id.
            Browser.Admin().Post("/Articles/AddNewArticles", "AuthorId", "", "Name", author, "Title", title, "ddlCate", Category(Site.Unique("Mục"), 0).ToString(),
                "ngayDang", "01/02/2026", "ngayHetHan", "01/03/2026", "DisplayOrder", "0", "tenFileLuu", "");
            Assert.Equal(Site.Scalar("SELECT AuthorID FROM udv_Author WHERE AuthorName = @p0", author),
                Site.Scalar("SELECT AddedBy FROM udv_Articles WHERE Title = @p0", title));
        }

        [Fact]
        public void AlbumPhotosAreSavedWithTheirDescriptionsAndShowOnTheArticle()
        {
            string title = Site.Unique("Bài");
            long id = Article(title, Category(Site.Unique("Mục"), 0), true);
            // A photo article, as the article form's "Ảnh" box marks it: its page shows the album.
            Site.Exec("UPDATE udv_Articles SET IsPhoto = 1 WHERE ArticleID = @p0", id);
            var browser = Browser.Admin();
            // The album form carries the article title in a field named Title, and the title is
            // posted back with it.
            string album = Hidden(browser.Get("/Articles/AddAblumArticles/" + id), "Title");
            Assert.Equal(title, album);
            // The middle input is left blank: a browser sends it with an empty file name.
            browser.PostMultipart("/Articles/AddAblumArticles/" + id, new Dictionary<string, byte[]> { { "a.jpg", Site.Image("a.jpg") }, { "\"\"", new byte[0] }, { "b.jpg", Site.Image("b.jpg") } },
                "Title", album, "files", "@file:a.jpg", "txtDescription", "Ảnh một", "files", "@file:\"\"", "txtDescription", "", "files", "@file:b.jpg", "txtDescription", "Ảnh hai");
            Assert.Equal("/Articles", browser.Address);
            Assert.Equal(new List<object> { "Ảnh một", "Ảnh hai" }, Site.Column("SELECT ImageAlt FROM udv_ArticleImages WHERE ArticleID = @p0 ORDER BY ImageID", id));
            var page = new Browser().Get("/Home/Detail/" + id);
            foreach (string image in Site.Column("SELECT ImageUrl FROM udv_ArticleImages WHERE ArticleID = @p0", id))
            {
                // Album photos go in a folder named after the article title, under
                // UserUpload/Articles/Ablum.
                Assert.Contains("src=\"/UserUpload/Articles/Ablum/" + title + "/" + image + "\"", page);
                Assert.True(File.Exists(Site.PathOf("UserUpload/Articles/Ablum/" + title + "/" + image)));
            }
        }

        // The old cover stays until the save that replaces it, and the save goes to the article whose
        // form it is, even when another article was opened since.
        [Fact]
        public void AnArticleIsEditedWithANewCover()
        {
            long cate = Category(Site.Unique("Mục"), 0), id = Article(Site.Unique("Bài"), cate, false), other = Article(Site.Unique("Bài khác"), cate, false);
            string title = Site.Unique("Bài sửa"), old = Site.Unique("cu") + ".png", oldPath = Site.PathOf("UserUpload/Articles/" + old);
            Site.Exec("UPDATE udv_Articles SET ImageUrl = @p0 WHERE ArticleID = @p1", old, id);
            Directory.CreateDirectory(Path.GetDirectoryName(oldPath));
            File.WriteAllBytes(oldPath, Site.Image(old));
            var browser = Browser.Admin();
            var page = browser.Get("/Articles/DetailsArticles/" + id);
            // The edit form carries the rating in a hidden field, which the later posts send back
            // unchanged.
            Assert.Equal("7", Hidden(page, "TotalRating"));
            var fields = new List<string> { "Title", title, "Abstract", "A", "Body", "B", "ddlCate", cate.ToString(), "ngayDang", "03/04/2026", "ngayHetHan", "03/05/2026",
                "DisplayOrder", "1", "TotalRating", "7", "ViewCount", "9", "IsTop", "true", "IsTop", "false" };

            // The upload changes only the echoed name: the table still has the old cover, and the
            // old file stays on disk.
            page = browser.PostMultipart("/Articles/DetailsArticles/" + id, new Dictionary<string, byte[]> { { "new.png", Site.Image("new.png") } },
                fields.With("tenFileLuu", old, "file", "@file:new.png", "Command", "UploadImage"));
            string cover = Hidden(page, "tenFileLuu");
            Assert.Matches(@"^new_\d{14}\.png$", cover);
            Assert.Equal(old, Field("ImageUrl", id));
            Assert.True(File.Exists(oldPath));

            // Opening another article must not redirect the save, which names id in its URL.
            browser.Get("/Articles/DetailsArticles/" + other);
            browser.Post("/Articles/DetailsArticles/" + id, fields.With("tenFileLuu", cover, "Command", "Cập nhật bài viết"));
            Assert.Equal("/Articles/DetailsArticles/" + id, browser.Address);
            Assert.Equal(title, Field("Title", id));
            Assert.Equal(cover, Field("ImageUrl", id));
            Assert.Equal(new DateTime(2026, 4, 3), Convert.ToDateTime(Field("ReleaseDate", id)));
            // 9L because the value comes back as a long, the same value Article stored and the
            // form sent.
            Assert.Equal(9L, Field("ViewCount", id));
            Assert.Equal("admin", Field("UpdatedBy", id));
            Assert.True(Convert.ToBoolean(Field("IsTop", id)));
            // The edit must keep the AddedDate that Article inserted.
            Assert.Equal(new DateTime(2026, 1, 2, 8, 0, 0), Convert.ToDateTime(Field("AddedDate", id)));
            // The save that switches to the new cover deletes the old file.
            Assert.False(File.Exists(oldPath));
            Assert.StartsWith("Bài khác", (string)Field("Title", other));
        }

        [Fact]
        public void TickedArticlesAreDeleted()
        {
            long cate = Category(Site.Unique("Mục"), 0);
            string gone = Site.Unique("Xóa"), kept = Site.Unique("Giữ");
            long goneId = Article(gone, cate, true);
            Article(kept, cate, true);
            var browser = Browser.Admin();
            // Only a post from the list's own form, which carries its token, deletes.
            browser.Post("/Articles/Delete", "chkId", goneId.ToString());
            Assert.Equal(1L, Field("StatusID", goneId));
            // The token is read from the list page's hidden input and sent with the same ticked
            // id.
            string token = Hidden(browser.Get("/Articles/Index?CateID=" + cate), "__RequestVerificationToken");
            browser.Post("/Articles/Delete", "__RequestVerificationToken", token, "chkId", goneId.ToString());
            // Deleting only sets StatusID to 0, and the list then hides the article.
            Assert.Equal(0L, Field("StatusID", goneId));
            var page = browser.Get("/Articles/Index?CateID=" + cate);
            Assert.Contains(kept, page);
            Assert.DoesNotContain(gone, page);
        }

        // Approved posts one ArticleID and one Active a row, in the same order.
        [Fact]
        public void ApprovalIsSetRowByRow()
        {
            long cate = Category(Site.Unique("Mục"), 0), waiting = Article(Site.Unique("Chờ"), cate, false), shown = Article(Site.Unique("Đăng"), cate, true);
            var browser = Browser.Admin();
            var page = browser.Get("/Articles/Approved?CateID=" + cate);
            Assert.Contains("name=\"ArticleID\" value=\"" + waiting + "\"", page);
            // ArticleID and Active pairs are bound by position, so the first Active applies to the
            // first ArticleID.
            browser.Post("/Articles/Approved", "ArticleID", waiting.ToString(), "Active", "true", "ArticleID", shown.ToString(), "Active", "false");
            Assert.Equal("/Articles/Approved", browser.Address);
            Assert.True(Convert.ToBoolean(Field("IsApproved", waiting)));
            Assert.False(Convert.ToBoolean(Field("IsApproved", shown)));

            // The public category list must show the newly approved article and hide the one just
            // unapproved.
            page = new Browser().Get("/Home/ListPageDetail/" + cate);
            Assert.Contains(Field("Title", waiting).ToString(), page);
            Assert.DoesNotContain(Field("Title", shown).ToString(), page);
        }
    }

    static class FieldList
    {
        /// <summary>
        /// Returns a new array and leaves the list unchanged, so one base field list can serve both
        /// the upload post and the save post.
        /// </summary>
        public static string[] With(this List<string> fields, params string[] more)
        {
            var all = new List<string>(fields);
            all.AddRange(more);
            return all.ToArray();
        }
    }
}
