/*
 * Bundles the inputs for rendering the concrete service class template: the template text, plus
 * the namespace and class name under their legends. The entity list is added as an extra property
 * under the entities legend.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;


namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    ///  Concrete service class teher parameters
    /// </summary>
    public class ConcreteServiceParameters : CommonTemplateParameters
    {
        public ConcreteServiceParameters(string templateContent, string nameSpace, string className, List<IEntity> entities)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
            TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
        }
    }
}
