/*
 * Wraps the ObjectScope data manager template with a namespace entry and an ObjectScope entry.
 * Generate uses it when no domain model name is given.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;

namespace Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters
{
    public class DataManagerParameters : CommonTemplateParameters
    {
        public DataManagerParameters(string templateContent, string nameSpace, string objectScopeProvider)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            // Generate passes the discoverer's ObjectScope name here.
            this.TemplateProperties.Add(PublicKeys.ObjectScopeLegend, objectScopeProvider);
        }
    }
}
