/*
 * Carries one menu item's data: parent and child category IDs and titles, active and removed
 * flags, the parent menu, display order and position, plus Insert and Update booleans.
 */
using System.Web;

namespace GarbeRel.Models
{
    /// <summary>
    /// Carries menu data; MenuID and CateID are fields, not properties.
    /// </summary>
    public class MenuItemModel
    {
        public int flag { get; set; }
        public int MenuID;
        public int cateIdCha { get; set; }
        public int cateIdCon { get; set; }
        public string titleCha { get; set; }
        public string titleCon { get; set; }
        public int CateID;
        public bool IsActive { get; set; }
        public bool IsRemove { get; set; }
        public int ParentMenuID { get; set; }
        public int DisplayOrder { get; set; }
        public int Position { get; set; }
        public bool Insert { get; set; }
        public bool Update { get; set; }
    }
}
