/*
 * Top-level menu entry with a title and category ID; its MenuConModel children start as an empty
 * list, and each child holds its own category list.
 */
using System.Collections.Generic;
using System.Web;

namespace GarbeRel.Models
{
    public class MenuModel
    {
        public string title { get; set; }
        public List<MenuConModel> titleCon { get; set; }
        public int CateID { get; set; }

        public MenuModel()
        {
            titleCon = new List<MenuConModel>();
        }
    }
}
