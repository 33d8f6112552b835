// Stand-in for org.eclipse.swt.internal.ole.win32.IDataObject (COM data object pointer; see IUnknown). No data
// objects come from other programs here, so every format is refused.
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IDataObject : IUnknown
    {
        public IDataObject(long address) : base(address) { }

        public virtual int GetData(FORMATETC pFormatetc, STGMEDIUM pmedium) => COM.DV_E_FORMATETC;

        public virtual int QueryGetData(FORMATETC pFormatetc) => COM.DV_E_FORMATETC;
    }
}
