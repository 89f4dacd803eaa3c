using System.Windows.Forms;

namespace Telerik.OpenAccess.DSW.ExceptionHandling
{
    /// <summary>
    /// Tells the user of an error; creating it shows the message box.
    /// </summary>
    public class Manager
    {
        public Manager(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(message, caption, buttons, icon);
        }
    }
}
