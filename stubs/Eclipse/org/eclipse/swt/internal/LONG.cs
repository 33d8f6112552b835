// Stand-in for org.eclipse.swt.internal.LONG (a boxed native handle, equal by value).
namespace org.eclipse.swt.@internal
{
    public class LONG : java.lang.Object
    {
        public long value;

        public LONG(long value) { this.value = value; }

        public override bool equals(object o) => o == this || (o is LONG l && l.value == value);
        public override int hashCode() => (int)(value ^ (long)((ulong)value >> 32));
    }
}
