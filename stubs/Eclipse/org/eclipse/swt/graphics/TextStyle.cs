// Stand-in for org.eclipse.swt.graphics.TextStyle (styling of a text run).
namespace org.eclipse.swt.graphics
{
    public class TextStyle : java.lang.Object
    {
        public Font font;
        public Color foreground, background;
        public bool underline, strikeout;
        public int underlineStyle, borderStyle, rise;
        public GlyphMetrics metrics;
        public object data;

        public TextStyle() { }

        public TextStyle(Font font, Color foreground, Color background)
        {
            this.font = font; this.foreground = foreground; this.background = background;
        }

        public override bool equals(object o)
        {
            if (o == this) return true;
            if (!(o is TextStyle s) || o.GetType() != GetType()) return false;
            return Equals(font, s.font) && Equals(foreground, s.foreground) && Equals(background, s.background) &&
                   underline == s.underline && strikeout == s.strikeout && underlineStyle == s.underlineStyle &&
                   borderStyle == s.borderStyle && rise == s.rise && Equals(metrics, s.metrics) && Equals(data, s.data);
        }

        public override int hashCode() => (font?.hashCode() ?? 0) ^ (foreground?.hashCode() ?? 0) ^ rise;
    }
}
