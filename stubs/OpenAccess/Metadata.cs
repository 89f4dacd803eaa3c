// Stand-in for the ORM runtime, which cannot be had here.
// Reads a plain XML model: <DomainModel><Table Name=".."><Column Name=".." IsPrimaryKey="true" IsNullable="false" /></Table></DomainModel>
using System;
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Telerik.OpenAccess.Metadata
{
    public class MetadataSource
    {
        private readonly Assembly assembly;
        private readonly string resourceName;

        public MetadataSource(Assembly assembly, string resourceName)
        {
            this.assembly = assembly;
            this.resourceName = resourceName;
        }

        public MetadataContainer GetModel()
        {
            var container = new MetadataContainer();
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new InvalidOperationException("Model resource not found: " + resourceName);
                foreach (var t in XDocument.Load(stream).Root.Elements("Table"))
                {
                    var table = new MetaTable((string)t.Attribute("Name"));
                    foreach (var c in t.Elements("Column"))
                    {
                        table.Columns.Add(new MetaColumn
                        {
                            Name = (string)c.Attribute("Name"),
                            IsPrimaryKey = (bool?)c.Attribute("IsPrimaryKey") ?? false,
                            IsNullable = (bool?)c.Attribute("IsNullable") ?? false
                        });
                    }
                    container.Tables.Add(table);
                }
            }
            return container;
        }
    }

    public class MetadataContainer
    {
        private readonly ArrayList tables = new ArrayList();
        public IList Tables { get { return tables; } }
    }

    public class MetaTable
    {
        private readonly ArrayList columns = new ArrayList();
        public MetaTable(string name) { Name = name; }
        public string Name { get; }
        public IList Columns { get { return columns; } }
    }

    public class MetaColumn
    {
        public string Name { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsNullable { get; set; }
    }
}
