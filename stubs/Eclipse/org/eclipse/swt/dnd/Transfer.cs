// Stand-in for org.eclipse.swt.dnd.Transfer (converts between Java values and a data type; in this process the value
// itself travels in the TransferData).
using org.eclipse.swt.@internal.ole.win32;
using org.eclipse.swt.@internal.win32;

namespace org.eclipse.swt.dnd
{
    public abstract class Transfer : java.lang.Object
    {
        public virtual TransferData[] getSupportedTypes()
        {
            var ids = getTypeIds();
            var r = new TransferData[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                r[i] = new TransferData
                {
                    type = ids[i],
                    formatetc = new FORMATETC { cfFormat = ids[i], dwAspect = COM.DVASPECT_CONTENT, lindex = -1, tymed = COM.TYMED_HGLOBAL }
                };
            return r;
        }

        public virtual bool isSupportedType(TransferData transferData)
        {
            if (transferData == null) return false;
            foreach (var id in getTypeIds())
                if (transferData.type == id) return true;
            return false;
        }

        protected internal abstract int[] getTypeIds();

        protected internal abstract string[] getTypeNames();

        public abstract void javaToNative(object @object, TransferData transferData);

        public abstract object nativeToJava(TransferData transferData);

        protected internal virtual bool validate(object @object) => true;

        public static int registerType(string formatName) => OS.RegisterClipboardFormat(new TCHAR(0, formatName, true));
    }
}
