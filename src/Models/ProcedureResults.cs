/*
 * Declares plain data classes, each holding one record as public read-write properties with no
 * methods, validation or shared state, so code can fill and read them in any order. Each class has
 * exactly one non-nullable int property, which reads as 0 until set. Every other value-type
 * property is nullable, so a missing value stays null instead of turning into 0 or false. Strings
 * also default to null.
 */
namespace GarbeRel.Models
{
    using System;
    
    /// <summary>
    /// IsActive is int? here, while the gallery and file classes declare IsActive as bool?. Each of
    /// the five Sort flags is bool?, so it can be true, false or unset.
    /// </summary>
    public class sp_GetBoxNewIdex_Result
    {
        public int BoxID { get; set; }
        public int? CateID { get; set; }
        public int? PositionID { get; set; }
        public int? IsActive { get; set; }
        public int? NumberArt { get; set; }
        public bool? SortView { get; set; }
        public bool? SortPosition { get; set; }
        public bool? SortDateAdd { get; set; }
        public bool? SortComment { get; set; }
        public bool? SortTop { get; set; }
    }

    /// <summary>
    /// Holds its own non-nullable ID plus two separate nullable category ids, CateIDChild and
    /// CateID.
    /// </summary>
    public class sp_GetCateChildOfIndex_Result
    {
        public int ID { get; set; }
        public int? CateIDChild { get; set; }
        public int? CateID { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// Has the same property names and types, in the same order, as sp_GetCateGalleryImage_Result,
    /// so values copy one-for-one between them. The two are still distinct types, so an instance of
    /// one cannot be assigned to a variable of the other without copying each property.
    /// </summary>
    public class sp_GetCateGalleryImageByCateID_Result
    {
        public int GalleryID { get; set; }
        public DateTime? AddedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        public bool? Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public int? DisplayOrder { get; set; }
        public int? ParentID { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public int? PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public string ImageUrl { get; set; }
        public int? ViewCount { get; set; }
        public int? TotalRatting { get; set; }
        public int? CateID { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }

    public class sp_GetCateGalleryImage_Result
    {
        public int GalleryID { get; set; }
        public DateTime? AddedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string AddedBy { get; set; }
        public string UpdatedBy { get; set; }
        public bool? Remove { get; set; }
        public string Title { get; set; }
        public string Title_en { get; set; }
        public string Description { get; set; }
        public string Description_en { get; set; }
        public int? DisplayOrder { get; set; }
        public int? ParentID { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsTop { get; set; }
        public string MetaDescription { get; set; }
        public string MetaKeywords { get; set; }
        public int? PagingSize { get; set; }
        public string UrlRewrite { get; set; }
        public string ImageUrl { get; set; }
        public int? ViewCount { get; set; }
        public int? TotalRatting { get; set; }
        public int? CateID { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }

    /// <summary>
    /// FileSize is a nullable double rather than an integer, and UserID is a nullable Guid.
    /// Property names such as MetaKeywork are kept as declared, so any code reading them by name
    /// must use that exact spelling.
    /// </summary>
    public class sp_GetFileByID_Result
    {
        public int FileID { get; set; }
        public Guid? UserID { get; set; }
        public int? CateID { get; set; }
        public string FileURL { get; set; }
        public string FileType { get; set; }
        public double? FileSize { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime? AddedDate { get; set; }
        public string AddedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public int? TotalViews { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsTop { get; set; }
        public int? DisplayOrder { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public int? TotalDown { get; set; }
        public bool? IsRemove { get; set; }
        public string MetaKeywork { get; set; }
        public string MetaDescription { get; set; }
        public string UnitsDistribute { get; set; }
        public string Abstract { get; set; }
    }

    /// <summary>
    /// Carries only three properties, GalleryID, ImageUrl and Title, with the same names and types
    /// as those in sp_GetCateGalleryImage_Result.
    /// </summary>
    public class sp_GetGalleryImageIndex_Result
    {
        public int GalleryID { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// Nullable&lt;int&gt; and Nullable&lt;bool&gt; are the same types as int? and bool?. GalleryID
    /// is nullable here, so an image record may hold no gallery id, unlike the gallery classes
    /// where GalleryID is a non-nullable int.
    /// </summary>
    public class sp_GetGalleryImage_Result
    {
        public int ImageID { get; set; }
        public Nullable<int> GalleryID { get; set; }
        public string ImageUrl { get; set; }
        public string ImageAlt { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsTop { get; set; }
    }

    /// <summary>
    /// District is a string and may be null, while ID reads as 0 until it is set.
    /// </summary>
    public class sp_GetLandPriceIndex_Result
    {
        public string District { get; set; }
        public int ID { get; set; }
    }
}
