/*
 * Carries login form input; UserName and Password are marked required, each with its own error
 * message shown when left empty.
 */
using System.Web;

namespace GarbeRel.Models
{
    public class LoginModel
    {
        public string UserId { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Bạn chưa nhập tên đăng nhập")]
        public string UserName { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Mật khẩu không được để trống")]
        public string Password { get; set; }
        public string taiKhoan { get; set; }
    }
}
