/*
 * Supplies only the template text and namespace for the cyclic-reference support templates. Both
 * the class-name legend and its value are passed as empty strings.
 */
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    /// Cyclyc Reference aware parameters
    /// </summary>
    public class CyclicReferencesParameters : CommonTemplateParameters
    {
        public CyclicReferencesParameters(string templateContent, string nameSpace)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
        }
    }
}
