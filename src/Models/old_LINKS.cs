/*
 * Defines a plain link record made of an integer LINKID and the strings Name and Url, each
 * property passing its backing field through unchanged.
 */
namespace GarbeRel.Models
{
    public class old_LINKS
    {
        private int _LINKID;
        public int LINKID
        {
            get { return this._LINKID; }
            set { this._LINKID = value; }
        }
        private string _Name;
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        private string _Url;
        public string Url
        {
            get { return this._Url; }
            set { this._Url = value; }
        }
    }
}
