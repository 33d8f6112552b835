// Stand-in for java.util.Queue (the Java class library, served by IKVM in the product).
namespace java.util
{
    public interface Queue : Collection
    {
        bool offer(object e);
        object poll();
        object peek();
        object element();
        object remove();
    }
}
