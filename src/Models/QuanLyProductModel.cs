using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Product search for the admin list. The count and the page are both built from
    /// GenerateQuerySearch, so the total always matches the filter used for paging.
    /// </summary>
    public class QuanLyProductModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
        public int GetTotalSearch(int MaDanhMuc, string qsearch)
        {
            return GenerateQuerySearch(qsearch, MaDanhMuc).Count();
        }
        /// <summary>
        /// A null or empty Search drops the keyword test, and CateID 0 matches every category. For
        /// example, Search "ab" with MaDanhMuc 3 keeps only category 3 titles containing "ab".
        /// </summary>
        private IQueryable<udv_Products> GenerateQuerySearch(string Search, int MaDanhMuc)
        {
            //Thực hiện xử lý các điều kiện tìm kiếm
            //nếu biến tìm kiếm rỗng: thì bỏ qua điều kiện tìm kiếm theo từ khóa
            //mã danh mục: nếu mã danh mục bằng 0, nghĩa là mặc định, sẽ tìm tất cả mã danh mục
            //mã danh mục lớn hơn 0, nghĩa là tìm đúng mã danh mục này
            var q = sdl.udv_Products.Where(d =>
                                     ((!string.IsNullOrEmpty(Search) && d.Title.Contains(Search))
                                        || string.IsNullOrEmpty(Search)) &&
                                     ((d.CateID == MaDanhMuc && MaDanhMuc != 0) || MaDanhMuc == 0));

            // Returned as IQueryable so the caller's Count, OrderBy, Skip and Take run in the
            // database query.
            return q;
        }
        /// <summary>
        /// start is the zero-based number of rows to skip and offset is the page size.
        /// </summary>
        public List<udv_Products> GetListSearch(int start, int offset, int MaDanhMuc, string qsearch)
        {
            //Thực hiện xử lý các điều kiện tìm kiếm
            //nếu biến tìm kiếm rỗng: thì bỏ qua điều kiện tìm kiếm theo từ khóa
            //mã danh mục: nếu mã danh mục bằng 0, nghĩa là mặc định, sẽ tìm tất cả mã danh mục
            //mã danh mục lớn hơn 0, nghĩa là tìm đúng mã danh mục này
            var q = GenerateQuerySearch(qsearch, MaDanhMuc);

            // sắp xếp và phân trang như yêu cầu
            return q.OrderBy(d => d.ProductID).Skip(start).Take(offset).ToList();
        }
    }
}
