using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// A row of an author's royalty statement as the Excel export writes it.
    /// </summary>
    public class ExportArticleModel
    {
        public Nullable<int> MaBaiViet { get; set; }
        public string Title { get; set; }
        public string TacGia { get; set; }
        public string TuNgay { get; set; }
        public string DenNgay { get; set; }
        public string XepHang { get; set; }
        public Nullable<int> NhuanBut { get; set; }

        /// <summary>
        /// The statement's articles (those RoyaltyModel lists), each with its author, the period
        /// asked for, its rank and the royalty of that rank.
        /// </summary>
        public static List<ExportArticleModel> GetItemList(string txtFromDate, string txtToDate, int author, int group)
        {
            var sdl = new GarbeRelEntities();
            var articles = new RoyaltyModel().GenerateQuerySearch(txtFromDate, txtToDate, author, group).ToList();
            string authorName = sdl.udv_Author.Where(a => a.AuthorID == author).Select(a => a.AuthorName).FirstOrDefault();
            var ranks = sdl.udv_RankArticles.ToList();
            return articles.Select(a =>
            {
                var rank = ranks.FirstOrDefault(r => r.RankID == a.RankID);
                return new ExportArticleModel
                {
                    MaBaiViet = a.ArticleID,
                    Title = a.Title,
                    TacGia = authorName,
                    TuNgay = txtFromDate,
                    DenNgay = txtToDate,
                    XepHang = rank == null ? null : rank.RankName,
                    NhuanBut = rank == null ? null : rank.Royalty
                };
            }).ToList();
        }
    }
}
