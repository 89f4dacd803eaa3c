/*
 * Parameters for the .svc service definition template: the template text plus the namespace and
 * class name under their legends. Nothing is added beyond what the base stores.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;


namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    /// Service Definition 
    /// </summary>
    public class ServiceDefinitionParameters : CommonTemplateParameters
    {
        public ServiceDefinitionParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
        }
    }
}
