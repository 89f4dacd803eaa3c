/*
 * Holds a name, a namespace, a DAL namespace and a DAL project kind as four read-write properties,
 * so one object can be passed wherever either of its two interfaces is expected.
 */
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;

namespace Telerik.OpenAccess.DSW.Providers.WES
{
    /// <summary>
    /// Plain holder for the provider's values. Setters store whatever they are given without checks, so
    /// null or empty names reach any reader.
    /// </summary>
    public class WCFEndPointProviderParameter:IProviderParameter,IDalEditorParameter
    {
        private string name;
        private string nameSpace;
        private string dalNameSpace;
        /// <summary>
        /// Backs DalProjectKind. Until it is set, it holds the enum's default value.
        /// </summary>
        private VsObjectKind dalKind;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string NameSpace
        {
            get
            {
                return nameSpace;
            }
            set
            {
                nameSpace = value;
            }
        }

        /// <summary>
        /// DalNameSpace is stored apart from NameSpace, so setting one never changes the other.
        /// </summary>
        public string DalNameSpace
        {
            get
            {
                return dalNameSpace;
            }
            set
            {
                dalNameSpace = value;
            }
        }

        public VsObjectKind DalProjectKind
        {
            get
            {
                return dalKind;
            }
            set
            {
                dalKind = value;
            }
        }

    }
}
