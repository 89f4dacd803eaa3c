/*
 * Sample context whose three query properties expose in-memory lists. The lists start empty and
 * nothing in this part adds to them, so each query yields no rows unless entities are put in
 * elsewhere. The static fields name a connection string and a model resource, which this part
 * doesn't read.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace SampleDal
{
    public partial class EntitiesModel : OpenAccessContext
    {
        private static string connectionStringName = "SampleConnection";
        private static MetadataSource metadataSource = new MetadataSource(typeof(EntitiesModel).Assembly, "SampleDal.EntitiesModel.rlinq");

        private readonly List<Category> categories = new List<Category>();
        private readonly List<Product> products = new List<Product>();
        private readonly List<OrderItem> orderItems = new List<OrderItem>();

        public EntitiesModel()
        {
        }

        public IQueryable<Category> Categories
        {
            get { return categories.AsQueryable(); }
        }

        public IQueryable<Product> Products
        {
            get { return products.AsQueryable(); }
        }

        public IQueryable<OrderItem> OrderItems
        {
            get { return orderItems.AsQueryable(); }
        }
    }
}
