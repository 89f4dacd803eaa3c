/*
 * Parameters for the domain-model DataManager template. The namespace goes through the base with
 * an empty class-name legend and value. The domain model name and DAL namespace are added as extra
 * template properties under their own legends.
 */
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    ///  DataManager.t4 additional parameters
    /// </summary>
    public class DataManagerDMParameters : CommonTemplateParameters
    {
        public DataManagerDMParameters(string templateContent, string nameSpace, string dalNamespace, string domainModelName)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            TemplateProperties.Add(PublicKeys.DomainModelNameLegend, domainModelName);
            this.TemplateProperties.Add(PublicKeys.DalNamespaceLegend, dalNamespace);
        }
    }
}
