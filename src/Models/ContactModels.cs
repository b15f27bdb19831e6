/*
 * Pages and counts contact messages from udv_Contact by a title search, and fetches one message by
 * id. The properties mirror a contact row, while the query methods run against a single
 * GarbeRelEntities context created with each instance. GetTotalSearch and GetListSearch share
 * GenerateQuerySearch, so the count and the page use the same filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace GarbeRel.Models
{
    public  class ContactModels
    {
        public int ContactID { get; set; }
        public int CateID { get; set; }
        public string FullName { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public string Title { get; set; }
        public string Content1 { get; set; }
        public DateTime AddedDate { get; set; }
        public bool ViewStatus { get; set; }
        public bool ReplyStatus { get; set; }
        public DateTime UpdatedDate { get; set; }
        public string nvarchar { get; set; }
        private GarbeRelEntities sdl = new GarbeRelEntities();
        public int GetTotalSearch(string qsearch) 
        {
                IQueryable<udv_Contact> query = GenerateQuerySearch(qsearch);
                return query.Count();
            
        }

        private IQueryable<udv_Contact> GenerateQuerySearch(string Search)
        {
                // A null or empty term matches every row; otherwise a row matches when its Title
                // contains the term, so "abc" matches "xabcx".
                return sdl.udv_Contact.Where(d => (string.IsNullOrEmpty(Search) ? false : d.Title.Contains(Search)) || string.IsNullOrEmpty(Search));
            
        }
        public List<udv_Contact> GetListSearch(int start, int offset, string qsearch)
        {
                IQueryable<udv_Contact> query = GenerateQuerySearch(qsearch);
                // start is a zero-based row offset and offset is the page size, so start 20 with
                // offset 10 gives rows 21 to 30 by AddedDate.
                return query.OrderBy(d => d.AddedDate).Skip(start).Take(offset).ToList();
           
            
        }
        public udv_Contact GetContact(int id)
        {
                
                // Returns null when no contact has that id.
                return sdl.udv_Contact.FirstOrDefault(d => d.ContactID == id);
            
        }
    }
}
