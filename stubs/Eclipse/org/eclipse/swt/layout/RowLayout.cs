// Stand-in for org.eclipse.swt.layout.RowLayout (children flow in rows or columns, wrapping when out of room).
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
    public sealed class RowLayout : Layout
    {
        public int type = SWT.HORIZONTAL, marginWidth, marginHeight, spacing = 3, marginLeft = 3, marginTop = 3,
            marginRight = 3, marginBottom = 3;
        public bool wrap = true, pack = true, fill, center, justify;

        public RowLayout() { }

        public RowLayout(int type) { this.type = type; }

        private Point sizeOf(Control c, bool flushCache)
        {
            var data = c.getLayoutData() as RowData;
            var s = c.computeSize(data?.width ?? SWT.DEFAULT, data?.height ?? SWT.DEFAULT, flushCache);
            return s;
        }

        private List<Control> visibleChildren(Composite composite)
        {
            var r = new List<Control>();
            foreach (var c in composite.getChildren())
                if (!(c.getLayoutData() is RowData d && d.exclude)) r.Add(c);
            return r;
        }

        /// <summary>Flows the children along the main axis within the given extent; returns the used size and,
        /// when move is set, places them.</summary>
        private Point flow(Composite composite, int x0, int y0, int extent, bool move, bool flushCache)
        {
            bool horizontal = type == SWT.HORIZONTAL;
            var children = visibleChildren(composite);
            var sizes = children.ConvertAll(c => sizeOf(c, flushCache));
            if (!pack)
            {
                int mw = 0, mh = 0;
                foreach (var s in sizes) { mw = System.Math.Max(mw, s.x); mh = System.Math.Max(mh, s.y); }
                for (int i = 0; i < sizes.Count; i++) sizes[i] = new Point(mw, mh);
            }
            int main = 0, cross = 0, lineCross = 0, maxMain = 0;
            var line = new List<int>();
            void endLine()
            {
                if (move)
                    foreach (var i in line)
                    {
                        var b = children[i].getBounds();
                        if (horizontal)
                        {
                            int h = fill ? lineCross : sizes[i].y, dy = center ? (lineCross - sizes[i].y) / 2 : 0;
                            children[i].setBounds(b.x, y0 + cross + (fill ? 0 : dy), b.width, h);
                        }
                        else
                        {
                            int w = fill ? lineCross : sizes[i].x, dx = center ? (lineCross - sizes[i].x) / 2 : 0;
                            children[i].setBounds(x0 + cross + (fill ? 0 : dx), b.y, w, b.height);
                        }
                    }
                maxMain = System.Math.Max(maxMain, main - spacing);
                cross += lineCross + spacing;
                main = 0; lineCross = 0; line.Clear();
            }
            for (int i = 0; i < children.Count; i++)
            {
                int m = horizontal ? sizes[i].x : sizes[i].y, c = horizontal ? sizes[i].y : sizes[i].x;
                if (wrap && line.Count > 0 && extent != SWT.DEFAULT && main + m > extent) endLine();
                if (move)
                {
                    if (horizontal) children[i].setBounds(x0 + main, y0 + cross, sizes[i].x, sizes[i].y);
                    else children[i].setBounds(x0 + cross, y0 + main, sizes[i].x, sizes[i].y);
                }
                line.Add(i);
                main += m + spacing;
                lineCross = System.Math.Max(lineCross, c);
            }
            if (line.Count > 0) endLine();
            int usedCross = System.Math.Max(0, cross - spacing);
            return horizontal ? new Point(maxMain, usedCross) : new Point(usedCross, maxMain);
        }

        protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            bool horizontal = type == SWT.HORIZONTAL;
            int hint = horizontal ? wHint : hHint;
            int inset = horizontal ? marginLeft + marginRight + 2 * marginWidth : marginTop + marginBottom + 2 * marginHeight;
            var s = flow(composite, 0, 0, hint == SWT.DEFAULT ? SWT.DEFAULT : hint - inset, false, flushCache);
            int w = s.x + marginLeft + marginRight + 2 * marginWidth, h = s.y + marginTop + marginBottom + 2 * marginHeight;
            return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            var area = composite.getClientArea();
            bool horizontal = type == SWT.HORIZONTAL;
            int extent = horizontal ? area.width - marginLeft - marginRight - 2 * marginWidth : area.height - marginTop - marginBottom - 2 * marginHeight;
            flow(composite, area.x + marginLeft + marginWidth, area.y + marginTop + marginHeight, extent, true, flushCache);
        }
    }
}
