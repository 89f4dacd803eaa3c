using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Providers.ADS.TemplatesParameters
{
    /// <summary>
    /// Provides (to the template) the parameters values needed to generate
    /// the concrete service.
    /// </summary>
    public class ConcreteServiceParameters : CommonTemplateParameters
    {
        /// <summary>
        /// The class name fills the ClassNameLegend placeholder in the code-behind template.
        /// </summary>
        public ConcreteServiceParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, 
            PublicKeys.ClassNameLegend, className)
        {
        }
    }
}
