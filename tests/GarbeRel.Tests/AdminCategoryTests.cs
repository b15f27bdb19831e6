/*
 * Drives the admin category pages through a signed-in Browser, then checks the udv_Categories rows
 * and uploaded files they leave behind with Site queries. AddCategory seeds rows straight into the
 * database when a test needs an existing category, and titles from Site.Unique let the SQL checks
 * find the row each test made. The tests cover an add with an image, loading a category into the
 * form through its JSON and saving it, a save with nothing loaded, and soft deletion that refuses
 * a parent with children.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminCategoryTests
    {
        /// <summary>
        /// Seeds a live category with IsActive 1, Remove 1 and PagingSize 10, and returns the
        /// Site.Exec result, which the tests use as its CateID.
        /// </summary>
        static long AddCategory(string title, long parent)
        {
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, DisplayOrder, IsActive, Remove, PagingSize, AddedDate) VALUES (@p0, @p1, 1, 1, 1, 10, '2026-01-01 00:00:00')", title, parent);
        }

        [Fact]
        public void CategoryIsAddedUnderItsParentWithItsImage()
        {
            var browser = Browser.Admin();
            Assert.Contains("value=\"Thêm mới\"", browser.Get("/Category"));
            string title = Site.Unique("Cate");
            var files = new Dictionary<string, byte[]> { { "cate.png", Site.Image("cate.png") } };
            // Countries carries the parent id, which is checked as ParentID below. The empty
            // hdCateId together with the add command makes this an insert, and "@file:cate.png"
            // refers to the key of the files map.
            var page = browser.PostMultipart("/Category/Index", files, "hdCateId", "", "Countries", "471", "Title", title, "Description", "Mô tả",
                "ImageAlt", "Ảnh", "DisplayOrder", "5", "PagingSize", "15", "IsActive", "true", "file", "@file:cate.png", "Command", "Thêm mới");
            Assert.Equal("/Category", browser.Address);
            Assert.Contains(title, page);
            // Remove = 1 is the live state. The delete test shows that a delete turns it to 0.
            Assert.Equal(471L, Site.Scalar("SELECT ParentID FROM udv_Categories WHERE Title = @p0 AND PagingSize = 15 AND IsActive = 1 AND Remove = 1", title));
            string image = (string)Site.Scalar("SELECT ImageUrl FROM udv_Categories WHERE Title = @p0", title);
            Assert.StartsWith("cate_", image);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Categories/" + image)));
        }

        [Fact]
        public void CategoryIsLoadedIntoTheFormAndSaved()
        {
            long id = AddCategory(Site.Unique("Cate"), 471);
            var browser = Browser.Admin();
            var json = Regex.Unescape(browser.Post("/Category/GetTitle?cateId=" + id));
            Assert.Contains("\"flag\":471", json);
            Assert.Contains("\"PagingSize\":10", json);
            string title = Site.Unique("Renamed");
            // This save posts no IsActive field and sets Countries to 0. The check below finds
            // IsActive 0 and ParentID 0, so the category is left inactive and moved to the top
            // level.
            browser.PostMultipart("/Category/Index", new Dictionary<string, byte[]>(), "hdCateId", id.ToString(), "Countries", "0", "Title", title,
                "Description", "", "ImageAlt", "", "DisplayOrder", "2", "PagingSize", "20", "Command", "Lưu");
            Assert.Equal(title, Site.Scalar("SELECT Title FROM udv_Categories WHERE CateID = @p0 AND ParentID = 0 AND PagingSize = 20 AND IsActive = 0", id));

            // "Lưu" with no category loaded saves nothing and says so, under the tree.
            var page = browser.PostMultipart("/Category/Index", new Dictionary<string, byte[]>(), "hdCateId", "", "Countries", "0", "Title", Site.Unique("Cate"),
                "DisplayOrder", "0", "PagingSize", "10", "Command", "Lưu");
            Assert.Contains("Không lưu được chuyên mục", page);
            Assert.Contains(title, page);
        }

        [Fact]
        public void ParentWithChildrenIsNotDeletedAndItsListsAnswerAjax()
        {
            string parentTitle = Site.Unique("Parent"), childTitle = Site.Unique("Child");
            long parent = AddCategory(parentTitle, 0), child = AddCategory(childTitle, parent);
            var browser = Browser.Admin();
            Assert.Contains(childTitle, browser.Get("/Category/StateList?ID=" + parent + "&X-Requested-With=XMLHttpRequest"));
            Assert.Contains(parentTitle, browser.Get("/Category/CountryList?X-Requested-With=XMLHttpRequest"));

            // A parent that still has a live child answers an empty JSON string and keeps Remove =
            // 1.
            Assert.Equal("\"\"", browser.Post("/Category/Delete?cateId=" + parent));
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_Categories WHERE CateID = @p0 AND Remove = 1", parent));
            // The child has no children, so its delete answers a success message and sets Remove
            // to 0 without removing the row.
            Assert.Equal("Thành công", Regex.Unescape(browser.Post("/Category/Delete?cateId=" + child)).Trim('"'));
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_Categories WHERE CateID = @p0 AND Remove = 0", child));
            // Once its only child is removed, the parent deletes the same way and drops out of the
            // admin list.
            browser.Post("/Category/Delete?cateId=" + parent);
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_Categories WHERE CateID = @p0 AND Remove = 0", parent));
            Assert.DoesNotContain(parentTitle, browser.Get("/Category"));
        }
    }
}
