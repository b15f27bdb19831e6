using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// One uploaded file as the photo uploader's JSON answer describes it.
    /// </summary>
    public class ViewDataUploadFilesResult1
    {
        public string name { get; set; }
        public int size { get; set; }
        public string type { get; set; }
        public string url { get; set; }
        public string delete_url { get; set; }
        public string thumbnail_url { get; set; }
        public string delete_type { get; set; }
    }
}
