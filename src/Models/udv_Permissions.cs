/*
 * Stores one role's set of on/off flags, keyed by RoleId, with one nullable bool for each site
 * feature area such as products, articles, galleries, mail and chat. A flag can be true, false or
 * null, so code that reads it must decide how null is treated. For example, GetValueOrDefault()
 * turns null into false.
 */
using System;

namespace GarbeRel.Models
{
    public partial class udv_Permissions
    {
        /// <summary>
        /// RoleId is the only non-nullable property. The class has no navigation properties, so the
        /// role itself cannot be reached from this object.
        /// </summary>
        public System.Guid RoleId { get; set; }
        public Nullable<bool> WebmasterTool { get; set; }
        public Nullable<bool> Company { get; set; }
        public Nullable<bool> Category { get; set; }
        public Nullable<bool> Product { get; set; }
        public Nullable<bool> Article { get; set; }
        public Nullable<bool> Contact { get; set; }
        public Nullable<bool> Watermark { get; set; }
        public Nullable<bool> ManagerUser { get; set; }
        public Nullable<bool> SlideShow { get; set; }
        public Nullable<bool> DownloadFile { get; set; }
        public Nullable<bool> SupportOnline { get; set; }
        public Nullable<bool> Weblink { get; set; }
        public Nullable<bool> GalleryVideo { get; set; }
        public Nullable<bool> GalleryPhoto { get; set; }
        public Nullable<bool> GalleryImage { get; set; }
        public Nullable<bool> NewsLetter { get; set; }
        public Nullable<bool> Comment { get; set; }
        public Nullable<bool> Vote { get; set; }
        public Nullable<bool> Advertising { get; set; }
        public Nullable<bool> RewriteURL { get; set; }
        public Nullable<bool> Mailserver { get; set; }
        public Nullable<bool> MailClient { get; set; }
        public Nullable<bool> Calendar { get; set; }
        public Nullable<bool> MessageBoards { get; set; }
        public Nullable<bool> ChatRoom { get; set; }
    }
}
