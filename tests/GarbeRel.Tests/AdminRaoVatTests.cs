/*
 * Checks the moderation of classified ads that visitors post: the admin list filtered by day,
 * category and title, soft deletion, and editing that approves an ad for the public list. Ads are
 * inserted directly into udv_RaoVat and are unapproved by default. The public page is read by a
 * browser that has not signed in.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Moderating the classified ads that visitors post (RaoVat).</summary>
    public class AdminRaoVatTests
    {
        /// <summary>
        /// Inserts an ad with fixed abstract and body text; cateId may be null for an ad with no
        /// category, and active defaults to 0, an ad still waiting for approval. IsRemove 1 marks
        /// the ad as not deleted.
        /// </summary>
        internal static long Ad(string title, long? cateId, string added, int active = 0)
        {
            return Site.Exec("INSERT INTO udv_RaoVat (Title, Abstract, Description, CateID, ProvinceID, ImageUrl, AddedDate, IsActive, IsRemove) " +
                "VALUES (@p0, 'Tóm tắt', 'Nội dung', @p1, 1, '', @p2, @p3, 1)", title, cateId, added, active);
        }

        [Fact]
        public void ListFiltersByDayCategoryAndTitleAndDeleteHidesAds()
        {
            var browser = Browser.Admin();
            // A category under parent 471, so it appears among the choices of the ad list's
            // category filter.
            long cate = Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder) VALUES (@p0, 471, 1, 1, 1)", Site.Unique("Mua bán"));
            string word = Site.Unique("Bán xe");
            long match = Ad(word + " đúng", cate, "2093-04-05 10:00:00");
            Ad(word + " khác ngày", cate, "2093-04-06 10:00:00");
            Ad(word + " khác mục", null, "2093-04-05 11:00:00");
            // Time is a day in day/month/year form and matches any hour of that day, so 05/04/2093
            // keeps the 10:00 ad and drops the one dated the 6th.
            var page = browser.Get("/RaoVat/Index?Time=05/04/2093&CateID=" + cate + "&Search=" + Uri.EscapeDataString(word));
            Assert.Contains(word + " đúng", page);
            // The titles of both other ads start with word followed by " khác", so this single
            // check excludes each of them.
            Assert.DoesNotContain(word + " khác", page);
            Assert.Contains("<option selected=\"selected\" value=\"" + cate + "\">", page);
            // Empty Time and CateID parameters drop those filters, so the ad with no category
            // shows up again.
            Assert.Contains(word + " khác mục", browser.Get("/RaoVat/Index?Time=&CateID=&Search=" + Uri.EscapeDataString(word)));

            browser.Post("/RaoVat/Delete", "chkId", match.ToString());
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT IsRemove FROM udv_RaoVat WHERE ID = @p0", match)));
            Assert.DoesNotContain(word + " đúng", browser.Get("/RaoVat/Index?Search=" + Uri.EscapeDataString(word)));
        }

        [Fact]
        public void EditApprovesAnAdForThePublicListAndAnUnapprovedOneIsKeptOff()
        {
            var browser = Browser.Admin();
            // Dated after every ad, so that both are on the first page of the newest.
            long year = (long)Site.Scalar("SELECT COALESCE(MAX(CAST(substr(AddedDate, 1, 4) AS INTEGER)), 2026) + 1 FROM udv_RaoVat");
            long approved = Ad(Site.Unique("Tin duyệt"), null, year + "-01-01 00:00:00");
            long waiting = Ad(Site.Unique("Tin chờ"), null, year + "-01-02 00:00:00");
            Assert.Contains("Tóm tắt</textarea>", browser.Get("/RaoVat/Edit/" + approved));
            string shown = Site.Unique("Đã duyệt"), kept = Site.Unique("Chưa duyệt");
            // The true/false pair for IsActive approves the ad; the HTML body is stored as posted,
            // tags included.
            browser.Post("/RaoVat/Edit", "ID", approved.ToString(), "Title", shown, "Abstract", "Ngắn", "Description", "<p>Dài</p>",
                "IsActive", "true", "IsActive", "false");
            Assert.Equal("/RaoVat", browser.Address);
            Assert.Equal(shown + "|Ngắn|<p>Dài</p>|1", Site.Scalar("SELECT Title || '|' || Abstract || '|' || Description || '|' || IsActive FROM udv_RaoVat WHERE ID = @p0", approved));
            // The other ad is saved unapproved, and the public list below must leave it out.
            browser.Post("/RaoVat/Edit", "ID", waiting.ToString(), "Title", kept, "Abstract", "a", "Description", "d", "IsActive", "false");
            var page = new Browser().Get("/Home/RaoVat");
            Assert.Contains(shown, page);
            Assert.DoesNotContain(kept, page);
        }
    }
}
