/*
 * Wraps the collection service interface template with only a namespace entry filled in, and no
 * class-name pair.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;

namespace Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters
{
    public class CollectionServiceInterfaceParameters : CommonTemplateParameters
    {
        public CollectionServiceInterfaceParameters(string templateContent, string nameSpace)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
        }
    }
}
