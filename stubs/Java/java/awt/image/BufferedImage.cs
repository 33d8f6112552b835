// Stand-in for java.awt.image.BufferedImage (the Java class library, served by IKVM in the product), over a
// System.Drawing bitmap.
namespace java.awt.image
{
    public class BufferedImage : Image, RenderedImage
    {
        public const int TYPE_INT_RGB = 1;
        public const int TYPE_INT_ARGB = 2;

        internal readonly System.Drawing.Bitmap bitmap;

        public BufferedImage(int width, int height, int imageType)
        {
            bitmap = new System.Drawing.Bitmap(width, height, imageType == TYPE_INT_RGB
                ? System.Drawing.Imaging.PixelFormat.Format24bppRgb : System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        internal BufferedImage(System.Drawing.Bitmap bitmap) { this.bitmap = bitmap; }

        public virtual int getWidth() => bitmap.Width;

        public virtual int getHeight() => bitmap.Height;

        public virtual Graphics2D createGraphics() => new Graphics2D(System.Drawing.Graphics.FromImage(bitmap));
    }
}
