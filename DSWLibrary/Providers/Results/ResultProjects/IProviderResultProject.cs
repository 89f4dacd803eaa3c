using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.Results.ResultFile;

namespace Telerik.OpenAccess.DSW.Providers.Results.ResultProjects
{
    /// <summary>
    /// The files a provider generated, keyed by file name.
    /// </summary>
    public interface IProviderResultProject
    {
        string ProjectName { get; set; }

        VsObjectKind Type { get; }

        List<IEntity> EntitiesDependencies { get; }

        /// <summary>
        /// Files for the output project.
        /// </summary>
        Dictionary<string, IProviderResultFile> ProjectFiles { get; }

        /// <summary>
        /// Files for the DAL project.
        /// </summary>
        Dictionary<string, IProviderResultFile> DalDataServiceKeysFiles { get; }

        IProviderResultFile CreateResultFile(string content);
    }
}
