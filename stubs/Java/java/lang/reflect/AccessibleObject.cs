// Stand-in for java.lang.reflect.AccessibleObject (the Java class library, served by IKVM in the product). .NET
// reflection reaches non-public members anyway, so the flag is only remembered.
namespace java.lang.reflect
{
    public class AccessibleObject : Object
    {
        private bool _accessible;

        public void setAccessible(bool flag) { _accessible = flag; }
    }
}
