/*
 * Searches NewPaper rows by an optional issue number, keeping only rows whose IsRemove is true,
 * with no date range. GetTotalSearch and GetListSearch share GenerateQuerySearch, so a count and a
 * page built from the same search text agree. GetPaper looks up one row by idPaper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace GarbeRel.Models
{
    public class NewPaperModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
        public int idPaper { get; set; }
        public int Number { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public bool IsActive { get; set; }
        public bool boSuuTap { get; set; }
        public bool IsRemove { get; set; }
        public DateTime Datetime { get; set; }

        public int GetTotalSearch(string qsearch)
        {
            IQueryable<NewPaper> query = GenerateQuerySearch(qsearch);
            return query.Count();
        }

        private IQueryable<NewPaper> GenerateQuerySearch(string Search)
        {
            // "0", null and an empty search box mean any number.
            int sobao = (Search != "0" && !string.IsNullOrEmpty(Search)) ? Convert.ToInt32(Search) : 0;
            // Only rows where IsRemove is true match; with a number, only rows of that number.
            return sdl.NewPaper.Where(d => (d.Number.Value == sobao || sobao == 0) && d.IsRemove == true);
        }
        public List<NewPaper> GetListSearch(int start, int offset, string qsearch)
        {
            IQueryable<NewPaper> query = GenerateQuerySearch(qsearch);
            // Rows are ordered by Number before paging: start 0 and offset 10 return the first ten
            // matches.
            return query.OrderBy(d=> d.Number).Where(s => s.IsRemove == true).Skip(start).Take(offset).ToList();
        }
        public NewPaper GetPaper(int id)
        {
            // Returns null when no row has that id; removed or not, any matching row is returned.
            return sdl.NewPaper.Where(d => d.idPaper == id).FirstOrDefault();
        }
    }
}
