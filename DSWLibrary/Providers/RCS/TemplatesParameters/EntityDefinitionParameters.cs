/*
 * Wraps a .svc markup template with namespace and class-name entries. Generate passes the entity's
 * short name as the class name.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;

namespace Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters
{
    public class EntityDefinitionParameters : CommonTemplateParameters
    {
        #region Public Constructors

        public EntityDefinitionParameters(string templateContent, string nameSpace, string className)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
        }

        #endregion Public Constructors
    }
}
