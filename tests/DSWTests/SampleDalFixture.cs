using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer.DomainModel;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DSWTests
{
    /// <summary>
    /// SampleDal copied to the app store's Temp folder and its entities discovered, as the wizard does.
    /// </summary>
    public static class SampleDal
    {
        public static readonly string AssemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleDal.dll");

        private static IDAL dal;
        private static DomainModelDiscoverer discoverer;

        public static IDAL Dal { get { Load(); return dal; } }

        public static DomainModelDiscoverer Discoverer { get { Load(); return discoverer; } }

        /// <summary>
        /// Fresh entities on each call, since generation changes them.
        /// </summary>
        public static List<IEntity> Entities()
        {
            return Discoverer.GetEntites();
        }

        /// <summary>
        /// A copy of the assembly under a new name in the app store's Temp folder (which other tests
        /// clear), on a path with the backslashes of the wizard's own paths.
        /// </summary>
        public static string CopyToTemp(string assemblyPath)
        {
            string folder = PublicKeys.AppStore + @"Temp\";
            Directory.CreateDirectory(folder);
            string copy = folder + Guid.NewGuid() + ".dll";
            File.Copy(assemblyPath, copy);
            return copy;
        }

        private static void Load()
        {
            if (dal == null)
            {
                AppStore.InitializeAppStore();
                dal = new ConcreteDal();
                dal.CreateTempDal(AssemblyPath);
                Type model = Assembly.LoadFile(dal.TempPath).GetType("SampleDal.EntitiesModel");
                discoverer = new DomainModelDiscoverer(dal.TempPath, model);
                dal.Entities = discoverer.GetEntites();
            }
        }
    }
}
