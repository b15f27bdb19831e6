/*
 * Reads and edits comments on photos, articles, gallery images and videos, and pages through photo
 * and video comments by title. CommentModel fetches one comment by CommentID from each of four
 * views, and updates a photo comment's text and level. PhoToComment and VideosComment each pair a
 * count with a paged list built from one shared filter, and hold form fields with Required
 * validation messages. Every class opens its own entity context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace GarbeRel.Models
{
    public class CommentModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Each of these getters returns the first row with the given CommentID, or null when none
        /// matches.
        /// </summary>
        public udv_PhotoComments GetPhotoComment(int id)
        {
            return sdl.udv_PhotoComments.FirstOrDefault(d => d.CommentID == id);
        }
        public udv_ArticleComments GetArticlesComment(int id)
        {
            return sdl.udv_ArticleComments.FirstOrDefault(d => d.CommentID == id);
        }
        public udv_CateGalleryImageComment GetGalleryComment(int id)
        {
            return sdl.udv_CateGalleryImageComment.FirstOrDefault(d => d.CommentID== id);
        }
        public udv_VideoComments GetVideosComment(int id)
        {
            return sdl.udv_VideoComments.FirstOrDefault(d => d.CommentID == id);
        }
        /// <summary>
        /// Only Comment and Levels are copied onto the stored row; the argument's other fields are
        /// ignored. An unknown CommentID leaves item null, and the resulting exception is caught
        /// and returned as false. Any failure in SaveChanges is handled the same way.
        /// </summary>
        public bool UpdatePhoToComment(udv_PhotoComments photoComment)
        {
            try
            {
                var item = sdl.udv_PhotoComments.FirstOrDefault(d => d.CommentID == photoComment.CommentID);
                item.Comment = photoComment.Comment;
                item.Levels = photoComment.Levels;
                sdl.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
    public class PhoToComment
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
       
        public int GetTotalSearch(string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch);

            return objSearch.Count();
        }

        /// <summary>
        /// A null or empty Search matches every photo comment; otherwise only comments whose title
        /// contains the text match.
        /// </summary>
        private IQueryable<udv_PhotoComments> GenerateQuerySearch(string Search)
        {
                return sdl.udv_PhotoComments.Where(d => (!String.IsNullOrEmpty(Search) && d.Title.Contains(Search)) || String.IsNullOrEmpty(Search));
        }

        public List<udv_PhotoComments> GetListSearch(int start, int offset, string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch);
            // Ordering by Title before Skip fixes the page boundaries, so start 10 with offset 10
            // returns the second page of ten.
            return objSearch.OrderBy(d => d.Title).Skip(start).Take(offset).ToList();
        }

        public int CommentID { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập tiêu đề")]
        public string Title { get; set; }
        [Required(ErrorMessage = "Bạn chưa chọn cấp độ")]
        public int Levels { get; set; }

        [Required(ErrorMessage = "Bạn chưa nhập trích dẫn")]
        public string Comment { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập email")]

        public string email { get; set; }
        public DateTime UpdatedDate { get; set; }
        public DateTime AddedDate { get; set; }
        public bool IsActive { get; set; }
    }

    public class VideosComment
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int GetTotalSearch(string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch);

            return objSearch.Count();
        }

        /// <summary>
        /// Applies the same title rule as the photo comment search, here to video comments.
        /// </summary>
        private IQueryable<udv_VideoComments> GenerateQuerySearch(string Search)
        {
            return sdl.udv_VideoComments.Where(d => (!String.IsNullOrEmpty(Search) && d.Title.Contains(Search)) || String.IsNullOrEmpty(Search));
        }

        public List<udv_VideoComments> GetListSearch(int start, int offset, string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch);
            // Pages the same way as the photo comments, ordered by Title, so counts from
            // GetTotalSearch line up with these pages.
            return objSearch.OrderBy(d => d.Title).Skip(start).Take(offset).ToList();
        }

        public int CommentID { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập tiêu đề")]
        public string Title { get; set; }
        [Required(ErrorMessage = "Bạn chưa chọn cấp độ")]
        public int Levels { get; set; }

        [Required(ErrorMessage = "Bạn chưa nhập trích dẫn")]
        public string Comment { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập email")]

        public string email { get; set; }
        public DateTime UpdatedDate { get; set; }
        public DateTime AddedDate { get; set; }
        public bool IsActive { get; set; }
    }
}
