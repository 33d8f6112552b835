// Stand-in for org.eclipse.swt.graphics.ImageLoader (reads/writes image files; decoding and encoding are
// handed to System.Drawing).
using System.Drawing;
using System.Drawing.Imaging;

namespace org.eclipse.swt.graphics
{
    public class ImageLoader : java.lang.Object
    {
        public ImageData[] data;

        public virtual ImageData[] load(java.io.InputStream stream) => data = decode(stream);

        internal static ImageData[] decode(string filename)
        {
            if (filename == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            java.io.InputStream s = null;
            try { s = new java.io.FileInputStream(filename); }
            catch (System.Exception e) { SWT.error(SWT.ERROR_IO, e); }
            try { return decode(s); } finally { s.close(); }
        }

        internal static ImageData[] decode(java.io.InputStream stream)
        {
            if (stream == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var buf = new java.io.ByteArrayOutputStream();
            var chunk = new byte[8192];
            int n;
            try { while ((n = stream.read(chunk)) > 0) buf.write(chunk, 0, n); }
            catch (System.Exception e) { SWT.error(SWT.ERROR_IO, e); }
            // Decoded from a file: Mono's System.Drawing reads a stream through delegates that abort the runtime when
            // images are read in more than one application domain.
            string file = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllBytes(file, buf.toByteArray());
                using (var bmp = new Bitmap(file))
                {
                    var argb = new int[bmp.Width * bmp.Height];
                    for (int y = 0; y < bmp.Height; y++)
                        for (int x = 0; x < bmp.Width; x++) argb[y * bmp.Width + x] = bmp.GetPixel(x, y).ToArgb();
                    return new[] { ImageData.fromArgb(bmp.Width, bmp.Height, argb, typeOf(bmp.RawFormat)) };
                }
            }
            catch (System.ArgumentException e) { SWT.error(SWT.ERROR_INVALID_IMAGE, e); return null; }
            finally { System.IO.File.Delete(file); }
        }

        private static int typeOf(ImageFormat f) =>
            f.Equals(ImageFormat.Png) ? SWT.IMAGE_PNG : f.Equals(ImageFormat.Gif) ? SWT.IMAGE_GIF :
            f.Equals(ImageFormat.Jpeg) ? SWT.IMAGE_JPEG : f.Equals(ImageFormat.Bmp) ? SWT.IMAGE_BMP :
            f.Equals(ImageFormat.Icon) ? SWT.IMAGE_ICO : f.Equals(ImageFormat.Tiff) ? SWT.IMAGE_TIFF : SWT.IMAGE_UNDEFINED;

        public virtual void save(java.io.OutputStream stream, int format)
        {
            if (stream == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (data == null || data.Length == 0) SWT.error(SWT.ERROR_INVALID_IMAGE);
            var d = data[0];
            var f = format == SWT.IMAGE_PNG ? ImageFormat.Png : format == SWT.IMAGE_GIF ? ImageFormat.Gif :
                format == SWT.IMAGE_JPEG ? ImageFormat.Jpeg : format == SWT.IMAGE_BMP || format == SWT.IMAGE_BMP_RLE ? ImageFormat.Bmp :
                format == SWT.IMAGE_ICO ? ImageFormat.Icon : format == SWT.IMAGE_TIFF ? ImageFormat.Tiff : null;
            if (f == null) SWT.error(SWT.ERROR_UNSUPPORTED_FORMAT);
            using (var bmp = new Bitmap(d.width, d.height, PixelFormat.Format32bppArgb))
            using (var ms = new System.IO.MemoryStream())
            {
                for (int y = 0; y < d.height; y++)
                    for (int x = 0; x < d.width; x++)
                    {
                        var rgb = d.palette.getRGB(d.getPixel(x, y));
                        int a = d.transparentPixel != -1 && d.getPixel(x, y) == d.transparentPixel ? 0 : d.getAlpha(x, y);
                        bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(a, rgb.red, rgb.green, rgb.blue));
                    }
                bmp.Save(ms, f);
                var bytes = ms.ToArray();
                stream.write(bytes, 0, bytes.Length);
            }
        }

        public virtual void save(string filename, int format)
        {
            var s = new java.io.FileOutputStream(filename);
            try { save(s, format); } finally { s.close(); }
        }
    }
}
