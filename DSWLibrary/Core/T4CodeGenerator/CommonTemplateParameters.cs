namespace Telerik.OpenAccess.DSW.Core.T4CodeGenerator
{
    /// <summary>
    /// A template with two parameters; further ones are added to TemplateProperties.
    /// </summary>
    public class CommonTemplateParameters : TemplateParametersBase
    {
        public CommonTemplateParameters(string templateContent, string firstLegend, object firstValue, string secondLegend, object secondValue)
        {
            TemplateContent = templateContent;
            TemplateProperties.Add(firstLegend, firstValue);
            TemplateProperties.Add(secondLegend, secondValue);
        }
    }
}
