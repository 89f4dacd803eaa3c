/*
 * Renders a small T4 template that takes a namespace string and the SampleDal entity list, and
 * checks the exact text it produces.
 */
using Telerik.OpenAccess.DSW.Common;
using Telerik.OpenAccess.DSW.Core.T4CodeGenerator;
using Xunit;

namespace DSWTests
{
    public class TemplateGeneratorTests
    {
        [Fact]
        public void RendersATemplateWithAStringAndAnEntityListParameter()
        {
            string template = "<#@ template language=\"C#\" #>\n"
                + "<#@ parameter name=\"NameSpace\" type=\"System.String\" #>\n"
                + "<#@ parameter name=\"Entities\" type=\"System.Collections.Generic.List<Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer.IEntity>\" #>\n"
                + "namespace <#= NameSpace #> {<# foreach (var e in Entities) { #> <#= e.ClassName #>:<#= e.Identity[0] #><# } #> }";
            var parameters = new CommonTemplateParameters(template, PublicKeys.NameSpaceLegend, "Shop.Services", string.Empty, string.Empty);
            // SampleDal.Entities() returns freshly discovered entities, so generation elsewhere
            // cannot have changed what this template sees.
            parameters.TemplateProperties.Add(PublicKeys.EntitiesLegend, SampleDal.Entities());

            string text = TemplateGenerator.GenerateTemplate(parameters);

            // Each entity renders as a space, its class name, a colon and its first identity
            // member, in discovery order.
            Assert.Equal("namespace Shop.Services { Category:CategoryID Product:ProductID OrderItem:OrderItemID }", text);
        }
    }
}
