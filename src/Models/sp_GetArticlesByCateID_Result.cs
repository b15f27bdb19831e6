/*
 * Holds one row of article data as a set of mutable properties, each backed by a private field and
 * wrapped by a pair of partial hook methods that run around the write. The Changing hook receives
 * the incoming value while the field still holds the old one, and the Changed hook runs after the
 * assignment, so each setter goes Changing, write, Changed. ArticleID, Title and CateID skip the
 * hooks and the write when the new value equals the current one. Every other setter runs both
 * hooks on every assignment, even when the value is unchanged.
 */
namespace GarbeRel.Models
{
    using System;
    
    #region Complex Types
    
    public partial class sp_GetArticlesByCateID_Result {
        #region Primitive Properties
    
        public int ArticleID
        {
            get { return _ArticleID; }
            set
            {
                // Setting ArticleID to its current value (5 when it is already 5) returns at once
                // and calls no hook. Setting it to 7 calls OnArticleIDChanging(7) while the field
                // still reads 5, then stores 7, then calls OnArticleIDChanged.
                if (_ArticleID != value)
                {
                    OnArticleIDChanging(value);
                    _ArticleID = value;
                    OnArticleIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field read by the getter. Writing it directly bypasses both hooks and the
        /// equality check.
        /// </summary>
        private int _ArticleID;
        /// <summary>
        /// A partial void method may have no implementing declaration, and then its calls have no
        /// effect. An implementation cannot veto the write except by throwing, which stops the
        /// setter before the field is assigned.
        /// </summary>
        partial void OnArticleIDChanging(int value);
        partial void OnArticleIDChanged();
    
        public string Title
        {
            get { return _Title; }
            set
            {
                // String != compares contents, not references, so an equal string built elsewhere
                // counts as no change and fires no hooks. Null to null is also no change, but null
                // to an empty string is a change.
                if (_Title != value)
                {
                    OnTitleChanging(value);
                    _Title = value;
                    OnTitleChanged();
                }
            }
        }
        private string _Title;
        partial void OnTitleChanging(string value);
        partial void OnTitleChanged();
    
        public string Abstract
        {
            get { return _Abstract; }
            set
            {
                // Abstract has no equality check, unlike Title, so assigning the value it already
                // holds still calls both hooks.
                OnAbstractChanging(value);
                _Abstract = value;
                OnAbstractChanged();
            }
        }
        private string _Abstract;
        partial void OnAbstractChanging(string value);
        partial void OnAbstractChanged();
    
        public string Body
        {
            get { return _Body; }
            set
            {
                OnBodyChanging(value);
                _Body = value;
                OnBodyChanged();
            }
        }
        private string _Body;
        partial void OnBodyChanging(string value);
        partial void OnBodyChanged();
    
        public int CateID
        {
            get { return _CateID; }
            set
            {
                // The field starts at 0, so assigning 0 to a fresh instance counts as no change
                // and fires no hooks. The same holds for ArticleID.
                if (_CateID != value)
                {
                    OnCateIDChanging(value);
                    _CateID = value;
                    OnCateIDChanged();
                }
            }
        }
        private int _CateID;
        partial void OnCateIDChanging(int value);
        partial void OnCateIDChanged();
    
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set
            {
                OnImageUrlChanging(value);
                _ImageUrl = value;
                OnImageUrlChanged();
            }
        }
        private string _ImageUrl;
        partial void OnImageUrlChanging(string value);
        partial void OnImageUrlChanged();
    
        public string ImageAlt
        {
            get { return _ImageAlt; }
            set
            {
                OnImageAltChanging(value);
                _ImageAlt = value;
                OnImageAltChanged();
            }
        }
        private string _ImageAlt;
        partial void OnImageAltChanging(string value);
        partial void OnImageAltChanged();
    
        /// <summary>
        /// Null here means no date is set. Callers must check HasValue or use the nullable value
        /// before reading a DateTime from it.
        /// </summary>
        public Nullable<System.DateTime> ReleaseDate
        {
            get { return _ReleaseDate; }
            set
            {
                OnReleaseDateChanging(value);
                _ReleaseDate = value;
                OnReleaseDateChanged();
            }
        }
        private Nullable<System.DateTime> _ReleaseDate;
        partial void OnReleaseDateChanging(Nullable<System.DateTime> value);
        partial void OnReleaseDateChanged();
    
        public Nullable<int> StatusID
        {
            get { return _StatusID; }
            set
            {
                OnStatusIDChanging(value);
                _StatusID = value;
                OnStatusIDChanged();
            }
        }
        private Nullable<int> _StatusID;
        partial void OnStatusIDChanging(Nullable<int> value);
        partial void OnStatusIDChanged();
    
        /// <summary>
        /// Null is distinct from 0 here. TotalRating++ on a null value leaves it null, because
        /// lifted arithmetic on a null operand gives null.
        /// </summary>
        public Nullable<int> TotalRating
        {
            get { return _TotalRating; }
            set
            {
                OnTotalRatingChanging(value);
                _TotalRating = value;
                OnTotalRatingChanged();
            }
        }
        private Nullable<int> _TotalRating;
        partial void OnTotalRatingChanging(Nullable<int> value);
        partial void OnTotalRatingChanged();
    
        /// <summary>
        /// Like TotalRating, a null ViewCount stays null under addition, so it has to be given a
        /// number before counts can accumulate.
        /// </summary>
        public Nullable<int> ViewCount
        {
            get { return _ViewCount; }
            set
            {
                OnViewCountChanging(value);
                _ViewCount = value;
                OnViewCountChanged();
            }
        }
        private Nullable<int> _ViewCount;
        partial void OnViewCountChanging(Nullable<int> value);
        partial void OnViewCountChanged();
    
        public Nullable<int> DisplayOrder
        {
            get { return _DisplayOrder; }
            set
            {
                OnDisplayOrderChanging(value);
                _DisplayOrder = value;
                OnDisplayOrderChanged();
            }
        }
        private Nullable<int> _DisplayOrder;
        partial void OnDisplayOrderChanging(Nullable<int> value);
        partial void OnDisplayOrderChanged();
    
        /// <summary>
        /// AddedDate is not nullable, so an instance whose AddedDate was never assigned keeps
        /// default(DateTime) instead of null. Callers cannot tell that state apart from a real
        /// stored value.
        /// </summary>
        public System.DateTime AddedDate
        {
            get { return _AddedDate; }
            set
            {
                OnAddedDateChanging(value);
                _AddedDate = value;
                OnAddedDateChanged();
            }
        }
        private System.DateTime _AddedDate;
        partial void OnAddedDateChanging(System.DateTime value);
        partial void OnAddedDateChanged();
    
        /// <summary>
        /// AddedBy is an int? while UpdatedBy is a string, so copying one into the other needs a
        /// conversion.
        /// </summary>
        public Nullable<int> AddedBy
        {
            get { return _AddedBy; }
            set
            {
                OnAddedByChanging(value);
                _AddedBy = value;
                OnAddedByChanged();
            }
        }
        private Nullable<int> _AddedBy;
        partial void OnAddedByChanging(Nullable<int> value);
        partial void OnAddedByChanged();
    
        public Nullable<System.DateTime> UpdatedDate
        {
            get { return _UpdatedDate; }
            set
            {
                OnUpdatedDateChanging(value);
                _UpdatedDate = value;
                OnUpdatedDateChanged();
            }
        }
        private Nullable<System.DateTime> _UpdatedDate;
        partial void OnUpdatedDateChanging(Nullable<System.DateTime> value);
        partial void OnUpdatedDateChanged();
    
        /// <summary>
        /// A null UpdatedBy and an empty string are different values. Both pass through the setter
        /// with the hooks called, since there is no equality check.
        /// </summary>
        public string UpdatedBy
        {
            get { return _UpdatedBy; }
            set
            {
                OnUpdatedByChanging(value);
                _UpdatedBy = value;
                OnUpdatedByChanged();
            }
        }
        private string _UpdatedBy;
        partial void OnUpdatedByChanging(string value);
        partial void OnUpdatedByChanged();
    
        /// <summary>
        /// These Nullable&lt;bool&gt; flags have three states. A test such as IsApproved == true is
        /// false for both false and null, while IsApproved != false is true for null.
        /// </summary>
        public Nullable<bool> IsApproved
        {
            get { return _IsApproved; }
            set
            {
                OnIsApprovedChanging(value);
                _IsApproved = value;
                OnIsApprovedChanged();
            }
        }
        private Nullable<bool> _IsApproved;
        partial void OnIsApprovedChanging(Nullable<bool> value);
        partial void OnIsApprovedChanged();
    
        public Nullable<bool> IsVideo
        {
            get { return _IsVideo; }
            set
            {
                OnIsVideoChanging(value);
                _IsVideo = value;
                OnIsVideoChanged();
            }
        }
        private Nullable<bool> _IsVideo;
        partial void OnIsVideoChanging(Nullable<bool> value);
        partial void OnIsVideoChanged();
    
        public Nullable<bool> IsPhoto
        {
            get { return _IsPhoto; }
            set
            {
                OnIsPhotoChanging(value);
                _IsPhoto = value;
                OnIsPhotoChanged();
            }
        }
        private Nullable<bool> _IsPhoto;
        partial void OnIsPhotoChanging(Nullable<bool> value);
        partial void OnIsPhotoChanged();
    
        /// <summary>
        /// IsTop follows the same pattern as the other flags: hooks run on every assignment and the
        /// value starts null.
        /// </summary>
        public Nullable<bool> IsTop
        {
            get { return _IsTop; }
            set
            {
                OnIsTopChanging(value);
                _IsTop = value;
                OnIsTopChanged();
            }
        }
        private Nullable<bool> _IsTop;
        partial void OnIsTopChanging(Nullable<bool> value);
        partial void OnIsTopChanged();
    
        /// <summary>
        /// RN is the only long-typed property, so it holds values beyond the int range. Like the
        /// other nullable properties, it starts null.
        /// </summary>
        public Nullable<long> RN
        {
            get { return _RN; }
            set
            {
                // The hook signature takes Nullable<long>, so an implementation receives null as
                // well as numbers and must handle both.
                OnRNChanging(value);
                _RN = value;
                OnRNChanged();
            }
        }
        private Nullable<long> _RN;
        partial void OnRNChanging(Nullable<long> value);
        partial void OnRNChanged();

        #endregion
    
    }

    #endregion
    
}
