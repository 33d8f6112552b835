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
        private int alpha = 255, lineWidth, lineStyle = SWT.LINE_SOLID, antialias = SWT.DEFAULT, textAntialias = SWT.DEFAULT,
            interpolation = SWT.DEFAULT, lineCap = SWT.CAP_FLAT, lineJoin = SWT.JOIN_MITER, fillRule = SWT.FILL_EVEN_ODD;
        private bool advanced, xorMode;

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

        public int getStyle() { check(); return style; }
        public Color getForeground() { check(); return foreground; }
        public void setForeground(Color color) { check(); foreground = color ?? throw Null(); }
        public Color getBackground() { check(); return background; }
        public void setBackground(Color color) { check(); background = color ?? throw Null(); }
        public Font getFont() { check(); return font; }
        public void setFont(Font f) { check(); font = f ?? device.getSystemFont(); }
        public FontMetrics getFontMetrics() { check(); return new FontMetrics(font); }
        public int getAlpha() => alpha;
        public void setAlpha(int alpha) { check(); this.alpha = alpha & 0xFF; }
        public int getLineWidth() => lineWidth;
        public void setLineWidth(int w) { check(); lineWidth = w; }
        public int getLineStyle() => lineStyle;
        public void setLineStyle(int s) { check(); lineStyle = s; }
        public int getLineCap() => lineCap;
        public void setLineCap(int c) { check(); lineCap = c; }
        public int getLineJoin() => lineJoin;
        public void setLineJoin(int j) { check(); lineJoin = j; }
        public void setLineDash(int[] dashes) { check(); lineStyle = dashes == null ? SWT.LINE_SOLID : SWT.LINE_CUSTOM; }
        public int getFillRule() => fillRule;
        public void setFillRule(int r) { check(); fillRule = r; }
        public int getAntialias() => antialias;
        public void setAntialias(int a) { check(); antialias = a; }
        public int getTextAntialias() => textAntialias;
        public void setTextAntialias(int a) { check(); textAntialias = a; }
        public int getInterpolation() => interpolation;
        public void setInterpolation(int i) { check(); interpolation = i; }
        public bool getAdvanced() => advanced;
        public void setAdvanced(bool a) { check(); advanced = a; }
        public bool getXORMode() => xorMode;
        public void setXORMode(bool x) { check(); xorMode = x; }

        public Rectangle getClipping()
        {
            check();
            if (clipping != null) return new Rectangle(clipping.x, clipping.y, clipping.width, clipping.height);
            if (drawable is Image i) return i.getBounds();
            if (drawable is org.eclipse.swt.widgets.Control c) { var s = c.getSize(); return new Rectangle(0, 0, s.x, s.y); }
            return device.getBounds();
        }

        public void getClipping(Region region) { check(); region.add(getClipping()); }
        public void setClipping(int x, int y, int width, int height) { check(); clipping = new Rectangle(x, y, width, height); }
        public void setClipping(Rectangle rect) { check(); clipping = rect == null ? null : new Rectangle(rect.x, rect.y, rect.width, rect.height); }
        public void setClipping(Region region) { check(); clipping = region?.getBounds(); }
        public bool isClipped() => clipping != null;

        public Point stringExtent(string text)
        {
            check();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var m = getFontMetrics();
            return new Point(text.Length * m.getAverageCharWidth(), m.getHeight());
        }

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

        public int getCharWidth(char ch) { check(); return getFontMetrics().getAverageCharWidth(); }
        public int getAdvanceWidth(char ch) => getCharWidth(ch);

        public void copyArea(Image image, int x, int y) { check(); if (image == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void copyArea(int srcX, int srcY, int width, int height, int destX, int destY) { check(); }
        public void copyArea(int srcX, int srcY, int width, int height, int destX, int destY, bool paint) { check(); }

        public void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) { check(); }
        public void drawFocus(int x, int y, int width, int height) { check(); }
        public void drawImage(Image image, int x, int y) { checkImage(image); }
        public void drawImage(Image image, int srcX, int srcY, int srcWidth, int srcHeight, int destX, int destY, int destWidth, int destHeight) { checkImage(image); }
        public void drawLine(int x1, int y1, int x2, int y2) { check(); }
        public void drawOval(int x, int y, int width, int height) { check(); }
        public void drawPoint(int x, int y) { check(); }
        public void drawPolygon(int[] pointArray) { check(); if (pointArray == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawPolyline(int[] pointArray) { check(); if (pointArray == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawRectangle(int x, int y, int width, int height) { check(); }
        public void drawRectangle(Rectangle rect) { check(); if (rect == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawRoundRectangle(int x, int y, int width, int height, int arcWidth, int arcHeight) { check(); }
        public void drawString(string str, int x, int y) { drawText(str, x, y); }
        public void drawString(string str, int x, int y, bool isTransparent) { drawText(str, x, y); }
        public void drawText(string str, int x, int y) { check(); if (str == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void drawText(string str, int x, int y, bool isTransparent) { drawText(str, x, y); }
        public void drawText(string str, int x, int y, int flags) { drawText(str, x, y); }
        public void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) { check(); }
        public void fillGradientRectangle(int x, int y, int width, int height, bool vertical) { check(); }
        public void fillOval(int x, int y, int width, int height) { check(); }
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
