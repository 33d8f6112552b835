// Stand-in for org.eclipse.swt.dnd.HTMLTransfer (HTML fragments: "HTML Format").
namespace org.eclipse.swt.dnd
{
    public class HTMLTransfer : ByteArrayTransfer
    {
        private static readonly HTMLTransfer instance = new HTMLTransfer();
        private static readonly int HTML_FORMAT = registerType("HTML Format");

        private HTMLTransfer() { }

        public static HTMLTransfer getInstance() => instance;

        public override void javaToNative(object @object, TransferData transferData)
        {
            if (!validate(@object) || !isSupportedType(transferData)) DND.error(DND.ERROR_INVALID_DATA);
            transferData.value = @object;
            transferData.result = 0;
        }

        public override object nativeToJava(TransferData transferData) =>
            isSupportedType(transferData) ? transferData.value as string : null;

        protected internal override bool validate(object @object) => @object is string s && s.Length > 0;

        protected internal override int[] getTypeIds() => new[] { HTML_FORMAT };
        protected internal override string[] getTypeNames() => new[] { "HTML Format" };
    }
}
