/*
 * Pages and counts gallery image rows from udv_CateGalleryImage, for one category or for all,
 * filtered by title text. It also fetches a single gallery through a stored procedure.
 * GetTotalSearch and GetListSearch both build their query with GenerateQuerySearch, so given the
 * same arguments a count and the page it describes use the same filter. The remaining properties
 * carry form data, with Required attributes on Title, Levels and DisplayOrder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace GarbeRel.Models
{
    public class CateGalleryImageModel
    {
        /// <summary>
        /// Each model instance creates its own entity context, and every query below runs through
        /// it.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();
        public int GalleryID;
        public int ViewCount;
        public int TotalRating;
        public int CateID;
        /// <summary>
        /// Returns the first row the stored procedure yields for id, or null when it yields none.
        /// </summary>
        public sp_GetCateGalleryImage_Result GetCateGalleryImage(int id)
        {
            return sdl.sp_GetCateGalleryImage(id).FirstOrDefault();
        }

        public int GetTotalSearch(int MaDanhMuc, string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch, MaDanhMuc);

            return objSearch.Count();
        }

        /// <summary>
        /// A null or empty Search turns off the title match, and MaDanhMuc 0 turns off the category
        /// match. Only rows with Remove true pass in every case, so (0, "") yields every such row.
        /// The query stays unexecuted until Count or ToList runs it.
        /// </summary>
        private IQueryable<udv_CateGalleryImage> GenerateQuerySearch(string Search, int MaDanhMuc)
        {
            return sdl.udv_CateGalleryImage.Where(d => ((!String.IsNullOrEmpty(Search) && d.Title.Contains(Search)) || String.IsNullOrEmpty(Search)) && ((d.CateID == MaDanhMuc && MaDanhMuc != 0) || (MaDanhMuc == 0)) && d.Remove == true);
        }

        public List<udv_CateGalleryImage> GetListSearch(int start, int offset, int MaDanhMuc, string qsearch)
        {
            var objSearch = GenerateQuerySearch(qsearch, MaDanhMuc);
            // Ordering by GalleryID before Skip gives the pages a fixed order. start is the number
            // of rows skipped and offset is the page size, so start 20 with offset 10 returns rows
            // 21 to 30.
            return objSearch.OrderBy(d => d.GalleryID).Where(s => s.Remove == true).Skip(start).Take(offset).ToList();
        }

        public int flag { get; set; }
        public DateTime? AddedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        public bool Remove { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập chuyên mục")]
        public string Title { get; set; }
        public string Description { get; set; }
        [Required(ErrorMessage = "Bạn chưa chọn cấp độ")]
        public int Levels { get; set; }
        [Required(ErrorMessage = "Bạn chưa nhập vị trí")]
        public int DisplayOrder { get; set; }
        public int ParentID { get; set; }
        public bool IsActive { get; set; }
        public bool IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public int PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public string NameGalleryImage { get; set; }
        public bool boSuuTap { get; set; }


        public DateTime ReleaseDate { get; set; }
        public DateTime ExpireDate { get; set; }
    }
}
