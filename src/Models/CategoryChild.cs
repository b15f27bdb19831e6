/*
 * Builds flat lists of child categories. For each parent returned by CategoryParent.GetCountries,
 * every udv_Categories row under it with both Remove and IsActive true becomes one entry. Both
 * static methods run the same steps and return an in-memory list wrapped as IQueryable, so any
 * further LINQ runs against objects rather than the database.
 */
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    public class CategoryChild
    {
        public int Code { get; set; }
        public int StateID { get; set; }
        public string StateName { get; set; }

        public static IQueryable<CategoryChild> GetStates()
        {
            // The context is disposed before returning. ToList on each query loads the rows first,
            // so the returned list no longer needs the context.
            var dc = new GarbeRelEntities();
            List<CategoryParent> countries = CategoryParent.GetCountries().ToList();


            List<CategoryChild> _list = new List<CategoryChild>();
            foreach (var item in countries)
            {
                // One database query per parent. Rows are ordered by CateID within each parent,
                // while the parents keep the order GetCountries returns them in.
                var query = dc.udv_Categories.OrderBy(k => k.CateID).Where(s => s.ParentID == item.Code && s.Remove == true && s.IsActive == true).ToList();

                foreach (var chil in query)
                {
                    CategoryChild model = new CategoryChild()
                    {
                        Code = chil.ParentID.Value,//code cha
                        StateID = chil.CateID,//id chuyen muc
                        StateName = chil.Title
                    };
                    _list.Add(model);
                }
            }

            dc.Dispose();
            return _list.AsQueryable();
        }
        public static IQueryable<CategoryChild> GetStatesChuyenMuc()
        {
            var dc = new GarbeRelEntities();
            List<CategoryParent> countries = CategoryParent.GetCountries().ToList();


            List<CategoryChild> _list = new List<CategoryChild>();
            foreach (var item in countries)
            {
                // This is the same per-parent query and filter as in GetStates.
                var query = dc.udv_Categories.OrderBy(k => k.CateID).Where(s => s.ParentID == item.Code && s.Remove == true && s.IsActive == true).ToList();

                foreach (var chil in query)
                {


                    CategoryChild model = new CategoryChild()
                    {
                        Code = chil.ParentID.Value,//code cha
                        StateID = chil.CateID,//id chuyen muc
                        StateName = chil.Title
                    };
                    _list.Add(model);
                }
            }

            dc.Dispose();
            return _list.AsQueryable();
        }
        public string title { get; set; }
        public int CateId { get; set; }
    }

}
