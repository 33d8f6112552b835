// Stand-in for java.awt.Image (the Java class library, served by IKVM in the product).
namespace java.awt
{
    public abstract class Image : java.lang.Object
    {
    }
}
