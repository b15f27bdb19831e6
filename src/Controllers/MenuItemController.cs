/*
 * Manages a menu tree stored in udv_MenuItem. The GET Index puts the active items and the dropdown
 * sources into ViewData and ViewBag, and the POST Index adds one row, either top-level
 * (ParentCateId 0) or a child under the chosen parent. Delete, GetCategories, CountryList and
 * StateList answer the page with JSON without reloading it. All actions use the one entity context
 * held by the controller instance. The POST Index, Delete and GetCategories catch any exception
 * and answer with a redirect or an empty JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public class MenuItemController : Controller
    {
        // GET: /MenuItem/

        GarbeRelEntities sdl = new GarbeRelEntities();

        /// <summary>
        /// The child dropdown starts empty but uses the same CateIdMenu/TitleMenu shape that
        /// GetCategories returns.
        /// </summary>
        public ActionResult Index()
        {
            LoadLenTreeView();
            ViewBag.Country = GetCountrySelectList();            
            ViewBag.CountryChuyenMuc = GetCountrySelectListChuyenMuc();
            ViewBag.ChuyenMucCon = new SelectList(new List<MenuItemChild>(), "CateIdMenu", "TitleMenu");
            return View("Index");
        }
        /// <summary>
        /// With ValidateInput(false), posted fields containing HTML reach the model without MVC's
        /// request validation rejecting them.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult Index(MenuItemModel menuItemModel, int? CountriesMenuItem, int? cmbMenuItemCon, string Command, int? Countries, int? cmbChuyenMucCon)
        {
            // Any exception, including a null Command, lands in the catch and redirects to Index
            // without saving.
            try
            {
                // Only this exact command string can add a row; any other command just redirects.
                if(Command.Equals("Thêm mới"))
                {
                    List<sp_GetMenuItem2_Result> lst1 = sdl.sp_GetMenuItem2(cmbChuyenMucCon).ToList();
                    List<sp_GetMenuItem2_Result> lst = sdl.sp_GetMenuItem2(Countries).ToList();
                    // If the stored procedure returns rows for both the child id and the parent
                    // id, nothing is added. For example, parent 5 and child 12 both already known
                    // means a plain redirect; otherwise one row is inserted below.
                    if (lst1.Count() > 0 && lst.Count() > 0)
                    {
                        return RedirectToAction("Index");
                    }
                    else
                    {
                        // A child id of 0 (the placeholder from GetCategories) means a top-level
                        // item. A null child id does not equal 0, so it takes the child branch.
                        if (cmbChuyenMucCon == 0)
                        {
                            // The top-level row is inserted only when the procedure returns
                            // nothing for the parent id. For example, parent 5 with no rows stores
                            // CateId 5 and ParentCateId 0.
                            lst = sdl.sp_GetMenuItem2(Countries).ToList();
                            if (lst.Count() > 0)
                            {
                                return RedirectToAction("Index");
                            }
                            udv_MenuItem udv_MenuItem = new udv_MenuItem();
                            udv_MenuItem.CateId = Countries;
                            udv_MenuItem.ParentCateId = 0;
                            udv_MenuItem.DisplayOder = menuItemModel.DisplayOrder;
                            udv_MenuItem.Positon = menuItemModel.Position;
                            udv_MenuItem.IsActivce = menuItemModel.IsActive;
                            // IsRemove 1 is the value LoadLenTreeView filters on, so the new row
                            // appears in the tree on the redirect.
                            udv_MenuItem.IsRemove = 1;
                            sdl.udv_MenuItem.Add(udv_MenuItem);
                            sdl.SaveChanges();
                            return RedirectToAction("Index");
                        }
                        else
                        {
                            // For a child item, CateId is the chosen child and ParentCateId the
                            // chosen parent, so child 12 under parent 5 stores 12 and 5. Delete
                            // reads ParentCateId to tell the two kinds apart.
                            udv_MenuItem udv_MenuItem = new udv_MenuItem();
                            udv_MenuItem.CateId = cmbChuyenMucCon;
                            udv_MenuItem.ParentCateId = Countries;
                            udv_MenuItem.DisplayOder = menuItemModel.DisplayOrder;
                            udv_MenuItem.Positon = menuItemModel.Position;
                            udv_MenuItem.IsActivce = menuItemModel.IsActive;
                            udv_MenuItem.IsRemove = 1;
                            sdl.udv_MenuItem.Add(udv_MenuItem);
                            sdl.SaveChanges();
                            return RedirectToAction("Index");
                        }
                    }
                }
                else
                {
                    return RedirectToAction("Index");
                }
            }
            catch
            {
                return RedirectToAction("Index");
            }
        }


        /// <summary>
        /// Returns the non-empty text on success and an empty string otherwise. That includes the
        /// case where no row has this MenuId: SingleOrDefault gives null, the dereference throws,
        /// and the catch handles it. It also includes a null ParentCateId.
        /// </summary>
        public JsonResult Delete(int menuItem)
        {
            try
            {
                int idCmConLon = sdl.udv_MenuItem.Where(d => d.MenuId == menuItem).SingleOrDefault().ParentCateId.Value;
                // ParentCateId 0 marks a top-level item. sp_UpdateMenuItem gets its CateId and
                // sp_UpdateMenuItemCon gets the menu id, and success needs both calls to report
                // more than zero affected rows.
                if (idCmConLon == 0)
                {
                    int idChuyenMucLon = sdl.udv_MenuItem.Where(d => d.MenuId == menuItem).SingleOrDefault().CateId.Value;
                    int dongY = sdl.sp_UpdateMenuItem(idChuyenMucLon);
                    int dongY2 = sdl.sp_UpdateMenuItemCon(menuItem);
                    if (dongY > 0 && dongY2 > 0)
                        return Json("Thành công");
                    else
                        return Json("");
                }
                else
                {
                    // For a child item, only sp_UpdateMenuItemCon runs, keyed by the menu id.
                    int dongY = sdl.sp_UpdateMenuItemCon(menuItem);
                    if (dongY > 0)
                        return Json("Thành công");
                    else
                        return Json("");
                }
                
            }
            catch
            {
                return Json("");
            }
        }

        /// <summary>
        /// Builds dropdown options from the categories whose ParentID equals id, with a placeholder
        /// of id 0 first. A parent with no children still yields that one entry, and the POST Index
        /// reads 0 as no child chosen.
        /// </summary>
        public JsonResult GetCategories(int? id)
        {
            try
            {
                List<MenuItemChild> children, options;
                children = sdl.udv_Categories.Where(p => p.ParentID == id)
               .Select(p => new MenuItemChild
               {
                   CateIdMenu = p.CateID,
                   TitleMenu = p.Title
               })
               .ToList();
                options = new List<MenuItemChild>();
                MenuItemChild option = new MenuItemChild();
                option.CateIdMenu = 0;
                option.TitleMenu = "[Chọn chuyên mục con]";
                options.Add(option);
                foreach (MenuItemChild item in children)
                {
                    option = new MenuItemChild();
                    option.CateIdMenu = item.CateIdMenu;
                    option.TitleMenu = item.TitleMenu;
                    options.Add(option);
                }
                return Json(options);
            }
            catch
            {
                return Json("");
            }
        }

        public void LoadLenTreeView()
        {
            List<udv_MenuItem> lst = new List<udv_MenuItem>();          
                // Keeps only rows with IsRemove 1, ordered by DisplayOder, and stores them under
                // ViewData["LstMenu"] for the view.
                lst = sdl.udv_MenuItem.OrderBy(s => s.DisplayOder).Where(d => d.IsRemove == 1).ToList();
            ViewData["LstMenu"] = lst;
        }

        //Show list category, parent country 
        public SelectList GetCountrySelectList()
        {
            var Country = CategoryParent.GetCountriesMenuItem();
           // Uses Code as each option's value and Name as its text.
           return new SelectList(Country.ToArray(), "Code", "Name");
        }

        //Show list category, parent country 
        public SelectList GetCountrySelectListChuyenMuc()
        {
            // Same shape as GetCountrySelectList, but built from CategoryParent.GetCountries.
            var Country = CategoryParent.GetCountries();
            return new SelectList(Country.ToArray(), "Code", "Name");
        }

        public ActionResult CountryList()
        {
            var Country = CategoryParent.GetCountries();
            // Only AJAX requests get JSON, with GET allowed; it holds GetCountrySelectList's
            // options. Ordinary requests are redirected to Index.
            if (Request.IsAjaxRequest()) return Json(GetCountrySelectList(), JsonRequestBehavior.AllowGet);
            else return RedirectToAction("Index", "MenuItem");
        }
        public ActionResult StateList(int ID)
        {
            //Show list state follow country
            var State = CategoryChild.GetStates().Where(s => s.Code == ID);

            // Returns the states whose Code equals ID, with StateID as value and StateName as
            // text. Non-AJAX calls redirect to Index.
            if (Request.IsAjaxRequest()) return Json(new SelectList(State.ToArray(), "StateID", "StateName"), JsonRequestBehavior.AllowGet);
            else return RedirectToAction("Index", "MenuItem");
        }
    }
}
