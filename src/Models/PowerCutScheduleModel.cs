/*
 * Holds one power-cut schedule entry and reads the schedule rows whose IsRemove flag is true
 * through its own data context. From those rows it returns a total count, and a page of rows
 * sorted with the newest DateCut first for paged listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    public class PowerCutScheduleModel
    {
        /// <summary>
        /// Each model instance creates its own context when it is constructed.
        /// </summary>
        private GarbeRelEntities sdl = new GarbeRelEntities();
        private int _ID;
        public int Id
        {
            set { _ID = value; }
            get { return _ID; }
        }
        private DateTime _DateCut;
        public DateTime DateCut
        {
            set { _DateCut = value; }
            get { return _DateCut; }
        }
        private string _Description;
        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }
        private bool _IsActive;
        public bool IsActive
        {
            set { _IsActive = value; }
            get { return _IsActive; }
        }
        private bool _IsRemove;
        public bool IsRemove
        {
            set { _IsRemove = value; }
            get { return _IsRemove; }
        }
        /// <summary>
        /// Loads every matching row into memory with ToList, then counts the list.
        /// </summary>
        public int GetTotalSearch()
        {
            var PowerCutSchedule = sdl.udv_PowerCutSchedule.Where(s => s.IsRemove == true).ToList();
            return PowerCutSchedule.Count();
        }
        public List<udv_PowerCutSchedule> GetListSearch(int start, int offset)
        {
            var PowerCutSchedule = sdl.udv_PowerCutSchedule.Where(s => s.IsRemove == true).ToList();
            // Sorting and paging run in memory on the loaded list. For start 20 and offset 10 it
            // returns the 21st to 30th rows, and a start past the end gives an empty list.
            return PowerCutSchedule.OrderByDescending(d => d.DateCut).Skip(start).Take(offset).ToList();
        }
    }
}
