/*
 * Wraps the entity code-behind template with namespace and class-name entries plus an entity list
 * name.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;

namespace Telerik.OpenAccess.DSW.Providers.RCS.TemplatesParameters
{
    public class EntityServiceParameters : CommonTemplateParameters
    {
        #region Public Constructors

        public EntityServiceParameters(string templateContent, string nameSpace, string className, string entityListName)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
            // Generate puts the full class name in the class-name entry and the entity's short
            // name here.
            this.TemplateProperties.Add(PublicKeys.EntityListNameLegend, entityListName);
        }

        #endregion Public Constructors
    }
}
