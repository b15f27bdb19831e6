/*
 * Exercises the admin power-cut schedule: adding, editing and deleting entries through the forms,
 * and checking what the public schedule page shows. Dates travel as day/month/year text in the
 * txtTime field and are stored as year-month-day at the start of DateCut. Deleting an entry only
 * sets IsRemove to 0, and entries with IsActive 0 are kept off the public page.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>The power-cut schedule (PowerCutSchedule).</summary>
    public class AdminPowerCutTests
    {
        [Fact]
        public void AddSavesTheTypedDayThatTheListsShowWhenShown()
        {
            var browser = Browser.Admin();
            // The add form is prefilled with today's date in the same day/month/year format it
            // reads back.
            Assert.Contains("value=\"" + DateTime.Now.ToString("dd/MM/yyyy") + "\"", browser.Get("/PowerCutSchedule/Add"));
            string text = Site.Unique("Cắt điện");
            // 13/11/2095 is read day first, so it is stored as 2095-11-13; the true/false pair for
            // IsActive saves 1, and a new entry starts with IsRemove 1.
            var page = browser.Post("/PowerCutSchedule/Add", "txtTime", "13/11/2095", "Description", text, "IsActive", "true", "IsActive", "false");
            Assert.Equal("/PowerCutSchedule", browser.Address);
            Assert.Equal("2095-11-13|1|1", Site.Scalar("SELECT substr(DateCut, 1, 10) || '|' || IsActive || '|' || IsRemove FROM udv_PowerCutSchedule WHERE Description = @p0", text));
            Assert.Contains(text, page);
            string hidden = Site.Unique("Lịch ẩn");
            browser.Post("/PowerCutSchedule/Add", "txtTime", "13/11/2095", "Description", hidden, "IsActive", "false");
            // A new Browser has not signed in, so this is the page visitors see.
            page = new Browser().Get("/Home/LichCatDien");
            Assert.Contains(text, page);
            Assert.Contains("13/11/2095", page);
            Assert.DoesNotContain(hidden, page);
        }

        [Fact]
        public void EditUpdatesTheRowAndDeleteHidesIt()
        {
            var browser = Browser.Admin();
            long id = Site.Exec("INSERT INTO udv_PowerCutSchedule (DateCut, Description, IsActive, IsRemove) VALUES ('2094-05-06 00:00:00', 'Cũ', 1, 1)");
            // The edit form shows the stored 2094-05-06 back as 06/05/2094.
            Assert.Contains("value=\"06/05/2094\"", browser.Get("/PowerCutSchedule/Edit/" + id));
            string text = Site.Unique("Đã sửa");
            browser.Post("/PowerCutSchedule/Edit", "Id", id.ToString(), "txtTime", "07/06/2094", "Description", text, "IsActive", "false");
            Assert.Equal("2094-06-07|" + text + "|0", Site.Scalar("SELECT substr(DateCut, 1, 10) || '|' || Description || '|' || IsActive FROM udv_PowerCutSchedule WHERE ScheduleID = @p0", id));

            browser.Post("/PowerCutSchedule/Delete", "chkId", id.ToString());
            Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT IsRemove FROM udv_PowerCutSchedule WHERE ScheduleID = @p0", id)));
            Assert.DoesNotContain(text, browser.Get("/PowerCutSchedule"));
        }

        [Fact]
        public void AnEditWithAnUnreadableDayOrAnUnknownIdIsReportedAsAFailure()
        {
            var browser = Browser.Admin();
            long id = Site.Exec("INSERT INTO udv_PowerCutSchedule (DateCut, Description, IsActive, IsRemove) VALUES ('2094-05-06 00:00:00', 'Cũ', 1, 1)");
            // 31/02/2094 names no real day, so the edit ends in a server error instead of a saved
            // row; an id with no row fails the same way.
            browser.Post("/PowerCutSchedule/Edit", "Id", id.ToString(), "txtTime", "31/02/2094", "Description", "Mới", "IsActive", "true");
            Assert.Equal(System.Net.HttpStatusCode.InternalServerError, browser.Status);
            browser.Post("/PowerCutSchedule/Edit", "Id", "-1", "txtTime", "07/06/2094", "Description", "Mới", "IsActive", "true");
            Assert.Equal(System.Net.HttpStatusCode.InternalServerError, browser.Status);
        }
    }
}
