using System.Linq;

namespace GarbeRel.Models
{
    public class FileModel
    {
        /// <summary>
        /// Each instance opens its own context, so the entities returned by these queries stay
        /// attached to that context and not to any other.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int GetTotalSearch(string qsearch)
        {
            var query = GenerateQuerySearch(qsearch);
            // This uses the same filter as GetListSearch, so the total and the pages agree when
            // paging.
            return query.Count();
        }

        private System.Linq.IQueryable<udv_Files> GenerateQuerySearch(string Search)
        {
            // A null or empty Search matches every title. Otherwise Entity Framework turns
            // Contains into a substring match on Title. Only rows with IsRemove equal to true are
            // counted.
            var query = from d in sdl.udv_Files
                        where (((!string.IsNullOrEmpty(Search)) && d.Title.Contains(Search)) || string.IsNullOrEmpty(Search)) && d.IsRemove == true
                        select d;
            return query;
        }

        public System.Collections.Generic.List<udv_Files> GetListSearch(int start, int offset, string qsearch)
        {
            // LINQ to Entities refuses Skip on an unordered query, so OrderBy must come first.
            // FileID also keeps pages stable. For example, start 20 with offset 10 returns the
            // 21st to 30th match.
            var query = GenerateQuerySearch(qsearch).OrderBy(d => d.FileID).Skip(start).Take(offset);
            return query.ToList();
        }

        public int GetTotalSearch2(string qsearch)
        {
            var query = GenerateQuerySearch2(qsearch);
            return query.Count();
        }

        private System.Linq.IQueryable<udv_Files> GenerateQuerySearch2(string Search)
        {
            // This is the same filter as GenerateQuerySearch, but it also needs IsActive to be
            // true. GetTotalSearch2 and GetListSearch2 must both use it for the counts to match.
            var query = from d in sdl.udv_Files
                        where (((!string.IsNullOrEmpty(Search)) && d.Title.Contains(Search)) || string.IsNullOrEmpty(Search)) && d.IsRemove == true && d.IsActive == true
                        select d;
            return query;
        }

        public System.Collections.Generic.List<udv_Files> GetListSearch2(int start, int offset, string qsearch)
        {
            // The order is kept by FileID, as in GetListSearch, so that Skip is accepted and
            // paging stays stable.
            var query = GenerateQuerySearch2(qsearch).OrderBy(d => d.FileID).Skip(start).Take(offset);
            return query.ToList();
        }

        /// <summary>
        /// Chuyển từ Model sang Entity
        /// </summary>
        public static udv_Files MappingToEntity(FileModel model)
        {
            // Every listed property is copied as it stands, except that an UpdatedDate left at its
            // default (a file never edited) goes back as null. The result is a new, detached
            // entity, so it is not tracked by any context until one attaches or adds it.
            return new udv_Files
            {
                FileID = model.FileID,
                FileURL = model.FileURL,
                FileType = model.FileType,
                FileSize = model.FileSize,
                Title = model.Title,
                Description = model.Description,
                AddedDate = model.AddedDate,
                AddedBy = model.AddedBy,
                UpdatedDate = model.UpdatedDate == default(System.DateTime) ? (System.DateTime?)null : model.UpdatedDate,
                UpdatedBy = model.UpdatedBy,
                TotalViews = model.TotalViews,
                IsActive = model.IsActive,
                IsTop = model.IsTop,
                DisplayOrder = model.DisplayOrder,
                ImageUrl = model.ImageUrl,
                ImageAlt = model.ImageAlt,
                TotalDown = model.TotalDown,
                IsRemove = model.IsRemove,
                MetaKeywork = model.MetaKeywork,
                MetaDescription = model.MetaDescription,
                UnitsDistribute = model.UnitsDistribute,
                Abstract = model.Abstract
            };
        }

        public static FileModel MappingToModel(udv_Files file)
        {
            // Only the properties listed here are filled. Any model property left out keeps its
            // default value, as do the size, UpdatedDate, counters, flags and DisplayOrder when
            // their column is null.
            return new FileModel
            {
                FileID = file.FileID,
                FileURL = file.FileURL,
                FileType = file.FileType,
                FileSize = System.Convert.ToDouble(file.FileSize),
                Title = file.Title,
                Description = file.Description,
                AddedDate = file.AddedDate.Value,
                AddedBy = file.AddedBy,
                UpdatedDate = System.Convert.ToDateTime(file.UpdatedDate),
                UpdatedBy = file.UpdatedBy,
                TotalViews = System.Convert.ToInt32(file.TotalViews),
                IsActive = System.Convert.ToBoolean(file.IsActive),
                IsTop = System.Convert.ToBoolean(file.IsTop),
                DisplayOrder = System.Convert.ToInt32(file.DisplayOrder),
                ImageUrl = file.ImageUrl,
                ImageAlt = file.ImageAlt,
                TotalDown = System.Convert.ToInt32(file.TotalDown),
                IsRemove = System.Convert.ToBoolean(file.IsRemove),
                MetaKeywork = file.MetaKeywork,
                MetaDescription = file.MetaDescription,
                UnitsDistribute = file.UnitsDistribute,
                Abstract = file.Abstract
            };
        }

        public int FileID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        public double FileSize { get; set; }
        /// <summary>
        /// Tên
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Mô tả
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Ngày thêm mớI
        /// </summary>
        public System.DateTime AddedDate { get; set; }
        public string AddedBy { get; set; }
        /// <summary>
        /// Ngày sửa
        /// </summary>
        public System.DateTime UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Tổng lượt xem
        /// </summary>
        public int TotalViews { get; set; }
        /// <summary>
        /// Hiển thị hay không
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// Có phải là top hay không
        /// </summary>
        public bool IsTop { get; set; }
        /// <summary>
        /// Thứ tự hiển thị
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Ảnh đại diện
        /// </summary>
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        /// <summary>
        /// Tổng lượt download
        /// </summary>
        public int TotalDown { get; set; }
        /// <summary>
        /// Có xóa hay không
        /// </summary>
        public bool IsRemove { get; set; }
        public string MetaKeywork { get; set; }
        public string MetaDescription { get; set; }
        /// <summary>
        /// Cơ quan ban hành
        /// </summary>
        public string UnitsDistribute { get; set; }
        /// <summary>
        /// Tóm tắt
        /// </summary>
        public string Abstract { get; set; }
    }

    public class GalleryImageComment
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int GetTotalSearch(string qsearch)
        {
            var query = GenerateQuerySearch(qsearch);
            return query.Count();
        }

        private System.Linq.IQueryable<udv_CateGalleryImageComment> GenerateQuerySearch(string Search)
        {
            // A null or empty Search returns every comment. Unlike the file queries, there is no
            // IsRemove or IsActive condition here.
            var query = from d in sdl.udv_CateGalleryImageComment
                        where (!string.IsNullOrEmpty(Search) && d.Title.Contains(Search)) || string.IsNullOrEmpty(Search)
                        select d;

            return query;
        }

        public System.Collections.Generic.List<udv_CateGalleryImageComment> GetListSearch(int start, int offset, string qsearch)
        {
            // Sorting by Title gives Skip the order it needs. Rows that share a title have no set
            // order between them, so they can move between pages.
            var query = GenerateQuerySearch(qsearch).OrderBy(d => d.Title).Skip(start).Take(offset);
            return query.ToList();
        }

        public udv_CateGalleryImage GetGalleryComment(int id)
        {
            var query = from d in sdl.udv_CateGalleryImage
                        where d.GalleryID == id
                        select d;
            // This returns null when no gallery has this GalleryID, so callers must check for it.
            return query.FirstOrDefault();
        }

        /// <summary>
        /// id bình luận ảnh
        /// </summary>
        public int CommentID { get; set; }
        /// <summary>
        /// Tiêu đề bình luận
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// cấp bình luận ảnh
        /// </summary>
        public int Levels { get; set; }
        /// <summary>
        /// nội dung bình luận
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// email bình luận
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// ngày cập nhật bình luận
        /// </summary>
        public System.DateTime UpdatedDate { get; set; }
        /// <summary>
        /// ngày tạo bình luận
        /// </summary>
        public System.DateTime AddedDate { get; set; }
        /// <summary>
        /// hoạt động bình luận
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// tạo bởi
        /// </summary>
        public string AddedBy { get; set; }
    }
}
