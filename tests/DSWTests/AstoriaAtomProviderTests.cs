/*
 * Calls the ADO.NET Data Services and ATOM Pub providers directly, without the host, and checks
 * the text of the files they generate for a given project kind. Each helper builds a provider over
 * the shared sample DAL, attaches its discoverer, fills a parameter with fixed names, and passes
 * the discovered entities to Generate with a domain model name. The result exposes dictionaries
 * keyed by file name, ProjectFiles and DalDataServiceKeysFiles, whose Content is searched for
 * expected fragments. Project kinds decide between C# and VB output, and an empty domain model
 * name is expected to switch the data manager to the object scope provider.
 */
using System.Linq;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Providers.ADS;
using Telerik.OpenAccess.DSW.Providers.APS;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;
using Xunit;

namespace DSWTests
{
    public class AstoriaAtomProviderTests
    {
        /// <summary>
        /// kind is the target project type and dalKind the DAL project's type. The first entity
        /// argument is a separate list made by ToList, so appending to it leaves the second
        /// argument unchanged.
        /// </summary>
        private static IProviderResultProject Astoria(VsObjectKind kind, VsObjectKind dalKind, string domainModelName)
        {
            // The provider is built over the shared DAL, the target kind and an Addin10 instance,
            // and Dicoverer is set before Generate runs.
            var provider = new AstoriaProvider(SampleDal.Dal, kind, new Addin10());
            provider.Dicoverer = SampleDal.Discoverer;
            // These names reappear in the assertions: ShopService in file names and class names,
            // Shop.Web as the service namespace, and SampleDal as the namespace of the entity
            // types.
            var parameter = new AstoriaProviderParameter { Name = "ShopService", NameSpace = "Shop.Web", DalNameSpace = "SampleDal", DalProjectKind = dalKind };
            var entities = SampleDal.Entities();
            return provider.Generate(parameter, entities.ToList(), entities, domainModelName);
        }

        private static IProviderResultProject Atom(VsObjectKind kind, string domainModelName)
        {
            var provider = new ATOMPubProvider(SampleDal.Dal, kind, new Addin10());
            provider.Dicoverer = SampleDal.Discoverer;
            var parameter = new ATOMPubProviderParameter { Name = "ShopFeeds", NameSpace = "Shop.Feeds", DalNameSpace = "SampleDal" };
            var entities = SampleDal.Entities();
            // Entities come as Category, Product, OrderItem, so this marks Category's CategoryName
            // as the title property that the feed tests look for.
            entities[0].Properties.Single(p => p.Name == "CategoryName").IsTitle = true;
            // Unlike the Astoria helper, the same list is passed as both the selection and the
            // full set.
            return provider.Generate(parameter, entities, entities, domainModelName);
        }

        [Fact]
        public void AstoriaCSharpWebApplicationGetsServiceDomainModelDataManagerAndKeys()
        {
            var result = Astoria(VsObjectKind.CSharpWebApplicationProjectType, VsObjectKind.CSharpClassLibraryProjectType, "EntitiesModel");

            // Keys are sorted before comparing because a dictionary's enumeration order is not
            // guaranteed.
            Assert.Equal(new[] { "DataManager.cs", "ShopService.svc", "ShopService.svc.cs" }, result.ProjectFiles.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "DalDataServiceKeys.cs" }, result.DalDataServiceKeysFiles.Keys);
            string markup = result.ProjectFiles["ShopService.svc"].Content;
            // The .svc markup must name the service by namespace plus service name and point at
            // its code-behind file.
            Assert.Contains("Service=\"Shop.Web.ShopService\"", markup);
            Assert.Contains("CodeBehind=\"ShopService.svc.cs\"", markup);
            string service = result.ProjectFiles["ShopService.svc.cs"].Content;
            Assert.Contains("namespace Shop.Web", service);
            Assert.Contains("public class ShopService : DataService<DataManager>", service);
            // The generated service is expected to open every entity set for reading through a
            // single "*" rule.
            Assert.Contains("config.SetEntitySetAccessRule(\"*\", EntitySetRights.AllRead);", service);
            string manager = result.ProjectFiles["DataManager.cs"].Content;
            // With a domain model name, the data manager is expected to create the EntitiesModel
            // context from the DAL namespace.
            Assert.Contains("new SampleDal.EntitiesModel()", manager);
            Assert.Contains("public IQueryable<SampleDal.Category> Categories", manager);
            Assert.Contains("public IQueryable<SampleDal.Product> Products", manager);
            // Dependencies appended to the selection must not repeat a set.
            Assert.Single(manager.Split('\n'), l => l.Contains("IQueryable<SampleDal.OrderItem> OrderItems"));
            string keys = result.DalDataServiceKeysFiles["DalDataServiceKeys.cs"].Content;
            Assert.Contains("namespace SampleDal", keys);
            Assert.Contains("using System.Data.Services.Common;", keys);
            // Line endings are normalised to \n, so the check that the attribute sits directly
            // above the class, indented four spaces, holds whether the template writes CRLF or LF.
            Assert.Contains("[DataServiceKey(\"CategoryID\")]\n    partial class Category", keys.Replace("\r\n", "\n"));
            Assert.Contains("[DataServiceKey(\"ProductID\")]", keys);
            Assert.Contains("[DataServiceKey(\"OrderItemID\")]", keys);
        }

        [Fact]
        public void AstoriaVBWebApplicationGetsVBFiles()
        {
            // VB target and VB DAL: every file name changes extension to .vb, while the .svc keeps
            // its own.
            var result = Astoria(VsObjectKind.WSVBWebApplicationProjectType, VsObjectKind.VBClassLibraryProjectType, "EntitiesModel");

            Assert.Equal(new[] { "DataManager.vb", "ShopService.svc", "ShopService.svc.vb" }, result.ProjectFiles.Keys.OrderBy(k => k));
            Assert.Contains("Language=\"VB\"", result.ProjectFiles["ShopService.svc"].Content);
            Assert.Contains("CodeBehind=\"ShopService.svc.vb\"", result.ProjectFiles["ShopService.svc"].Content);
            string service = result.ProjectFiles["ShopService.svc.vb"].Content;
            Assert.Contains("Namespace Shop.Web", service);
            Assert.Contains("Inherits DataService(Of DataManager)", service);
            string manager = result.ProjectFiles["DataManager.vb"].Content;
            // The VB data manager keeps its context in a read-only field, and each set becomes a
            // read-only property.
            Assert.Contains("Private ReadOnly source As New SampleDal.EntitiesModel()", manager);
            Assert.Contains("Public ReadOnly Property Categories() As IQueryable(Of SampleDal.Category)", manager);
            string keys = result.DalDataServiceKeysFiles["DalDataServiceKeys.vb"].Content;
            // VB attributes are expected with the trailing line continuation before the class
            // declaration.
            Assert.Contains("<DataServiceKey(\"CategoryID\")> _", keys);
            Assert.Contains("Partial Class OrderItem", keys);
        }

        [Fact]
        public void AstoriaObjectScopeDataManagerCreatesTheScopeProvider()
        {
            // An empty domain model name is the case where the data manager must build the DAL's
            // ObjectScopeProvider1 instead of EntitiesModel.
            var result = Astoria(VsObjectKind.CSharpWebApplicationProjectType, VsObjectKind.CSharpClassLibraryProjectType, string.Empty);

            string manager = result.ProjectFiles["DataManager.cs"].Content;
            Assert.Contains("new SampleDal.ObjectScopeProvider1()", manager);
            Assert.Contains("public IQueryable<SampleDal.Category> Categories", manager);
        }

        [Fact]
        public void AtomCSharpWebSiteMakesAFeedPerEntityTitledByTheTitleProperty()
        {
            // The feed service is expected to switch on entity set names, query by full class
            // name, and use the title selector set in Atom.
            var result = Atom(VsObjectKind.VSCSharpWebSiteProjectType, "EntitiesModel");

            Assert.Equal(new[] { "DataManager.cs", "IShopFeeds.cs", "ShopFeeds.svc", "ShopFeeds.svc.cs" }, result.ProjectFiles.Keys.OrderBy(k => k));
            string markup = result.ProjectFiles["ShopFeeds.svc"].Content;
            Assert.Contains("Service=\"Shop.Feeds.ShopFeeds\"", markup);
            Assert.Contains("CodeBehind=\"ShopFeeds.svc.cs\"", markup);
            string contract = result.ProjectFiles["IShopFeeds.cs"].Content;
            Assert.Contains("public interface IShopFeeds", contract);
            // A single WebGet template takes the entity set name from the URI, which is why the
            // service switches on set names.
            Assert.Contains("[WebGet(UriTemplate = \"{entitySet}\")]", contract);
            string service = result.ProjectFiles["ShopFeeds.svc.cs"].Content;
            Assert.Contains("public class ShopFeeds : IShopFeeds", service);
            Assert.Contains("case \"Categories\":", service);
            Assert.Contains("case \"OrderItems\":", service);
            Assert.Contains("data.Query<SampleDal.Product>()", service);
            Assert.Contains("e => e.CategoryName,", service);
            Assert.Contains("new SampleDal.EntitiesModel()", result.ProjectFiles["DataManager.cs"].Content);
        }

        [Fact]
        public void AtomWritesCSharpIntoAWebApplicationAndRestIntoAWebSite()
        {
            // The providers' CSharpLibrary names the C# web application, CSharpWebProject the C# web site.
            var atom = Atom(VsObjectKind.CSharpWebApplicationProjectType, "EntitiesModel").ProjectFiles;
            // A C# web application still gets C# markup, contract, service and data manager files
            // in the Shop.Feeds namespace.
            Assert.Contains("Language=\"C#\"", atom["ShopFeeds.svc"].Content);
            Assert.Contains("public interface IShopFeeds", atom["IShopFeeds.cs"].Content);
            Assert.Contains("public class ShopFeeds : IShopFeeds", atom["ShopFeeds.svc.cs"].Content);
            Assert.Contains("namespace Shop.Feeds", atom["DataManager.cs"].Content);

            // The REST helper from the other test class, run against a C# web site, still has to
            // produce the C# generic collection interface.
            var rest = RestWcfProviderTests.Rest(VsObjectKind.VSCSharpWebSiteProjectType).ProjectFiles;
            Assert.Contains("public interface ICollectionService<T>", rest["ICollectionService.cs"].Content);
        }

        [Fact]
        public void AtomVBWebSiteGetsVBFiles()
        {
            var result = Atom(VsObjectKind.VSVBWebSiteProjectType, "EntitiesModel");

            // For a VB web site every code file is .vb, the contract included.
            Assert.Equal(new[] { "DataManager.vb", "IShopFeeds.vb", "ShopFeeds.svc", "ShopFeeds.svc.vb" }, result.ProjectFiles.Keys.OrderBy(k => k));
            Assert.Contains("CodeBehind=\"ShopFeeds.svc.vb\"", result.ProjectFiles["ShopFeeds.svc"].Content);
            Assert.Contains("Public Interface IShopFeeds", result.ProjectFiles["IShopFeeds.vb"].Content);
            string service = result.ProjectFiles["ShopFeeds.svc.vb"].Content;
            Assert.Contains("Implements IShopFeeds", service);
            Assert.Contains("Case \"Products\"", service);
            // In VB the title selector is expected as a typed lambda, Function(e As
            // SampleDal.Category), followed by the ", _" continuation.
            Assert.Contains("Function(e As SampleDal.Category) e.CategoryName, _", service);
            Assert.Contains("Public Function Query(Of T)() As IQueryable(Of T)", result.ProjectFiles["DataManager.vb"].Content);
        }
    }
}
