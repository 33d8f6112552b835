// Stand-in for java.lang.Runnable (the Java class library, served by IKVM in the product).
namespace java.lang
{
    public interface Runnable
    {
        void run();
    }
}
