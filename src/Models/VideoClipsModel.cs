    /*
     * Combines a video form model with paged search over the udv_Videos set of an Entity Framework
     * context. The form model's title and display order carry required-field validation messages.
     * Both public search methods build their query through GenerateQuerySearch, so for the same
     * search text the total from GetTotalSearch and the pages from GetListSearch are taken over
     * the same filter. GetTotalSearch supplies the count for working out the number of pages.
     * GetListSearch returns one page from a zero-based start. The other properties only hold form
     * values, and nothing here copies them to or from an entity.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.ComponentModel.DataAnnotations;

namespace GarbeRel.Models
{
    /// <summary>
    /// Summary description for VideoClipsModel
    /// </summary>
    public class VideoClipsModel
    {
        /// <summary>
        /// Backing field for title, the property that is validated as required.
        /// </summary>
        private string _title;

        /// <summary>
        /// Each model instance creates its own context when constructed, and every search call on
        /// that instance queries through it.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();

        /// <summary>
        /// Hàm tính tổng số bản ghi tìm kiếm theo trang
        /// </summary>
        public int GetTotalSearch(string qsearch)
        {
            // Count runs the same filtered query as GetListSearch but without paging, so it
            // reports the whole match set. For example, 45 matches with a page size of 10 gives 5
            // pages.
            var result = GenerateQuerySearch(qsearch);
            return result.Count();
        }
        /// <summary>
        /// Hàm tìm kiếm với Entity Framework
        /// </summary>
        /// <param name="Search">Chuỗi điều kiện tìm kiếm</param>
        private IQueryable<udv_Videos> GenerateQuerySearch(string Search)
        {
            // Null or empty Search makes the second branch true for every row, so all videos are
            // returned. Otherwise only titles containing Search as a substring match, so "clip"
            // matches "My clip 2".
            var result = from p in sdl.udv_Videos
                         where (!string.IsNullOrEmpty(Search) && p.Title.Contains(Search)) || string.IsNullOrEmpty(Search)
                         select p;
            // The query is returned unexecuted, and the database is hit only when a caller applies
            // Count or ToList.
            return result;

        }

        /// <summary>
        ///  Hàm lấy danh sách video trong bảng udv_Videos có phân trang theo Entity Framework
        /// </summary>
        /// <param name="start">Bản ghi bắt đầu để lấy (tính bản ghi số 0)</param>
        /// <param name="offset">Số bản ghi cần lấy</param>
        /// <param name="qsearch">Chuỗi điều kiện tìm kiếm</param>
        public List<udv_Videos> GetListSearch(int start, int offset, string qsearch)
        {
            var result = GenerateQuerySearch(qsearch);
            // Sorting by DisplayOrder before Skip keeps pages in a fixed order, and LINQ to
            // Entities needs an ordering before Skip. With start 20 and offset 10, the rows at
            // sorted positions 20 to 29 are returned.
            return result.OrderBy(p => p.DisplayOrder).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// Tiêu đề video
        /// </summary>
        [Required(ErrorMessage = "Bạn chưa nhập tên video")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private int? _videoId;

        public int? videoId
        {
            get { return _videoId; }
            set { _videoId = value; }
        }

        private int? _CateID;

        public int? CateID
        {
            get { return _CateID; }
            set { _CateID = value; }
        }

        private string _FileURL;

        public string FileURL
        {
            get { return _FileURL; }
            set { _FileURL = value; }
        }

        private string _FileType;

        public string FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }

        private double _FileSize;

        public double FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }

        private string _ImageUrl;

        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; }
        }

        private string _Title_en;

        public string Title_en
        {
            get { return _Title_en; }
            set { _Title_en = value; }
        }

        private string _Description;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _Description_en;

        public string Description_en
        {
            get { return _Description_en; }
            set { _Description_en = value; }
        }

        private DateTime? _AddedDate;

        public DateTime? AddedDate
        {
            get { return _AddedDate; }
            set { _AddedDate = value; }
        }

        private string _AddedBy;

        public string AddedBy
        {
            get { return _AddedBy; }
            set { _AddedBy = value; }
        }

        private DateTime? _UpdatedDate;

        public DateTime? UpdatedDate
        {
            get { return _UpdatedDate; }
            set { _UpdatedDate = value; }
        }

        private string _UpdatedBy;

        public string UpdatedBy
        {
            get { return _UpdatedBy; }
            set { _UpdatedBy = value; }
        }

        private int? _TotalViews;

        public int? TotalViews
        {
            get { return _TotalViews; }
            set { _TotalViews = value; }
        }

        private int? _TotalRating;

        public int? TotalRating
        {
            get { return _TotalRating; }
            set { _TotalRating = value; }
        }

        /// <summary>
        /// The bool properties default to false when a form does not set them.
        /// </summary>
        private bool _IsActive;

        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private bool _IsTop;

        public bool IsTop
        {
            get { return _IsTop; }
            set { _IsTop = value; }
        }

        private bool _CommentsEnable;

        public bool CommentsEnable
        {
            get { return _CommentsEnable; }
            set { _CommentsEnable = value; }
        }

        private bool _ApprovedComments;

        public bool ApprovedComments
        {
            get { return _ApprovedComments; }
            set { _ApprovedComments = value; }
        }

        private bool _OnlyForMember;

        public bool OnlyForMember
        {
            get { return _OnlyForMember; }
            set { _OnlyForMember = value; }
        }

        /// <summary>
        /// Backs DisplayOrder. The property is a nullable int with Required, so validation rejects
        /// a missing value even though the type allows null.
        /// </summary>
        private int? _DisplayOrder;

        /// <summary>
        /// Vị trí hiển thị
        /// </summary>
        [Required(ErrorMessage = "Bạn chưa nhập vị trí")]
        public int? DisplayOrder
        {
            get { return _DisplayOrder; }
            set { _DisplayOrder = value; }
        }

        private string _MetaDescription;

        public string MetaDescription
        {
            get { return _MetaDescription; }
            set { _MetaDescription = value; }
        }

        private string _MetaKeywords;

        public string MetaKeywords
        {
            get { return _MetaKeywords; }
            set { _MetaKeywords = value; }
        }

        private string _UrlRewrite;

        public string UrlRewrite
        {
            get { return _UrlRewrite; }
            set { _UrlRewrite = value; }
        }
    }
}
