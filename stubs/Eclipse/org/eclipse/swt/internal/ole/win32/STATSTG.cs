// Stand-in for org.eclipse.swt.internal.ole.win32.STATSTG (stream/storage statistics).
namespace org.eclipse.swt.@internal.ole.win32
{
    public sealed class STATSTG : java.lang.Object
    {
        public long pwcsName, cbSize;
        public int type, grfMode, grfLocksSupported, grfStateBits, reserved;
        public int mtime_dwLowDateTime, mtime_dwHighDateTime, ctime_dwLowDateTime, ctime_dwHighDateTime,
            atime_dwLowDateTime, atime_dwHighDateTime;
        public GUID clsid = new GUID();
        public static readonly int @sizeof = 80;
    }
}
