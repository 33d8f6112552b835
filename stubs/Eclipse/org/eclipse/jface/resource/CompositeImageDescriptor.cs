// Stand-in for org.eclipse.jface.resource.CompositeImageDescriptor (JFace): an image drawn by a subclass from other images' pixels
using org.eclipse.swt;
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    public abstract class CompositeImageDescriptor : ImageDescriptor
    {
        private ImageData imageData;

        protected CompositeImageDescriptor() { }

        protected internal abstract void drawCompositeImage(int width, int height);

        protected internal abstract Point getSize();

        /// <summary>Copies src onto the image at (ox, oy), keeping src's transparency.</summary>
        protected internal void drawImage(ImageData src, int ox, int oy)
        {
            ImageData dst = imageData;
            ImageData mask = src.getTransparencyType() == SWT.TRANSPARENCY_NONE || src.getTransparencyType() == SWT.TRANSPARENCY_ALPHA
                ? null : src.getTransparencyMask();
            for (int y = 0; y < src.height; y++)
            {
                int dy = oy + y;
                if (dy < 0 || dy >= dst.height) continue;
                for (int x = 0; x < src.width; x++)
                {
                    int dx = ox + x;
                    if (dx < 0 || dx >= dst.width) continue;
                    int alpha = mask != null ? (mask.getPixel(x, y) == 0 ? 0 : 255) : src.getAlpha(x, y);
                    if (alpha == 0) continue;
                    RGB rgb = src.palette.getRGB(src.getPixel(x, y));
                    if (alpha < 255)
                    {
                        int da = dst.getAlpha(dx, dy);
                        RGB old = dst.palette.getRGB(dst.getPixel(dx, dy));
                        rgb = new RGB((rgb.red * alpha + old.red * (255 - alpha)) / 255,
                            (rgb.green * alpha + old.green * (255 - alpha)) / 255,
                            (rgb.blue * alpha + old.blue * (255 - alpha)) / 255);
                        alpha = global::System.Math.Max(alpha, da);
                    }
                    dst.setPixel(dx, dy, dst.palette.getPixel(rgb));
                    dst.setAlpha(dx, dy, alpha);
                }
            }
        }

        public override ImageData getImageData()
        {
            Point size = getSize();
            imageData = new ImageData(size.x, size.y, 24, new PaletteData(0xFF, 0xFF00, 0xFF0000));
            imageData.alphaData = new byte[size.x * size.y];
            drawCompositeImage(size.x, size.y);
            ImageData result = imageData;
            imageData = null;
            return result;
        }
    }
}
