/*
 * Groups thirteen settable string values, covering a title, meta keywords and description, image
 * references, links, footer content and colours, with no validation or defaults, so any of them
 * may be null.
 */
namespace GarbeRel.Models
{
    public class SettingItemModel
    {
        public string titleWebSite { get; set; }
        public string metaKeywords { get; set; }
        public string metaDescription { get; set; }
        public string favicon { get; set; }
        public string logo { get; set; }
        public string banner { get; set; }
        public string linkFacebook { get; set; }
        public string googleMap { get; set; }
        public string footerContent { get; set; }
        /// <summary>
        /// Each colour is kept as a raw string; no format is enforced.
        /// </summary>
        public string colorBody { get; set; }
        public string colorHeader { get; set; }
        public string colorMenu { get; set; }
        public string colorFooter { get; set; }
    }
}
