// Stand-in for org.eclipse.swt.internal.win32.MSG (Win32 message record the Display reads into).
namespace org.eclipse.swt.@internal.win32
{
    public class MSG : java.lang.Object
    {
        public long hwnd;
        public int message;
        public long wParam, lParam;
        public int time, x, y;
        public static readonly int @sizeof = 48;
    }
}
