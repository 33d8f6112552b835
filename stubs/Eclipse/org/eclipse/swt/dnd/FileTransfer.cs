// Stand-in for org.eclipse.swt.dnd.FileTransfer (a list of file paths: CF_HDROP).
namespace org.eclipse.swt.dnd
{
    public class FileTransfer : ByteArrayTransfer
    {
        private static readonly FileTransfer instance = new FileTransfer();

        private FileTransfer() { }

        public static FileTransfer getInstance() => instance;

        public override void javaToNative(object @object, TransferData transferData)
        {
            if (!validate(@object) || !isSupportedType(transferData)) DND.error(DND.ERROR_INVALID_DATA);
            transferData.value = ((string[])@object).Clone();
            transferData.result = 0;
        }

        public override object nativeToJava(TransferData transferData) =>
            isSupportedType(transferData) ? (transferData.value as string[])?.Clone() : null;

        protected internal override int[] getTypeIds() => new[] { 15 };
        protected internal override string[] getTypeNames() => new[] { "CF_HDROP" };

        protected internal override bool validate(object @object)
        {
            if (!(@object is string[] files) || files.Length == 0) return false;
            foreach (var f in files) if (f == null || f.Length == 0) return false;
            return true;
        }
    }
}
