namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// An object of the loaded solution, such as a project.
    /// </summary>
    public interface IVsObject
    {
        string Name { get; }

        string FilePath { get; }

        VsObjectKind Kind { get; }

        /// <summary>
        /// The host's own object behind this one.
        /// </summary>
        object OriginalObject { get; }
    }
}
