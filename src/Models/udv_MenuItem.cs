/*
 * Plain data placing a category in a menu by position, order and parent category.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_MenuItem
    {
        public int MenuId { get; set; }
        public Nullable<int> CateId { get; set; }
        public Nullable<int> Positon { get; set; }
        public Nullable<int> DisplayOder { get; set; }
        public Nullable<bool> IsActivce { get; set; }
        /// <summary>
        /// Here IsRemove is a nullable int, not a bool, so callers compare it against a number.
        /// </summary>
        public Nullable<int> IsRemove { get; set; }
        public Nullable<int> ParentCateId { get; set; }
    
        public virtual udv_Categories udv_Categories { get; set; }
    }
}
