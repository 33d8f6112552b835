// Stand-in for org.eclipse.swt.graphics.GC (keeps its drawing state; draws nothing; text is measured by
// an estimate from the font height).
namespace org.eclipse.swt.graphics
{
    public sealed class GC : Resource
    {
        private readonly Drawable drawable;
        private readonly int style;
        private Color foreground, background;
        private Font font;
        private Rectangle clipping;
        private int lineStyle = SWT.LINE_SOLID;

        public GC(Drawable drawable) : this(drawable, SWT.NONE) { }

        public GC(Drawable drawable, int style) : base(deviceOf(drawable))
        {
            this.drawable = drawable;
            this.style = style;
            foreground = device.getSystemColor(SWT.COLOR_BLACK);
            background = device.getSystemColor(SWT.COLOR_WHITE);
            if (drawable is org.eclipse.swt.widgets.Control c)
            {
                font = c.getFont();
                foreground = c.getForeground();
                background = c.getBackground();
            }
            else font = device.getSystemFont();
        }

        private static Device deviceOf(Drawable d)
        {
            if (d == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (d is Device dev) return dev;
            if (d is Image i) return i.getDevice();
            if (d is org.eclipse.swt.widgets.Control c) return c.getDisplay();
            return null;
        }

        private void check()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public Color getForeground() { check(); return foreground; }
        public void setForeground(Color color) { check(); foreground = color ?? throw Null(); }
        public Color getBackground() { check(); return background; }
        public void setBackground(Color color) { check(); background = color ?? throw Null(); }
        public void setFont(Font f) { check(); font = f ?? device.getSystemFont(); }
        public FontMetrics getFontMetrics() { check(); return new FontMetrics(font); }
        public void setLineStyle(int s) { check(); lineStyle = s; }

        public Rectangle getClipping()
        {
            check();
            if (clipping != null) return new Rectangle(clipping.x, clipping.y, clipping.width, clipping.height);
            if (drawable is Image i) return i.getBounds();
            if (drawable is org.eclipse.swt.widgets.Control c) { var s = c.getSize(); return new Rectangle(0, 0, s.x, s.y); }
            return device.getBounds();
        }

        public void getClipping(Region region) { check(); region.add(getClipping()); }
        public void setClipping(Region region) { check(); clipping = region?.getBounds(); }

        public Point textExtent(string text) => textExtent(text, SWT.DRAW_DELIMITER | SWT.DRAW_TAB);

        public Point textExtent(string text, int flags)
        {
            check();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return extent(font, text, flags);
        }

        /// <summary>Estimated extent: average character width per character, one font height per line.</summary>
        internal static Point extent(Font font, string text, int flags)
        {
            var m = new FontMetrics(font);
            if (text.Length == 0) return new Point(0, m.getHeight());
            var lines = (flags & SWT.DRAW_DELIMITER) != 0 ? text.Replace("\r\n", "\n").Split('\n', '\r') : new[] { text };
            int max = 0;
            foreach (var l in lines)
            {
                int n = (flags & SWT.DRAW_TAB) != 0 ? l.Replace("\t", "        ").Length : l.Length;
                if ((flags & SWT.DRAW_MNEMONIC) != 0) n -= l.Length - l.Replace("&", "").Length;
                max = System.Math.Max(max, n);
            }
            return new Point(max * m.getAverageCharWidth(), lines.Length * m.getHeight());
        }

        public void drawFocus(int x, int y, int width, int height) { check(); }
        public void drawImage(Image image, int x, int y) { checkImage(image); }
        public void drawImage(Image image, int srcX, int srcY, int srcWidth, int srcHeight, int destX, int destY, int destWidth, int destHeight) { checkImage(image); }
        public void drawLine(int x1, int y1, int x2, int y2) { check(); }
        public void drawPolyline(int[] pointArray) { check(); if (pointArray == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawRectangle(int x, int y, int width, int height) { check(); }
        public void drawRectangle(Rectangle rect) { check(); if (rect == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawRoundRectangle(int x, int y, int width, int height, int arcWidth, int arcHeight) { check(); }
        public void drawText(string str, int x, int y) { check(); if (str == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawText(string str, int x, int y, bool isTransparent) { drawText(str, x, y); }
        public void drawText(string str, int x, int y, int flags) { drawText(str, x, y); }
        public void fillGradientRectangle(int x, int y, int width, int height, bool vertical) { check(); }
        public void fillPolygon(int[] pointArray) { check(); if (pointArray == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void fillRectangle(int x, int y, int width, int height) { check(); }
        public void fillRectangle(Rectangle rect) { check(); if (rect == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void fillRoundRectangle(int x, int y, int width, int height, int arcWidth, int arcHeight) { check(); }

        private void checkImage(Image image)
        {
            check();
            if (image == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (image.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
        }

        private static System.Exception Null() => new java.lang.IllegalArgumentException("Argument cannot be null");

        public override string toString() => disposed ? "GC {*DISPOSED*}" : "GC {" + drawable + "}";
    }
}
