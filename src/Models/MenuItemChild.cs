/*
 * Pairs a menu category ID with its menu title.
 */
using System.Web;

namespace GarbeRel.Models
{
    public class MenuItemChild
    {
        public int CateIdMenu { get; set; }

        public string TitleMenu { get; set; }    
    }
}
