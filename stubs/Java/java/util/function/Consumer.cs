// Stand-in for java.util.function.Consumer (the Java class library, served by IKVM in the product).
namespace java.util.function
{
    public interface Consumer
    {
        void accept(object t);
    }
}
