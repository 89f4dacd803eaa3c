namespace Telerik.OpenAccess.DSW.Core.AddinInstaller
{
    /// <summary>
    /// The add-in in Visual Studio 2008.
    /// </summary>
    public class Addin09 : IAddin
    {
        public string GraphicsFoldePath
        {
            get { return AddinFactory.GraphicsFolder; }
        }
    }
}
