/*
 * Computes what each database procedure returned as a LINQ query on this context, so callers keep
 * their sp_ methods and result types. Most reads filter on live or published flags and end their
 * ordering with an id, so paging is stable. The paged reads pass an ordered query through Page,
 * which uses the same RowsBefore as RowNumber, so the rows skipped and each row's RN agree. The
 * three writers load the matching rows, flag or remove them, call SaveChanges once and return how
 * many rows they loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.Entity;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// The stored procedures of the site's database. SQLite has none, so each one computes its
    /// result here with LINQ over the sets: the rows come back as a list, read from the database
    /// (not from rows this context has changed but not saved), and the three that change rows
    /// return how many rows they changed.
    /// Flags: Remove/IsRemove true (or 1) means live; an article is published when StatusID is 1
    /// and IsApproved is true.
    /// </summary>
    public partial class GarbeRelEntities
    {
        /// <summary>
        /// Every article read that goes through here is limited to published rows. AsNoTracking
        /// leaves the loaded articles out of the change tracker, so SaveChanges in a writer never
        /// touches them.
        /// </summary>
        private IQueryable<udv_Articles> PublishedArticles()
        {
            return udv_Articles.AsNoTracking().Where(a => a.StatusID == 1 && a.IsApproved == true);
        }

        // How many rows come before page pageIndex (from 1) of pageSize rows; none when the page
        // size is null.
        private static int RowsBefore(int? pageIndex, int? pageSize)
        {
            // For example, page 3 of 10 rows gives (3 - 1) * 10 = 20. A null, 0 or negative page
            // index counts as page 1 and gives 0.
            return pageSize == null ? 0 : (Math.Max(pageIndex ?? 1, 1) - 1) * pageSize.Value;
        }

        // Page pageIndex of pageSize rows; a null page size takes every row.
        private static List<T> Page<T>(IQueryable<T> ordered, int? pageIndex, int? pageSize)
        {
            // With no page size there is no skip or take: the whole ordered result comes back.
            if (pageSize == null)
                return ordered.ToList();
            // A page past the last row gives an empty list, not an error.
            return ordered.Skip(RowsBefore(pageIndex, pageSize)).Take(pageSize.Value).ToList();
        }

        // The rank of each row of a page, counted from the page's first row.
        private static long RowNumber(int? pageIndex, int? pageSize, int index)
        {
            // For example, page 3 of 10 rows with index 0 gives 20 + 0 + 1 = 21. With a null page
            // size the rank is just index + 1.
            return RowsBefore(pageIndex, pageSize) + index + 1;
        }

        public List<sp_GetMenuIndex_Result> sp_GetMenuIndex()
        {
            // The inner join drops menu entries whose category row is missing and supplies the
            // category's title. Only entries with IsRemove 1 and IsActivce true are kept, ordered
            // by DisplayOder, then MenuId.
            return (from m in udv_MenuItem
                    join c in udv_Categories on m.CateId equals c.CateID
                    where m.IsRemove == 1 && m.IsActivce == true
                    orderby m.DisplayOder, m.MenuId
                    select new sp_GetMenuIndex_Result { MenuId = m.MenuId, CateId = m.CateId, ParentCateId = m.ParentCateId, Title = c.Title, Positon = m.Positon, DisplayOder = m.DisplayOder }).ToList();
        }

        public List<sp_GetMenuItem2_Result> sp_GetMenuItem2(int? cateId)
        {
            // Removed entries are left out, but IsActivce is returned rather than filtered, so
            // inactive entries of the category come back too.
            return udv_MenuItem.Where(m => m.CateId == cateId && m.IsRemove == 1)
                .Select(m => new sp_GetMenuItem2_Result { MenuId = m.MenuId, CateId = m.CateId, ParentCateId = m.ParentCateId, Positon = m.Positon, DisplayOder = m.DisplayOder, IsActivce = m.IsActivce }).ToList();
        }

        /// <summary>
        /// Removes a top-level menu entry of the category and the entries under it.
        /// </summary>
        public int sp_UpdateMenuItem(int? cateId)
        {
            // Matches the entries whose parent is the category, plus the category's own entry at
            // the top level (ParentCateId 0). An entry of the category that sits under another
            // parent is not touched.
            var rows = udv_MenuItem.Where(m => m.ParentCateId == cateId || (m.CateId == cateId && m.ParentCateId == 0)).ToList();
            foreach (var m in rows)
                m.IsRemove = 0;
            SaveChanges();
            // The count includes rows whose IsRemove was already 0, since it counts what was
            // loaded, not what changed.
            return rows.Count;
        }

        /// <summary>
        /// Removes one menu entry.
        /// </summary>
        public int sp_UpdateMenuItemCon(int? menuId)
        {
            // An unknown id loads nothing, saves nothing and returns 0.
            var rows = udv_MenuItem.Where(m => m.MenuId == menuId).ToList();
            foreach (var m in rows)
                m.IsRemove = 0;
            SaveChanges();
            return rows.Count;
        }

        public List<sp_GetApproveNewsIndex_Result> sp_GetApproveNewsIndex(int? postionId)
        {
            // Approval rows must be live (IsRemove 1), and the join with published articles drops
            // any entry whose article is unpublished or deleted. Results are ordered by
            // DisplayOder, then ID.
            return (from n in udv_ApproveNews
                    join a in PublishedArticles() on n.ArticleID equals a.ArticleID
                    where n.PostionID == postionId && n.IsRemove == 1
                    orderby n.DisplayOder, n.ID
                    select new sp_GetApproveNewsIndex_Result { ArticleID = a.ArticleID, ImageAlt = a.ImageAlt, ImageUrl = a.ImageUrl, Title = a.Title, Abstract = a.Abstract, IsVideo = a.IsVideo, IsPhoto = a.IsPhoto }).ToList();
        }

        public List<sp_GetPostionBoxNewIndex_Result> sp_GetPostionBoxNewIndex(int? positionId)
        {
            // IsActive is an integer flag on this table (1 means active), unlike the bool flags
            // elsewhere. There is no OrderBy, so row order is whatever the database returns.
            return udv_BoxNewIndex.Where(b => b.PositionID == positionId && b.IsActive == 1)
                .Select(b => new sp_GetPostionBoxNewIndex_Result { BoxID = b.BoxID, CateID = b.CateID, PositionID = b.PositionID, IsActive = b.IsActive, NumberArt = b.NumberArt, SortView = b.SortView, SortPosition = b.SortPosition, SortDateAdd = b.SortDateAdd, SortComment = b.SortComment, SortTop = b.SortTop }).ToList();
        }

        public List<sp_GetBoxNewIdex_Result> sp_GetBoxNewIdex(int? boxId)
        {
            // Returns every box row with that id, whatever its IsActive.
            return udv_BoxNewIndex.Where(b => b.BoxID == boxId)
                .Select(b => new sp_GetBoxNewIdex_Result { BoxID = b.BoxID, CateID = b.CateID, PositionID = b.PositionID, IsActive = b.IsActive, NumberArt = b.NumberArt, SortView = b.SortView, SortPosition = b.SortPosition, SortDateAdd = b.SortDateAdd, SortComment = b.SortComment, SortTop = b.SortTop }).ToList();
        }

        public List<sp_GetPositionNewIndex_Result> sp_GetPositionNewIndex(int? postionId)
        {
            // Reads positions through the generic Set of this type, matching on PostionID.
            return Set<udv_PositionNewIndex>().Where(p => p.PostionID == postionId)
                .Select(p => new sp_GetPositionNewIndex_Result { PostionID = p.PostionID, Name = p.Name }).ToList();
        }

        /// <summary>
        /// The child categories linked to a home-page box's category, in the order they were linked.
        /// </summary>
        public List<sp_GetCateChildOfIndex_Result> sp_GetCateChildOfIndex(int? cateId)
        {
            // The inner join drops links whose child category row is missing. Ordering by the
            // link's ID keeps the order in which the links were added.
            return (from l in udv_CateChildOfCateIndex
                    join c in udv_Categories on l.CateIDChild equals c.CateID
                    where l.CateID == cateId
                    orderby l.ID
                    select new sp_GetCateChildOfIndex_Result { ID = l.ID, CateIDChild = l.CateIDChild, CateID = l.CateID, Title = c.Title }).ToList();
        }

        public List<sp_TestCateChildOfCateIndex_Result> sp_TestCateChildOfCateIndex(int? cateId)
        {
            // Returns the link rows alone, without the join, so links to missing categories are
            // included here.
            return udv_CateChildOfCateIndex.Where(l => l.CateID == cateId)
                .Select(l => new sp_TestCateChildOfCateIndex_Result { ID = l.ID, CateID = l.CateID, CateIDChild = l.CateIDChild }).ToList();
        }

        public int sp_DeleteCateChildOfCateIndex(int? cateId)
        {
            // Deletes the link rows outright, unlike menu entries, which are only flagged.
            var rows = udv_CateChildOfCateIndex.Where(l => l.CateID == cateId).ToList();
            foreach (var l in rows)
                udv_CateChildOfCateIndex.Remove(l);
            SaveChanges();
            return rows.Count;
        }

        /// <summary>
        /// The live child categories of a category.
        /// </summary>
        public List<sp_TestCategories_Result> sp_TestCategories(int? cateId)
        {
            // The query runs with AsNoTracking and ToList, and the result objects are built
            // afterwards in memory from the loaded entities. IsActive is copied but not filtered.
            return udv_Categories.AsNoTracking().Where(c => c.ParentID == cateId && c.Remove == true).OrderBy(c => c.DisplayOrder).ToList()
                .Select(c => new sp_TestCategories_Result
                {
                    CateID = c.CateID, AddedDate = c.AddedDate, UpdatedDate = c.UpdatedDate, AddedBy = c.AddedBy, UpdatedBy = c.UpdatedBy,
                    Remove = c.Remove, Title = c.Title, Title_en = c.Title_en, Description = c.Description, Description_en = c.Description_en,
                    ImageUrl = c.ImageUrl, ImageAlt = c.ImageAlt, DisplayOrder = c.DisplayOrder, ParentID = c.ParentID, IsActive = c.IsActive,
                    IsTop = c.IsTop, MetaDescription = c.MetaDescription, MetaKeywords = c.MetaKeywords, PagingSize = c.PagingSize,
                    UrlRewrite = c.UrlRewrite, Positon = c.Positon
                }).ToList();
        }

        public List<sp_GetTitle_Result> sp_GetTitle(int? cateId)
        {
            // Returns the category's fields whatever its Remove and IsActive flags are.
            return udv_Categories.Where(c => c.CateID == cateId)
                .Select(c => new sp_GetTitle_Result { CateID = c.CateID, Title = c.Title, Description = c.Description, ImageUrl = c.ImageUrl, ImageAlt = c.ImageAlt, DisplayOrder = c.DisplayOrder, PagingSize = c.PagingSize, IsActive = c.IsActive, ParentID = c.ParentID, AddedDate = c.AddedDate, UpdatedDate = c.UpdatedDate }).ToList();
        }

        /// <summary>
        /// The parent of a category.
        /// </summary>
        public List<int?> sp_GetCateParentArticle(int? cateId)
        {
            // Gives one element for each category row with that id: the list is empty when there
            // is none, and the element itself can be null.
            return udv_Categories.Where(c => c.CateID == cateId).Select(c => c.ParentID).ToList();
        }

        /// <summary>
        /// Page pageIndex of the category's published articles, newest first.
        /// </summary>
        public List<sp_GetArticlesByCateID_Result> sp_GetArticlesByCateID(int? cateId, int? pageIndex, int? pageSize)
        {
            // For example, pageIndex 2 with pageSize 15 skips 15 articles and takes the next 15;
            // ties on AddedDate go to the higher ArticleID.
            var rows = Page(PublishedArticles().Where(a => a.CateID == cateId).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID), pageIndex, pageSize);
            // i counts from 0 within the page; RowNumber turns it into the rank over all pages.
            return rows.Select((a, i) => new sp_GetArticlesByCateID_Result
            {
                ArticleID = a.ArticleID, Title = a.Title, Abstract = a.Abstract, Body = a.Body, CateID = a.CateID, ImageUrl = a.ImageUrl,
                ImageAlt = a.ImageAlt, ReleaseDate = a.ReleaseDate, StatusID = a.StatusID, TotalRating = a.TotalRating, ViewCount = a.ViewCount,
                DisplayOrder = a.DisplayOrder, AddedDate = a.AddedDate, AddedBy = a.AddedBy, UpdatedDate = a.UpdatedDate, UpdatedBy = a.UpdatedBy,
                IsApproved = a.IsApproved, IsVideo = a.IsVideo, IsPhoto = a.IsPhoto, IsTop = a.IsTop, RN = RowNumber(pageIndex, pageSize, i)
            }).ToList();
        }

        /// <summary>
        /// Page pageIndex of the published articles marked top, newest first.
        /// </summary>
        public List<sp_GetTopArticles_Result> sp_GetTopArticles(int? pageIndex, int? pageSize)
        {
            // Uses the same order and paging as the category list, limited to articles with IsTop
            // true.
            var rows = Page(PublishedArticles().Where(a => a.IsTop == true).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID), pageIndex, pageSize);
            return rows.Select((a, i) => new sp_GetTopArticles_Result
            {
                ArticleID = a.ArticleID, Title = a.Title, Abstract = a.Abstract, Body = a.Body, CateID = a.CateID, ImageUrl = a.ImageUrl,
                ImageAlt = a.ImageAlt, ReleaseDate = a.ReleaseDate, StatusID = a.StatusID, TotalRating = a.TotalRating, ViewCount = a.ViewCount,
                DisplayOrder = a.DisplayOrder, AddedDate = a.AddedDate, AddedBy = a.AddedBy, UpdatedDate = a.UpdatedDate, UpdatedBy = a.UpdatedBy,
                IsApproved = a.IsApproved, IsVideo = a.IsVideo, IsPhoto = a.IsPhoto, IsTop = a.IsTop, RN = RowNumber(pageIndex, pageSize, i)
            }).ToList();
        }

        // Published articles whose title or abstract holds the keyword (any when empty), of the
        // category (any when 0), released on the day (any when DateTime.MinValue).
        private IQueryable<udv_Articles> SearchArticles(string keyword, int? cateId, DateTime? date)
        {
            // Starting from the published set means a search never finds an unpublished or
            // unapproved article.
            var query = PublishedArticles();
            if (!string.IsNullOrEmpty(keyword))
            {
                // Without regard to case, as the SQL Server procedures match under the default
                // collation; LOWER is UnicodeLower below, so Vietnamese capitals fold too.
                string lowered = keyword.ToLowerInvariant();
                // Both sides are lowered, so "HÀ NỘI" and "hà nội" match. A null Title or Abstract
                // stays null through lower and fails Contains, but the other column can still
                // match.
                query = query.Where(a => a.Title.ToLower().Contains(lowered) || a.Abstract.ToLower().Contains(lowered));
            }
            // A null or 0 category means any category.
            if (cateId != null && cateId != 0)
                query = query.Where(a => a.CateID == cateId);
            // Only the calendar day counts: a date of 14:30 matches anything released from that
            // day's midnight up to, but not including, the next midnight.
            if (date != null && date.Value != DateTime.MinValue)
            {
                DateTime day = date.Value.Date, next = day.AddDays(1);
                query = query.Where(a => a.ReleaseDate >= day && a.ReleaseDate < next);
            }
            return query;
        }

        // SQLite's own LOWER folds ASCII letters only; this one takes its place on every connection.
        [System.Data.SQLite.SQLiteFunction(Name = "lower", Arguments = 1, FuncType = System.Data.SQLite.FunctionType.Scalar)]
        private class UnicodeLower : System.Data.SQLite.SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                // Strings are lowered with the invariant culture, as the keyword is; null and
                // non-string values come back unchanged.
                return args[0] is string ? ((string)args[0]).ToLowerInvariant() : args[0];
            }
        }

        public List<sp_GetTotalSearchResult_Result> sp_GetTotalSearchResult(string keyword, int? cateId, DateTime? date)
        {
            // The stopwatch times only the count query. TimeQuery is in milliseconds, and the list
            // always holds one row.
            var watch = Stopwatch.StartNew();
            int total = SearchArticles(keyword, cateId, date).Count();
            watch.Stop();
            return new List<sp_GetTotalSearchResult_Result> { new sp_GetTotalSearchResult_Result { TotalRecord = total, TimeQuery = (float)watch.Elapsed.TotalMilliseconds } };
        }

        public List<sp_GetSearchResult_Result> sp_GetSearchResult(string keyword, int? cateId, DateTime? date, int? pageIndex, int? pageSize)
        {
            // Uses the same filter as the count above, so the total and the pages agree. Newest
            // first, with ArticleID breaking ties.
            var rows = Page(SearchArticles(keyword, cateId, date).OrderByDescending(a => a.AddedDate).ThenByDescending(a => a.ArticleID), pageIndex, pageSize);
            return rows.Select((a, i) => new sp_GetSearchResult_Result { ArticleID = a.ArticleID, Title = a.Title, Abstract = a.Abstract, CateID = a.CateID, ImageUrl = a.ImageUrl, ImageAlt = a.ImageAlt, ReleaseDate = a.ReleaseDate, AddedDate = a.AddedDate, RN = RowNumber(pageIndex, pageSize, i) }).ToList();
        }

        public List<sp_GetGalleryImageIndex_Result> sp_GetGalleryImageIndex()
        {
            // Returns galleries that are both active and live, ordered by DisplayOrder, with the
            // newer GalleryID first on ties. There is no paging.
            return udv_CateGalleryImage.Where(g => g.IsActive == true && g.Remove == true).OrderBy(g => g.DisplayOrder).ThenByDescending(g => g.GalleryID)
                .Select(g => new sp_GetGalleryImageIndex_Result { GalleryID = g.GalleryID, ImageUrl = g.ImageUrl, Title = g.Title }).ToList();
        }

        public List<sp_GetCateGalleryImage_Result> sp_GetCateGalleryImage(int? galleryId)
        {
            // Returns one gallery's full row by id, whatever its flags.
            return udv_CateGalleryImage.AsNoTracking().Where(g => g.GalleryID == galleryId).ToList()
                .Select(g => new sp_GetCateGalleryImage_Result
                {
                    GalleryID = g.GalleryID, AddedDate = g.AddedDate, UpdatedDate = g.UpdatedDate, AddedBy = g.AddedBy, UpdatedBy = g.UpdatedBy,
                    Remove = g.Remove, Title = g.Title, Title_en = g.Title_en, Description = g.Description, Description_en = g.Description_en,
                    DisplayOrder = g.DisplayOrder, ParentID = g.ParentID, IsActive = g.IsActive, IsTop = g.IsTop, MetaDescription = g.MetaDescription,
                    MetaKeywords = g.MetaKeywords, PagingSize = g.PagingSize, UrlRewrite = g.UrlRewrite, ImageUrl = g.ImageUrl, ViewCount = g.ViewCount,
                    TotalRatting = g.TotalRatting, CateID = g.CateID, ReleaseDate = g.ReleaseDate, ExpireDate = g.ExpireDate
                }).ToList();
        }

        public List<sp_GetLandPriceIndex_Result> sp_GetLandPriceIndex()
        {
            // Returns land prices that are both active and live, ordered by DisplayOder, then ID;
            // only ID and District are returned.
            return udv_LandPrice.Where(l => l.IsActive == true && l.IsRemove == true).OrderBy(l => l.DisplayOder).ThenBy(l => l.ID)
                .Select(l => new sp_GetLandPriceIndex_Result { ID = l.ID, District = l.District }).ToList();
        }

        public List<sp_GetLinkOutSiteIndex_Result> sp_GetLinkOutSiteIndex(int? sourcePage)
        {
            // Returns links of one source page that are live (IsActive is not checked), newest
            // first.
            return udv_LinkOutSite.Where(l => l.SourcePage == sourcePage && l.IsRemove == true).OrderByDescending(l => l.AddedDate).ThenByDescending(l => l.ID)
                .Select(l => new sp_GetLinkOutSiteIndex_Result { ID = l.ID, Title = l.Title, UrlArticle = l.UrlArticle, Abstract = l.Abstract, SourcePage = l.SourcePage, AddedDate = l.AddedDate }).ToList();
        }

        public List<sp_GetRaoVatIndex_Result> sp_GetRaoVatIndex(int? pageIndex, int? pageSize)
        {
            // A classified ad needs both IsActive and IsRemove true to appear.
            var rows = Page(udv_RaoVat.AsNoTracking().Where(r => r.IsActive == true && r.IsRemove == true).OrderByDescending(r => r.AddedDate).ThenByDescending(r => r.ID), pageIndex, pageSize);
            return rows.Select((r, i) => new sp_GetRaoVatIndex_Result { ID = r.ID, Title = r.Title, RN = RowNumber(pageIndex, pageSize, i) }).ToList();
        }

        public List<sp_GetViecLamIndex_Result> sp_GetViecLamIndex(int? pageIndex, int? pageSize)
        {
            // A job ad needs both IsActive and IsRemove true to appear.
            var rows = Page(udv_ViecLam.AsNoTracking().Where(v => v.IsActive == true && v.IsRemove == true).OrderByDescending(v => v.AddedDate).ThenByDescending(v => v.ID), pageIndex, pageSize);
            return rows.Select((v, i) => new sp_GetViecLamIndex_Result { ID = v.ID, Title = v.Title, RN = RowNumber(pageIndex, pageSize, i) }).ToList();
        }

        /// <summary>
        /// The active advertisements of a position whose display dates include today.
        /// </summary>
        public List<sp_GetAdvertisingDisplay_Result> sp_GetAdvertisingDisplay(int? position)
        {
            // Release before tomorrow's midnight means any time today or earlier, so an ad
            // released at 18:00 today already shows this morning. Expiry at or after today's
            // midnight keeps an ad that expires today. A null date leaves that side open.
            DateTime today = DateTime.Today, tomorrow = today.AddDays(1);
            return udv_Advertise.AsNoTracking().Where(a => a.Position == position && a.IsActive == true && (a.ReleaseDate == null || a.ReleaseDate < tomorrow) && (a.ExpireDate == null || a.ExpireDate >= today))
                .OrderBy(a => a.DisplayOrder).ThenBy(a => a.AdvID).ToList()
                .Select(a => new sp_GetAdvertisingDisplay_Result
                {
                    AdvID = a.AdvID, AdvName = a.AdvName, AdvName_en = a.AdvName_en, AdvWidth = a.AdvWidth, AdvHeight = a.AdvHeight, CateID = a.CateID,
                    AdvURL = a.AdvURL, AdvLink = a.AdvLink, AddedBy = a.AddedBy, AddedDate = a.AddedDate, UpdatedBy = a.UpdatedBy, UpdatedDate = a.UpdatedDate,
                    ReleaseDate = a.ReleaseDate, ExpireDate = a.ExpireDate, IsFlash = a.IsFlash, IsCode = a.IsCode, Position = a.Position,
                    DisplayOrder = a.DisplayOrder, IsActive = a.IsActive, ClickCount = a.ClickCount, CustomerName = a.CustomerName,
                    Address = a.Address, Phone = a.Phone, Fax = a.Fax, Email = a.Email
                }).ToList();
        }

        public List<sp_GetNewVideo_Result> sp_GetNewVideo(int? pageIndex, int? pageSize)
        {
            // Returns active videos, newest first, paged through Page with ranks from RowNumber.
            var rows = Page(udv_Videos.AsNoTracking().Where(v => v.IsActive == true).OrderByDescending(v => v.AddedDate).ThenByDescending(v => v.VideoID), pageIndex, pageSize);
            return rows.Select((v, i) => new sp_GetNewVideo_Result { VideoID = v.VideoID, CateID = v.CateID, FileURL = v.FileURL, ImageUrl = v.ImageUrl, Title = v.Title, Description = v.Description, AddedDate = v.AddedDate, TotalViews = v.TotalViews, RN = RowNumber(pageIndex, pageSize, i) }).ToList();
        }

        public List<sp_GetVideos_Result> sp_GetVideos(int? videoId)
        {
            // Returns one video's full row by id, whatever its IsActive.
            return udv_Videos.AsNoTracking().Where(v => v.VideoID == videoId).ToList()
                .Select(v => new sp_GetVideos_Result
                {
                    VideoID = v.VideoID, CateID = v.CateID, FileURL = v.FileURL, FileType = v.FileType, FileSize = v.FileSize, ImageUrl = v.ImageUrl,
                    Title = v.Title, Title_en = v.Title_en, Description = v.Description, Description_en = v.Description_en, AddedDate = v.AddedDate,
                    AddedBy = v.AddedBy, UpdatedDate = v.UpdatedDate, UpdatedBy = v.UpdatedBy, TotalViews = v.TotalViews, TotalRating = v.TotalRating,
                    IsActive = v.IsActive, IsTop = v.IsTop, CommentsEnable = v.CommentsEnable, ApprovedComments = v.ApprovedComments,
                    OnlyForMember = v.OnlyForMember, DisplayOrder = v.DisplayOrder, MetaDescription = v.MetaDescription,
                    MetaKeywords = v.MetaKeywords, UrlRewrite = v.UrlRewrite
                }).ToList();
        }

        public List<sp_TestAuthorName_Result> sp_TestAuthorName(string authorName)
        {
            // Returns every author whose name equals authorName; the list is empty when there is
            // none.
            return udv_Author.Where(a => a.AuthorName == authorName)
                .Select(a => new sp_TestAuthorName_Result { AuthorID = a.AuthorID, AuthorName = a.AuthorName }).ToList();
        }

        public List<string> sp_TestAddedBy(int? authorId)
        {
            // Returns the name of the author with that id; the list is empty when there is none.
            return udv_Author.Where(a => a.AuthorID == authorId).Select(a => a.AuthorName).ToList();
        }

        /// <summary>
        /// Each author that has written articles.
        /// </summary>
        public List<sp_GetAllAuthor_Result> sp_GetAllAuthor()
        {
            // Any article counts here, published or not, because this query reads udv_Articles
            // directly. Distinct runs on id and name pairs before sorting by name, and the author
            // id goes out as Addedby.
            return (from a in udv_Articles
                    join u in udv_Author on a.AddedBy equals u.AuthorID
                    select new { u.AuthorID, u.AuthorName }).Distinct().OrderBy(u => u.AuthorName).ToList()
                   .Select(u => new sp_GetAllAuthor_Result { Addedby = u.AuthorID, AuthorName = u.AuthorName }).ToList();
        }

        // The royalties of the published articles, paid or unpaid (any when null): one row, null
        // when no article has a rank.
        private List<int?> PriceOfArticles(bool? paid)
        {
            // The inner join leaves out articles whose RankID has no rank row.
            var query = from a in PublishedArticles()
                        join r in udv_RankArticles on a.RankID equals r.RankID
                        where paid == null || a.IsPayment == paid
                        select r.Royalty;
            // The list always has exactly one element.
            return new List<int?> { query.Sum() };
        }

        public List<int?> sp_GetPriceAllArtice()
        {
            // Returns the royalty total of every published ranked article.
            return PriceOfArticles(null);
        }

        public List<int?> sp_GetPriceAllArticePay()
        {
            // Returns the royalty total of those marked paid.
            return PriceOfArticles(true);
        }

        public List<int?> sp_GetPriceAllArticeNoPay()
        {
            // Returns the royalty total of those not marked paid.
            return PriceOfArticles(false);
        }
    }
}
