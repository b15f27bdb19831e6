/*
 * Exercises the GiaDat admin pages for land-price tables: adding, editing, soft deletion, and the
 * year-filtered, paged list, plus the public links and detail page. LandPrice inserts a row
 * straight into udv_LandPrice, so the edit and list tests need no form post. The add test instead
 * goes through the form and reads the row back. Districts come from Site.Unique so each test finds
 * only its own rows.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Land-price tables (GiaDat).</summary>
    public class AdminLandPriceTests
    {
        /// <summary>
        /// Returns Site.Exec's result, which callers treat as the new row's ID. IsRemove = 1 is the
        /// live state that the delete page turns to 0, and active defaults to 1.
        /// </summary>
        internal static long LandPrice(string district, string year, int active = 1)
        {
            return Site.Exec("INSERT INTO udv_LandPrice (District, Title, Decision, Description, Year, IsActive, IsRemove, DisplayOder) " +
                "VALUES (@p0, 'Bảng giá', 'QĐ 1', 'Nội dung', @p1, @p2, 1, 1)", district, year, active);
        }

        [Fact]
        public void AddNewSavesALandPriceThatTheListsAndItsPageShow()
        {
            var browser = Browser.Admin();
            // The add form preselects the current year in its year list.
            Assert.Contains("<option selected=\"selected\">" + DateTime.Now.Year + "</option>", browser.Get("/GiaDat/AddNew"));
            string district = Site.Unique("Quận");
            browser.Post("/GiaDat/AddNew", "District", district, "Title", "Giá đất", "Decision", "QĐ 12/2015",
                "Year", "2003", "Description", "<p>Bảng</p>", "DisplayOder", "4", "IsActive", "true", "IsActive", "false");
            Assert.Equal("/GiaDat", browser.Address);
            // IsActive 1 comes from the true/false checkbox pair, while IsRemove 1 is set by the
            // page rather than by any posted field.
            Assert.Equal("2003|QĐ 12/2015|4|1|1", Site.Scalar(
                "SELECT Year || '|' || Decision || '|' || DisplayOder || '|' || IsActive || '|' || IsRemove FROM udv_LandPrice WHERE District = @p0", district));
            Assert.Contains(district, browser.Get("/GiaDat/Index?Year=2003"));
            long id = (long)Site.Scalar("SELECT ID FROM udv_LandPrice WHERE District = @p0", district);
            // The anonymous home page links the district to its public page by ID, and that page
            // prints the description's HTML unescaped.
            Assert.Contains("href=\"/Home/GiaDat/" + id + "\">" + district + "</a>", new Browser().Get("/"));
            Assert.Contains("<p>Bảng</p>", new Browser().Get("/Home/GiaDat/" + id));
        }

        [Fact]
        public void EditUpdatesTheRowAndDeleteHidesIt()
        {
            var browser = Browser.Admin();
            long id = LandPrice(Site.Unique("Huyện"), "2012");
            var page = browser.Get("/GiaDat/Edit/" + id);
            Assert.Contains("value=\"QĐ 1\"", page);
            Assert.Contains("<option selected=\"selected\">2012</option>", page);
            string district = Site.Unique("Huyện mới");
            // IsActive posted only as false stores 0.
            browser.Post("/GiaDat/Edit", "ID", id.ToString(), "District", district, "Title", "t", "Decision", "QĐ 2",
                "Year", "2013", "Description", "d", "DisplayOder", "2", "IsActive", "false");
            Assert.Equal("2013|QĐ 2|0", Site.Scalar("SELECT Year || '|' || Decision || '|' || IsActive FROM udv_LandPrice WHERE ID = @p0 AND District = @p1", id, district));

            browser.Post("/GiaDat/Delete", "chkId", id.ToString());
            // Delete, posted with the row's chkId, marks the row removed (IsRemove 0), so the list
            // for its year no longer shows it.
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT IsRemove FROM udv_LandPrice WHERE ID = @p0", id)));
            Assert.DoesNotContain(district, browser.Get("/GiaDat/Index?Year=2013"));
        }

        [Fact]
        public void YearFilterListsOnlyThatYearOnEveryPage()
        {
            var browser = Browser.Admin();
            string a = Site.Unique("Năm 1987"), b = Site.Unique("Năm 1988");
            // Eleven rows share one year: the first list page holds ten and links to page 2, which
            // holds the eleventh. A single 1988 row checks that the filter keeps other years out.
            for (int i = 0; i < 11; i++)
                LandPrice(a + " " + i, "1987");
            LandPrice(b, "1988");
            var page = browser.Get("/GiaDat/Index?Year=1987");
            // Splitting on the checkbox markup yields one more piece than there are checkboxes, so
            // 10 rows give 11 pieces.
            Assert.Equal(10, page.Split(new[] { "name=\"chkId\"" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain(b, page);
            Assert.Contains("href=\"/GiaDat/Index/2?Year=1987\"", page);
            page = browser.Get("/GiaDat/Index/2?Year=1987");
            Assert.Equal(1, page.Split(new[] { "name=\"chkId\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains(a, page);
            Assert.Contains(b, browser.Get("/GiaDat/Index?Year=1988"));
        }
    }
}
