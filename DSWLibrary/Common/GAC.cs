/*
 * Installs or removes an assembly in the global assembly cache by running gacutil.exe with /i or
 * /u on the given name plus ".dll", waiting until the tool exits; the exit code is never read, so
 * a failure goes unreported.
 */
using System.Diagnostics;

namespace Telerik.OpenAccess.DSW.Common
{
    public static class GAC
    {
        public static void Register(string assemblyName)
        {
            ProcessStartInfo info = new ProcessStartInfo("gacutil.exe", string.Format("/i \"{0}.dll\"", assemblyName));
            // The tool starts directly rather than through the shell, so no elevation prompt can
            // be requested here.
            info.UseShellExecute = false;
            
            Process install = Process.Start(info);
            install.WaitForExit();
            install.Close();
        }

        public static void Unregister(string assemblyName)
        {
            ProcessStartInfo info = new ProcessStartInfo("gacutil.exe", string.Format("/u \"{0}.dll\"", assemblyName));
            info.UseShellExecute = false;
            
            Process install = Process.Start(info);
            install.WaitForExit();
            install.Close();
        }
    }
}
