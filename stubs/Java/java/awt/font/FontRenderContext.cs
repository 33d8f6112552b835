// Stand-in for java.awt.font.FontRenderContext (the Java class library, served by IKVM in the product): the
// graphics whose settings text is measured with.
namespace java.awt.font
{
    public class FontRenderContext : java.lang.Object
    {
        internal readonly Graphics2D graphics;

        internal FontRenderContext(Graphics2D graphics) { this.graphics = graphics; }
    }
}
