using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace Telerik.OpenAccess.DSW.Providers.ADS.TemplatesParameters
{
    /// <summary>
    /// Provides (to the template) the parameters values needed to generate
    /// the "DalDataSerivceKeys" file..
    /// </summary>
    public class DalDataServiceKeysParameters : CommonTemplateParameters
    {
        /// <summary>
        /// Passes an empty class-name key and value because the keys file has no single class. The
        /// entities go in under EntitiesLegend.
        /// </summary>
        public DalDataServiceKeysParameters(string templateContent, string nameSpace, List<IEntity> entities)
            : base(templateContent, PublicKeys.NameSpaceLegend, nameSpace, string.Empty, string.Empty)
        {
            this.TemplateProperties.Add(PublicKeys.EntitiesLegend, entities);
        }
    }
}
