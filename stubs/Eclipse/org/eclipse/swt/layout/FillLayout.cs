// Stand-in for org.eclipse.swt.layout.FillLayout (children share the area equally in one row or column).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
    public sealed class FillLayout : Layout
    {
        public int type = SWT.HORIZONTAL, marginWidth, marginHeight, spacing;

        public FillLayout() { }

        public FillLayout(int type) { this.type = type; }

        protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            var children = composite.getChildren();
            int maxW = 0, maxH = 0;
            foreach (var c in children)
            {
                var s = c.computeSize(SWT.DEFAULT, SWT.DEFAULT, flushCache);
                maxW = System.Math.Max(maxW, s.x);
                maxH = System.Math.Max(maxH, s.y);
            }
            int n = children.Length, gaps = System.Math.Max(0, n - 1) * spacing;
            int w = type == SWT.HORIZONTAL ? n * maxW + gaps : maxW;
            int h = type == SWT.HORIZONTAL ? maxH : n * maxH + gaps;
            w += 2 * marginWidth;
            h += 2 * marginHeight;
            return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            var area = composite.getClientArea();
            var children = composite.getChildren();
            int n = children.Length;
            if (n == 0) return;
            int x = area.x + marginWidth, y = area.y + marginHeight;
            int w = area.width - 2 * marginWidth, h = area.height - 2 * marginHeight;
            if (type == SWT.HORIZONTAL)
            {
                int cw = System.Math.Max(0, (w - (n - 1) * spacing) / n), extra = System.Math.Max(0, w - (n - 1) * spacing - cw * n);
                for (int i = 0; i < n; i++)
                {
                    int cwi = cw + (i == n - 1 ? extra : 0);
                    children[i].setBounds(x, y, cwi, System.Math.Max(0, h));
                    x += cwi + spacing;
                }
            }
            else
            {
                int ch = System.Math.Max(0, (h - (n - 1) * spacing) / n), extra = System.Math.Max(0, h - (n - 1) * spacing - ch * n);
                for (int i = 0; i < n; i++)
                {
                    int chi = ch + (i == n - 1 ? extra : 0);
                    children[i].setBounds(x, y, System.Math.Max(0, w), chi);
                    y += chi + spacing;
                }
            }
        }
    }
}
