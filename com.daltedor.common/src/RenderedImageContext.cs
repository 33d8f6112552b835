/*
 * Supplies an image both as a java.awt RenderedImage and as an InputStream.
 */
namespace com.daltedor.common
{
    using java.awt.image;
    using java.io;

    public interface RenderedImageContext
    {
        RenderedImage getRenderedImage();
        
        InputStream getInputstream();
    }
}
