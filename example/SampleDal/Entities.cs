/*
 * Plain sample entities where a Category holds Products and a Product holds OrderItems. Each child
 * carries both its parent's ID and a reference to the parent, and nothing here keeps the two in
 * step.
 */
using System.Collections.Generic;

namespace SampleDal
{
    public class Category
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Description { get; set; }
        public IList<Product> Products { get; set; } = new List<Product>();
    }

    public class Product
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public decimal? UnitPrice { get; set; }
        public int CategoryID { get; set; }
        public Category Category { get; set; }
        public IList<OrderItem> OrderItems { get; set; } = new List<OrderItem>();
    }

    public class OrderItem
    {
        public int OrderItemID { get; set; }
        public int ProductID { get; set; }
        public int Quantity { get; set; }
        public Product Product { get; set; }
    }
}
