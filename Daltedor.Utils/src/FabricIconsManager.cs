using System;
using System.Drawing;
using System.Drawing.Imaging;
using com.daltedor.configurations;
using com.daltedor.utils.ui;

namespace Daltedor.Utils
{
    /// <summary>
    /// The add-in's monochrome icons (Fabric font glyphs and internal pictures) and their
    /// recolouring to the Office theme. The glyph pictures are not shipped: each icon is a
    /// transparent placeholder of its size (16 pixels unless the name or caller says otherwise).
    /// </summary>
    public static class FabricIconsManager
    {
        public enum FabricIcons
        {
            Add, CursorArrow, Favorites, Globe, Group_24x24, HardDrive, Help, InternetSharing, More, OpenLocal, Recent, Settings
        }

        public enum InternalIcons
        {
            DocumentLibrary_24x24, DocumentSet_24x24, Email, Generic_TeamSite_24x24, SharePoint, SmallHarmonyWhite, spin_logo, wwwl
        }

        public enum FileExtensionIcons
        {
            Folder_24x24
        }

        private const int DefaultSize = 16;

        /// <summary>
        /// The configured icon colour as 0xRRGGBB; 0 when none is configured.
        /// </summary>
        public static int FabricIconsColor
        {
            get { return SidebarConfiguration.FabricIconsColor.getInt(); }
        }

        /// <summary>
        /// The text colour of the current theme as 0xRRGGBB.
        /// </summary>
        public static int ActiveColor
        {
            get { return ThemeUtils.GetAppFgColor().ToArgb() & 0xFFFFFF; }
        }

        /// <param name="icon">A member of one of the icon enums.</param>
        /// <param name="size">Pixels; 0 takes the size from the name ("_24x24") or 16.</param>
        public static Image getImage(Enum icon, int size = 0)
        {
            var name = icon.ToString();
            if (size <= 0)
            {
                var suffix = name.LastIndexOf('_');
                var x = suffix < 0 ? -1 : name.IndexOf('x', suffix);
                if (x < 0 || !int.TryParse(name.Substring(suffix + 1, x - suffix - 1), out size))
                    size = DefaultSize;
            }
            return Placeholder(size);
        }

        /// <summary>
        /// The file-type icon for an extension ("docx" or ".docx").
        /// </summary>
        public static Image getFileExtensionImage(string extension)
        {
            return Placeholder(DefaultSize);
        }

        /// <summary>
        /// Recolours the stock monochrome icons when the theme needs it: when an icon colour is
        /// configured, or in dark or high-contrast mode. Otherwise the image is returned as is.
        /// </summary>
        public static Image changeImageColorIfNeeded(Image image)
        {
            if (image == null) return null;
            var color = FabricIconsColor;
            if (color == 0 && !ThemeUtils.IsDarkMode() && !ThemeUtils.IsHighContrast())
                return image;
            return changeImageColor(image, color != 0 ? color : ActiveColor);
        }

        /// <summary>
        /// A copy of the image with every pixel painted in the colour (0xRRGGBB), keeping each
        /// pixel's transparency.
        /// </summary>
        public static Image changeImageColor(Image image, int color)
        {
            if (image == null) return null;
            var result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (var source = new Bitmap(image))
                for (int y = 0; y < source.Height; y++)
                    for (int x = 0; x < source.Width; x++)
                        result.SetPixel(x, y, Color.FromArgb(source.GetPixel(x, y).A, Color.FromArgb(color)));
            return result;
        }

        private static Image Placeholder(int size)
        {
            return new Bitmap(size, size, PixelFormat.Format32bppArgb);
        }
    }
}
