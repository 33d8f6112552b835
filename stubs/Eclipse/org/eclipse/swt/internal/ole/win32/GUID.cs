// Stand-in for org.eclipse.swt.internal.ole.win32.GUID (a COM interface/class id).
namespace org.eclipse.swt.@internal.ole.win32
{
    public sealed class GUID : java.lang.Object
    {
        public int Data1;
        public short Data2, Data3;
        public byte[] Data4 = new byte[8];
        public static readonly int @sizeof = 16;

        public override bool equals(object o) =>
            o is GUID g && g.Data1 == Data1 && g.Data2 == Data2 && g.Data3 == Data3 && java.util.Arrays.equals(g.Data4, Data4);
        public override int hashCode() => Data1 ^ Data2 ^ Data3;
    }
}
