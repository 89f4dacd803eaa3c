/*
 * Copies each connection string of the DAL project's config into the output config and saves the
 * file. If the output has no connectionStrings section, one is inserted first under the root.
 * Nothing changes when the DAL config is missing or has no such section.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.OpenAccess.DSW.Providers.ConfigEditor
{
    /// <summary>
    /// Copies the DAL's connection strings into the output project's configuration.
    /// </summary>
    public class ConnectionStringConfiguration : ConfigEditorTypeBase
    {
        public ConnectionStringConfiguration(IConfigurableProvider provider)
            : base(provider)
        {
        }

        public override void Edit(string configFilePath, string dalConfigFilePath)
        {
            if (string.IsNullOrEmpty(dalConfigFilePath) || !File.Exists(dalConfigFilePath))
            {
                return;
            }
            // Only a connectionStrings element directly under the root is read.
            XElement dalConnectionStrings = XDocument.Load(dalConfigFilePath).Root.Element("connectionStrings");
            if (dalConnectionStrings == null)
            {
                return;
            }
            XDocument config = XDocument.Load(configFilePath);
            XElement connectionStrings = config.Root.Element("connectionStrings");
            if (connectionStrings == null)
            {
                connectionStrings = new XElement("connectionStrings");
                config.Root.AddFirst(connectionStrings);
            }
            // A connection string of the same name is replaced by the DAL's.
            foreach (XElement add in dalConnectionStrings.Elements("add"))
            {
                // Entries match by their name attribute. For example, an existing "Main" entry is
                // removed before the DAL's "Main" is added, so the output keeps one entry per
                // name, placed at the end.
                connectionStrings.Elements("add").Where(e => (string)e.Attribute("name") == (string)add.Attribute("name")).Remove();
                connectionStrings.Add(new XElement(add));
            }
            config.Save(configFilePath);
        }
    }
}
