// Stand-in for org.eclipse.swt.internal.win32.POINT (Win32 point record).
namespace org.eclipse.swt.@internal.win32
{
    public class POINT : java.lang.Object
    {
        public int x, y;
        public static readonly int @sizeof = 8;
    }
}
