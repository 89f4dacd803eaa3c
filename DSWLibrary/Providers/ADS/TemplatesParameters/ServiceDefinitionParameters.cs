using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Providers.ADS.TemplatesParameters
{
    /// <summary>
    /// Provides (to the template) the parameters values needed to generate the 
    /// service definition.
    /// </summary>
    public class ServiceDefinitionParameters : CommonTemplateParameters
    {
        /// <summary>
        /// Takes the same namespace and class name as the code-behind, so the markup refers to the
        /// matching class.
        /// </summary>
        public ServiceDefinitionParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace,
            PublicKeys.ClassNameLegend, className)
        {

        }
    }
}
