// Stand-in for org.eclipse.swt.dnd.TransferData (one data type offered in a transfer, with its native record).
using org.eclipse.swt.@internal.ole.win32;

namespace org.eclipse.swt.dnd
{
    public class TransferData : java.lang.Object
    {
        public int type;
        public FORMATETC formatetc;
        public STGMEDIUM stgmedium;
        public int result = COM.E_FAIL;
        public long pIDataObject;
        /// <summary>The Java value carried in this process (stands in for the native medium).</summary>
        internal object value;
    }
}
