// Stand-in for javax.imageio.ImageIO (the Java class library, served by IKVM in the product): PNG, JPEG, GIF and BMP
// through System.Drawing.
namespace javax.imageio
{
    public sealed class ImageIO : java.lang.Object
    {
        // Null when the data is no image a reader knows.
        public static java.awt.image.BufferedImage read(java.io.InputStream input)
        {
            if (input == null) throw new java.lang.IllegalArgumentException("input == null!");
            var data = new System.IO.MemoryStream();
            input.AsStream().CopyTo(data);
            data.Position = 0;
            try
            {
                using (var image = System.Drawing.Image.FromStream(data))
                    return new java.awt.image.BufferedImage(new System.Drawing.Bitmap(image));
            }
            catch (System.ArgumentException)
            {
                return null;
            }
        }

        // False when there is no writer for the format.
        public static bool write(java.awt.image.RenderedImage im, string formatName, java.io.OutputStream output)
        {
            System.Drawing.Imaging.ImageFormat format = formatFor(formatName);
            if (format == null) return false;
            var data = new System.IO.MemoryStream();
            ((java.awt.image.BufferedImage)im).bitmap.Save(data, format);
            output.write(data.ToArray());
            return true;
        }

        public static bool write(java.awt.image.RenderedImage im, string formatName, java.io.File output)
        {
            if (formatFor(formatName) == null) return false;
            var file = new java.io.FileOutputStream(output);
            try { return write(im, formatName, file); }
            finally { file.close(); }
        }

        private static System.Drawing.Imaging.ImageFormat formatFor(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "png": return System.Drawing.Imaging.ImageFormat.Png;
                case "jpg": case "jpeg": return System.Drawing.Imaging.ImageFormat.Jpeg;
                case "gif": return System.Drawing.Imaging.ImageFormat.Gif;
                case "bmp": return System.Drawing.Imaging.ImageFormat.Bmp;
                default: return null;
            }
        }
    }
}
