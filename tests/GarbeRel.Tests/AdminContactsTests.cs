/*
 * Checks the admin contact inbox. A message seeded into udv_Contact is found by the list search,
 * opening it marks it viewed, and posting an answer stores a udv_ContactAnswer row and marks the
 * message replied. A second test only checks that the answer page opens for a signed-in admin.
 */
using System;
using Xunit;

namespace GarbeRel.Tests
{
    public class AdminContactsTests
    {
        [Fact]
        public void AMessageIsListedReadAndAnswered()
        {
            string title = Site.Unique("Góp ý");
            // ViewStatus and ReplyStatus both start at 0, and each later step changes one of them.
            long id = Site.Exec("INSERT INTO udv_Contact (FullName, Email, Title, Content1, AddedDate, ViewStatus, ReplyStatus) VALUES ('Nguyễn Văn A', 'a@example.com', @p0, 'Nội dung góp ý', '2026-01-03 08:00:00', 0, 0)", title);
            var admin = Browser.Admin();
            var page = admin.Get("/Contacts/Index?Search=" + Uri.EscapeDataString(title));
            Assert.Contains("href=\"/Contacts/Details/" + id + "\">" + title, page);
            Assert.Contains("Chưa xem", page);

            page = admin.Get("/Contacts/Details/" + id);
            Assert.Contains("Nội dung góp ý", page);
            Assert.Contains("name=\"idContact\" value=\"" + id + "\"", page);
            // Opening the details page alone set ViewStatus to 1, while ReplyStatus stays 0.
            Assert.Equal("1|0", Site.Scalar("SELECT ViewStatus || '|' || ReplyStatus FROM udv_Contact WHERE ContactID = @p0", id));

            // The answer is tied to the message by the hidden idContact value the details page
            // rendered. The signed-in user is stored as AddedBy.
            admin.Post("/Contacts/Details", "idContact", id.ToString(), "txtAnswerTitle", "Trả lời góp ý", "txtCommentContent", "Cảm ơn bạn");
            Assert.Equal("/Contacts", admin.Address);
            Assert.Equal("Trả lời góp ý|Cảm ơn bạn|admin", Site.Scalar("SELECT AnswerTitle || '|' || AnswerContent || '|' || AddedBy FROM udv_ContactAnswer WHERE ContactID = @p0", id));
            Assert.Equal(true, Site.Scalar("SELECT ReplyStatus FROM udv_Contact WHERE ContactID = @p0", id));
            Assert.Contains("Đã trả lời", admin.Get("/Contacts/Index?Search=" + Uri.EscapeDataString(title)));
        }

        [Fact]
        public void TheAnswerPageOpens()
        {
            var admin = Browser.Admin();
            Assert.Contains("Trả lời liên hệ", admin.Get("/Contacts/Answer"));
            Assert.Equal(System.Net.HttpStatusCode.OK, admin.Status);
        }
    }
}
