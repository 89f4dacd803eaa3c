/*
 * Holds a template's text and its parameter values keyed by legend. TemplateGenerator reads both,
 * passing each value with a non-empty legend into the template's session.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.DSW.Core.T4CodeGenerator
{
    /// <summary>
    /// A template and the values of its parameters, keyed by legend.
    /// </summary>
    public abstract class TemplateParametersBase
    {
        private string templateContent;
        /// <summary>
        /// Keys are unique, so adding the same legend twice throws.
        /// </summary>
        private Dictionary<string, object> templateProperties = new Dictionary<string, object>();

        public string TemplateContent
        {
            get { return templateContent; }
            set { templateContent = value; }
        }

        public Dictionary<string, object> TemplateProperties
        {
            get { return templateProperties; }
            set { templateProperties = value; }
        }
    }
}
