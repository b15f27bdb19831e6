using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Form model of an article, with the admin search over the articles that are not deleted and
    /// the public list of a category's published articles.
    /// </summary>
    public class ArticlesModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int ArticleID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Body { get; set; }
        public int CateID { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public int DisplayOrder { get; set; }
        public int StatusID { get; set; }
        public int TotalRating { get; set; }
        public int ViewCount { get; set; }
        public bool CommentsEnabled { get; set; }
        public bool OnlyForMembers { get; set; }
        public bool ApprovedComments { get; set; }
        public bool IsApproved { get; set; }
        public bool IsTop { get; set; }
        public bool IsPhoto { get; set; }
        public bool IsVideo { get; set; }
        /// <summary>
        /// The author's id, and the author's name as typed on the form.
        /// </summary>
        public int AuthorId { get; set; }
        public string Name { get; set; }
        public DateTime AddedDate { get; set; }
        public string AddedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Articles not deleted (StatusID 1) that Filter keeps.
        /// </summary>
        private IQueryable<udv_Articles> GenerateQuerySearch(int cateId, string search, int writer, DateTime date)
        {
            return Filter(sdl.udv_Articles.Where(a => a.StatusID == 1), cateId, search, writer, date);
        }

        /// <summary>
        /// The articles whose title holds search, of the category, of the author, released on the
        /// day; 0, null or DateTime.MinValue leaves a filter out.
        /// </summary>
        internal static IQueryable<udv_Articles> Filter(IQueryable<udv_Articles> query, int cateId, string search, int writer, DateTime date)
        {
            if (!string.IsNullOrEmpty(search))
                query = query.Where(a => a.Title.Contains(search));
            if (cateId != 0)
                query = query.Where(a => a.CateID == cateId);
            if (writer != 0)
                query = query.Where(a => a.AddedBy == writer);
            if (date != DateTime.MinValue)
            {
                DateTime day = date.Date, next = day.AddDays(1);
                query = query.Where(a => a.ReleaseDate >= day && a.ReleaseDate < next);
            }
            return query;
        }

        public int GetTotalSearch(int cateId, string search, int writer, DateTime date)
        {
            return GenerateQuerySearch(cateId, search, writer, date).Count();
        }

        /// <summary>
        /// Newest first; start is the first row's offset and offset the number of rows.
        /// </summary>
        public List<udv_Articles> GetListSearch(int start, int offset, int cateId, string search, int writer, DateTime date)
        {
            return GenerateQuerySearch(cateId, search, writer, date).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// The published, approved articles of a category.
        /// </summary>
        private IQueryable<udv_Articles> GenerateQuerySearch2(int cateId)
        {
            return sdl.udv_Articles.Where(a => a.CateID == cateId && a.StatusID == 1 && a.IsApproved == true);
        }

        public int GetTotalSearch2(int cateId)
        {
            return GenerateQuerySearch2(cateId).Count();
        }

        public List<udv_Articles> GetListSearch2(int start, int offset, int cateId)
        {
            return GenerateQuerySearch2(cateId).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// The article with this id, or null; its author loads from this model's context.
        /// </summary>
        public udv_Articles GetArticle(int id)
        {
            return sdl.udv_Articles.FirstOrDefault(a => a.ArticleID == id);
        }
    }
}
