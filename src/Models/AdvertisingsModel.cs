/*
 * Reads advertisement rows from the entity context and pages them by a search term matched against
 * the name of each row's linked position, and it also carries the validated form fields of one
 * advertisement. GenerateQuerySearch builds one deferred query. GetTotalSearch counts that query
 * and GetListSearch orders and slices it, so the count and the page apply the same filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Data;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
namespace GarbeRel.Models
{
  public class AdvertisingsModel
  {
    /// <summary>
    /// Created with each model instance and shared by every query method, so all reads in one
    /// instance go through the same context.
    /// </summary>
    GarbeRelEntities sdl = new GarbeRelEntities();
    public int GetTotalSearch(string qsearch)
    {
      return GenerateQuerySearch(qsearch).Count();
    }
    private IQueryable<udv_Advertise> GenerateQuerySearch(string Search)
    {
      // A null or empty term matches every row. Otherwise a row matches when its position's NamePA
      // contains the term, so "top" keeps rows whose position name includes "top".
      return sdl.udv_Advertise.Where(d => (!string.IsNullOrEmpty(Search) && d.udv_PostionAdv.NamePA.Contains(Search)) || string.IsNullOrEmpty(Search));
    }
    public List<udv_Advertise> GetListSearch(int start, int offset, string qsearch)
    {
      var query = GenerateQuerySearch(qsearch);
      // Entity Framework needs an ordering before Skip. start is the number of rows skipped and
      // offset is the page size, so start 20 with offset 10 returns the 21st to 30th rows by
      // DisplayOrder.
      return query.OrderBy(d => d.DisplayOrder).Skip(start).Take(offset).ToList();
    }
    public udv_Advertise GetAdvertising(int id)
    {
      // Returns null when no row has this AdvID.
      return sdl.udv_Advertise.FirstOrDefault(d => d.AdvID == id);
    }
    public int AdvId { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập tên quảng cáo")]
    public string AdvName { get; set; }
    [Required(ErrorMessage = "Bạn chưa nhập quảng cáo tiếng anh")]
    public string AdvName_en { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập chiều dài")]
    public int AdvWidth { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập chiêu rộng")]
    public int AdvHeight { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập nội dung chính")]
    public string AdvCode { get; set; }

    [Required(ErrorMessage = "Bạn chưa chọn hình ảnh")]
    public string AdvURL { get; set; }

    [Required(ErrorMessage = "Bạn chưa chọn url hình ảnh")]
    public string AdvLink { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập")]
    public string AddedBy { get; set; }
    public string UpdatedBy { get; set; }
    public DateTime AddedDate { get; set; }
    public DateTime UpdatedDate { get; set; }

    [Required(ErrorMessage = "Bạn chưa chọn ngày phát hành")]
    public DateTime ReleaseDate { get; set; }

    [Required(ErrorMessage = "Bạn chưa chọn ngày hết hạn")]
    public DateTime ExpireDate { get; set; }
    public Boolean IsFlash { get; set; }
    public int IsCode { get; set; }
    public int Position { get; set; }

    [Required(ErrorMessage = "Bạn chưa chọn vị trí")]
    public int DisplayOrder { get; set; }
    public Boolean IsActive { get; set; }
    public int ClickCount { get; set; }

    [Required(ErrorMessage = "Bạn chưa nhập tên khách hàng")]
    public string CustomerName { get; set; }
    public string Address { get; set; }
    public string Phone { get; set; }
    public string Fax { get; set; }
    [Required(ErrorMessage = "Bạn chưa nhập email")]
    public string Email { get; set; }
  }
}
