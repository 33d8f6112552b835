// Stand-in for java.security.PrivilegedAction (the Java class library, served by IKVM in the product).
namespace java.security
{
    public interface PrivilegedAction
    {
        object run();
    }
}
