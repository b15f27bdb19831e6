/*
 * Holds a job posting's form values with required-field validation messages. It also runs paged
 * searches over the udv_ViecLam set of an Entity Framework context and maps between the model and
 * that entity. There are two search paths: GenerateQuerySearch filters by keyword, career and
 * calendar day, while GenerateQuerySearch2 filters on IsActive. Both paths require IsRemove to be
 * true. Each path has a count method and a page method that reuse one query and sort newest first,
 * so counts and pages line up for identical arguments. MappingToModel also reads related career
 * and province names, which MappingToEntity does not write back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace GarbeRel.Models
{
    /// <summary>
    /// Lớp đại diện cho thông tin Việc Làm
    /// </summary>
    public class ViecLamModel
    {
        private int _ID;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _Title;

        /// <summary>
        /// Tiêu đề đăng tuyển
        /// </summary>
        [Required(ErrorMessage = "Chưa nhập tiêu đề đăng tuyển việc làm")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Description;

        /// <summary>
        /// Mô tả chi tiết
        /// </summary>
        [Required(ErrorMessage = "Chưa nhập mô tả chi tiết cho việc làm")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Abstract;

        /// <summary>
        /// Mô tả tổng quan
        /// </summary>
        [Required(ErrorMessage = "Chưa nhập mô tả tổng quan cho việc làm")]
        public string Abstract
        {
            get { return _Abstract; }
            set { _Abstract = value; }
        }

        /// <summary>
        /// Non-nullable here, while the entity value is read through .Value in MappingToModel. An
        /// unset model therefore carries 0.
        /// </summary>
        private int _CarrerID;

        public int CarrerID
        {
            get { return _CarrerID; }
            set { _CarrerID = value; }
        }

        /// <summary>
        /// Display name filled only by MappingToModel from the related career. MappingToEntity
        /// ignores it.
        /// </summary>
        private string _Carrer;

        public string Carrer
        {
            get { return _Carrer; }
            set { _Carrer = value; }
        }

        private int _ProvinceID;

        public int ProvinceID
        {
            get { return _ProvinceID; }
            set { _ProvinceID = value; }
        }

        /// <summary>
        /// Filled only by MappingToModel from the related province, and never copied to the entity.
        /// </summary>
        private string _Province;

        public string Province
        {
            get { return _Province; }
            set { _Province = value; }
        }

        private string _ImageUrl;

        /// <summary>
        /// Link hình ảnh minh họa
        /// </summary>
        [Required(ErrorMessage = "Chưa chọn hình ảnh minh họa")]
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; }
        }

        private string _Employee;

        /// <summary>
        /// Tên công ty/nhà tuyển dụng
        /// </summary>
        [Required(ErrorMessage="Chưa nhập tên nhà tuyển dụng")]
        public string Employee
        {
            get { return _Employee; }
            set { _Employee = value; }
        }

        private string _Email;

        /// <summary>
        /// Email liên hệ
        /// </summary>
        [Required(ErrorMessage="Chưa nhập email liên hệ")]
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        private string _Address;

        /// <summary>
        /// Địa chỉ liên hệ
        /// </summary>
        [Required(ErrorMessage="Chưa nhập địa chỉ liên hệ")]
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _Phone;

        /// <summary>
        /// Số điện thoại liên hệ
        /// </summary>
        [Required(ErrorMessage="Chưa nhập điện thoại liên hệ")]
        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }

        /// <summary>
        /// When never assigned, this holds DateTime.MinValue. That is the same value
        /// GenerateQuerySearch treats as no date filter.
        /// </summary>
        private DateTime _AddedDate;

        public DateTime AddedDate
        {
            get { return _AddedDate; }
            set { _AddedDate = value; }
        }

        private bool _IsRemove;

        public bool IsRemove
        {
            get { return _IsRemove; }
            set { _IsRemove = value; }
        }

        private bool _IsActive;

        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        /// <summary>
        /// Context created per model instance and shared by all four search methods.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();

        /// <summary>
        /// Hàm tính tổng số bản ghi tìm kiếm theo trang
        /// </summary>
        public int GetTotalSearch(int CarID, string keywords, DateTime time)
        {
            // Counts with the same three filters GetListSearch uses, so the page total matches
            // what paging can reach.
            var result = GenerateQuerySearch(CarID, keywords, time);
            return result.Count();
        }
        /// <summary>
        ///  Hàm lấy danh sách việc làm trong bảng udv_ViecLam có phân trang theo Entity Framework
        /// </summary>
        /// <param name="start">Bản ghi bắt đầu để lấy (tính bản ghi số 0)</param>
        /// <param name="offset">Số bản ghi cần lấy</param>
        /// <param name="keywords">Từ khóa tìm kiếm</param>
        public List<udv_ViecLam> GetListSearch(int start, int offset, int CarID, string keywords, DateTime time)
        {
            var result = GenerateQuerySearch(CarID, keywords, time);
            // Newest postings come first. With start 0 and offset 10, the ten most recently added
            // matching rows are returned.
            return result.OrderByDescending(p => p.AddedDate).Skip(start).Take(offset).ToList();
        }
        /// <summary>
        /// Hàm tìm kiếm với Entity Framework
        /// </summary>
        private IQueryable<udv_ViecLam> GenerateQuerySearch(int CarID, string keywords, DateTime time)
        {
            // Because && binds tighter than ||, each clause reads as (filter applies and matches)
            // or (filter is off). Empty keywords, CarID 0 and DateTime.MinValue each switch their
            // filter off. A time at some hour on a given day matches rows added at any hour of
            // that same day. Rows with IsRemove not true are always excluded.
            var result = from p in sdl.udv_ViecLam
                         where (!string.IsNullOrEmpty(keywords) && p.Title.Contains(keywords) || string.IsNullOrEmpty(keywords))
                         && (p.CarrerID == CarID && CarID != 0 || CarID == 0)
                         && (p.AddedDate.Value.Day == time.Day && p.AddedDate.Value.Month == time.Month && p.AddedDate.Value.Year == time.Year && time != DateTime.MinValue || time == DateTime.MinValue)
                         && p.IsRemove == true
                         select p;
            return result;
        }

        //------------------ VIEC LAM MOI NHAT-------------------
        public int GetTotalSearch2()
        {
            // Same query as GetListSearch2, with no keyword, career or date filter.
            var result = GenerateQuerySearch2();
            return result.Count();
        }

        public List<udv_ViecLam> GetListSearch2(int start, int offset)
        {
            var result = GenerateQuerySearch2();
            return result.OrderByDescending(p => p.AddedDate).Skip(start).Take(offset).ToList();
        }

        private IQueryable<udv_ViecLam> GenerateQuerySearch2()
        {
            // Only rows with both IsRemove and IsActive true are returned.
            var result = from p in sdl.udv_ViecLam
                         where p.IsRemove == true && p.IsActive == true
                         select p;
            return result;
        }

        public static ViecLamModel MappingToModel(udv_ViecLam vl)
        {
            // Every nullable entity field read through .Value must be non-null, or an
            // InvalidOperationException is thrown. The related udv_Carrer and udv_Province must
            // also be reachable to read their names.
            return new ViecLamModel()
            { 
                ID = vl.ID,
                Title = vl.Title,
                Description = vl.Description,
                Abstract = vl.Abstract,
                CarrerID = vl.CarrerID.Value,
                Carrer = vl.udv_Carrer.Name,
                ProvinceID = vl.ProvinceID.Value,
                Province = vl.udv_Province.ProvinceName,
                ImageUrl = vl.ImageUrl,
                Employee = vl.Employee,
                Email = vl.Email,
                Address = vl.Address,
                Phone = vl.Phone,
                AddedDate = vl.AddedDate.Value,
                IsRemove = vl.IsRemove.Value,
                IsActive = vl.IsActive.Value
            };
        }

        public static udv_ViecLam MappingToEntity(ViecLamModel vlModel)
        {
            // Builds a new entity not attached to any context. Only scalar fields and foreign-key
            // IDs are set, not the related career or province objects.
            var entity = new udv_ViecLam();
            entity.ID = vlModel.ID;
            entity.Title = vlModel.Title;
            entity.Description = vlModel.Description;
            entity.Abstract = vlModel.Abstract;
            entity.CarrerID = vlModel.CarrerID;
            entity.ProvinceID = vlModel.ProvinceID;
            entity.ImageUrl = vlModel.ImageUrl;
            entity.Employee = vlModel.Employee;
            entity.Email = vlModel.Email;
            entity.Address = vlModel.Address;
            entity.Phone = vlModel.Phone;
            // The model's non-nullable values are widened into the entity's nullable fields here.
            entity.AddedDate = vlModel.AddedDate;
            entity.IsRemove = vlModel.IsRemove;
            entity.IsActive = vlModel.IsActive;
            return entity;
        }
    }
}
