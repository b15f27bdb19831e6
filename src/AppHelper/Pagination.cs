using System;
using System.Text;

namespace GarbeRel.AppHelper
{
    /// <summary>
    /// Builds the page links of a paged list: one link a page, the current page unlinked, with a
    /// link to the previous and to the next page around them. A link is BaseUrl, then the page
    /// number (or, without page numbers, the first row's offset), then Params.
    /// </summary>
    public class Pagination
    {
        private readonly bool usePageNumbers;

        public Pagination(bool usePageNumbers)
        {
            this.usePageNumbers = usePageNumbers;
            PerPage = 10;
            CurPage = 1;
        }

        public string BaseUrl { get; set; }
        public int TotalRows { get; set; }
        public int PerPage { get; set; }
        public int CurPage { get; set; }
        public string Params { get; set; }
        /// <summary>The inner HTML of the link to the previous page.</summary>
        public string PrevLink { get; set; }
        /// <summary>The inner HTML of the link to the next page.</summary>
        public string NextLink { get; set; }

        /// <summary>
        /// The links as HTML, or "" when every row fits on one page.
        /// </summary>
        public string GetPageLinks()
        {
            if (PerPage <= 0 || TotalRows <= PerPage)
                return "";
            int pages = (TotalRows + PerPage - 1) / PerPage;
            int current = Math.Min(Math.Max(CurPage, 1), pages);
            var links = new StringBuilder();
            if (current > 1)
                links.Append(Link(current - 1, PrevLink));
            for (int page = 1; page <= pages; page++)
            {
                if (page == current)
                    links.Append("<strong>").Append(page).Append("</strong>");
                else
                    links.Append(Link(page, page.ToString()));
            }
            if (current < pages)
                links.Append(Link(current + 1, NextLink));
            return links.ToString();
        }

        private string Link(int page, string text)
        {
            int segment = usePageNumbers ? page : (page - 1) * PerPage;
            return "<a href=\"" + BaseUrl + segment + Params + "\">" + text + "</a>";
        }
    }
}
