/*
 * Parameters for the WCF service configuration template, carrying just the template text,
 * namespace and class name under their legends. The class is internal, so only code in this
 * assembly, such as the endpoint provider, builds them.
 */
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    /// WCF Service Configuration parameters
    /// </summary>
    internal class ServiceConfigurationParameters : CommonTemplateParameters
    {
        public ServiceConfigurationParameters(string templateContent, string nameSpace, string className)
            : base(templateContent,
                   PublicKeys.NameSpaceLegend,
                   nameSpace,
                   PublicKeys.ClassNameLegend,
                   className)
        {
        }
    }
}
