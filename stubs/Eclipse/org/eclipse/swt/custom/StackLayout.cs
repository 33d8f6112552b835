// Stand-in for org.eclipse.swt.custom.StackLayout (all children fill the area; only the top control is visible).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class StackLayout : Layout
    {
        public int marginWidth, marginHeight;
        public Control topControl;

        protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
        {
            int w = 0, h = 0;
            foreach (var c in composite.getChildren())
            {
                var s = c.computeSize(wHint, hHint, flushCache);
                w = System.Math.Max(w, s.x);
                h = System.Math.Max(h, s.y);
            }
            w += 2 * marginWidth;
            h += 2 * marginHeight;
            return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
        }

        protected internal override void layout(Composite composite, bool flushCache)
        {
            var r = composite.getClientArea();
            r.x += marginWidth; r.y += marginHeight; r.width -= 2 * marginWidth; r.height -= 2 * marginHeight;
            foreach (var c in composite.getChildren())
            {
                c.setBounds(r);
                c.setVisible(c == topControl);
            }
        }

        public override string toString() => "StackLayout {topControl=" + topControl + "}";
    }
}
