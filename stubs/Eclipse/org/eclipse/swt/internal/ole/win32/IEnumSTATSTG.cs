// Stand-in for org.eclipse.swt.internal.ole.win32.IEnumSTATSTG (COM enumerator of storage elements; see IUnknown).
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IEnumSTATSTG : IUnknown
    {
        public IEnumSTATSTG(long address) : base(address) { }

        public virtual int Next(int celt, long rgelt, int[] pceltFetched) => callWithCount(3, rgelt, celt, pceltFetched) == COM.S_OK ? COM.S_OK : COM.S_FALSE;
    }
}
