// Stand-in for java.awt.image.ImageObserver (the Java class library, served by IKVM in the product).
namespace java.awt.image
{
    public interface ImageObserver
    {
    }
}
