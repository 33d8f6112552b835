// Stand-in for java.awt.Graphics2D (the Java class library, served by IKVM in the product), over System.Drawing.
namespace java.awt
{
    public class Graphics2D : java.lang.Object
    {
        internal readonly System.Drawing.Graphics g;
        private Color _color = Color.black;
        internal Font font = new Font("Dialog", Font.PLAIN, 12);

        internal Graphics2D(System.Drawing.Graphics g) { this.g = g; }

        public virtual void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
        {
            bool on = hintValue == RenderingHints.VALUE_ANTIALIAS_ON || hintValue == RenderingHints.VALUE_TEXT_ANTIALIAS_ON;
            if (hintKey == RenderingHints.KEY_ANTIALIASING)
                g.SmoothingMode = on ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.None;
            else if (hintKey == RenderingHints.KEY_TEXT_ANTIALIASING)
                g.TextRenderingHint = on ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
        }

        public virtual font.FontRenderContext getFontRenderContext() => new font.FontRenderContext(this);

        public virtual void setFont(Font font) => this.font = font;

        public virtual void setColor(Color c) => _color = c;

        internal Color getColor() => _color;

        public virtual void setBackground(Color color) { }

        public virtual void fillRect(int x, int y, int width, int height)
        {
            using (var brush = new System.Drawing.SolidBrush(_color.color)) g.FillRectangle(brush, x, y, width, height);
        }

        public virtual bool drawImage(Image img, geom.AffineTransform xform, image.ImageObserver obs)
        {
            var state = g.Save();
            g.MultiplyTransform(xform.matrix);
            var bmp = ((image.BufferedImage)img).bitmap;
            g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
            g.Restore(state);
            return true;
        }

        public virtual void dispose() => g.Dispose();
    }
}
