// Stand-in for java.awt.RenderingHints (the Java class library, served by IKVM in the product).
namespace java.awt
{
    public class RenderingHints : java.lang.Object
    {
        public abstract class Key : java.lang.Object
        {
        }

        private sealed class NamedKey : Key
        {
        }

        public static readonly Key KEY_ANTIALIASING = new NamedKey();
        public static readonly Key KEY_TEXT_ANTIALIASING = new NamedKey();
        public static readonly object VALUE_ANTIALIAS_ON = new java.lang.Object();
        public static readonly object VALUE_TEXT_ANTIALIAS_ON = new java.lang.Object();
    }
}
