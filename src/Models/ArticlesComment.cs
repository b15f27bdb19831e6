/*
 * Counts and pages comments through one shared title filter, so a count and its pages agree. The
 * properties below carry no behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Paged title search over article comments, with the fields of the edit form and of the
    /// public comment list.
    /// </summary>
    public class ArticlesComment
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int GetTotalSearch(string qsearch)
        {
            return GenerateQuerySearch(qsearch).Count();
        }

        private IQueryable<udv_ArticleComments> GenerateQuerySearch(string Search)
        {
            // A null or empty Search keeps every comment; otherwise only comments whose title
            // contains it are kept.
            return sdl.udv_ArticleComments.Where(d => (!String.IsNullOrEmpty(Search) && d.Title.Contains(Search)) || String.IsNullOrEmpty(Search));
        }

        public List<udv_ArticleComments> GetListSearch(int start, int offset, string qsearch)
        {
            // Ordering by Title, then CommentID, gives a fixed order, so Skip(start).Take(offset)
            // returns pages that don't overlap. For example, start 20 with offset 10 gives rows 21
            // to 30.
            return GenerateQuerySearch(qsearch).OrderBy(d => d.Title).ThenBy(d => d.CommentID).Skip(start).Take(offset).ToList();
        }

        public string Title { get; set; }
        public int Levels { get; set; }
        public string Comment { get; set; }
        public DateTime UpdatedDate { get; set; }
        public DateTime AddedDate { get; set; }
        public bool IsActive { get; set; }
        public string AddedBy { get; set; }
    }
}
