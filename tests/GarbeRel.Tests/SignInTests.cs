/*
 * A wrong password keeps the browser on the login page with its error, where a good sign-in lands
 * on /Admin.
 */
using Xunit;

namespace GarbeRel.Tests
{
    public class SignInTests
    {
        [Fact]
        public void WrongPasswordIsRefusedWithTheMessage()
        {
            var browser = new Browser();
            var page = browser.Post("/Admin/Login", "UserName", "admin", "Password", "wrong");
            Assert.Equal("/Admin/Login", browser.Address);
            Assert.Contains("Tên đăng nhập và mật khẩu không đúng", page);
        }
    }
}
