// Stand-in for org.eclipse.swt.graphics.Color (holds an RGB(A) value; draws nothing).
namespace org.eclipse.swt.graphics
{
    public sealed class Color : Resource
    {
        /// <summary>Windows COLORREF (0x00BBGGRR), as SWT's win32 Color keeps it.</summary>
        public int handle;
        private int alpha = 255;

        public Color(Device device, int red, int green, int blue) : this(device, red, green, blue, 255) { }
        public Color(Device device, int red, int green, int blue, int alpha) : base(device)
        {
            if (red > 255 || red < 0 || green > 255 || green < 0 || blue > 255 || blue < 0 || alpha > 255 || alpha < 0)
                SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            handle = (blue << 16) | (green << 8) | red;
            this.alpha = alpha;
        }
        public Color(Device device, RGB rgb) : this(device, rgb.red, rgb.green, rgb.blue) { }

        private Color() { }

        public static Color win32_new(Device device, int handle) => new Color { device = device, handle = handle };

        public int getRed() { check(); return handle & 0xFF; }
        public int getGreen() { check(); return (handle >> 8) & 0xFF; }
        public int getBlue() { check(); return (handle >> 16) & 0xFF; }
        public RGB getRGB() { check(); return new RGB(handle & 0xFF, (handle >> 8) & 0xFF, (handle >> 16) & 0xFF); }

        private void check()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public override bool equals(object o) => o == this || (o is Color c && c.device == device && c.handle == handle && c.alpha == alpha);
        public override int hashCode() => handle ^ alpha;
        public override string toString() => disposed ? "Color {*DISPOSED*}" : "Color {" + getRed() + ", " + getGreen() + ", " + getBlue() + ", " + alpha + "}";
    }
}
