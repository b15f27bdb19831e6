/*
 * Holds one line of an order, linking an order and a product by nullable IDs, with unit, sale and
 * promotion prices, a promotion percent and a quantity.
 */
using System;

namespace GarbeRel.Models
{
    public partial class udv_OrderDetails
    {
        public int OrderDetailsID { get; set; }
        public Nullable<int> OrderID { get; set; }
        public Nullable<int> ProductID { get; set; }
        public Nullable<decimal> UnitPrice { get; set; }
        public Nullable<decimal> SalePrice { get; set; }
        public Nullable<decimal> PromotionPrice { get; set; }
        public Nullable<int> PromotionPercent { get; set; }
        public Nullable<int> Quantity { get; set; }
    
        /// <summary>
        /// These references give the related order and product objects alongside the raw OrderID
        /// and ProductID values.
        /// </summary>
        public virtual udv_Orders udv_Orders { get; set; }
        public virtual udv_Products udv_Products { get; set; }
    }
}
