// Stand-in for java.io.Serializable (the Java class library, served by IKVM in the product).
namespace java.io
{
    // IKVM turns this interface into a "ghost": a struct wrapping any object, plus the interface classes implement.
    public struct Serializable
    {
        public object __ref;

        // The wrapped object under the name some compiled callers use for it.
        public object __n419d09ce27d40ccf8a2fb2a7 { get => __ref; set => __ref = value; }

        public interface __Interface { }

        public static Serializable Cast(object o) => new Serializable { __ref = o };
    }
}
