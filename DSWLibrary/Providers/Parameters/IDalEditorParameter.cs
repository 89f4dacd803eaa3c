using Telerik.OpenAccess.DSW.Core.ProjectDependency;

namespace Telerik.OpenAccess.DSW.Providers.Parameters
{
    /// <summary>
    /// The namespace and project kind of the DAL.
    /// </summary>
    public interface IDalEditorParameter
    {
        string DalNameSpace { get; set; }

        VsObjectKind DalProjectKind { get; set; }
    }
}
