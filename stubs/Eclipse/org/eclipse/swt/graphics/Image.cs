// Stand-in for org.eclipse.swt.graphics.Image (holds its ImageData; renders nothing).
namespace org.eclipse.swt.graphics
{
    public sealed class Image : Resource, Drawable
    {
        private static long nextHandle = 0x50000;
        public long handle = System.Threading.Interlocked.Increment(ref nextHandle);
        public int type = SWT.BITMAP;
        private ImageData imageData;
        private Color background;

        public Image(Device device, int width, int height) : base(device)
        {
            if (width <= 0 || height <= 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            imageData = blank(width, height);
        }

        public Image(Device device, ImageData data) : base(device)
        {
            if (data == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            imageData = (ImageData)data.clone();
        }

        /// <summary>Copies srcImage; SWT.IMAGE_GRAY and SWT.IMAGE_DISABLE turn the copy grey.</summary>
        public Image(Device device, Image srcImage, int flag) : base(device)
        {
            if (srcImage == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (srcImage.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            imageData = srcImage.getImageData();
            type = srcImage.type;
            if (flag == SWT.IMAGE_GRAY || flag == SWT.IMAGE_DISABLE)
            {
                var d = imageData;
                for (int y = 0; y < d.height; y++)
                    for (int x = 0; x < d.width; x++)
                    {
                        var rgb = d.palette.getRGB(d.getPixel(x, y));
                        int g = (rgb.red * 77 + rgb.green * 151 + rgb.blue * 28) >> 8;
                        if (flag == SWT.IMAGE_DISABLE) g = 128 + g / 2;
                        if (d.palette.isDirect) d.setPixel(x, y, d.palette.getPixel(new RGB(g, g, g)));
                    }
            }
            else if (flag != SWT.IMAGE_COPY) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
        }

        public Image(Device device, java.io.InputStream stream) : this(device, new ImageData(stream)) { }

        public Image(Device device, string filename) : this(device, new ImageData(filename)) { }

        private static ImageData blank(int width, int height)
        {
            var d = new ImageData(width, height, 24, new PaletteData(0xFF, 0xFF00, 0xFF0000));
            for (int i = 0; i < d.data.Length; i++) d.data[i] = 0xFF;
            return d;
        }

        private void checkImage()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public Rectangle getBounds()
        {
            checkImage();
            return new Rectangle(0, 0, imageData.width, imageData.height);
        }

        public ImageData getImageData()
        {
            checkImage();
            return (ImageData)imageData.clone();
        }

        public void setBackground(Color color)
        {
            checkImage();
            if (color == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            background = color;
        }

        public override bool equals(object o) => o == this;
        public override int hashCode() => (int)handle;
        public override string toString() => disposed ? "Image {*DISPOSED*}" : "Image {" + handle + "}";
    }
}
