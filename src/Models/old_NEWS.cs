/*
 * Defines a plain news record in which every property reads and writes its own private backing
 * field unchanged. There is no validation, no default and no link between fields. The key and
 * category id are non-nullable ints, the text fields are strings that stay null until set, and the
 * dates, flags and priorities use nullable types so an unset value stays distinguishable from a
 * real one.
 */
namespace GarbeRel.Models
{
    public class old_NEWS
    {
        /// <summary>
        /// NEWSID and CATEID are 0 when a record is created without them.
        /// </summary>
        private int _NEWSID;
        public int NEWSID
        {
            get { return this._NEWSID; }
            set { this._NEWSID = value; }
        }
        private int _CATEID;
        public int CATEID
        {
            get { return this._CATEID; }
            set { this._CATEID = value; }
        }
        private string _TITLE;
        public string TITLE
        {
            get { return this._TITLE; }
            set { this._TITLE = value; }
        }
        private string _INTRO;
        public string INTRO
        {
            get { return this._INTRO; }
            set { this._INTRO = value; }
        }
        private string _CONTENT;
        public string CONTENT
        {
            get { return this._CONTENT; }
            set { this._CONTENT = value; }
        }
        /// <summary>
        /// POSTEDDATE and NgayDang are separate nullable dates; setting one leaves the other
        /// untouched.
        /// </summary>
        private System.Nullable<System.DateTime> _POSTEDDATE;
        public System.Nullable<System.DateTime> POSTEDDATE
        {
            get { return this._POSTEDDATE; }
            set { this._POSTEDDATE = value; }
        }
        /// <summary>
        /// HOT, FOCUS, BREAKING and EVENT are three-state flags. A test such as HOT == true treats
        /// null like false, while reading HOT.Value on a null flag throws
        /// InvalidOperationException.
        /// </summary>
        private System.Nullable<bool> _HOT;
        public System.Nullable<bool> HOT
        {
            get { return this._HOT; }
            set { this._HOT = value; }
        }
        private string _NOTE;
        public string NOTE
        {
            get { return this._NOTE; }
            set { this._NOTE = value; }
        }
        private string _ButDanh;
        public string ButDanh
        {
            get { return this._ButDanh; }
            set { this._ButDanh = value; }
        }
        private string _USERNAME;
        public string USERNAME
        {
            get { return this._USERNAME; }
            set { this._USERNAME = value; }
        }
        /// <summary>
        /// STATUS holds null or a byte from 0 to 255. Assigning an int needs an explicit cast, and
        /// in unchecked code that cast wraps values outside the range, so 256 becomes 0.
        /// </summary>
        private System.Nullable<byte> _STATUS;
        public System.Nullable<byte> STATUS
        {
            get { return this._STATUS; }
            set { this._STATUS = value; }
        }
        /// <summary>
        /// RELATEDNEWS is a single string, and this class imposes no format on its contents.
        /// </summary>
        private string _RELATEDNEWS;
        public string RELATEDNEWS
        {
            get { return this._RELATEDNEWS; }
            set { this._RELATEDNEWS = value; }
        }
        private System.Nullable<bool> _FOCUS;
        public System.Nullable<bool> FOCUS
        {
            get { return this._FOCUS; }
            set { this._FOCUS = value; }
        }
        private System.Nullable<bool> _BREAKING;
        public System.Nullable<bool> BREAKING
        {
            get { return this._BREAKING; }
            set { this._BREAKING = value; }
        }
        private System.Nullable<bool> _EVENT;
        public System.Nullable<bool> EVENT
        {
            get { return this._EVENT; }
            set { this._EVENT = value; }
        }
        /// <summary>
        /// HOTPRIORITY and BREAKINGPRIORITY share the nullable byte range of STATUS and are
        /// independent of the HOT and BREAKING flags.
        /// </summary>
        private System.Nullable<byte> _HOTPRIORITY;
        public System.Nullable<byte> HOTPRIORITY
        {
            get { return this._HOTPRIORITY; }
            set { this._HOTPRIORITY = value; }
        }
        private System.Nullable<byte> _BREAKINGPRIORITY;
        public System.Nullable<byte> BREAKINGPRIORITY
        {
            get { return this._BREAKINGPRIORITY; }
            set { this._BREAKINGPRIORITY = value; }
        }
        private System.Nullable<System.DateTime> _NgayDang;
        public System.Nullable<System.DateTime> NgayDang
        {
            get { return this._NgayDang; }
            set { this._NgayDang = value; }
        }

    }
}
