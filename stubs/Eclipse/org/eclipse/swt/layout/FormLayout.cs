// Stand-in for org.eclipse.swt.layout.FormLayout (places each child by its FormData edge attachments).
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.layout
{
    public sealed class FormLayout : Layout
    {
        public int marginWidth, marginHeight, marginLeft, marginTop, marginRight, marginBottom, spacing;

        /// <summary>Resolves the children's rectangles (relative to the inner area) within the given size.</summary>
        private Dictionary<Control, Rectangle> solve(Composite composite, int width, int height, bool flushCache)
        {
            var result = new Dictionary<Control, Rectangle>();
            var busy = new HashSet<Control>();
            Rectangle solveOne(Control c)
            {
                if (result.TryGetValue(c, out var done)) return done;
                var data = c.getLayoutData() as FormData ?? new FormData();
                var pref = c.computeSize(data.width, data.height, flushCache);
                if (!busy.Add(c)) return new Rectangle(0, 0, pref.x, pref.y);
                int? Edge(FormAttachment a, bool horizontal, bool leading)
                {
                    if (a == null) return null;
                    if (a.control == null || a.control.isDisposed() || a.control.getParent() != composite)
                    {
                        int extent = horizontal ? width : height;
                        return a.numerator * extent / (a.denominator == 0 ? 100 : a.denominator) + a.offset;
                    }
                    var r = solveOne(a.control);
                    int start = horizontal ? r.x : r.y, size = horizontal ? r.width : r.height;
                    int align = a.alignment;
                    if (align == SWT.CENTER) return start + (size - (horizontal ? pref.x : pref.y)) / 2 + a.offset;
                    bool toOpposite = align == SWT.DEFAULT ? leading : (align == SWT.RIGHT || align == SWT.BOTTOM);
                    if (align == SWT.LEFT || align == SWT.TOP) toOpposite = false;
                    return toOpposite ? start + size + spacing + a.offset : start - (align == SWT.DEFAULT ? spacing : 0) + a.offset;
                }
                int? l = Edge(data.left, true, true), rt = Edge(data.right, true, false);
                int? t = Edge(data.top, false, true), b = Edge(data.bottom, false, false);
                int x = l ?? (rt.HasValue ? rt.Value - pref.x : 0), w = l.HasValue && rt.HasValue ? rt.Value - l.Value : pref.x;
                int y = t ?? (b.HasValue ? b.Value - pref.y : 0), h = t.HasValue && b.HasValue ? b.Value - t.Value : pref.y;
                var rect = new Rectangle(x, y, System.Math.Max(0, w), System.Math.Max(0, h));
                busy.Remove(c);
                result[c] = rect;
                return rect;
            }
            foreach (var c in composite.getChildren()) solveOne(c);
            return result;
        }

        protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            int innerW = wHint != SWT.DEFAULT ? wHint - marginLeft - marginRight - 2 * marginWidth : 0;
            int innerH = hHint != SWT.DEFAULT ? hHint - marginTop - marginBottom - 2 * marginHeight : 0;
            int w = 0, h = 0;
            foreach (var r in solve(composite, innerW, innerH, flushCache).Values)
            {
                w = System.Math.Max(w, r.x + r.width);
                h = System.Math.Max(h, r.y + r.height);
            }
            w += marginLeft + marginRight + 2 * marginWidth;
            h += marginTop + marginBottom + 2 * marginHeight;
            return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            var area = composite.getClientArea();
            int x0 = area.x + marginLeft + marginWidth, y0 = area.y + marginTop + marginHeight;
            int w = area.width - marginLeft - marginRight - 2 * marginWidth, h = area.height - marginTop - marginBottom - 2 * marginHeight;
            foreach (var e in solve(composite, w, h, flushCache))
                e.Key.setBounds(x0 + e.Value.x, y0 + e.Value.y, e.Value.width, e.Value.height);
        }
    }
}
