namespace Telerik.OpenAccess.DSW.Core.AddinInstaller
{
    /// <summary>
    /// The add-in as installed for one Visual Studio version.
    /// </summary>
    public interface IAddin
    {
        /// <summary>
        /// The Graphics folder beside the add-in assembly.
        /// </summary>
        string GraphicsFoldePath { get; }
    }
}
