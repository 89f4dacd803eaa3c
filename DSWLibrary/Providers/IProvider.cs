using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Providers.Results.ResultProjects;

namespace Telerik.OpenAccess.DSW.Providers
{
    /// <summary>
    /// A provider whatever its parameter type, as the wizard runs it.
    /// </summary>
    public interface IProvider
    {
        string ProviderName { get; }

        VsObjectKind Type { get; }

        IDAL Dal { get; }

        List<string> RequiredReferences { get; }

        IDiscoverer Dicoverer { get; set; }

        /// <summary>
        /// The parameter the next Generate call uses.
        /// </summary>
        IProviderParameter Parameter { get; }

        IProviderResultProject Generate(List<IEntity> selectedEntities, List<IEntity> entities, string domainModelName);
    }
}
