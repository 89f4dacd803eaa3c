namespace Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer
{
    using System.Collections.Generic;

    /// <summary>
    /// Discovers the entities of a DAL assembly.
    /// </summary>
    public interface IDiscoverer
    {
        List<IEntity> GetEntites();

        /// <summary>
        /// The object scope provider of the DAL, if it has one.
        /// </summary>
        SObjectScope ObjectScope { get; }
    }
}
