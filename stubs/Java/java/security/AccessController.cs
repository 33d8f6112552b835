// Stand-in for java.security.AccessController (the Java class library, served by IKVM in the product): there is no
// security manager, so a privileged action simply runs.
namespace java.security
{
    public sealed class AccessController : java.lang.Object
    {
        public static object doPrivileged(PrivilegedAction action) => action.run();
    }
}
