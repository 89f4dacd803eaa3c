/*
 * Holds four settable values, a name, two namespaces and a project kind, with no checks, so unset
 * strings read as null.
 */
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Providers.Parameters;


namespace Telerik.OpenAccess.DSW.Providers.ADS
{
    /// <summary>
    /// One instance can be passed wherever either interface is expected.
    /// </summary>
    public class AstoriaProviderParameter : IProviderParameter, IDalEditorParameter
    {
        private string name;
        private string nameSpace;
        private string dalNameSpace;
        private VsObjectKind dalProjectKind;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string NameSpace
        {
            get { return nameSpace; }
            set { nameSpace = value; }
        }

        public string DalNameSpace
        {
            get { return dalNameSpace; }
            set { dalNameSpace = value; }
        }

        /// <summary>
        /// If never set, this returns the enum's zero value.
        /// </summary>
        public VsObjectKind DalProjectKind
        {
            get { return dalProjectKind; }
            set { dalProjectKind = value; }
        }
    }
}
