/*
 * Defines a plain category record whose properties store and return their backing fields
 * unchanged, with no validation.
 */
namespace GarbeRel.Models
{
    public class old_CATEGORIES
    {
        /// <summary>
        /// CATEID cannot be null and is 0 until it is set.
        /// </summary>
        private int _CATEID;
        public int CATEID
        {
            get { return this._CATEID; }
            set { this._CATEID = value; }
        }
        private string _CATEGORYNAME;
        public string CATEGORYNAME
        {
            get { return this._CATEGORYNAME; }
            set { this._CATEGORYNAME = value; }
        }
        /// <summary>
        /// TYPE, UUTIEN, ONHEADER, STATUS and PARENTID are nullable, so null stays distinct from 0
        /// or false; readers need HasValue or GetValueOrDefault before using them as plain values.
        /// </summary>
        private byte? _TYPE;
        public byte? TYPE
        {
            get { return this._TYPE; }
            set { this._TYPE = value; }
        }
        private byte? _UUTIEN;
        public byte? UUTIEN
        {
            get { return this._UUTIEN; }
            set { this._UUTIEN = value; }
        }
        private bool? _ONHEADER;
        public bool? ONHEADER
        {
            get { return this._ONHEADER; }
            set { this._ONHEADER = value; }
        }
        private bool? _STATUS;
        public bool? STATUS
        {
            get { return this._STATUS; }
            set { this._STATUS = value; }
        }
        private int? _PARENTID;
        public int? PARENTID
        {
            get { return this._PARENTID; }
            set { this._PARENTID = value; }
        }
    }
}
