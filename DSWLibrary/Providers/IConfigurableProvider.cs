using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Providers.ConfigEditor;

namespace Telerik.OpenAccess.DSW.Providers
{
    /// <summary>
    /// A provider whose service needs changes to the output project's configuration.
    /// </summary>
    public interface IConfigurableProvider
    {
        string DefinitionTemplate { get; }

        /// <summary>
        /// The configuration fragment the service needs.
        /// </summary>
        string BodyTemplate { get; }

        /// <summary>
        /// The editors to run on the output project's configuration.
        /// </summary>
        List<ConfigEditorTypeBase> ConfigType { get; }
    }
}
