// Stand-in for org.eclipse.swt.internal.win32.TVHITTESTINFO (the record TVM_HITTEST fills: the point asked about, the
// hit flags and the item handle).
namespace org.eclipse.swt.@internal.win32
{
    public class TVHITTESTINFO : java.lang.Object
    {
        public int x, y, flags;
        public long hItem;
    }
}
