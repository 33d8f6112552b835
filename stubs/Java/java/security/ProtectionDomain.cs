// Stand-in for java.security.ProtectionDomain (the Java class library, served by IKVM in the product): only passed
// through by the OSGi class-loading hooks.
namespace java.security
{
    public class ProtectionDomain : java.lang.Object
    {
    }
}
