// Stand-in for org.eclipse.swt.dnd.Clipboard (the clipboard of this process: keeps the values set with their transfers,
// and offers them, as OLE's clipboard does, through a data object whose GetData has the value's transfer convert it to
// the format asked, such as a file's contents by its index).
using System.Collections.Generic;
using System.Linq;
using org.eclipse.swt.@internal.ole.win32;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.dnd
{
    public class Clipboard : java.lang.Object
    {
        private static readonly List<TransferData> contents = new List<TransferData>();
        private readonly Display display;
        private bool disposed;

        public Clipboard(Display display)
        {
            if (display == null) display = Display.getCurrent() ?? Display.getDefault();
            this.display = display;
        }

        private void checkWidget()
        {
            if (disposed) SWT.error(SWT.ERROR_WIDGET_DISPOSED);
        }

        public virtual void setContents(object[] data, Transfer[] dataTypes) => setContents(data, dataTypes, DND.CLIPBOARD);

        public virtual void setContents(object[] data, Transfer[] dataTypes, int clipboards)
        {
            checkWidget();
            if (data == null || dataTypes == null || data.Length != dataTypes.Length || data.Length == 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            for (int i = 0; i < data.Length; i++)
                if (data[i] == null || dataTypes[i] == null || !dataTypes[i].validate(data[i])) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            var items = new List<TransferData>();
            var source = new DataObject((object[])data.Clone(), (Transfer[])dataTypes.Clone());
            for (int i = 0; i < data.Length; i++)
            {
                var td = dataTypes[i].getSupportedTypes()[0];
                dataTypes[i].javaToNative(data[i], td);
                foreach (var other in dataTypes[i].getSupportedTypes())
                {
                    other.value = td.value;
                    other.result = td.result;
                    other.pIDataObject = source.getAddress();
                    items.Add(other);
                }
            }
            lock (contents)
            {
                contents.Clear();
                contents.AddRange(items);
                dataObject?.dispose();
                dataObject = source;
            }
        }

        private static DataObject dataObject;

        // The clipboard's data object (OLE's IDataObject over the values set): GetData converts the value of the first
        // transfer that takes the format asked, as the transfer converts it for OLE.
        internal sealed class DataObject : COMObject
        {
            private readonly object[] data;
            internal readonly Transfer[] transfers;

            internal DataObject(object[] data, Transfer[] transfers) : base(new int[0])
            {
                this.data = data;
                this.transfers = transfers;
            }

            internal int GetData(FORMATETC format, STGMEDIUM medium)
            {
                var asked = new TransferData
                {
                    type = format.cfFormat, stgmedium = new STGMEDIUM(),
                    formatetc = new FORMATETC { cfFormat = format.cfFormat, dwAspect = format.dwAspect, lindex = format.lindex, tymed = format.tymed }
                };
                int i = System.Array.FindIndex(transfers, t => t.isSupportedType(asked));
                if (i < 0) return COM.DV_E_FORMATETC;
                transfers[i].javaToNative(data[i], asked);
                medium.tymed = asked.stgmedium.tymed;
                medium.unionField = asked.stgmedium.unionField;
                medium.pUnkForRelease = asked.stgmedium.pUnkForRelease;
                return asked.result;
            }
        }

        public virtual object getContents(Transfer transfer) => getContents(transfer, DND.CLIPBOARD);

        public virtual object getContents(Transfer transfer, int clipboards)
        {
            checkWidget();
            if (transfer == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            lock (contents)
                foreach (var td in contents)
                    if (transfer.isSupportedType(td)) return transfer.nativeToJava(td);
            return null;
        }

        public virtual string[] getAvailableTypeNames()
        {
            checkWidget();
            // The names the formats were registered with (Transfer.registerType), as the system's clipboard gives them.
            lock (contents) return dataObject == null ? new string[0] : dataObject.transfers.SelectMany(t => t.getTypeNames()).ToArray();
        }

        public virtual void clearContents() => clearContents(DND.CLIPBOARD);

        public virtual void clearContents(int clipboards)
        {
            checkWidget();
            lock (contents)
            {
                contents.Clear();
                dataObject?.dispose();
                dataObject = null;
            }
        }

        public virtual void dispose() { disposed = true; }
    }
}
