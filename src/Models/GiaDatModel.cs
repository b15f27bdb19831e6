using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GarbeRel.Models
{
    /// <summary>
    /// Giá đất Model
    /// </summary>
    public class GiaDatModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();
        /// <summary>
        /// Get list count
        /// </summary>
        public int GetTotalSearch(string Year)
        {
            // This uses the same Year filter as GetListSearch, so the count matches the paged
            // rows.
            var query = GenerateQuerySearch(Year);
            return query.Count();
        }

        /// <summary>
        /// Get list search
        /// </summary>
        public List<udv_LandPrice> GetListSearch(int start, int offset, string Year)
        {
            // Year is a string, so descending order is textual. Four-digit years still sort newest
            // first. Rows in the same year have no set order between them across pages.
            var query = GenerateQuerySearch(Year).OrderByDescending(s => s.Year).Skip(start).Take(offset);
            return query.ToList();
        }

        /// <summary>
        /// Generate Query Search
        /// </summary>
        private IQueryable<udv_LandPrice> GenerateQuerySearch(string Year)
        {
            // Only rows with IsRemove equal to true are included, whatever year is asked for.
            var query = from d in sdl.udv_LandPrice
                        where (d.IsRemove == true)
                        select d;
            // A null or empty Year leaves the query unfiltered, so all years are listed. Any other
            // value must equal the stored string exactly; "2015" does not match " 2015".
            if (Year != null && Year != "")
                query = query.Where(s => s.Year == Year);

            return query;
        }

        /// <summary>
        /// Chuyển từ Entity sang Model
        /// </summary>
        public static GiaDatModel MappingToModel(udv_LandPrice vl)
        {
            return new GiaDatModel
            {
                ID = vl.ID,
                District = vl.District,
                Title = vl.Title,
                Decision = vl.Decision,
                Description = vl.Description,
                Year = vl.Year,
                IsRemove = vl.IsRemove.Value,
                IsActive = vl.IsActive.Value,
                DisplayOder = vl.DisplayOder.Value
            };
        }

        /// <summary>
        /// Chuyển từ Model sang Entity
        /// </summary>
        public static udv_LandPrice MappingToEntity(GiaDatModel gdModel)
        {
            // This builds a new, detached entity with the model's ID. It is not tracked until it
            // is attached to a context or added to one.
            return new udv_LandPrice
            {
                ID = gdModel.ID,
                District = gdModel.District,
                Title = gdModel.Title,
                Decision = gdModel.Decision,
                Description = gdModel.Description,
                Year = gdModel.Year,
                IsRemove = gdModel.IsRemove,
                IsActive = gdModel.IsActive,
                DisplayOder = gdModel.DisplayOder
            };
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Khu vực
        /// </summary>
        public string District { get; set; }

        /// <summary>
        /// Tiêu đề
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Số quyết định
        /// </summary>
        public string Decision { get; set; }

        /// <summary>
        /// Nội dung mô tả
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Có hiển thị hay không
        /// </summary>
        public bool IsRemove { get; set; }

        /// <summary>
        /// Có hiển thị hay không
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Thứ tự hiển thị
        /// </summary>
        public int DisplayOder { get; set; }

        /// <summary>
        /// Năm ban hành
        /// </summary>
        public string Year { get; set; }

    }
}
