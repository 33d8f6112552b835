// Stand-in for org.eclipse.swt.internal.ole.win32.FORMATETC (clipboard format description).
namespace org.eclipse.swt.@internal.ole.win32
{
    public sealed class FORMATETC : java.lang.Object
    {
        public int cfFormat, dwAspect, lindex, tymed;
        public long ptd;
        public static readonly int @sizeof = 32;
    }
}
