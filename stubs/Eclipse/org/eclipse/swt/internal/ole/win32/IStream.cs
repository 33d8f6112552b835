// Stand-in for org.eclipse.swt.internal.ole.win32.IStream (COM stream pointer; see IUnknown).
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IStream : IUnknown
    {
        public IStream(long address) : base(address) { }

        public virtual int Read(long pv, int cb, int[] pcbRead) => callWithCount(3, pv, cb, pcbRead);

        public virtual int Write(long pv, int cb, int[] pcbWritten) => callWithCount(4, pv, cb, pcbWritten);
    }
}
