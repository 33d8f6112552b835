// Stand-in for java.lang.Void (the Java class library, served by IKVM in the product).
namespace java.lang
{
    public sealed class Void : Object
    {
        public static readonly Class TYPE = Class.forType(typeof(void));
        private Void() { }
    }
}
