namespace Obvaro.Preview.Properties {
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Obvaro.Preview.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>Image of the window's close button.</summary>
        internal static Bitmap close_x_cancel { get { return (Bitmap)ResourceManager.GetObject("close_x_cancel", Culture); } }

        /// <summary>Progress image shown while the preview loads.</summary>
        internal static Bitmap ajax_loader { get { return (Bitmap)ResourceManager.GetObject("ajax_loader", Culture); } }
    }
}
