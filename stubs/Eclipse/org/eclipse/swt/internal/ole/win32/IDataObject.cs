// Stand-in for org.eclipse.swt.internal.ole.win32.IDataObject (COM data object pointer; see IUnknown). Data comes from
// the clipboard's data object (dnd.Clipboard) or another program's data object through OLE (OleProxy); no other data
// object answers.
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IDataObject : IUnknown
    {
        public IDataObject(long address) : base(address) { }

        public virtual int GetData(FORMATETC pFormatetc, STGMEDIUM pmedium) => COMObject.find(address) is dnd.Clipboard.DataObject clipboard
            ? clipboard.GetData(pFormatetc, pmedium) : OleProxy.GetData(address, pFormatetc, pmedium);

        public virtual int QueryGetData(FORMATETC pFormatetc) => COM.DV_E_FORMATETC;
    }
}
