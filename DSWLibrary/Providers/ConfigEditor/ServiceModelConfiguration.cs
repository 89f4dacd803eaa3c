using System.Linq;
using System.Xml.Linq;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Providers.ConfigEditor
{
    /// <summary>
    /// Merges the provider's configuration fragment (its BodyTemplate) into the output project's
    /// configuration.
    /// </summary>
    public class ServiceModelConfiguration : ConfigEditorTypeBase
    {
        public ServiceModelConfiguration(IConfigurableProvider provider)
            : base(provider)
        {
        }

        public override void Edit(string configFilePath, string dalConfigFilePath)
        {
            // The fragment may hold several top-level elements, so it is parsed under a root.
            string fragmentPath = PublicKeys.AppStore + "ServiceModel.config";
            IOHelper.WriteContentToFile(fragmentPath, Provider.BodyTemplate, false, true);
            XElement fragment = XElement.Parse(IOHelper.ReadContentFromFile(fragmentPath));

            XDocument config = XDocument.Load(configFilePath);
            Merge(config.Root, fragment);
            config.Save(configFilePath);
        }

        /// <summary>
        /// Adds each element of source to target; an element of the same name (and the same name
        /// attribute) is merged into when it has elements of its own, and replaced otherwise.
        /// </summary>
        private static void Merge(XElement target, XElement source)
        {
            foreach (XElement element in source.Elements())
            {
                XElement existing = target.Elements(element.Name).FirstOrDefault(e => (string)e.Attribute("name") == (string)element.Attribute("name"));
                if (existing != null && element.HasElements)
                {
                    Merge(existing, element);
                }
                else
                {
                    if (existing != null)
                    {
                        existing.Remove();
                    }
                    target.Add(new XElement(element));
                }
            }
        }
    }
}
