// Stand-in for org.eclipse.swt.graphics.ImageData (device-independent pixels; files are decoded with System.Drawing).
using System;

namespace org.eclipse.swt.graphics
{
    public sealed class ImageData : java.lang.Object
    {
        public int width, height, depth, scanlinePad, bytesPerLine, transparentPixel = -1, maskPad, alpha = -1,
            type = SWT.IMAGE_UNDEFINED, x, y, disposalMethod, delayTime;
        public byte[] data, maskData, alphaData;
        public PaletteData palette;

        public ImageData(int width, int height, int depth, PaletteData palette) : this(width, height, depth, palette, 4, null) { }

        public ImageData(int width, int height, int depth, PaletteData palette, int scanlinePad, byte[] data)
        {
            if (palette == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (width <= 0 || height <= 0 || scanlinePad <= 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.width = width; this.height = height; this.depth = depth; this.palette = palette;
            this.scanlinePad = scanlinePad;
            bytesPerLine = ((width * depth + 7) / 8 + scanlinePad - 1) / scanlinePad * scanlinePad;
            this.data = data ?? new byte[bytesPerLine * height];
        }

        public ImageData(java.io.InputStream stream) : this(ImageLoader.decode(stream)[0]) { }

        public ImageData(string filename) : this(ImageLoader.decode(filename)[0]) { }

        private ImageData(ImageData o)
        {
            width = o.width; height = o.height; depth = o.depth; scanlinePad = o.scanlinePad; bytesPerLine = o.bytesPerLine;
            transparentPixel = o.transparentPixel; maskPad = o.maskPad; alpha = o.alpha; type = o.type; x = o.x; y = o.y;
            disposalMethod = o.disposalMethod; delayTime = o.delayTime; palette = o.palette;
            data = (byte[])o.data?.Clone(); maskData = (byte[])o.maskData?.Clone(); alphaData = (byte[])o.alphaData?.Clone();
        }

        /// <summary>32-bit ARGB pixels (as System.Drawing reads them) to SWT's BGR direct data plus alpha.</summary>
        internal static ImageData fromArgb(int width, int height, int[] argb, int imageType)
        {
            var id = new ImageData(width, height, 24, new PaletteData(0xFF, 0xFF00, 0xFF0000)) { type = imageType };
            bool anyAlpha = false;
            var alphas = new byte[width * height];
            for (int py = 0; py < height; py++)
                for (int px = 0; px < width; px++)
                {
                    int c = argb[py * width + px], i = py * id.bytesPerLine + px * 3;
                    id.data[i] = (byte)c; id.data[i + 1] = (byte)(c >> 8); id.data[i + 2] = (byte)(c >> 16);
                    alphas[py * width + px] = (byte)(c >> 24);
                    anyAlpha |= (byte)(c >> 24) != 255;
                }
            if (anyAlpha) id.alphaData = alphas;
            return id;
        }

        public override object clone() => new ImageData(this);

        public int getPixel(int px, int py)
        {
            if (px < 0 || px >= width || py < 0 || py >= height) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            int i = py * bytesPerLine;
            switch (depth)
            {
                case 32: i += px * 4; return (data[i] << 24) | (data[i + 1] << 16) | (data[i + 2] << 8) | data[i + 3];
                case 24: i += px * 3; return (data[i] << 16) | (data[i + 1] << 8) | data[i + 2];
                case 16: i += px * 2; return (data[i + 1] << 8) | data[i];
                case 8: return data[i + px];
                default:
                    int perByte = 8 / depth, shift = 8 - depth * (px % perByte + 1);
                    return (data[i + px / perByte] >> shift) & ((1 << depth) - 1);
            }
        }

        public void setPixel(int px, int py, int pixel)
        {
            if (px < 0 || px >= width || py < 0 || py >= height) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            int i = py * bytesPerLine;
            switch (depth)
            {
                case 32: i += px * 4; data[i] = (byte)(pixel >> 24); data[i + 1] = (byte)(pixel >> 16); data[i + 2] = (byte)(pixel >> 8); data[i + 3] = (byte)pixel; break;
                case 24: i += px * 3; data[i] = (byte)(pixel >> 16); data[i + 1] = (byte)(pixel >> 8); data[i + 2] = (byte)pixel; break;
                case 16: i += px * 2; data[i + 1] = (byte)(pixel >> 8); data[i] = (byte)pixel; break;
                case 8: data[i + px] = (byte)pixel; break;
                default:
                    int perByte = 8 / depth, shift = 8 - depth * (px % perByte + 1), mask = ((1 << depth) - 1) << shift;
                    i += px / perByte;
                    data[i] = (byte)((data[i] & ~mask) | ((pixel << shift) & mask));
                    break;
            }
        }

        public void getPixels(int px, int py, int getWidth, int[] pixels, int startIndex)
        {
            for (int k = 0; k < getWidth; k++) pixels[startIndex + k] = getPixel(px + k, py);
        }

        public int getAlpha(int px, int py) => alphaData == null ? 255 : alphaData[py * width + px] & 0xFF;

        public void setAlpha(int px, int py, int value)
        {
            if (alphaData == null) alphaData = new byte[width * height];
            alphaData[py * width + px] = (byte)value;
        }

        public int getTransparencyType()
        {
            if (maskData != null) return SWT.TRANSPARENCY_MASK;
            if (transparentPixel != -1) return SWT.TRANSPARENCY_PIXEL;
            if (alphaData != null) return SWT.TRANSPARENCY_ALPHA;
            return SWT.TRANSPARENCY_NONE;
        }

        /// <summary>1-bit mask (pad 2): bit set where the pixel is opaque.</summary>
        public ImageData getTransparencyMask()
        {
            var mask = new ImageData(width, height, 1, new PaletteData(new RGB(0, 0, 0), new RGB(255, 255, 255)), 2, null);
            for (int py = 0; py < height; py++)
                for (int px = 0; px < width; px++)
                {
                    bool opaque = maskData != null ? ((maskData[py * (((width + 7) / 8 + maskPad - 1) / maskPad * maskPad) + px / 8] >> (7 - px % 8)) & 1) != 0
                        : transparentPixel != -1 ? getPixel(px, py) != transparentPixel
                        : alphaData == null || alphaData[py * width + px] != 0;
                    mask.setPixel(px, py, opaque ? 1 : 0);
                }
            return mask;
        }

        /// <summary>Nearest-neighbour scaling of pixels and alpha, as SWT's own scaledTo does.</summary>
        public ImageData scaledTo(int newWidth, int newHeight)
        {
            var r = new ImageData(newWidth, newHeight, depth, palette, scanlinePad, null)
            {
                transparentPixel = transparentPixel, alpha = alpha, type = type, x = x, y = y,
                disposalMethod = disposalMethod, delayTime = delayTime
            };
            if (alphaData != null) r.alphaData = new byte[newWidth * newHeight];
            for (int py = 0; py < newHeight; py++)
                for (int px = 0; px < newWidth; px++)
                {
                    int sx = px * width / newWidth, sy = py * height / newHeight;
                    r.setPixel(px, py, getPixel(sx, sy));
                    if (alphaData != null) r.alphaData[py * newWidth + px] = alphaData[sy * width + sx];
                }
            return r;
        }
    }
}
