using System.Drawing;

namespace Gui.Properties
{
    /// <summary>
    /// The wizard's own pictures. The loading animation is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Image ajax_loader
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
