// Stand-in for org.eclipse.swt.internal.ole.win32.STGMEDIUM (storage medium of transferred data).
namespace org.eclipse.swt.@internal.ole.win32
{
    public sealed class STGMEDIUM : java.lang.Object
    {
        public int tymed;
        public long unionField, pUnkForRelease;
        public static readonly int @sizeof = 24;
    }
}
