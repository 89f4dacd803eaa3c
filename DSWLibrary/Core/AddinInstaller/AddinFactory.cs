using System.IO;
using EnvDTE80;

namespace Telerik.OpenAccess.DSW.Core.AddinInstaller
{
    /// <summary>
    /// Chooses the add-in for the version of the host.
    /// </summary>
    public class AddinFactory
    {
        private IAddin addin;

        public AddinFactory(DTE2 applicationObject)
        {
            // DTE version 9.0 is Visual Studio 2008; later versions share the 2010 add-in.
            if (applicationObject.Version.StartsWith("9."))
            {
                addin = new Addin09();
            }
            else
            {
                addin = new Addin10();
            }
        }

        public IAddin Addin
        {
            get { return addin; }
        }

        /// <summary>
        /// The Graphics folder beside the add-in, whose assemblies share one folder.
        /// </summary>
        internal static string GraphicsFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(AddinFactory).Assembly.Location), "Graphics"); }
        }
    }
}
