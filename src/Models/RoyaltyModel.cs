using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// The published, approved articles that royalties are paid for: an author's statement over a
    /// period, and the search of the paid / unpaid list.
    /// </summary>
    public class RoyaltyModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        private IQueryable<udv_Articles> Published()
        {
            return sdl.udv_Articles.Where(a => a.StatusID == 1 && a.IsApproved == true);
        }

        /// <summary>
        /// The author's articles released from one day to another (dd/MM/yyyy; null leaves that
        /// end open); group 2 keeps the paid ones, any group but 1 and 2 the unpaid ones.
        /// </summary>
        internal IQueryable<udv_Articles> GenerateQuerySearch(string txtFromDate, string txtToDate, int author, int group)
        {
            var query = Published().Where(a => a.AddedBy == author);
            if (!string.IsNullOrEmpty(txtFromDate))
            {
                DateTime from = DateTime.ParseExact(txtFromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                query = query.Where(a => a.ReleaseDate >= from);
            }
            if (!string.IsNullOrEmpty(txtToDate))
            {
                DateTime next = DateTime.ParseExact(txtToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).AddDays(1);
                query = query.Where(a => a.ReleaseDate < next);
            }
            if (group == 2)
                query = query.Where(a => a.IsPayment == true);
            else if (group != 1)
                query = query.Where(a => a.IsPayment == false);
            return query.OrderBy(a => a.ReleaseDate).ThenBy(a => a.ArticleID);
        }

        public int GetTotalSearch(string txtFromDate, string txtToDate, int author, int group)
        {
            return GenerateQuerySearch(txtFromDate, txtToDate, author, group).Count();
        }

        public List<udv_Articles> GetListSearch(int start, int offset, string txtFromDate, string txtToDate, int author, int group)
        {
            return GenerateQuerySearch(txtFromDate, txtToDate, author, group).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// The published, approved articles that ArticlesModel.Filter keeps.
        /// </summary>
        private IQueryable<udv_Articles> GenerateQuerySearch(int cateId, string search, int writer, DateTime date)
        {
            return ArticlesModel.Filter(Published(), cateId, search, writer, date);
        }

        public int GetTotalSearch(int cateId, string search, int writer, DateTime date)
        {
            return GenerateQuerySearch(cateId, search, writer, date).Count();
        }

        public List<udv_Articles> GetListSearch(int start, int offset, int cateId, string search, int writer, DateTime date)
        {
            return GenerateQuerySearch(cateId, search, writer, date).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID).Skip(start).Take(offset).ToList();
        }
    }
}
