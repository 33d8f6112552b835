// Stand-in for org.eclipse.swt.internal.ole.win32.IStorage (COM structured storage pointer; see IUnknown). No
// storages exist here, so opening or enumerating fails.
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IStorage : IUnknown
    {
        public IStorage(long address) : base(address) { }

        public virtual int CopyTo(int ciidExclude, GUID rgiidExclude, string[] snbExclude, long pstgDest) => COM.E_NOTIMPL;

        public virtual int EnumElements(int reserved1, long reserved2, int reserved3, long[] ppenum) => COM.E_NOTIMPL;

        public virtual int OpenStream(string pwcsName, long reserved1, int grfMode, int reserved2, long[] ppStm) => COM.STG_E_FILENOTFOUND;
    }
}
