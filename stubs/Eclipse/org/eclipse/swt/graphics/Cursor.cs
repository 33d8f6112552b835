// Stand-in for org.eclipse.swt.graphics.Cursor (holds its style or image; shows nothing).
namespace org.eclipse.swt.graphics
{
    public sealed class Cursor : Resource
    {
        private static long nextHandle = 0x60000;
        public long handle = System.Threading.Interlocked.Increment(ref nextHandle);
        private readonly int style = -1;

        public Cursor(Device device, int style) : base(device)
        {
            if (style < SWT.CURSOR_ARROW || style > SWT.CURSOR_HAND) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.style = style;
        }

        public override bool equals(object o) => o == this || (o is Cursor c && c.device == device && style >= 0 && c.style == style);
        public override int hashCode() => style >= 0 ? style : (int)handle;
        public override string toString() => disposed ? "Cursor {*DISPOSED*}" : "Cursor {" + (style >= 0 ? style : handle) + "}";
    }
}
