/*
 * Searches NewPaper rows through an entity context created with each instance, filtering by an
 * optional issue number, an optional date range and IsRemove being true. GetTotalSearch and
 * GetListSearch build the same query through GenerateQuerySearch, so a count and a page taken with
 * the same arguments agree. GetPaper fetches one row by idPaper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace GarbeRel.Models
{
    public class HomeNewPaperModel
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

        public int GetTotalSearch(string qsearch, string txtFromDate, string txtToDate)
        {
            IQueryable<NewPaper> query = GenerateQuerySearch(qsearch, txtFromDate, txtToDate);
            return query.Count();
        }

        private IQueryable<NewPaper> GenerateQuerySearch(string Search,string txtFromDate, string txtToDate)
        {
            // An empty date box means no bound on that side, the same as a null.
            if (txtFromDate == "")
                txtFromDate = null;
            if (txtToDate == "")
                txtToDate = null;
            // Text that does not parse as a date makes Convert.ToDateTime throw; when a bound is
            // null its default value is never compared, because the null test comes first in the
            // filter.
            DateTime txtFromDateTmp = txtFromDate == null ? default(DateTime) : Convert.ToDateTime(txtFromDate);
            DateTime txtToDateTmp = txtToDate == null ? default(DateTime) : Convert.ToDateTime(txtToDate);
            // "0", null or empty means any number; "12" gives 12, and non-numeric text throws.
            int sobao = (Search != "0" && Search != null && Search != "") ? Convert.ToInt32(Search) : 0;
            // Both bounds are inclusive, and a date typed without a time parses as midnight, so
            // rows later on the to-date fall outside the range.
            return sdl.NewPaper.Where(d => (d.Number.Value == sobao || sobao == 0) && (txtFromDate == null || d.Datetime >= txtFromDateTmp) && (txtToDate == null || d.Datetime <= txtToDateTmp) && d.IsRemove == true);
        }
        public List<NewPaper> GetListSearch(int start, int offset, string qsearch, string txtFromDate, string txtToDate)
        {
            IQueryable<NewPaper> query = GenerateQuerySearch(qsearch, txtFromDate, txtToDate);
            // Paging is by Number order: start 20 and offset 10 return the 21st to 30th matching
            // rows.
            return query.OrderBy(d=> d.Number).Where(s => s.IsRemove == true).Skip(start).Take(offset).ToList();
        }
        public NewPaper GetPaper(int id)
        {
            // Returns null when no row has that id; the IsRemove filter does not apply here.
            return sdl.NewPaper.Where(d => d.idPaper == id).FirstOrDefault();
        }

    }
}
