/*
 * Carries the fields of a user account form, plus role and user entity references, as plain
 * properties over private backing fields with no logic of their own. DataAnnotations Required
 * attributes on several properties let model validation reject input that is null, empty or only
 * whitespace. The attached message is reported under the public property name, such as UserName1,
 * rather than under the field name UserName.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Security;

namespace GarbeRel.Models
{
    public class PhanQuyenModel
    {
        private string UserName;
        /// <summary>
        /// RequiredAttribute checks only that a value is present; no length or format rule applies,
        /// so any non-blank string passes.
        /// </summary>
        [Required(ErrorMessage = "Bạn chưa nhập tên đăng nhập")]
        public string UserName1
        {
            set { UserName = value; }
            get { return UserName; }
        }

        /// <summary>
        /// UserId has no Required attribute; if it is never set, it stays Guid.Empty rather than
        /// null.
        /// </summary>
        private Guid userId;
        public Guid UserId
        {
            set { userId = value; }
            get { return userId; }
        }

        private string Password;
        [Required(ErrorMessage = "Bạn chưa nhập pass")]
        public string Password1
        {
            set { Password = value; }
            get { return Password; }
        }

        private string password2;
        /// <summary>
        /// Password2 is validated on its own, just as Password1 is; no attribute in this class
        /// relates the two values.
        /// </summary>
        [Required(ErrorMessage = "Bạn chưa nhập mật khẩu lại")]
        public string Password2
        {
            set { password2 = value; }
            get { return password2; }
        }

        private string FirstName;
        [Required(ErrorMessage = "Bạn chưa nhập tiêu đề tiếng anh")]
        public string FirstName1
        {
            set { FirstName = value; }
            get { return FirstName; }
        }

        private string LastName;
        [Required(ErrorMessage = "Bạn chưa nhập tiêu đề tiếng anh")]
        public string LasttName1
        {
            set { LastName = value; }
            get { return LastName; }
        }

        private string Email;
        [Required(ErrorMessage = "Bạn chưa nhập email")]
        public string Email1
        {
            set { Email = value; }
            get { return Email; }
        }

        private string Phone;
        [Required(ErrorMessage = "Bạn chưa nhập email")]
        public string Phone1
        {
            set { Phone = value; }
            get { return Phone; }
        }

        private string ImageUrl;
        public string ImageUrl1
        {
            set { ImageUrl = value; }
            get { return ImageUrl; }
        }

        /// <summary>
        /// If AddedDate1 is never set, it keeps default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime AddedDate;
        public DateTime AddedDate1
        {
            set { AddedDate = value; }
            get { return AddedDate; }
        }

        private string namerole;
        public string tenQuyen
        {
            set { namerole = value; }
            get { return namerole; }
        }

        /// <summary>
        /// The role name in tenQuyen and the udv_Roles object in tenQuyen1 are stored separately;
        /// setting one does not change the other.
        /// </summary>
        private udv_Roles role;
        public udv_Roles tenQuyen1
        {
            set { role = value; }
            get { return role; }
        }

        private udv_UsersInRoles layrole;
        public udv_UsersInRoles layRole
        {
            set { layrole = value; }
            get { return layrole; }
        }

        private udvaspnet_Users aspnetUser;
        public udvaspnet_Users userId1
        {
            set { aspnetUser = value; }
            get { return aspnetUser; }
        }
    }
}
