/*
 * Carries four settable values (name, namespace, DAL namespace and DAL project kind) so one object
 * can serve wherever an IProviderParameter or IDalEditorParameter is expected.
 */
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;

namespace Telerik.OpenAccess.DSW.Providers.RCS
{
    public class CollectionServicesProviderParameter : IProviderParameter, IDalEditorParameter
    {
        private string name;
        /// <summary>
        /// No checks are made, so null or empty values are stored and returned as given.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private string nameSpace;
        public string NameSpace
        {
            get { return this.nameSpace; }
            set { this.nameSpace = value; }
        }
        private string dalNameSpace;
        public string DalNameSpace
        {
            get { return this.dalNameSpace; }
            set { this.dalNameSpace = value; }
        }

        /// <summary>
        /// Until set, this returns default(VsObjectKind).
        /// </summary>
        public VsObjectKind DalProjectKind
        {
            get { return this.dalProjectKind; }
            set { this.dalProjectKind = value; }
        }
        private VsObjectKind dalProjectKind;
    }
}
