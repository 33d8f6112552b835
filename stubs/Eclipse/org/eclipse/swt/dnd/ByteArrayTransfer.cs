// Stand-in for org.eclipse.swt.dnd.ByteArrayTransfer (a transfer whose value is a byte array).
namespace org.eclipse.swt.dnd
{
    public abstract class ByteArrayTransfer : Transfer
    {
        public override void javaToNative(object @object, TransferData transferData)
        {
            if (!(@object is byte[]) || !isSupportedType(transferData)) DND.error(DND.ERROR_INVALID_DATA);
            transferData.value = ((byte[])@object).Clone();
            transferData.result = 0;
        }

        public override object nativeToJava(TransferData transferData)
        {
            if (!isSupportedType(transferData)) return null;
            return (transferData.value as byte[])?.Clone();
        }
    }
}
