using System.Drawing;

namespace DSWAddIn.Properties
{
    /// <summary>
    /// The add-in's embedded images.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The banner at the top of the wizard (a blank placeholder).
        /// </summary>
        internal static Bitmap app_banner
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("DSWAddIn.Properties.app_banner.png")); }
        }
    }
}
