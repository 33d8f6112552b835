// Stand-in for java.awt.Font (the Java class library, served by IKVM in the product); sizes are pixels as in Java2D.
namespace java.awt
{
    public class Font : java.lang.Object
    {
        public const int PLAIN = 0, BOLD = 1, ITALIC = 2;

        internal readonly System.Drawing.Font font;

        public Font(string name, int style, int size)
        {
            font = new System.Drawing.Font(name, size, (System.Drawing.FontStyle)(style & 3), System.Drawing.GraphicsUnit.Pixel);
        }
    }
}
