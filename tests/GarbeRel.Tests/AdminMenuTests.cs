/*
 * Tests the MenuItem admin page, which builds the site menu from categories. AddCategory seeds
 * categories directly, and AddMenu posts the add form for either a top-level item or a child under
 * its top category. MenuRows counts the live rows for a given category and parent. The tests cover
 * the stored position and order, the JSON lists the form loads, cascading deletion, and the
 * refusal of duplicates.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminMenuTests
    {
        static long AddCategory(string title, long parent)
        {
            // Returns Site.Exec's result as the category id; ParentID 0 makes a top-level
            // category.
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, DisplayOrder, IsActive, Remove, PagingSize) VALUES (@p0, @p1, 1, 1, 1, 10)", title, parent);
        }

        static string AddMenu(Browser browser, long top, long child, string position)
        {
            // Child 0 stores a top-level item with ParentCateId 0. A real child stores CateId =
            // child and ParentCateId = top, which is how the counts below read them.
            return browser.Post("/MenuItem/Index", "CountriesMenuItem", "", "Countries", top.ToString(), "cmbChuyenMucCon", child.ToString(),
                "DisplayOrder", "2", "Position", position, "IsActive", "true", "Command", "Thêm mới");
        }

        static long MenuRows(long cate, long parent)
        {
            // IsRemove = 1 marks a live row, so a deleted item no longer counts.
            return (long)Site.Scalar("SELECT COUNT(*) FROM udv_MenuItem WHERE CateId = @p0 AND ParentCateId = @p1 AND IsRemove = 1", cate, parent);
        }

        [Fact]
        public void MenuItemsAreAddedWithTheirPosition()
        {
            string topTitle = Site.Unique("Top"), childTitle = Site.Unique("Sub");
            long top = AddCategory(topTitle, 0), child = AddCategory(childTitle, top);
            var browser = Browser.Admin();
            Assert.Contains(topTitle, browser.Get("/MenuItem"));
            // Regex.Unescape turns any escaped characters in the GetCategories JSON back into text
            // before the title is matched.
            Assert.Contains(childTitle, Regex.Unescape(browser.Post("/MenuItem/GetCategories?id=" + top)));

            AddMenu(browser, top, 0, "3");
            var page = AddMenu(browser, top, child, "1");
            Assert.Equal("/MenuItem", browser.Address);
            Assert.Contains(childTitle, page);
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_MenuItem WHERE CateId = @p0 AND ParentCateId = 0 AND Positon = 3 AND DisplayOder = 2 AND IsActivce = 1", top));
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_MenuItem WHERE CateId = @p0 AND ParentCateId = @p1 AND Positon = 1", child, top));
            Assert.Contains(topTitle, browser.Get("/MenuItem/CountryList?X-Requested-With=XMLHttpRequest"));
            Assert.Contains(childTitle, browser.Get("/MenuItem/StateList?ID=" + top + "&X-Requested-With=XMLHttpRequest"));
        }

        [Fact]
        public void DeletingATopItemRemovesItsChildren()
        {
            long top = AddCategory(Site.Unique("Top"), 0), child = AddCategory(Site.Unique("Sub"), top);
            var browser = Browser.Admin();
            AddMenu(browser, top, 0, "0");
            AddMenu(browser, top, child, "0");
            long menuId = (long)Site.Scalar("SELECT MenuId FROM udv_MenuItem WHERE CateId = @p0 AND ParentCateId = 0", top);
            // Delete answers with a JSON string, so its quotes are trimmed after unescaping.
            // Deleting the top item must remove its child's row too.
            Assert.Equal("Thành công", Regex.Unescape(browser.Post("/MenuItem/Delete?menuItem=" + menuId)).Trim('"'));
            Assert.Equal(0L, MenuRows(top, 0));
            Assert.Equal(0L, MenuRows(child, top));
        }

        [Fact]
        public void AnEntryAlreadyInTheMenuIsNotAddedTwice()
        {
            long top = AddCategory(Site.Unique("Top"), 0), child = AddCategory(Site.Unique("Sub"), top);
            var browser = Browser.Admin();
            // Posting the same item twice leaves one live row, for top-level and child items
            // alike.
            AddMenu(browser, top, 0, "0");
            AddMenu(browser, top, 0, "0");
            Assert.Equal(1L, MenuRows(top, 0));
            AddMenu(browser, top, child, "0");
            AddMenu(browser, top, child, "0");
            Assert.Equal(1L, MenuRows(child, top));
        }
    }
}
