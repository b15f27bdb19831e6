/*
 * Plain container for three settable strings: a link, a title and a description.
 */
namespace GarbeRel.Models
{
    public class RssModel
    {
        public string Link { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
