/*
 * Builds code/name lists for drop-downs from the category and menu-item tables of
 * GarbeRelEntities. Each static method keeps only rows flagged both active and not removed, copies
 * an id and a title into CategoryParent objects, and wraps the in-memory list with AsQueryable.
 * Callers can keep composing LINQ on the result without touching the database. The methods share
 * no state and can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace GarbeRel.Models
{
    /// <summary>
    /// Holds a code/name pair for drop-down lists; each static method opens its own context, disposes
    /// it once the rows are read and returns them ordered by key.
    /// </summary>
    public class CategoryParent
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public static IQueryable<CategoryParent> GetCountries()
        {
            GarbeRelEntities db = new GarbeRelEntities();
            // ToList runs the whole query here, so the rows are read before the context is
            // disposed; only rows whose ParentID is 0 are kept.
            List<udv_Categories> pp = db.udv_Categories.OrderBy(k => k.CateID).Where(s => (s.ParentID == 0) && s.Remove == true && s.IsActive == true).ToList();
            List<CategoryParent> ls = new List<CategoryParent>();
            CategoryParent mm;
            foreach (var item in pp)
            {
                mm = new CategoryParent { Code = item.CateID, Name = item.Title };
                ls.Add(mm);
            }
            // Dispose comes after the loop because pp is already a materialised list; the returned
            // queryable runs over ls in memory.
            db.Dispose();
            return ls.AsQueryable();
        }
        public static IQueryable<CategoryParent> GetListCateGory()
        {
            GarbeRelEntities db = new GarbeRelEntities();
            // Same filter without any ParentID condition, so rows at every level come back
            // together in CateID order.
            List<udv_Categories> pp = db.udv_Categories.OrderBy(k => k.CateID).Where(s => s.Remove == true && s.IsActive == true).ToList();
            List<CategoryParent> ls = new List<CategoryParent>();
            CategoryParent mm;
            foreach (var item in pp)
            {
                mm = new CategoryParent { Code = item.CateID, Name = item.Title };
                ls.Add(mm);
            }
            db.Dispose();
            return ls.AsQueryable();
        }
        public static IQueryable<CategoryParent> GetCountriesChuyenMuc()
        {
            GarbeRelEntities db = new GarbeRelEntities();
            // Only rows whose ParentID is exactly 210 are returned; grandchildren are not included
            // because the filter compares ParentID alone.
            List<udv_Categories> pp = db.udv_Categories.OrderBy(k => k.CateID).Where(s => (s.ParentID == 210) && s.Remove == true && s.IsActive == true).ToList();
            List<CategoryParent> ls = new List<CategoryParent>();
            CategoryParent mm;
            foreach (var item in pp)
            {
                mm = new CategoryParent { Code = item.CateID, Name = item.Title };
                ls.Add(mm);
            }
            db.Dispose();
            return ls.AsQueryable();
        }
        public static IQueryable<CategoryParent> GetCountriesMenuItem()
        {
            GarbeRelEntities db = new GarbeRelEntities();
            // Menu items use an int IsRemove compared with 1 and a column spelled IsActivce;
            // ordering is by MenuId, not by the category id that becomes Code.
            List<udv_MenuItem> pp = db.udv_MenuItem.OrderBy(k => k.MenuId).Where(s => (s.ParentCateId == 0) && s.IsRemove == 1 && s.IsActivce == true).ToList();
            List<CategoryParent> ls = new List<CategoryParent>();
            CategoryParent mm;
            foreach (var item in pp)
            {
                // CateId.Value throws InvalidOperationException for a menu item whose CateId is
                // null, and Name comes from the related category row rather than from the menu
                // item.
                mm = new CategoryParent { Code = item.CateId.Value, Name = item.udv_Categories.Title };
                ls.Add(mm);
            }
            db.Dispose();
            return ls.AsQueryable();
        }
        public static IQueryable<CategoryParent> GetCountriesGalleryImage()
        {
            GarbeRelEntities db = new GarbeRelEntities();
            // Like the 210 list, but for rows whose ParentID is 482.
            List<udv_Categories> pp = db.udv_Categories.OrderBy(k => k.CateID).Where(s => (s.ParentID == 482) && s.Remove == true && s.IsActive == true).ToList();
            List<CategoryParent> ls = new List<CategoryParent>();
            CategoryParent mm;
            foreach (var item in pp)
            {
                mm = new CategoryParent { Code = item.CateID, Name = item.Title };
                ls.Add(mm);
            }
            db.Dispose();
            return ls.AsQueryable();
        }
        
    }
}
