using System.Drawing;
using Daltedor.Windows.Forms.Properties;

namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// Strings and images of the repeater. Strings come from DisplayStrings; an image named
    /// "RepeaterControlImage" + N is the Resources image N.
    /// </summary>
    internal static class RepeaterControlSR
    {
        private const string ImagePrefix = "RepeaterControlImage";

        public static string GetString(string name)
        {
            return DisplayStrings.ResourceManager.GetString(name, DisplayStrings.Culture);
        }

        /// <summary>
        /// Returns a new image on every call, since callers flip the image they get.
        /// </summary>
        public static Image GetImage(string name)
        {
            if (!name.StartsWith(ImagePrefix))
                return null;
            Image image = Resources.ResourceManager.GetObject(name.Substring(ImagePrefix.Length), Resources.Culture) as Image;
            return image == null ? null : new Bitmap(image);
        }
    }
}
