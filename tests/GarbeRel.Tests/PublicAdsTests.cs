/*
 * Drives the public classified-ad and job-ad pages through a Browser, putting rows in with
 * Site.Exec and reading stored rows back with Site.Scalar. The list tests date their rows a year
 * after the newest existing ad, using NextYear, so the seeded rows sort first whatever other tests
 * left behind, and then check paging and the detail page. The posting tests send a multipart form
 * with a small PNG, find the saved row by its unique title, and check the landing address, the
 * stored image name and the file on disk. The job test goes on through the admin pages to approve
 * the posted job and then delete it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GarbeRel.Tests
{
    /// <summary>Classified ads and job ads: lists, one ad, posting with an image, and approving a posted job ad.</summary>
    public class PublicAdsTests
    {
        // A 2x2 PNG.
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAYAAABytg0kAAAABGdBTUEAALGPC/xhBQAAAAFzUkdCAK7OHOkAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAAAAtJREFUCJljYEAHAAASAAFv+mO3AAAAAElFTkSuQmCC");

        /// <summary>
        /// Appends the first eight hex characters of a new GUID (the "N" format has no dashes) to
        /// the prefix. Uploaded files then get a base name of their own, which the tests later look
        /// for by prefix in the upload folder.
        /// </summary>
        static string Name(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // A year after every ad of the table, so the test's ads are the newest.
        static int NextYear(string table)
        {
            // Takes the first four characters of every AddedDate as a year and adds one to the
            // largest. On an empty table COALESCE gives 2000, so the result is 2001; if the newest
            // ad is from 2026, the result is 2027.
            return Convert.ToInt32(Site.Scalar("SELECT COALESCE(MAX(CAST(substr(AddedDate, 1, 4) AS INTEGER)), 2000) + 1 FROM " + table));
        }

        static long AdCategory()
        {
            // Gives a test its own active category under parent 471, with a unique title, and
            // returns the new ID that Site.Exec yields.
            return Site.Exec("INSERT INTO udv_Categories (Title, ParentID, IsActive, Remove, DisplayOrder) VALUES (@p0, 471, 1, 1, 1)", Site.Unique("Mua bán"));
        }

        static string PostAd(Browser browser, long cate, string title, string file, byte[] bytes)
        {
            // Sends one file part keyed by the file name, and sets the fImage field to that same
            // name behind an "@file:" prefix. Province 2 is always used, and the call returns the
            // page the browser lands on.
            return browser.PostMultipart("/Home/DangRaoVat", new Dictionary<string, byte[]> { { file, bytes } },
                "Title", title, "Abstract", "Tóm tắt tin", "Description", "Nội dung tin", "ddlCate", cate.ToString(), "ddlProvince", "2", "fImage", "@file:" + file);
        }

        [Fact]
        public void AdsListShowsLiveAdsFiveAPageAndOpensOne()
        {
            // Six live ads dated the 1st to the 6th of January of that year, so titles[5] is the
            // newest and titles[0] the oldest. After the loop, id holds the ID of the last insert,
            // the newest ad.
            var titles = new string[6];
            long id = 0;
            int year = NextYear("udv_RaoVat");
            for (int i = 0; i < 6; i++)
                id = Site.Exec("INSERT INTO udv_RaoVat (Title, Abstract, Description, ImageUrl, AddedDate, IsActive, IsRemove) VALUES (@p0, 'Tóm tắt', 'Chi tiết tin', 'xe.jpg', @p1, 1, 1)",
                    titles[i] = Site.Unique("Rao"), year + "-01-0" + (i + 1) + " 00:00:00");
            string hidden = Site.Unique("Rao ẩn");
            // The hidden ad is dated February, later than all six, so it would head the list if
            // inactive ads were shown.
            Site.Exec("INSERT INTO udv_RaoVat (Title, AddedDate, IsActive, IsRemove) VALUES (@p0, @p1, 0, 1)", hidden, year + "-02-01 00:00:00");
            var browser = new Browser();

            var page = browser.Get("/Home/RaoVat");
            // At five ads a page, newest first, titles[5] down to titles[1] fill page 1 and
            // titles[0] falls to page 2.
            for (int i = 1; i < 6; i++)
                Assert.Contains(titles[i], page);
            Assert.DoesNotContain(titles[0], page);
            Assert.DoesNotContain(hidden, page);
            Assert.Contains("href=\"/Home/RaoVat/2\"", page);
            Assert.Contains(titles[0], browser.Get("/Home/RaoVat/2"));

            // The detail page of the newest ad must show its body and serve its ImageUrl from the
            // UserUpload/RaoVat folder.
            page = browser.Get("/Home/ChiTietRaoVat/" + id);
            Assert.Contains(titles[5], page);
            Assert.Contains("Chi tiết tin", page);
            Assert.Contains("src=\"/UserUpload/RaoVat/xe.jpg\"", page);
        }

        [Fact]
        public void PostedAdWithImageIsSavedAndLandsOnItsPage()
        {
            // The sub-category that the schema seeds under 471.
            long cate = 472;
            var browser = new Browser();
            var form = browser.Get("/Home/DangRaoVat");
            // The form must offer the category and the province 2 that PostAd sends.
            Assert.Contains("<option value=\"472\">Mua bán</option>", form);
            Assert.Contains("<option value=\"2\">TP Hồ Chí Minh</option>", form);

            string title = Site.Unique("Bán xe");
            string file = Name("xe") + ".png";
            var page = PostAd(browser, cate, title, file, Png);
            // The posted ad is stored inactive, awaiting approval. If no row matches every field,
            // the cast of the missing value throws and the test fails.
            long id = (long)Site.Scalar("SELECT ID FROM udv_RaoVat WHERE Title = @p0 AND CateID = @p1 AND ProvinceID = 2 AND Description = 'Nội dung tin' AND IsActive = 0 AND IsRemove = 1", title, cate);
            Assert.Equal("/Home/ChiTietRaoVat/" + id, browser.Address);
            Assert.Contains(title, page);
            string image = (string)Site.Scalar("SELECT ImageUrl FROM udv_RaoVat WHERE ID = @p0", id);
            // The stored name is the uploaded base name plus an underscore and a suffix, not the
            // name as sent.
            Assert.StartsWith(Path.GetFileNameWithoutExtension(file) + "_", image);
            Assert.True(File.Exists(Path.Combine(Site.PathOf("UserUpload/RaoVat"), image)));
            Assert.Contains("src=\"/UserUpload/RaoVat/" + image + "\"", page);
        }

        [Fact]
        public void AdImagesThatAreNotImagesOfTheirExtensionAreRefused()
        {
            long cate = AdCategory();
            var browser = new Browser();
            // Two bad uploads: text bytes named .png, and real PNG bytes named .txt. Each must
            // leave ImageUrl empty and save no file.
            foreach (var upload in new[] { Tuple.Create(Name("notes") + ".png", System.Text.Encoding.UTF8.GetBytes("not an image")), Tuple.Create(Name("anh") + ".txt", Png) })
            {
                string title = Site.Unique("Tin");
                PostAd(browser, cate, title, upload.Item1, upload.Item2);
                Assert.Equal("", Site.Scalar("SELECT ImageUrl FROM udv_RaoVat WHERE Title = @p0", title));
                string folder = Site.PathOf("UserUpload/RaoVat");
                // A folder that does not exist yet also counts as no file saved.
                Assert.False(Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileNameWithoutExtension(upload.Item1) + "*").Length > 0);
            }
        }

        [Fact]
        public void AdWithoutACategoryGoesBackToTheFormUnsaved()
        {
            var browser = new Browser();
            string title = Site.Unique("Tin");
            // The post has no category and no file part. The server sends the browser back to the
            // form and stores no row.
            browser.PostMultipart("/Home/DangRaoVat", new Dictionary<string, byte[]>(), "Title", title, "ddlProvince", "1");
            Assert.Equal("/Home/DangRaoVat", browser.Address);
            Assert.Equal(0L, Site.Scalar("SELECT COUNT(*) FROM udv_RaoVat WHERE Title = @p0", title));
        }

        [Fact]
        public void JobsListShowsLiveJobsTenAPageAndOpensOne()
        {
            // Eleven jobs; the format pads the day to two digits, giving the 01st to the 11th. At
            // ten a page, titles[0], the oldest, is alone on page 2.
            var titles = new string[11];
            long id = 0;
            int year = NextYear("udv_ViecLam");
            for (int i = 0; i < 11; i++)
                id = Site.Exec("INSERT INTO udv_ViecLam (Title, Abstract, Description, CarrerID, ProvinceID, Employee, Address, Email, Phone, ImageUrl, AddedDate, IsActive, IsRemove) VALUES (@p0, 'Tóm tắt', 'Mô tả việc', 3, 4, 'Công ty A', 'Số 1', 'a@b.vn', '0900', 'cv.png', @p1, 1, 1)",
                    titles[i] = Site.Unique("Việc"), string.Format("{0}-01-{1:00} 00:00:00", year, i + 1));
            var browser = new Browser();

            var page = browser.Get("/Home/ViecLam");
            Assert.Contains(titles[1], page);
            Assert.Contains(titles[10], page);
            Assert.DoesNotContain(titles[0], page);
            Assert.Contains(titles[0], browser.Get("/Home/ViecLam/2"));

            page = browser.Get("/Home/ChiTietViecLam/" + id);
            Assert.Contains(titles[10], page);
            // The test expects career 3 and province 4 from the inserted row to be shown by these
            // names.
            Assert.Contains("Công nghệ thông tin", page);
            Assert.Contains("Đà Nẵng", page);
            Assert.Contains("Công ty A", page);
            Assert.Contains("src=\"/UserUpload/TuyenDung/cv.png\"", page);
        }

        [Fact]
        public void PostedJobWithImageLandsOnItsPageAndIsListedOnceApproved()
        {
            var browser = new Browser();
            var form = browser.Get("/Home/DangViecLam");
            // The form must offer the career 6 and province 5 that the post sends.
            Assert.Contains("<option value=\"6\">Y tế</option>", form);
            Assert.Contains("<option value=\"5\">Cần Thơ</option>", form);

            string title = Site.Unique("Tuyển y tá");
            string file = Name("cv") + ".png";
            var page = browser.PostMultipart("/Home/DangViecLam", new Dictionary<string, byte[]> { { file, Png } },
                "Title", title, "Abstract", "Tóm tắt", "Description", "Mô tả", "ddlCarrer", "6", "ddlProvince", "5",
                "Employee", "Bệnh viện B", "Address", "Số 2", "Phone", "0911", "Email", "b@c.vn", "fImage", "@file:" + file);
            // The posted job must be stored inactive, with the career, province and employer sent.
            long id = (long)Site.Scalar("SELECT ID FROM udv_ViecLam WHERE Title = @p0 AND CarrerID = 6 AND ProvinceID = 5 AND Employee = 'Bệnh viện B' AND IsActive = 0 AND IsRemove = 1", title);
            Assert.Equal("/Home/ChiTietViecLam/" + id, browser.Address);
            Assert.Contains("Bệnh viện B", page);
            string image = (string)Site.Scalar("SELECT ImageUrl FROM udv_ViecLam WHERE ID = @p0", id);
            Assert.True(File.Exists(Path.Combine(Site.PathOf("UserUpload/TuyenDung"), image)));
            Assert.Contains("src=\"/UserUpload/TuyenDung/" + image + "\"", page);

            // Dated after every job, so that it is first in the public list once approved.
            int year = NextYear("udv_ViecLam");
            // Re-dating the job after every other one makes it head the public list once it is
            // approved.
            Site.Exec("UPDATE udv_ViecLam SET AddedDate = @p0 WHERE ID = @p1", year + "-01-01 10:00:00", id);
            // The job is still inactive, so the public list must not show it.
            Assert.DoesNotContain(title, browser.Get("/Home/ViecLam"));
            var admin = Browser.Admin();
            // The admin search filters by date, title and career. The edit link keeps its closing
            // quote, so it matches this ID only and not a longer ID that begins with the same
            // digits.
            string search = "/ViecLam/Index?Time=01/01/" + year + "&Search=" + Uri.EscapeDataString(title) + "&CarrerID=", edit = "/ViecLam/Edit/" + id + "\"";
            Assert.Contains(edit, admin.Get(search + "6"));
            // Searching under career 5 must not find the career-6 job.
            Assert.DoesNotContain(edit, admin.Get(search + "5"));
            Assert.Contains("Bệnh viện B", admin.Get("/ViecLam/Edit/" + id));
            // IsActive is posted as "true" followed by "false", the pair that a checked box and
            // its hidden field send. The test expects this to approve the job.
            admin.Post("/ViecLam/Edit", "ID", id.ToString(), "Title", title, "Abstract", "Tóm tắt", "Description", "Mô tả", "IsActive", "true", "IsActive", "false");
            // A successful edit lands back on the admin list.
            Assert.Equal("/ViecLam", admin.Address);
            Assert.Contains(title, browser.Get("/Home/ViecLam"));

            // Deleting through chkId must drop the job from the admin search and from the public
            // list.
            admin.Post("/ViecLam/Delete", "chkId", id.ToString());
            Assert.DoesNotContain(edit, admin.Get(search + "6"));
            Assert.DoesNotContain(title, browser.Get("/Home/ViecLam"));
        }
    }
}
