namespace Telerik.OpenAccess.DSW.Core.AddinInstaller
{
    /// <summary>
    /// The add-in in Visual Studio 2010 and later.
    /// </summary>
    public class Addin10 : IAddin
    {
        public string GraphicsFoldePath
        {
            get { return AddinFactory.GraphicsFolder; }
        }
    }
}
