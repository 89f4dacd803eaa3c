using System.Collections.Generic;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Core.DALDependency
{
    /// <summary>
    /// The customer's data access layer: its temporary copy and its discovered entities.
    /// </summary>
    public interface IDAL
    {
        /// <summary>
        /// Path of the temporary copy of the DAL assembly.
        /// </summary>
        string TempPath { get; set; }

        /// <summary>
        /// The entities discovered in the DAL.
        /// </summary>
        List<IEntity> Entities { get; set; }

        /// <summary>
        /// Copies the DAL assembly and the assemblies beside it into the app store's Temp folder.
        /// </summary>
        void CreateTempDal(string dalAssemblyPath);

        /// <summary>
        /// Returns the discovered entities that the given ones refer to through their properties.
        /// </summary>
        List<IEntity> GetDependencies(List<IEntity> entities);
    }
}
