// Stand-in for org.eclipse.swt.graphics.TextLayout (keeps text, styles and width; measures by estimate).
using System.Collections.Generic;

namespace org.eclipse.swt.graphics
{
    public sealed class TextLayout : Resource
    {
        private string text = "";
        private Font font;
        private int width = -1;
        private readonly List<(int start, int end, TextStyle style)> styles = new List<(int, int, TextStyle)>();

        public TextLayout(Device device) : base(device) { }

        private void check()
        {
            if (disposed) SWT.error(SWT.ERROR_GRAPHIC_DISPOSED);
        }

        public void setText(string text)
        {
            check();
            if (text == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            this.text = text;
            styles.Clear();
        }

        public void setFont(Font font) { check(); this.font = font; }

        public void setStyle(TextStyle style, int start, int end)
        {
            check();
            styles.RemoveAll(s => s.start >= start && s.end <= end);
            if (style != null && start <= end) styles.Add((start, end, style));
        }

        private List<string> lines()
        {
            var result = new List<string>();
            int cw = new FontMetrics(font).getAverageCharWidth();
            int perLine = width > 0 ? System.Math.Max(1, width / cw) : int.MaxValue;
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

        public Rectangle getBounds()
        {
            check();
            var m = new FontMetrics(font);
            var ls = lines();
            int w = 0;
            foreach (var l in ls) w = System.Math.Max(w, l.Length * m.getAverageCharWidth());
            return new Rectangle(0, 0, w, ls.Count * m.getHeight());
        }

        public void draw(GC gc, int x, int y) { check(); if (gc == null) SWT.error(SWT.ERROR_NULL_ARGUMENT); }
    }
}
