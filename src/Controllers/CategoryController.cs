/*
 * Lets administrators add, edit, soft-delete and list category records through the entity context
 * sdl. The POST Index action branches on the submitted Command value. Both branches call
 * UploadFileToServer first, because that call sets filePathSave, which is then written to
 * ImageUrl. Deleting only sets Remove to false, and LoadDuLieuLenTreeview lists only rows whose
 * Remove is true. It also fills the parent drop-down and sets Session["State"], which the Ajax
 * list actions use as their redirect target. GetTitle, Delete, CountryList and StateList return
 * JSON for the page's scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    [Authorize(Roles = "Administrator")]
    public class CategoryController : Controller
    {
        /// <summary>
        /// Set by UploadFileToServer: fileNameDK holds the uploaded file's name as sent,
        /// filePathSave the timestamped name stored on disk, or empty when no image was saved.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        public string fileNameDK = string.Empty;
        public string filePathSave = string.Empty;

        //
        // GET: /Category/
        public ActionResult Index()
        {
            LoadDuLieuLenTreeview();
            return View("Index");
        }

        /// <summary>
        /// Turning off request validation lets fields such as Description carry markup.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Index(FormCollection collection, int? Countries, string Command, HttpPostedFileBase file, CateGalleryImageModel category)
        {
            try
            {
                udv_Categories updateCate = new udv_Categories();
                // Command is the text of the submit button pressed. Any other value saves nothing
                // and just redirects.
                if (Command.Equals("Thêm mới"))
                {
                    UploadFileToServer();
                    updateCate.AddedDate = DateTime.Now;
                    updateCate.Description = category.Description;
                    updateCate.ImageAlt = category.ImageAlt;
                    updateCate.DisplayOrder = category.DisplayOrder;
                    // When adding, a missing parent becomes 0. The save branch below stores a
                    // missing parent as null instead.
                    if (Countries == null)
                    {
                        updateCate.ParentID = 0;
                    }
                    else
                    {
                        updateCate.ParentID = Countries;
                    }
                    updateCate.Title = category.Title;
                    updateCate.PagingSize = category.PagingSize;
                    updateCate.IsActive = category.IsActive;
                    // Remove set to true means the record is live; only such rows appear in the
                    // list.
                    updateCate.Remove = true;
                    updateCate.ImageUrl = filePathSave;
                    sdl.udv_Categories.Add(updateCate);
                    sdl.SaveChanges();
                }
                if (Command.Equals("Lưu"))
                {
                    UploadFileToServer();
                    // The record being edited is named by the hidden form field hdCateId.
                    int id = Convert.ToInt32(collection.Get("hdCateId"));
                    updateCate = new udv_Categories();
                    updateCate = sdl.udv_Categories.Where(d => d.CateID.Equals(id)).SingleOrDefault();
                    // An empty filePathSave means no new image came in, so the stored ImageUrl is
                    // kept.
                    if (filePathSave != "")
                    {
                        updateCate.ImageUrl = filePathSave;
                    }
                    updateCate.AddedDate = DateTime.Now;
                    updateCate.Description = category.Description;
                    updateCate.ImageAlt = category.ImageAlt;
                    updateCate.DisplayOrder = category.DisplayOrder;
                    updateCate.ParentID = Countries;
                    updateCate.Title = category.Title;
                    updateCate.PagingSize = category.PagingSize;
                    updateCate.IsActive = category.IsActive;
                    updateCate.Remove = true;
                    sdl.SaveChanges();
                }
                LoadDuLieuLenTreeview();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                // The view is rebuilt with the drop-down and list reloaded, because it needs
                // ViewBag.Country and LstCate even when the save fails.
                ModelState.AddModelError("", "Không lưu được chuyên mục: " + ex.Message);
                LoadDuLieuLenTreeview();
                return View("Index");
            }
        }

        public void LoadDuLieuLenTreeview()
        {
            ViewBag.Country = GetCountrySelectList();
            // CountryList and StateList redirect to this action name for non-Ajax requests.
            Session["State"] = "Index";
            List<udv_Categories> LstCate = new List<udv_Categories>();
            LstCate = sdl.udv_Categories.OrderBy(s => s.DisplayOrder).Where(d => d.Remove == true).ToList();
            ViewData["LstCate"] = LstCate;
        }

        /// <summary>
        /// Fills the edit form from the first row of sp_GetTitle. Null numeric columns come out as
        /// 0 and a null IsActive as false, through Convert. If no row comes back, the catch returns
        /// the exception text as a JSON string instead of the model.
        /// </summary>
        public JsonResult GetTitle(int cateId)
        {
            try
            {
                CateGalleryImageModel category = new CateGalleryImageModel();
                sp_GetTitle_Result result = sdl.sp_GetTitle(cateId).FirstOrDefault();
                category.Title = result.Title;
                category.Description = result.Description;
                category.ImageAlt = result.ImageAlt;
                category.DisplayOrder = Convert.ToInt32(result.DisplayOrder);
                category.IsActive = Convert.ToBoolean(result.IsActive);
                category.PagingSize = Convert.ToInt32(result.PagingSize);
                category.AddedDate = result.AddedDate;
                // AddedBy and UpdatedBy both take the current session's tenNguoiDung, not stored
                // values.
                category.AddedBy = (string)Session["tenNguoiDung"];
                category.UpdatedDate = Convert.ToDateTime(result.UpdatedDate);
                category.UpdatedBy = (string)Session["tenNguoiDung"];
                // flag is 1 when there is no parent and otherwise the parent id.
                if (result.ParentID == null)
                {
                    category.flag = 1;
                }
                else
                {
                    category.flag = Convert.ToInt32(result.ParentID);
                }

                // Json without AllowGet refuses GET requests, so the page must call this action
                // with POST.
                return Json(category);
            }
            catch (Exception e)
            {
                return Json(e.ToString());
            }
        }
        
        public JsonResult Delete(int cateId)
        {
            // Any row returned by sp_TestCategories blocks the delete, and the action returns an
            // empty string. Otherwise it returns a non-empty message, and the client tells the two
            // apart that way.
            var result = sdl.sp_TestCategories(cateId);
            if (result.Count() > 0)
                return Json("");

            udv_Categories updateCate = new udv_Categories();
            updateCate = sdl.udv_Categories.Where(d => d.CateID.Equals(cateId)).SingleOrDefault();
            updateCate.Remove = false;
            sdl.SaveChanges();
            return Json("Thành công");
        }

        public SelectList GetCountrySelectList()
        {
            var countryQuery = CategoryParent.GetCountries();
            // Code becomes each option's value and Name its text.
            return new SelectList(countryQuery.ToArray(), "Code", "Name");
        }

        public ActionResult CountryList()
        {
            var countryQuery = CategoryParent.GetCountries();
            if (Request.IsAjaxRequest())
                return Json(GetCountrySelectList(), JsonRequestBehavior.AllowGet);
            else
                return RedirectToAction(Session["State"].ToString());
        }

        public ActionResult StateList(int ID)
        {
            // Keeps only child entries whose Code matches the chosen parent ID and exposes StateID
            // and StateName as value and text.
            var stateQuery = from s in CategoryChild.GetStatesChuyenMuc()
                             where s.Code == ID
                             select s;
            if (Request.IsAjaxRequest())
                return Json(new SelectList(stateQuery.ToArray(), "StateID", "StateName"), JsonRequestBehavior.AllowGet);
            else
                return RedirectToAction(Session["State"].ToString());
        }

        /// <summary>
        /// Both fields are reset first, so a call with no valid image leaves filePathSave empty.
        /// Every posted file that has content and passes HomeController.IsImageUpload is saved, but
        /// the fields keep only the last one's names. For example, "logo.png" is stored as "logo_"
        /// plus a 14-digit timestamp plus ".png" under ~/UserUpload/Categories/.
        /// </summary>
        void UploadFileToServer()
        {
            try
            {
                fileNameDK = string.Empty;
                filePathSave = string.Empty;

                foreach (string file in Request.Files)
                {

                    var postedFile = Request.Files[file];

                    if (postedFile.ContentLength > 0 && HomeController.IsImageUpload(postedFile, System.IO.Path.GetExtension(postedFile.FileName)))
                    {
                        var milis = DateTime.Now.ToString("yyyyMMddHHmmss");
                        fileNameDK = System.IO.Path.GetFileNameWithoutExtension(postedFile.FileName) + System.IO.Path.GetExtension(postedFile.FileName);
                        var BareFileName = System.IO.Path.GetFileNameWithoutExtension(postedFile.FileName) + "_" + milis;
                        var fileExt = System.IO.Path.GetExtension(postedFile.FileName);
                        filePathSave = BareFileName + fileExt;
                        var path = Server.MapPath("~/UserUpload/Categories/");
                        // The folder is created on first use so that SaveAs has a place to write
                        // to.
                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }
                        var savedFileName = System.IO.Path.Combine(path, filePathSave);

                        postedFile.SaveAs(savedFileName);
                    }
                }
            }
            catch
            {
                // The caller shows the error and saves nothing.
                throw;
            }
        }
    }
}
