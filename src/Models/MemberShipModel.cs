/*
 * Holds a user's numeric ID, name and password.
 */
using System.Web;
namespace GarbeRel.Models
{
    public class MemberShipModel
    {
        public int UserID { set; get; }
        public string UserName1 { get; set; }
        public string Password { set; get; }
    }
}
