/*
 * Calls the REST collection services and WCF endpoint providers without the host, checks the files
 * they generate, and checks how ServiceModelConfiguration merges the WCF settings into an existing
 * web config. Rest is internal so the ATOM tests can reuse it. Wcf hands the provider back through
 * an out parameter, because the service configuration is read from its BodyTemplate rather than
 * from the result files. Both helpers use the shared sample DAL and discoverer, with a C# class
 * library as the DAL project kind.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Telerik.OpenAccess.DSW.Providers.RCS;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Telerik.OpenAccess.DSW.Providers.WES;
using Xunit;

namespace DSWTests
{
    public class RestWcfProviderTests
    {
        internal static IProviderResultProject Rest(VsObjectKind kind)
        {
            var provider = new CollectionServicesProvider(SampleDal.Dal, kind, new Addin10());
            provider.Dicoverer = SampleDal.Discoverer;
            var parameter = new CollectionServicesProviderParameter { Name = "Shop", NameSpace = "Shop.Web", DalNameSpace = "SampleDal", DalProjectKind = VsObjectKind.CSharpClassLibraryProjectType };
            var entities = SampleDal.Entities();
            // The first entity argument is a separate ToList copy, so appending to it leaves the
            // second argument unchanged.
            return provider.Generate(parameter, entities.ToList(), entities, "EntitiesModel");
        }

        private static IProviderResultProject Wcf(VsObjectKind kind, string domainModelName, out WCFEndPointProvider provider)
        {
            provider = new WCFEndPointProvider(SampleDal.Dal, kind, new Addin10());
            provider.Dicoverer = SampleDal.Discoverer;
            var parameter = new WCFEndPointProviderParameter { Name = "ShopService", NameSpace = "Shop.Web", DalNameSpace = "SampleDal", DalProjectKind = VsObjectKind.CSharpClassLibraryProjectType };
            var entities = SampleDal.Entities();
            // domainModelName is passed through, so an empty string exercises the object scope
            // data manager.
            return provider.Generate(parameter, entities.ToList(), entities, domainModelName);
        }

        [Fact]
        public void RestProviderWritesACSharpCollectionServicePerEntity()
        {
            var files = Rest(VsObjectKind.CSharpWebApplicationProjectType).ProjectFiles;

            // Both sides are sorted. REST output is one .svc and code-behind pair per entity set
            // plus a shared data manager and a generic interface: eight files for the three sample
            // entities.
            Assert.Equal(new[] { "DataManager.cs", "ICollectionService.cs", "Categories.svc", "Categories.svc.cs", "Products.svc", "Products.svc.cs", "OrderItems.svc", "OrderItems.svc.cs" }.OrderBy(k => k), files.Keys.OrderBy(k => k));
            Assert.Contains("new SampleDal.EntitiesModel()", files["DataManager.cs"].Content);
            Assert.Contains("public interface ICollectionService<T>", files["ICollectionService.cs"].Content);
            Assert.Contains("[WebInvoke(Method = \"DELETE\", UriTemplate = \"{id}\")]", files["ICollectionService.cs"].Content);
            // Each service is named after its entity set plus a Service suffix, e.g. Products
            // gives Shop.Web.ProductsService.
            Assert.Contains("Service=\"Shop.Web.ProductsService\" CodeBehind=\"Products.svc.cs\"", files["Products.svc"].Content);
            string code = files["Products.svc.cs"].Content;
            Assert.Contains("public class ProductsService : ICollectionService<SampleDal.Product>", code);
            Assert.Contains("return manager.GetAll<SampleDal.Product>().ToList();", code);
        }

        [Fact]
        public void RestProviderWritesVisualBasicForAVisualBasicWebApplication()
        {
            var files = Rest(VsObjectKind.VisualBasicWeb).ProjectFiles;

            // In VB the data manager's source field is typed Object.
            Assert.Contains("Private ReadOnly source As Object = New SampleDal.EntitiesModel()", files["DataManager.vb"].Content);
            Assert.Contains("Public Interface ICollectionService(Of T)", files["ICollectionService.vb"].Content);
            Assert.Contains("Language=\"VB\" Debug=\"true\" Service=\"Shop.Web.CategoriesService\" CodeBehind=\"Categories.svc.vb\"", files["Categories.svc"].Content);
            string code = files["Categories.svc.vb"].Content;
            Assert.Contains("Public Class CategoriesService", code);
            Assert.Contains("Implements ICollectionService(Of SampleDal.Category).GetItem", code);
        }

        [Fact]
        public void WcfProviderWritesACSharpServiceWithOperationsPerEntity()
        {
            WCFEndPointProvider provider;
            var files = Wcf(VsObjectKind.CSharpWebApplicationProjectType, "EntitiesModel", out provider).ProjectFiles;

            // Seven files: the service, its contract and data manager, and three files for
            // serialising cyclic references.
            Assert.Equal(new[] { "DataManager.cs", "IShopService.cs", "ShopService.svc", "ShopService.svc.cs", "CyclicDataContractSerializer.cs", "CyclicReferencesAwareAttribute.cs", "CyclicReferencesAwareContract.cs" }.OrderBy(k => k), files.Keys.OrderBy(k => k));
            Assert.Contains("Service=\"Shop.Web.ShopService\" CodeBehind=\"ShopService.svc.cs\"", files["ShopService.svc"].Content);
            string contract = files["IShopService.cs"].Content;
            Assert.Contains("[CyclicReferencesAwareContract]", contract);
            Assert.Contains("List<SampleDal.Category> GetAllCategories();", contract);
            // Key parameters are the identity property with a lowercase first letter, e.g.
            // ProductID becomes productID, typed by full CLR name.
            Assert.Contains("SampleDal.Product GetProduct(System.Int32 productID);", contract);
            Assert.Contains("void DeleteOrderItem(System.Int32 orderItemID);", contract);
            string service = files["ShopService.svc.cs"].Content;
            Assert.Contains("public class ShopService : IShopService", service);
            Assert.Contains("FirstOrDefault(item => item.OrderItemID == orderItemID)", service);
            // Updates are expected to fetch the stored entity by key and pass it to the manager
            // with the incoming one.
            Assert.Contains("manager.Update(GetProduct(entity.ProductID), entity);", service);
            Assert.Contains("true, DataContractSurrogate)", files["CyclicDataContractSerializer.cs"].Content);
            // The service's config fragment is only reachable through BodyTemplate, which the
            // config merge test then feeds to ServiceModelConfiguration.
            Assert.Contains("<service name=\"Shop.Web.ShopService\"", provider.BodyTemplate);
            Assert.Contains("contract=\"Shop.Web.IShopService\"", provider.BodyTemplate);
        }

        [Fact]
        public void WcfConfigurationMergesIntoAWebConfig()
        {
            WCFEndPointProvider provider;
            Wcf(VsObjectKind.CSharpWebApplicationProjectType, "EntitiesModel", out provider);
            string webConfig = Path.GetTempFileName();
            // Holds one existing service and a system.web element, both of which the merge must
            // keep.
            File.WriteAllText(webConfig, "<configuration><system.web /><system.serviceModel><services><service name=\"Old\" /></services></system.serviceModel></configuration>");

            new ServiceModelConfiguration(provider).Edit(webConfig, null);

            XElement root = XDocument.Load(webConfig).Root;
            // Deleted right after loading and before any assertion, so the file is removed even if
            // one fails.
            File.Delete(webConfig);
            // The fragment's services join those already there.
            var services = root.Element("system.serviceModel").Element("services").Elements("service").ToList();
            Assert.Equal(new[] { "Old", "Shop.Web.ShopService" }, services.Select(e => (string)e.Attribute("name")));
            XElement service = services[1];
            Assert.Equal("Shop.Web.IShopService", (string)service.Element("endpoint").Attribute("contract"));
            // Sections that the fragment does not touch must remain in place.
            Assert.NotNull(root.Element("system.web"));
        }

        [Fact]
        public void WcfProviderWritesVisualBasicForAVisualBasicWebSite()
        {
            WCFEndPointProvider provider;
            var files = Wcf(VsObjectKind.WebSite_VB, "EntitiesModel", out provider).ProjectFiles;

            // The same seven files as in the C# case, counted here rather than listed.
            Assert.Equal(7, files.Count);
            // For a VB web site the markup points at the code-behind under ~/App_Code rather than
            // next to the .svc.
            Assert.Contains("CodeBehind=\"~/App_Code/ShopService.svc.vb\"", files["ShopService.svc"].Content);
            Assert.Contains("Function GetCategory(ByVal categoryID As System.Int32) As SampleDal.Category", files["IShopService.vb"].Content);
            string service = files["ShopService.svc.vb"].Content;
            Assert.Contains("Implements IShopService", service);
            Assert.Contains("FirstOrDefault(Function(item) item.ProductID = productID)", service);
            Assert.Contains("Inherits DataContractSerializerOperationBehavior", files["CyclicDataContractSerializer.vb"].Content);
            Assert.Contains("<service name=\"Shop.Web.ShopService\"", provider.BodyTemplate);
        }

        [Fact]
        public void WithoutADomainModelTheDataManagerUsesTheObjectScopeProvider()
        {
            WCFEndPointProvider provider;
            var files = Wcf(VsObjectKind.CSharpWebApplicationProjectType, string.Empty, out provider).ProjectFiles;

            // With no domain model name the source field is built from ObjectScopeProvider1 and
            // typed object.
            Assert.Contains("private readonly object source = new SampleDal.ObjectScopeProvider1();", files["DataManager.cs"].Content);
        }
    }
}
