// Stand-in for org.eclipse.swt.dnd.URLTransfer (a URL: "UniformResourceLocatorW").
namespace org.eclipse.swt.dnd
{
    public class URLTransfer : ByteArrayTransfer
    {
        private static readonly URLTransfer instance = new URLTransfer();
        private static readonly int CFSTR_INETURLW = registerType("UniformResourceLocatorW"), CFSTR_INETURL = registerType("UniformResourceLocator");

        private URLTransfer() { }

        public static URLTransfer getInstance() => instance;

        public override void javaToNative(object @object, TransferData transferData)
        {
            if (!validate(@object) || !isSupportedType(transferData)) DND.error(DND.ERROR_INVALID_DATA);
            transferData.value = @object;
            transferData.result = 0;
        }

        public override object nativeToJava(TransferData transferData) =>
            isSupportedType(transferData) ? transferData.value as string : null;

        protected internal override bool validate(object @object) => @object is string s && s.Length > 0;

        protected internal override int[] getTypeIds() => new[] { CFSTR_INETURLW, CFSTR_INETURL };
        protected internal override string[] getTypeNames() => new[] { "UniformResourceLocatorW", "UniformResourceLocator" };
    }
}
