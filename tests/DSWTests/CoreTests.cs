/*
 * Checks helpers below the providers one at a time. They cover copying the DAL next to its
 * runtime, following entity dependencies, merging connection strings and XML fragments into config
 * files, matching table names to entity names, checking an assembly for a reference to the ORM
 * runtime, and pluralising words. Files these tests write go to the temp folder under unique
 * names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.OpenAccessEntity;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;
using Xunit;

namespace DSWTests
{
    public class CoreTests
    {
        private static string TempFile(string content)
        {
            // A fresh Guid in the name keeps repeated or parallel runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void ConcreteDalCopiesTheDalWithTheAssembliesBesideIt()
        {
            string tempPath = SampleDal.Dal.TempPath;

            Assert.Equal("SampleDal.dll", Path.GetFileName(tempPath));
            Assert.True(File.Exists(tempPath));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(tempPath), "Telerik.OpenAccess.dll")));
            // Both paths are turned to forward slashes so the prefix check works whatever
            // separator each one uses; the copy must lie under PublicKeys.AppStore.
            Assert.StartsWith(PublicKeys.AppStore.Replace('\\', '/'), tempPath.Replace('\\', '/'));
        }

        [Fact]
        public void GetDependenciesGivesTheEntitiesThePropertiesReferTo()
        {
            var entities = SampleDal.Dal.Entities;

            // Entities come as Category, Product, OrderItem, so Take(1) selects Category alone,
            // whose only dependency is Product.
            Assert.Equal(new[] { "Product" }, SampleDal.Dal.GetDependencies(entities.Take(1).ToList()).Select(e => e.ClassName));
            // Product refers to Category and to its OrderItems; nothing removes repeats.
            Assert.Equal(new[] { "Category", "OrderItem", "Product" }, SampleDal.Dal.GetDependencies(entities.Skip(1).ToList()).Select(e => e.ClassName));
        }

        [Fact]
        public void ConnectionStringConfigurationCopiesTheDalConnectionStrings()
        {
            // Starts with a stale SampleConnection and an unrelated Other entry;
            // SampleDal.dll.config in the test output folder supplies the new value.
            string webConfig = TempFile("<configuration><connectionStrings><add name=\"SampleConnection\" connectionString=\"old\" /><add name=\"Other\" connectionString=\"kept\" /></connectionStrings></configuration>");
            string dalConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDal.dll.config");

            new ConnectionStringConfiguration(null).Edit(webConfig, dalConfig);

            var adds = XDocument.Load(webConfig).Root.Element("connectionStrings").Elements("add").ToList();
            // Other is kept, and SampleConnection is expected after it with the DAL's value, so
            // the old entry is replaced by one at the end rather than edited in place.
            Assert.Equal(new[] { "Other", "SampleConnection" }, adds.Select(a => (string)a.Attribute("name")));
            Assert.Contains("initial catalog=Sample", (string)adds[1].Attribute("connectionString"));
        }

        [Fact]
        public void WriteContentToFileKeepsOneXmlRootWhenAppending()
        {
            string path = TempFile(string.Empty);

            IOHelper.WriteContentToFile(path, "<a />", false, true);
            // After <a /> is written and <b /> appended, both must sit inside one OpenAccess.DSW
            // root rather than forming two roots.
            IOHelper.WriteContentToFile(path, "<b />", true, true);

            Assert.Equal("<OpenAccess.DSW><a /><b /></OpenAccess.DSW>", File.ReadAllText(path));
        }

        [Fact]
        public void TableNamesMatchEntityNamesAcrossPluralsSpacesAndCase()
        {
            // Matching works whichever side is plural, ignores case, and ignores spaces, as
            // orderitems against Order Item shows; different stems still fail.
            Assert.True(MetaDataHelper.CheckEqualityOfTableName("Categories", "Category"));
            Assert.True(MetaDataHelper.CheckEqualityOfTableName("Category", "Categories"));
            Assert.True(MetaDataHelper.CheckEqualityOfTableName("orderitems", "Order Item"));
            Assert.True(MetaDataHelper.CheckEqualityOfTableName("PRODUCT", "product"));
            Assert.False(MetaDataHelper.CheckEqualityOfTableName("Products", "Category"));
        }

        [Fact]
        public void AssemblyDetectorReportsAMissingReferenceAndLeavesResolutionsItCannotServe()
        {
            // The wizard's own library refers to no ORM runtime.
            var detector = new AssemblyDetector(SampleDal.CopyToTemp(typeof(PublicKeys).Assembly.Location), "Telerik.OpenAccess");
            Assert.False(detector.DetectVersionCompatibility());

            // A simple name ends in the default failure, and a full one reaches a later handler.
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NoSuchAssembly"));
            Assembly served = typeof(CoreTests).Assembly;
            // Serves only names starting with "Served,". Load reaching it shows that handlers
            // added earlier returned null for that full name instead of failing.
            ResolveEventHandler other = (sender, e) => e.Name.StartsWith("Served,") ? served : null;
            AppDomain.CurrentDomain.AssemblyResolve += other;
            try
            {
                Assert.Same(served, Assembly.Load("Served, Version=1.0.0.0"));
            }
            finally
            {
                // Removed in finally so the handler never outlives this test, even when the
                // assertion fails.
                AppDomain.CurrentDomain.AssemblyResolve -= other;
            }
        }

        [Fact]
        public void ToPluralFollowsTheEndingOfTheWord()
        {
            // City, ending in a consonant and y, takes -ies; Class, ending in s, takes -es; Item
            // just takes -s.
            Assert.Equal(new[] { "Cities", "Classes", "Items" }, new[] { "City", "Class", "Item" }.Select(w => w.ToPlural()));
        }
    }
}
