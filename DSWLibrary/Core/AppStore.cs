using System.IO;
using Telerik.OpenAccess.DSW.Common;

namespace Telerik.OpenAccess.DSW.Core
{
    /// <summary>
    /// The local store of the wizard's temporary files.
    /// </summary>
    public static class AppStore
    {
        /// <summary>
        /// Clears the Temp folder of the app store and creates it again.
        /// </summary>
        public static void InitializeAppStore()
        {
            string tempFolder = PublicKeys.AppStore + "Temp";
            IOHelper.DeleteDirectory(tempFolder);
            Directory.CreateDirectory(tempFolder);
        }
    }
}
