// Stand-in for java.util.EventListener (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface EventListener
    {
    }
}
