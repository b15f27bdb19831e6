/*
 * Holds a group's form fields and runs a paged search over udv_Roles filtered by name; the count
 * and the page list share one query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Form model of a group, with the paged search over the groups by name.
    /// </summary>
    public class RoleModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public string RoleName { get; set; }
        public string Description { get; set; }

        private IQueryable<udv_Roles> GenerateQuerySearch(string Search)
        {
            // A null or empty Search makes the second test true for every row, so all groups
            // match; otherwise only names containing Search match.
            return sdl.udv_Roles.Where(d => (!String.IsNullOrEmpty(Search) && d.RoleName.Contains(Search)) || String.IsNullOrEmpty(Search));
        }

        public int GetTotalSearch(string qsearch)
        {
            return GenerateQuerySearch(qsearch).Count();
        }

        public List<udv_Roles> GetListSearch(int start, int offset, string qsearch)
        {
            return GenerateQuerySearch(qsearch).OrderBy(d => d.RoleName).Skip(start).Take(offset).ToList();
        }
    }
}
