// Stand-in for java.awt.Color (the Java class library, served by IKVM in the product).
namespace java.awt
{
    public class Color : java.lang.Object
    {
        public static readonly Color white = new Color(255, 255, 255);
        public static readonly Color black = new Color(0, 0, 0);

        internal readonly System.Drawing.Color color;

        public Color(int r, int g, int b) { color = System.Drawing.Color.FromArgb(r, g, b); }
    }
}
