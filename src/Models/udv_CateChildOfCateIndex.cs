/*
 * Pairs a CateID with a CateIDChild.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_CateChildOfCateIndex
    {
        public int ID { get; set; }
        public Nullable<int> CateID { get; set; }
        public Nullable<int> CateIDChild { get; set; }
        public virtual udv_Categories udv_Categories { get; set; }
        /// <summary>
        /// There are two udv_Categories references because both IDs point at categories.
        /// </summary>
        public virtual udv_Categories udv_Categories1 { get; set; }
    }
}
