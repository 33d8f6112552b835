// Stand-in for java.nio.ByteOrder (the Java class library, served by IKVM in the product).
namespace java.nio
{
    public sealed class ByteOrder : java.lang.Object
    {
        public static readonly ByteOrder BIG_ENDIAN = new ByteOrder("BIG_ENDIAN");
        public static readonly ByteOrder LITTLE_ENDIAN = new ByteOrder("LITTLE_ENDIAN");

        private readonly string _name;

        private ByteOrder(string name) { _name = name; }

        public override string toString() => _name;
    }
}
