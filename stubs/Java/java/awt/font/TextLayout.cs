// Stand-in for java.awt.font.TextLayout (the Java class library, served by IKVM in the product): one line of text,
// measured and drawn relative to its baseline, through System.Drawing.
namespace java.awt.font
{
    public sealed class TextLayout : java.lang.Object
    {
        private readonly string _text;
        private readonly Font _font;
        private readonly float _width, _ascent, _descent;

        public TextLayout(string text, Font font, FontRenderContext frc)
        {
            _text = text;
            _font = font;
            var f = font.font;
            float unit = f.Size / f.FontFamily.GetEmHeight(f.Style);
            _ascent = f.FontFamily.GetCellAscent(f.Style) * unit;
            _descent = f.FontFamily.GetCellDescent(f.Style) * unit;
            _width = frc.graphics.g.MeasureString(text, f, System.Drawing.PointF.Empty, System.Drawing.StringFormat.GenericTypographic).Width;
        }

        public geom.Rectangle2D getBounds() => new geom.Rectangle2D(0, -_ascent, _width, _ascent + _descent);

        public void draw(Graphics2D g2, float x, float y)
        {
            using (var brush = new System.Drawing.SolidBrush(g2.getColor().color))
                g2.g.DrawString(_text, _font.font, brush, x, y - _ascent, System.Drawing.StringFormat.GenericTypographic);
        }
    }
}
