// Stand-in for org.eclipse.swt.dnd.TextTransfer (plain text: CF_UNICODETEXT / CF_TEXT).
namespace org.eclipse.swt.dnd
{
    public class TextTransfer : ByteArrayTransfer
    {
        private static readonly TextTransfer instance = new TextTransfer();

        internal TextTransfer() { }

        public static TextTransfer getInstance() => instance;

        public override void javaToNative(object @object, TransferData transferData)
        {
            if (!validate(@object) || !isSupportedType(transferData)) DND.error(DND.ERROR_INVALID_DATA);
            transferData.value = @object;
            transferData.result = 0;
        }

        public override object nativeToJava(TransferData transferData) =>
            isSupportedType(transferData) ? transferData.value as string : null;

        protected internal override int[] getTypeIds() => new[] { 13, 1 };
        protected internal override string[] getTypeNames() => new[] { "CF_UNICODETEXT", "CF_TEXT" };
        protected internal override bool validate(object @object) => @object is string s && s.Length > 0;
    }
}
