/*
 * Lists the active child categories of a parent category page by page, and converts between the
 * udv_Categories entity and this model. GetTotalSearch and GetListSearch share one filter, so the
 * count matches the rows being paged. MappingToModel and MappingToEntity copy the same set of
 * fields in opposite directions. Neither method uses the context, so any saving of a mapped entity
 * happens elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    public class CategoriesModel
    {
        /// <summary>
        /// Each instance opens its own entity context, which the search methods query.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();
       
        public int GetTotalSearch(int cateID)
        {
            var objSearch = GenerateQuerySearch(cateID);

            return objSearch.Count();
        }

        /// <summary>
        /// Matches rows that are direct children of cateID and have both IsActive and Remove true.
        /// Passing 0 matches only rows whose ParentID is 0; it does not match all rows.
        /// </summary>
        private IQueryable<udv_Categories> GenerateQuerySearch(int cateID)
        {
            return sdl.udv_Categories.Where(d => d.IsActive == true && d.Remove == true && d.ParentID == cateID);
        }

        public List<udv_Categories> GetListSearch(int start, int offset, int cateID)
        {
            var objSearch = GenerateQuerySearch(cateID);
            // Sorting by CateID gives Skip a fixed order. start counts the rows skipped and offset
            // is the page size, so (0, 10, 5) returns the first ten children of category 5.
            return objSearch.OrderBy(d => d.CateID).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// Nullable columns are read through .Value, so a row with a null Remove, DisplayOrder,
        /// ParentID, IsActive, IsTop, PagingSize or Positon throws InvalidOperationException.
        /// Convert.ToDateTime turns a null date into DateTime.MinValue.
        /// </summary>
        public CategoriesModel MappingToModel(udv_Categories item)
        {
            return new CategoriesModel()
            {
                CateID = item.CateID,
                AddedDate = Convert.ToDateTime(item.AddedDate),
                UpdatedDate = Convert.ToDateTime(item.UpdatedDate),
                AddedBy = item.AddedBy,
                UpdatedBy = item.UpdatedBy,
                Remove = item.Remove.Value,
                Title = item.Title,
                Title_en = item.Title_en,
                Description = item.Description,
                Description_en = item.Description_en,
                ImageUrl = item.ImageUrl,
                ImageAlt = item.ImageAlt,
                DisplayOrder = item.DisplayOrder.Value,
                ParentID = item.ParentID.Value,
                IsActive = item.IsActive.Value,
                IsTop = item.IsTop.Value,
                MetaDescription = item.MetaDescription,
                MetaKeywords = item.MetaKeywords,
                PagingSize = item.PagingSize.Value,
                UrlRewrite = item.UrlRewrite,
                Positon = item.Positon.Value,
            };
        }
        /// <summary>
        /// Builds a new entity object that carries the model's values, CateID included. The object
        /// is not added to any context here.
        /// </summary>
        public udv_Categories MappingToEntity(CategoriesModel model)
        {
            return new udv_Categories()
            {
                CateID = model.CateID,
                AddedDate=model.AddedDate,
                UpdatedDate=model.UpdatedDate,
                AddedBy=model.AddedBy,
                UpdatedBy=model.UpdatedBy,
                Remove=model.Remove,
                Title = model.Title,
                Title_en=model.Title_en,
                Description = model.Description,
                Description_en=model.Description_en,
                ImageUrl=model.ImageUrl,
                ImageAlt=model.ImageAlt,
                DisplayOrder=model.DisplayOrder,
                ParentID=model.ParentID,
                IsActive=model.IsActive,
                IsTop=model.IsTop,
                MetaDescription=model.MetaDescription,
                MetaKeywords=model.MetaKeywords,
                PagingSize=model.PagingSize,
                UrlRewrite=model.UrlRewrite,
                Positon=model.Positon,
            };
        }
        /// <summary>
        /// These properties mirror the udv_Categories columns one for one and are filled by
        /// MappingToModel.
        /// </summary>
        public int CateID { get; set; }
        public DateTime AddedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        public bool Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public int DisplayOrder { get; set; }
        public int ParentID { get; set; }
        public bool IsActive { get; set; }
        public bool IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public int PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public int Positon { get; set; }
    }

}
