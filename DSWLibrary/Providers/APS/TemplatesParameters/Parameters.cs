/*
 * Parameter objects for the Atom service templates, each pairing template text with legend/value
 * substitutions. Each constructor passes the namespace, plus a class name where the template has
 * one, to CommonTemplateParameters. Extra values such as entities, object scope, domain model name
 * or DAL namespace go into TemplateProperties under their PublicKeys legends. The service
 * interface, markup and code-behind take the service name as class name. The two data manager
 * types pass empty strings for that pair.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Providers.APS.TemplatesParameters
{
    public class ServiceInterfaceParameters : CommonTemplateParameters
    {
        public ServiceInterfaceParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace,
            PublicKeys.ClassNameLegend, className) {
        }
    }

    public class ServiceDefinitionParameters : CommonTemplateParameters
    {
        public ServiceDefinitionParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace,
            PublicKeys.ClassNameLegend, className) {

        }
    }
    public class ConcreteServiceParameters : CommonTemplateParameters
    {
        public ConcreteServiceParameters(string templateContent, string nameSpace, string className, List<IEntity> entities)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
            // The entity list is stored as an object, not as text, so the code-behind template can
            // loop over it.
            this.TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
        }
    }

    public class DataManagerParameters : CommonTemplateParameters
    {
        public DataManagerParameters(string templateContent, string nameSpace, string objectScopeProvider)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace,string.Empty,string.Empty)
        {
            // The object scope name stands in for a domain model when none is given.
            this.TemplateProperties.Add(PublicKeys.ObjectScopeLegend, objectScopeProvider);
        }
    }
    public class DataManagerDMParameters : CommonTemplateParameters
    {
        public DataManagerDMParameters(string templateContent, string nameSpace, string dalNamespace, string domainModelName)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace,string.Empty,string.Empty)
        {
            // Both values are needed by the DM data manager template, which targets the DAL
            // namespace and the named model.
            this.TemplateProperties.Add(PublicKeys.DomainModelNameLegend, domainModelName);
            this.TemplateProperties.Add(PublicKeys.DalNamespaceLegend, dalNamespace);

        }
    }

}
