/*
 * A menu entry with a title and category ID; its child category list starts empty, so callers can
 * add without a null check.
 */
using System.Collections.Generic;
using System.Web;

namespace GarbeRel.Models
{
    public class MenuConModel
    {
        public string title { get; set; }
        public List<udv_Categories> titleChau { get; set; }
        public int CateID { get; set; }

        public MenuConModel()
        {
            titleChau = new List<udv_Categories>();
        }
    }
}
