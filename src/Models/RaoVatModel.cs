/*
 * Holds the fields of one classified ad for forms and builds paged queries over udv_RaoVat. Each
 * search has a private query builder shared by a count method and a list method, so the total and
 * the page apply the same filters. Callers can take the count to size a pager and the list for one
 * page. The two static mappers copy values between the form model and the entity and turn database
 * nulls into defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Form model of a classified ad, with the admin search and the public list of approved ads.
    /// </summary>
    public class RaoVatModel
    {
        /// <summary>
        /// Each model instance gets its own context; queries run only when Count or ToList is
        /// called.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int ID { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public string Description { get; set; }
        public int CateID { get; set; }
        public int ProvinceID { get; set; }
        public string ImageUrl { get; set; }
        public DateTime AddedDate { get; set; }
        public bool IsRemove { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Live ads whose title holds keywords, of the category, posted on the day; null or empty
        /// keywords, cateId 0 and DateTime.MinValue leave a filter out.
        /// </summary>
        private IQueryable<udv_RaoVat> GenerateQuerySearch(int cateId, string keywords, DateTime time)
        {
            var query = sdl.udv_RaoVat.Where(p => p.IsRemove == true);
            if (!string.IsNullOrEmpty(keywords))
                query = query.Where(p => p.Title.Contains(keywords));
            if (cateId != 0)
                query = query.Where(p => p.CateID == cateId);
            if (time != DateTime.MinValue)
            {
                // The bounds are computed outside the lambda, so the query compares against plain
                // values. The range is half-open: an ad posted at 14:30 on the chosen day matches,
                // and one posted at midnight of the next day does not.
                DateTime day = time.Date, next = day.AddDays(1);
                query = query.Where(p => p.AddedDate >= day && p.AddedDate < next);
            }
            return query;
        }

        public int GetTotalSearch(int cateId, string keywords, DateTime time)
        {
            return GenerateQuerySearch(cateId, keywords, time).Count();
        }

        public List<udv_RaoVat> GetListSearch(int start, int offset, int cateId, string keywords, DateTime time)
        {
            // start is the number of rows to skip, not a page number: start 20 with offset 10
            // returns rows 21 to 30. Sorting by ID after AddedDate breaks ties, so consecutive
            // pages neither overlap nor drop rows.
            return GenerateQuerySearch(cateId, keywords, time).OrderByDescending(p => p.AddedDate).ThenByDescending(p => p.ID).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// The live, approved ads, newest first.
        /// </summary>
        private IQueryable<udv_RaoVat> GenerateQuerySearch2()
        {
            return sdl.udv_RaoVat.Where(p => p.IsRemove == true && p.IsActive == true);
        }

        public int GetTotalSearch2()
        {
            return GenerateQuerySearch2().Count();
        }

        public List<udv_RaoVat> GetListSearch2(int start, int offset)
        {
            return GenerateQuerySearch2().OrderByDescending(p => p.AddedDate).ThenByDescending(p => p.ID).Skip(start).Take(offset).ToList();
        }

        public static RaoVatModel MappingToModel(udv_RaoVat rv)
        {
            // Nulls become 0, DateTime.MinValue or false, and MappingToEntity on the result stores
            // those values rather than null: an ad with no CateID comes back with CateID 0.
            return new RaoVatModel()
            {
                ID = rv.ID,
                Title = rv.Title,
                Abstract = rv.Abstract,
                Description = rv.Description,
                CateID = rv.CateID ?? 0,
                ProvinceID = rv.ProvinceID ?? 0,
                ImageUrl = rv.ImageUrl,
                AddedDate = rv.AddedDate ?? DateTime.MinValue,
                IsRemove = rv.IsRemove ?? false,
                IsActive = rv.IsActive ?? false
            };
        }

        public static udv_RaoVat MappingToEntity(RaoVatModel rvModel)
        {
            return new udv_RaoVat()
            {
                ID = rvModel.ID,
                Title = rvModel.Title,
                Abstract = rvModel.Abstract,
                Description = rvModel.Description,
                CateID = rvModel.CateID,
                ProvinceID = rvModel.ProvinceID,
                ImageUrl = rvModel.ImageUrl,
                AddedDate = rvModel.AddedDate,
                IsRemove = rvModel.IsRemove,
                IsActive = rvModel.IsActive
            };
        }
    }
}
