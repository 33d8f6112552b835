// Stand-in for org.eclipse.swt.graphics.Font (holds its FontData; renders nothing).
namespace org.eclipse.swt.graphics
{
    public sealed class Font : Resource
    {
        private static long nextHandle = 0x40000;
        public long handle = System.Threading.Interlocked.Increment(ref nextHandle);
        private FontData[] fontData;

        public Font(Device device, FontData fd) : base(device)
        {
            if (fd == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            fontData = new[] { copy(fd) };
        }

        public Font(Device device, FontData[] fds) : base(device)
        {
            if (fds == null || fds.Length == 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            fontData = System.Array.ConvertAll(fds, copy);
        }

        public Font(Device device, string name, int height, int style) : this(device, new FontData(name, height, style)) { }

        private static FontData copy(FontData fd)
        {
            if (fd == null) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            var c = new FontData(fd.toString());
            c.data.lfUnderline = fd.data.lfUnderline;
            c.data.lfStrikeOut = fd.data.lfStrikeOut;
            c.height = fd.height;
            return c;
        }

        public FontData[] getFontData()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
            return System.Array.ConvertAll(fontData, copy);
        }

        public override bool equals(object o) =>
            o == this || (o is Font f && f.device == device && java.util.Arrays.equals(f.fontData, fontData));
        public override int hashCode() => fontData[0].hashCode();
        public override string toString() => disposed ? "Font {*DISPOSED*}" : "Font {" + handle + "}";
    }
}
