/*
 * Gives typed access to the two button images. Each is looked up by its property name in the
 * embedded resource set DorvoTix.Properties.Resources every time it is read.
 */
using System.Drawing;
using System.Resources;

namespace DorvoTix.Properties
{
    /// <summary>
    /// The images of Resources.resx (blank placeholders).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager _ResourceManager = new ResourceManager("DorvoTix.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Refresh
        {
            get { return (Bitmap)_ResourceManager.GetObject(nameof(Refresh)); }
        }

        internal static Bitmap TransferDown
        {
            get { return (Bitmap)_ResourceManager.GetObject(nameof(TransferDown)); }
        }
    }
}
