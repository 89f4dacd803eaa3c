/*
 * Checks what the domain model discoverer finds in the sample DAL: entity classes in order with
 * their keys and required columns, and the name of the object scope provider. It also checks the
 * empty scope reported for an assembly without the ORM, and loading a related assembly from the
 * runtime's folder.
 */
using System.IO;
using System.Linq;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer.DomainModel;
using Xunit;

namespace DSWTests
{
    public class DiscoveryTests
    {
        [Fact]
        public void DomainModelDiscovererFindsTheEntitiesWithKeysAndRequiredColumns()
        {
            var entities = SampleDal.Entities();

            // Other tests index into this order, so entities[0] is Category and entities[1] is
            // Product.
            Assert.Equal(new[] { "Category", "Product", "OrderItem" }, entities.Select(e => e.ClassName));
            Assert.Equal(new[] { "CategoryID" }, entities[0].Identity);
            // "Order Item" matches the set OrderItems with the space taken out.
            Assert.Equal(new[] { "OrderItemID" }, entities[2].Identity);
            var product = entities[1].Properties;
            Assert.True(product.Single(p => p.Name == "ProductID").IsIdentity);
            Assert.True(product.Single(p => p.Name == "ProductName").IsRequired);
            Assert.False(product.Single(p => p.Name == "UnitPrice").IsRequired);
            Assert.Equal("SampleDal.Product", entities[1].FullClassName);
        }

        [Fact]
        public void ObjectScopeNamesTheScopeProviderOfTheDal()
        {
            SObjectScope scope = SampleDal.Discoverer.ObjectScope;

            Assert.True(scope.HasObjectScope);
            Assert.Equal("SampleDal.ObjectScopeProvider1", scope.ObjectScopeName);
        }

        [Fact]
        public void ObjectScopeOfAnAssemblyWithoutTheOrmIsEmptyAfterTheMessage()
        {
            // Scans a temp copy of the wizard's own library, which refers to no ORM runtime.
            var discoverer = new DomainModelDiscoverer(SampleDal.CopyToTemp(typeof(PublicKeys).Assembly.Location), typeof(object));
            // Seeded with a name so the test can see the getter replace it with a scope whose
            // HasObjectScope is false.
            SObjectScope scope = new SObjectScope { ObjectScopeName = "unset" };
            bool messageShown = false;

            // Reading ObjectScope must raise a modal message; the callback records it and closes
            // it so the getter can return.
            AddInTests.WhenModal(() => scope = discoverer.ObjectScope, message => { messageShown = true; message.Close(); });

            Assert.True(messageShown);
            Assert.False(scope.HasObjectScope);
        }

        [Fact]
        public void ARelatedAssemblyIsFoundBesideTheOrmRuntime()
        {
            var discoverer = new DomainModelDiscoverer(SampleDal.CopyToTemp(SampleDal.AssemblyPath), typeof(object));
            // A copy of the runtime, under the related assembly's file name, is placed in the
            // runtime's folder so the getter can find it there.
            string related = Path.Combine(Path.GetDirectoryName(discoverer.TelerikOpenAccessAssembly.Location), "Telerik.OpenAccess.Query.dll");
            File.Copy(discoverer.TelerikOpenAccessAssembly.Location, related, true);
            try
            {
                Assert.NotNull(discoverer.TelerikOpenAccessQueryAssembly);
            }
            finally
            {
                // Deleted in finally, so the extra file never outlives the test even when the
                // assertion fails.
                File.Delete(related);
            }
        }
    }
}
