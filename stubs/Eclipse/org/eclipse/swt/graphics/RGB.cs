// Stand-in for org.eclipse.swt.graphics.RGB (SWT colour value).
namespace org.eclipse.swt.graphics
{
    public sealed class RGB : java.lang.Object
    {
        public int red, green, blue;

        public RGB(int red, int green, int blue)
        {
            if (red > 255 || red < 0 || green > 255 || green < 0 || blue > 255 || blue < 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.red = red; this.green = green; this.blue = blue;
        }

        public override bool equals(object o) => o is RGB c && c.red == red && c.green == green && c.blue == blue;
        public override int hashCode() => (blue << 16) | (green << 8) | red;
        public override string toString() => "RGB {" + red + ", " + green + ", " + blue + "}";
    }
}
