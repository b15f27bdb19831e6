/*
 * Carries posted values for three parallel field groups (unsuffixed, SuKien and NoiBat), each with
 * a position, an article, a display order and a removal flag. Only the removal flags are
 * non-nullable, so they read 0 when unset.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
namespace GarbeRel.Models
{
  public class ApproveNewsModel
  {
    public Int32? PostionID { set; get; }
    public Int32? ArticleID { set; get; }
    public Int32? DisplayOder { set; get; }
    public Int32 Isremove { set; get; }
    public Int32? PostionIDSuKien { set; get; }
    public Int32? ArticleIDSuKien { set; get; }
    public Int32? DisplayOderSuKien { set; get; }
    public Int32 IsremoveSuKien { set; get; }
    public Int32? PostionIDNoiBat { set; get; }
    public Int32? ArticleIDNoiBat { set; get; }
    public Int32? DisplayOderNoiBat { set; get; }
    public Int32 IsremoveNoiBat { set; get; }
  }
}
