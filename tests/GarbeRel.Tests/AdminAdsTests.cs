/*
 * Runs the admin advertising pages end to end. Each test drives a Browser through the forms, then
 * checks rows with Site.Scalar and stored files under UserUpload/Advertisings. A new picture goes
 * in two posts: an UploadImage command stores the file and echoes its name back in the hidden
 * tenFileLuu field, then a save command sends that name back. InsertAd puts ads in directly when a
 * test only needs existing rows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminAdsTests
    {
        /// <summary>
        /// Today moved by the given number of days, with a two-digit day, a two-digit month and a
        /// four-digit year, the shape the ad form's date fields accept. The invariant culture keeps
        /// the separator a slash on any machine.
        /// </summary>
        static string Day(int days) { return DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); }

        static string PostJpeg(Browser browser, string path, string fileName, params string[] fields)
        {
            return PostFile(browser, path, fileName, Site.Image(fileName), fields);
        }

        static string PostFile(Browser browser, string path, string fileName, byte[] bytes, params string[] fields)
        {
            var files = new System.Collections.Generic.Dictionary<string, byte[]> { { fileName, bytes } };
            var all = new string[fields.Length + 2];
            fields.CopyTo(all, 0);
            all[fields.Length] = "file";
            all[fields.Length + 1] = "@file:" + fileName;
            var page = browser.PostMultipart(path, files, all);
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            return page;
        }

        /// <summary>
        /// Pairs for a complete, valid ad form, dated from yesterday to thirty days on. The tests
        /// expect an ad saved from them to have Position 6 and AdvWidth 200, whatever it had
        /// before.
        /// </summary>
        static string[] AdFields(string name, string cate, params string[] more)
        {
            var fields = new[] { "CustomerName", "Khách " + name, "Email", "kh@example.com", "Address", "Hà Nội", "Phone", "0123", "Fax", "",
                "AdvName", name, "AdvName_en", name + " en", "cmbLoaiQuangCao", "1", "IsFlash", "false", "maDanhMucId", "6",
                "dropdownDanhMuc", cate, "AdvWidth", "200", "AdvHeight", "100", "DisplayOrder", "1", "AdvLink", "http://example.com/",
                "IsActive", "true", "ngayDang", Day(-1), "ngayHetHan", Day(30) };
            // The extra pairs go after the fixed ones. A name that is already present is sent
            // twice, not replaced, which is why tests change a value in place through
            // Array.IndexOf.
            var all = new string[fields.Length + more.Length];
            fields.CopyTo(all, 0);
            more.CopyTo(all, fields.Length);
            return all;
        }

        /// <summary>
        /// Inserts the row straight into the table, bypassing the form, and returns what the tests
        /// use as the new AdvID. The release and expire dates span today, so the ad counts as
        /// current; the expire date shows up on the edit form.
        /// </summary>
        static long InsertAd(string name, int position)
        {
            return Site.Exec("INSERT INTO udv_Advertise (AdvName, CustomerName, Email, Position, CateID, IsFlash, IsActive, AdvURL, DisplayOrder, ReleaseDate, ExpireDate, AddedBy) " +
                "VALUES (@p0, 'Khách', 'a@b.c', @p1, 0, 0, 1, 'old.jpg', 1, '2020-01-01 00:00:00', '2099-01-01 00:00:00', 'admin')", name, position);
        }

        [Fact]
        public void AnAdIsUploadedThenSavedAndListed()
        {
            // A top category as the Category page stores it, with ParentID 0.
            string cateTitle = Site.Unique("Danh mục QC");
            // ParentID 0 makes it top level and Remove 1 keeps it live, so the form's category
            // list offers it.
            long cate = Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove) VALUES (@p0, 0, 1, 1)", cateTitle);
            var admin = Browser.Admin();
            var form = admin.Get("/Advertisings/AddNewAdvertising");
            Assert.Contains("<option value=\"" + cate + "\" >" + cateTitle + "</option>", form);
            Assert.Contains("Chân trang", form);

            string name = Site.Unique("Quảng cáo");
            // A file that is not a picture is not stored, whatever its name says.
            var page = PostFile(admin, "/Advertisings/AddNewAdvertising", "notes.jpg", Encoding.UTF8.GetBytes("not a picture"), AdFields(name, cate.ToString(), "Command", "UploadImage"));
            Assert.Contains("name=\"tenFileLuu\" value=\"\"", page);
            page = PostJpeg(admin, "/Advertisings/AddNewAdvertising", "banner.jpg", AdFields(name, cate.ToString(), "Command", "UploadImage"));
            // Captures the stored name from the hidden field. It keeps the uploaded base name
            // followed by an underscore, and the file must now exist on disk.
            string stored = Regex.Match(page, "name=\"tenFileLuu\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("banner_", stored);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Advertisings/" + stored)));
            Assert.Contains("value=\"Khách " + name + "\"", page);

            // The save sends the stored name back. Success redirects to the list at /Advertisings.
            page = admin.Post("/Advertisings/AddNewAdvertising", AdFields(name, cate.ToString(), "tenFileLuu", stored, "Command", "Lưu"));
            Assert.Equal("/Advertisings", admin.Address);
            Assert.Contains(name, page);
            Assert.Equal(stored, Site.Scalar("SELECT AdvURL FROM udv_Advertise WHERE AdvName = @p0 AND Position = 6 AND CateID = @p1 AND IsActive = 1", name, cate));
            // Compares only the date part, so the time of day stored with ExpireDate does not
            // matter.
            Assert.Equal(DateTime.Today.AddDays(30), DateTime.Parse(Site.Scalar("SELECT ExpireDate FROM udv_Advertise WHERE AdvName = @p0", name).ToString()).Date);

            // Position 6 is the public footer's.
            var visitor = new Browser();
            // A signed-out visitor sees the footer ad's image on the download page, with the ad
            // name as its alt text.
            Assert.Contains("/UserUpload/Advertisings/" + stored + "\" alt=\"" + name + "\"", visitor.Get("/Home/DownloadTaiLieu"));
        }

        [Fact]
        public void AnEmptyDateSavesNothingAndShowsTheFormAgain()
        {
            var admin = Browser.Admin();
            admin.Get("/Advertisings/AddNewAdvertising");
            string name = Site.Unique("Quảng cáo");
            var fields = AdFields(name, "0", "Command", "Lưu");
            // IndexOf finds the name, so +1 is its value. Only the release date is blanked, and
            // the form must come back with nothing inserted.
            fields[Array.IndexOf(fields, "ngayDang") + 1] = "";
            var page = admin.Post("/Advertisings/AddNewAdvertising", fields);
            Assert.Equal(HttpStatusCode.OK, admin.Status);
            Assert.Contains("name=\"dropdownDanhMuc\"", page);
            // 0L because the count comes back as a long; an int 0 boxed as object would not be
            // equal to it.
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_Advertise WHERE AdvName = @p0", name));
        }

        // The stored file stays until the save that replaces it, and the save goes to the ad whose
        // form it is, even when another ad was opened since.
        [Fact]
        public void AnAdIsOpenedAndItsChangesSaved()
        {
            string name = Site.Unique("Quảng cáo"), old = Site.Unique("cu") + ".jpg";
            // Two ads in slot 3, so the test can open the second one between the upload and the
            // save.
            long id = InsertAd(name, 3), other = InsertAd(name + " khác", 3);
            Site.Exec("UPDATE udv_Advertise SET AdvURL = @p0 WHERE AdvID = @p1", old, id);
            string oldPath = Site.PathOf("UserUpload/Advertisings/" + old);
            Directory.CreateDirectory(Path.GetDirectoryName(oldPath));
            // A real old file, so the test can check that it stays through the upload and goes
            // after the save.
            File.WriteAllBytes(oldPath, Site.Image(old));
            var admin = Browser.Admin();
            var page = admin.Get("/Advertisings/DetailsAdvertising/" + id);
            Assert.Contains("value=\"" + name + "\"", page);
            Assert.Contains("<option value=\"3\" selected=selected>", page);
            Assert.Contains("value=\"01/01/2099\"", page);

            // The old name is still in tenFileLuu while the new file is uploaded; only the echoed
            // name changes.
            page = PostJpeg(admin, "/Advertisings/DetailsAdvertising/" + id, "moi.jpg", AdFields(name, "0", "tenFileLuu", old, "Command", "UploadImage"));
            string stored = Regex.Match(page, "name=\"tenFileLuu\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith("moi_", stored);
            Assert.True(File.Exists(Site.PathOf("UserUpload/Advertisings/" + stored)));
            Assert.True(File.Exists(oldPath));

            // Opening another ad must not redirect the later post, which names id in its URL.
            admin.Get("/Advertisings/DetailsAdvertising/" + other);
            string renamed = name + " mới";
            // A date not in dd/MM/yyyy saves nothing and the form says so.
            var badDate = AdFields(renamed, "0", "tenFileLuu", stored, "Command", "Lưu");
            // A day and month without leading zeros do not fit dd/MM/yyyy, so the save is refused
            // and the name in the table stays unchanged.
            badDate[Array.IndexOf(badDate, "ngayDang") + 1] = "5/3/2026";
            Assert.Contains("Không lưu được quảng cáo", admin.Post("/Advertisings/DetailsAdvertising/" + id, badDate));
            Assert.Equal(name, Site.Scalar("SELECT AdvName FROM udv_Advertise WHERE AdvID = @p0", id));
            admin.Post("/Advertisings/DetailsAdvertising/" + id, AdFields(renamed, "0", "tenFileLuu", stored, "Command", "Lưu"));
            Assert.Equal("/Advertisings", admin.Address);
            // One row must match every value at once: the new name, the slot and width from the
            // form, the uploaded file, and AddedDate still null as InsertAd left it.
            Assert.Equal(1L, Site.Scalar("SELECT COUNT(*) FROM udv_Advertise WHERE AdvID = @p0 AND AdvName = @p1 AND Position = 6 AND AdvWidth = 200 AND AdvURL = @p2 AND AddedDate IS NULL", id, renamed, stored));
            Assert.Equal(name + " khác", Site.Scalar("SELECT AdvName FROM udv_Advertise WHERE AdvID = @p0", other));
            // The save that switches to the new file deletes the old one.
            Assert.False(File.Exists(oldPath));
        }

        [Fact]
        public void TheListIsSearchedByPositionAndCheckedAdsDeleted()
        {
            string name = Site.Unique("Quảng cáo");
            long footer = InsertAd(name + " chân", 6), left = InsertAd(name + " trái", 2);
            var admin = Browser.Admin();
            // Searching by the slot's name finds the footer ad but not the left one.
            var page = admin.Get("/Advertisings/Index?Search=" + Uri.EscapeDataString("Chân trang"));
            Assert.Contains(name + " chân", page);
            Assert.DoesNotContain(name + " trái", page);

            // One chkId pair per ticked box. Both rows must be gone from the table, not merely
            // flagged.
            admin.Post("/Advertisings/Delete", "chkId", footer.ToString(), "chkId", left.ToString());
            Assert.Equal("/Advertisings", admin.Address);
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_Advertise WHERE AdvID IN (@p0, @p1)", footer, left));
        }
    }
}
