/*
 * Wraps the domain-model data manager template, filled with the namespace, the domain model name
 * and the DAL namespace. Generate uses it when a domain model name is given.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;

namespace Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters
{
    public class DataManagerDMParameters : CommonTemplateParameters
    {
        public DataManagerDMParameters(string templateContent, string nameSpace, string dalNamespace, string domainModelName)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            // These two entries are added after the base constructor has stored the namespace
            // entry.
            this.TemplateProperties.Add(PublicKeys.DomainModelNameLegend, domainModelName);
            this.TemplateProperties.Add(PublicKeys.DalNamespaceLegend, dalNamespace);
        }
    }
}
