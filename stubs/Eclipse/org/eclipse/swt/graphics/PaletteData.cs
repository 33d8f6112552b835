// Stand-in for org.eclipse.swt.graphics.PaletteData (indexed or direct colour model of ImageData).
namespace org.eclipse.swt.graphics
{
    public class PaletteData : java.lang.Object
    {
        public bool isDirect;
        public RGB[] colors;
        public int redMask, greenMask, blueMask, redShift, greenShift, blueShift;

        public PaletteData(params RGB[] colors)
        {
            if (colors == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.colors = colors;
        }

        public PaletteData(int redMask, int greenMask, int blueMask)
        {
            isDirect = true;
            this.redMask = redMask; this.greenMask = greenMask; this.blueMask = blueMask;
            redShift = shiftFor(redMask); greenShift = shiftFor(greenMask); blueShift = shiftFor(blueMask);
        }

        /// <summary>SWT's shift: negative shifts right, positive shifts left, so the top bit of the mask lands on bit 7.</summary>
        private static int shiftFor(int mask)
        {
            int hi = 31;
            while (hi >= 0 && ((mask >> hi) & 1) == 0) hi--;
            return 7 - hi;
        }

        private static int apply(int v, int shift) => shift < 0 ? (int)((uint)v >> -shift) : v << shift;

        public virtual int getPixel(RGB rgb)
        {
            if (isDirect)
                return (apply(rgb.red, -redShift) & redMask) | (apply(rgb.green, -greenShift) & greenMask) | (apply(rgb.blue, -blueShift) & blueMask);
            for (int i = 0; i < colors.Length; i++)
                if (colors[i].equals(rgb)) return i;
            SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            return 0;
        }

        public virtual RGB getRGB(int pixel)
        {
            if (!isDirect)
            {
                if (pixel < 0 || pixel >= colors.Length) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                return colors[pixel];
            }
            return new RGB(apply(pixel & redMask, redShift) & 0xFF, apply(pixel & greenMask, greenShift) & 0xFF, apply(pixel & blueMask, blueShift) & 0xFF);
        }
    }
}
