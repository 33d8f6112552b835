// Stand-in for java.awt.image.RenderedImage (the Java class library, served by IKVM in the product).
namespace java.awt.image
{
    public interface RenderedImage
    {
        int getWidth();
        int getHeight();
    }
}
