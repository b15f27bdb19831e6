using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// A product of a category.
    /// </summary>
    public class udv_Products
    {
        public int ProductID { get; set; }
        public string Title { get; set; }
        public Nullable<int> CateID { get; set; }
    }
}
