using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;
using Mono.TextTemplating;

namespace Telerik.OpenAccess.DSW.Core.T4CodeGenerator
{
    /// <summary>
    /// Renders T4 templates: each template property is a template parameter under its legend.
    /// </summary>
    public static class TemplateGenerator
    {
        private const string ClassName = "GeneratedTemplate";
        private const string ClassNamespace = "Telerik.OpenAccess.DSW.Templates";

        /// <summary>
        /// Compiled template classes by their preprocessed source, so a template compiles once.
        /// </summary>
        private static Dictionary<string, Type> compiledTemplates = new Dictionary<string, Type>();

        /// <summary>
        /// Returns the text the template renders with the given parameters.
        /// </summary>
        public static string GenerateTemplate(TemplateParametersBase templateParameters)
        {
            // The template is preprocessed into a class, compiled, and run with its parameters
            // in the session; properties with an empty legend are no parameter.
            string language;
            string[] references;
            string code = new TemplatingEngine().PreprocessTemplate(templateParameters.TemplateContent, new Mono.TextTemplating.TemplateGenerator(), ClassName, ClassNamespace, out language, out references);

            Type templateType = Compile(code);
            object template = Activator.CreateInstance(templateType);
            IDictionary<string, object> session = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> property in templateParameters.TemplateProperties.Where(p => !string.IsNullOrEmpty(p.Key)))
            {
                session.Add(property.Key, property.Value);
            }
            templateType.GetProperty("Session").SetValue(template, session, null);
            templateType.GetMethod("Initialize").Invoke(template, null);
            return (string)templateType.GetMethod("TransformText").Invoke(template, null);
        }

        private static Type Compile(string code)
        {
            Type templateType;
            if (!compiledTemplates.TryGetValue(code, out templateType))
            {
                CompilerParameters parameters = new CompilerParameters { GenerateInMemory = true };
                parameters.ReferencedAssemblies.Add("System.dll");
                parameters.ReferencedAssemblies.Add("System.Core.dll");
                parameters.ReferencedAssemblies.Add(typeof(TemplateGenerator).Assembly.Location);

                CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code);
                if (results.Errors.HasErrors)
                {
                    throw new InvalidOperationException("The template does not compile: " + results.Errors[0]);
                }
                templateType = results.CompiledAssembly.GetType(ClassNamespace + "." + ClassName);
                compiledTemplates.Add(code, templateType);
            }
            return templateType;
        }
    }
}
