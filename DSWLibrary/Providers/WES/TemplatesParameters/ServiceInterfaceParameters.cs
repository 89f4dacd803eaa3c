/*
 * Parameters for the service interface template. The base takes the template text, namespace and
 * class name, and the entity list is added under the entities legend so the template can read
 * those entities when rendering.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;


namespace Telerik.OpenAccess.DSW.Providers.WES.TemplatesParameters
{
    /// <summary>
    /// Parameters for the WCF ServiceInterface methos
    /// </summary>
    public class ServiceInterfaceParameters : CommonTemplateParameters
    {
        public ServiceInterfaceParameters(string templateContent, string nameSpace, string className, List<IEntity> entities)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, PublicKeys.ClassNameLegend, className)
        {
            TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
        }
    }
}
