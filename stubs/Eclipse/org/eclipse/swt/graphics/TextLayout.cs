// Stand-in for org.eclipse.swt.graphics.TextLayout (keeps text, styles and width; measures by estimate).
using System.Collections.Generic;

namespace org.eclipse.swt.graphics
{
    public sealed class TextLayout : Resource
    {
        private string text = "";
        private Font font;
        private int width = -1, alignment = SWT.LEFT, indent, spacing, ascent = -1, descent = -1, orientation = SWT.LEFT_TO_RIGHT;
        private bool justify;
        private int[] tabs;
        private readonly List<(int start, int end, TextStyle style)> styles = new List<(int, int, TextStyle)>();

        public TextLayout(Device device) : base(device) { }

        private void check()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public string getText() { check(); return text; }
        public void setText(string text)
        {
            check();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.text = text;
            styles.Clear();
        }

        public Font getFont() => font;
        public void setFont(Font font) { check(); this.font = font; }
        public int getWidth() => width;
        public void setWidth(int width)
        {
            check();
            if (width < -1 || width == 0) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.width = width;
        }
        public int getAlignment() => alignment;
        public void setAlignment(int a) { check(); alignment = a; }
        public int getIndent() => indent;
        public void setIndent(int i) { check(); indent = i; }
        public int getSpacing() => spacing;
        public void setSpacing(int s) { check(); spacing = s; }
        public bool getJustify() => justify;
        public void setJustify(bool j) { check(); justify = j; }
        public int[] getTabs() => tabs;
        public void setTabs(int[] t) { check(); tabs = t; }
        public int getOrientation() => orientation;
        public void setOrientation(int o) { check(); orientation = o; }
        public void setAscent(int a) { check(); ascent = a; }
        public void setDescent(int d) { check(); descent = d; }
        public int getAscent() => ascent;
        public int getDescent() => descent;

        public void setStyle(TextStyle style, int start, int end)
        {
            check();
            styles.RemoveAll(s => s.start >= start && s.end <= end);
            if (style != null && start <= end) styles.Add((start, end, style));
        }

        public TextStyle getStyle(int offset)
        {
            check();
            for (int i = styles.Count - 1; i >= 0; i--)
                if (offset >= styles[i].start && offset <= styles[i].end) return styles[i].style;
            return null;
        }

        public TextStyle[] getStyles() { check(); return styles.ConvertAll(s => s.style).ToArray(); }

        private List<string> lines()
        {
            var result = new List<string>();
            int cw = new FontMetrics(font).getAverageCharWidth();
            int perLine = width > 0 ? System.Math.Max(1, (width - indent) / cw) : int.MaxValue;
            foreach (var para in text.Replace("\r\n", "\n").Split('\n', '\r'))
            {
                var rest = para;
                while (rest.Length > perLine)
                {
                    int cut = rest.LastIndexOf(' ', perLine);
                    if (cut <= 0) cut = perLine;
                    result.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart(' ');
                }
                result.Add(rest);
            }
            return result;
        }

        public int getLineCount() { check(); return lines().Count; }

        public Rectangle getBounds()
        {
            check();
            var m = new FontMetrics(font);
            var ls = lines();
            int w = 0;
            foreach (var l in ls) w = System.Math.Max(w, l.Length * m.getAverageCharWidth());
            return new Rectangle(0, 0, w + indent, ls.Count * (m.getHeight() + spacing) - spacing);
        }

        public Rectangle getBounds(int start, int end)
        {
            var m = new FontMetrics(font);
            return new Rectangle(start * m.getAverageCharWidth(), 0, System.Math.Max(0, end - start + 1) * m.getAverageCharWidth(), m.getHeight());
        }

        public Rectangle getLineBounds(int lineIndex)
        {
            check();
            var ls = lines();
            if (lineIndex < 0 || lineIndex >= ls.Count) SWT.error(SWT.ERROR_INVALID_RANGE);
            var m = new FontMetrics(font);
            return new Rectangle(0, lineIndex * (m.getHeight() + spacing), ls[lineIndex].Length * m.getAverageCharWidth(), m.getHeight());
        }

        public int[] getLineOffsets()
        {
            check();
            var ls = lines();
            var r = new int[ls.Count + 1];
            int pos = 0;
            for (int i = 0; i < ls.Count; i++) { r[i] = text.IndexOf(ls[i], pos, System.StringComparison.Ordinal); if (r[i] < 0) r[i] = pos; pos = r[i] + ls[i].Length; }
            r[ls.Count] = text.Length;
            return r;
        }

        public Point getLocation(int offset, bool trailing)
        {
            check();
            var m = new FontMetrics(font);
            return new Point((offset + (trailing ? 1 : 0)) * m.getAverageCharWidth(), 0);
        }

        public int getOffset(int x, int y, int[] trailing)
        {
            check();
            int o = System.Math.Max(0, System.Math.Min(text.Length, x / System.Math.Max(1, new FontMetrics(font).getAverageCharWidth())));
            if (trailing != null && trailing.Length > 0) trailing[0] = 0;
            return o;
        }

        public int getOffset(Point point, int[] trailing) => getOffset(point.x, point.y, trailing);

        public FontMetrics getLineMetrics(int lineIndex) => new FontMetrics(font);

        public void draw(GC gc, int x, int y) { check(); if (gc == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
        public void draw(GC gc, int x, int y, int selectionStart, int selectionEnd, Color selectionForeground, Color selectionBackground) => draw(gc, x, y);
    }
}
