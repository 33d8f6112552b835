// Stand-in for java.security.spec.KeySpec (the Java class library, served by IKVM in the product).
namespace java.security.spec
{
    public interface KeySpec
    {
    }
}
