using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using GarbeRel.Models;

namespace GarbeRel.Controllers
{
    /// <summary>
    /// Uploads the page images of a newspaper issue, as UploadMvc3 does an album's photos: each
    /// file becomes a DetailPapers row of the issue, numbered after its last page, with its image
    /// in ~/megazine/src/baibao/, where NewPapers deletes pages from.
    /// </summary>
    public class UploadPaperMvc3Controller : BaseController
    {
        GarbeRelEntities sdl = new GarbeRelEntities();

        public ActionResult Index(int id)
        {
            ViewData["idUpload"] = id;
            return View();
        }

        [HttpPost]
        public ActionResult UploadFiles(FormCollection colection)
        {
            int idPaper = Convert.ToInt32(colection.Get("idUpload"));
            string folder = Server.MapPath("~/megazine/src/baibao/");
            Directory.CreateDirectory(folder);
            int number = sdl.DetailPapers.Where(d => d.idPaper == idPaper).Select(d => d.Number).Max() ?? 0;
            var statuses = new List<ViewDataUploadFilesResult1>();
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                if (file.ContentLength == 0)
                    continue;
                string name = Path.GetFileNameWithoutExtension(file.FileName) + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + Path.GetExtension(file.FileName);
                file.SaveAs(Path.Combine(folder, name));
                sdl.DetailPapers.Add(new DetailPapers { idPaper = idPaper, Number = ++number, ImageUrl = name });
                sdl.SaveChanges();
                statuses.Add(new ViewDataUploadFilesResult1 { name = name, size = file.ContentLength, type = file.ContentType, url = Url.Content("~/megazine/src/baibao/" + name) });
            }
            JsonResult result = Json(statuses);
            result.ContentType = "text/plain";
            return result;
        }
    }
}
