namespace Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An entity discovered in the DAL, as the templates read it.
    /// </summary>
    public interface IEntity
    {
        string FullClassName { get; set; }

        string ClassName { get; set; }

        string NameSpace { get; set; }

        bool Generated { get; set; }

        string DefaultEntityName { get; }

        /// <summary>
        /// The name of the entity's feed.
        /// </summary>
        string EntityName { get; set; }

        /// <summary>
        /// Name of the property that gives a feed item its title.
        /// </summary>
        string EntityFeedTitle { get; set; }

        /// <summary>
        /// Name of the property that gives a feed item its description.
        /// </summary>
        string EntityFeedDescription { get; set; }

        List<Property> Properties { get; set; }

        /// <summary>
        /// Names of the properties that compose the identity of the entity.
        /// </summary>
        List<String> Identity { get; set; }
    }
}
