/*
 * Lists contact messages with search and paging, shows one message while flagging it as viewed,
 * and records an admin answer to a message. Reads go through ContactModels, while the viewed flag,
 * the reply flag and the answer insert go through the sdl context held by the controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    public class ContactsController : BaseController
    {
        /// <summary>
        /// One context per controller instance; both Details actions track entities through it and
        /// commit them with SaveChanges.
        /// </summary>
        GarbeRelEntities sdl = new GarbeRelEntities();
        // GET: /Contacts/

        public ActionResult Index(int? id, string Search)
        {
            // A missing or zero page number becomes page 1; any other value, negative included,
            // passes through unchanged.
            int currentPage = (id ?? 0) == 0 ? 1 : (id ?? 0);
            ContactModels model = new ContactModels();
            int totalRecord = model.GetTotalSearch(Search);
            string param = "?Search=" + Search;
            PagingController(Url.Action("Index/"), totalRecord, currentPage, param);
            List<udv_Contact> lstCate = new List<udv_Contact>();
            if (totalRecord > 0)
            {
                // start and offset are inherited from BaseController and are read only after the
                // paging call has been given the total and current page.
                lstCate = model.GetListSearch(start, offset, Search);
            }
            ViewData["search"] = Search;
            return View("Index", lstCate);
        }

        public ActionResult Answer()
        {
            return View();
        }

        public ActionResult Details(int id)
        {
            ViewBag.ContactId = id;

            udv_Contact csdl = new udv_Contact();
            // If no contact has this ID, csdl is null and the next line throws.
            csdl = sdl.udv_Contact.Where(d => d.ContactID == id).SingleOrDefault<udv_Contact>();
            csdl.ViewStatus = true;
            sdl.SaveChanges();

            ContactModels model = new ContactModels();
            udv_Contact dv = new udv_Contact();
            dv = model.GetContact(id);

            model.FullName = dv.FullName;
            model.Email = dv.Email;
            model.Title = dv.Title;
            model.Content1 = dv.Content1;
            // A null date converts to DateTime.MinValue instead of throwing.
            model.AddedDate = Convert.ToDateTime(dv.AddedDate);

            return View("Details", model);
        }

        [HttpPost]
        public ActionResult Details(FormCollection collection)
        {
            try
            {
                // A missing idContact field converts to 0.
                int id = Convert.ToInt32(collection["idContact"]);

                udv_ContactAnswer csdl = new udv_ContactAnswer();
                csdl.ContactID = id;
                csdl.AnswerTitle = collection["txtAnswerTitle"];
                csdl.AnswerContent = collection["txtCommentContent"];
                csdl.AddedBy = (string)Session["tenNguoiDung"];
                csdl.AddedDate = DateTime.Now;
                sdl.udv_ContactAnswer.Add(csdl);
                // The answer is committed before the contact is flagged, so it stays saved even if
                // the lookup below finds no contact.
                sdl.SaveChanges();

                udv_Contact dv = new udv_Contact();
                dv = sdl.udv_Contact.Where(d => d.ContactID == id).SingleOrDefault<udv_Contact>();
                dv.ReplyStatus = true;
                sdl.SaveChanges();

                return RedirectToAction("Index", "Contacts");
            }
            catch
            {
                // Every failure ends on the same redirect as success, so the user sees no error.
                return RedirectToAction("Index", "Contacts");
            }
        }

    }
}
