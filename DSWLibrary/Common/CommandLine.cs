using System.Diagnostics;

namespace Telerik.OpenAccess.DSW.Common
{
    public static class CommandLine
    {
        /// <summary>
        /// Runs specific command and waits for exit code
        /// </summary>
        /// <param name="applicationPath">The path to the application</param>
        /// <param name="arguments">The arguments they should be given to the application</param>
        public static bool Run(string applicationPath, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = applicationPath;
            info.Arguments = arguments;
            // Shell execute is required for the runas verb to trigger the elevation prompt.
            info.UseShellExecute = true;
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            // Elevation is asked for only when the process is not already running as
            // administrator.
            if (!WindowsSecurity.IsAdmin())
            {
                info.Verb = "runas";
            }

            Process run = Process.Start(info);
            run.WaitForExit();
            // Only exit code 0 counts as success; a declined elevation prompt throws from
            // Process.Start instead of returning false.
            if (run.ExitCode == 0)
            {
                run.Close();
                return true;
            }
            run.Close();
            return false;
        }
    }
}
