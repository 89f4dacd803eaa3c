/*
 * Two parameter sets for the DataManager template, chosen by AstoriaProvider according to whether
 * a domain model name is given. Both pass the namespace under NameSpaceLegend with an empty
 * class-name pair and add the entity list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Providers.ADS.TemplatesParameters
{    
    /// <summary>
    /// Provides (to the template) the parameters values needed to generate
    /// the Data Manager Class
    /// </summary>
    public class DataManagerParameters : CommonTemplateParameters
    {
        public DataManagerParameters(string templateContent, string nameSpace, string objectScopeProvider, 
            List<IEntity> entities): base(templateContent,
            PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            // Only this variant carries the object scope name.
            this.TemplateProperties.Add(PublicKeys.ObjectScopeLegend, objectScopeProvider);
            this.TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
        }
    }

    public class DataManagerDMParameters : CommonTemplateParameters
    {
        public DataManagerDMParameters(string templateContent, string nameSpace, string dalNamespace, string domainModelName,
            List<IEntity> entities)
            : base(templateContent,
            PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            // The domain-model variant adds the domain model name and DAL namespace in place of an
            // object scope name.
            this.TemplateProperties.Add(PublicKeys.DomainModelNameLegend, domainModelName);
            this.TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
            this.TemplateProperties.Add(PublicKeys.DalNamespaceLegend, dalNamespace);
        }
    }
}
