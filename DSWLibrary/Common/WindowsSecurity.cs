using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Telerik.OpenAccess.DSW.Common
{
    /// <summary>
    /// Windows security functionality used for OpenAccess Data Services Wizard
    /// </summary>
    public static class WindowsSecurity
    {
        internal const int BCM_FIRST = 0x1600;
        /// <summary>
        /// Message that shows the elevation shield on a button; it is BCM_FIRST plus 0x0C, so
        /// 0x160C.
        /// </summary>
        internal const int BCM_SETSHIELD = (BCM_FIRST + 0x0C);

        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Checks if the current operating system is windows vista or higher.
        /// </summary>
        public static bool IsVistaOrHigher()
        {
            // Vista reports major version 6, so this is true for Vista and every later release.
            return Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// Checks if the current windows user is Administrator or not.
        /// </summary>
        public static bool IsAdmin()
        {
            // Checks the token of the current process, so a non-elevated process reports false
            // even for a member of the Administrators group.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
