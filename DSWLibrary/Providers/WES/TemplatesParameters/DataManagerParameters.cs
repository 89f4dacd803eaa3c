/*
 * Parameters for the object-scope DataManager template. The namespace goes through the base with
 * no class name, and the object scope name is added as an extra template property under its
 * legend.
 */
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Common;


namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    /// Data manager parameters
    /// </summary>
    public class DataManagerParameters : CommonTemplateParameters
    {
        public DataManagerParameters(string templateContent, string nameSpace, string objectScopeName)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            TemplateProperties.Add(PublicKeys.ObjectScopeLegend, objectScopeName);
        }
    }
}
