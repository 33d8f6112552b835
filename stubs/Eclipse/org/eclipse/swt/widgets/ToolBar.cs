// Stand-in for org.eclipse.swt.widgets.ToolBar (a row of ToolItems laid out left to right).
using System.Collections.Generic;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ToolBar : Composite
    {
        internal readonly List<ToolItem> items = new List<ToolItem>();

        public ToolBar(Composite parent, int style)
            : base(parent, (style & SWT.VERTICAL) != 0 ? style & ~SWT.HORIZONTAL : style | SWT.HORIZONTAL) { }

        public virtual ToolItem[] getItems() { checkWidget(); return items.ToArray(); }

        /// <summary>Bounds of the item: items sit one after another in the bar's direction.</summary>
        internal Rectangle itemBounds(ToolItem item)
        {
            int pos = 0;
            bool vertical = (style & SWT.VERTICAL) != 0;
            foreach (var i in items)
            {
                var s = i.itemSize();
                if (i == item) return vertical ? new Rectangle(0, pos, s.x, s.y) : new Rectangle(pos, 0, s.x, s.y);
                pos += vertical ? s.y : s.x;
            }
            return new Rectangle(0, 0, 0, 0);
        }

        internal override Point preferredSize(int wHint, int hHint)
        {
            int w = 0, h = 0;
            bool vertical = (style & SWT.VERTICAL) != 0;
            foreach (var i in items)
            {
                var s = i.itemSize();
                if (vertical) { h += s.y; w = System.Math.Max(w, s.x); }
                else { w += s.x; h = System.Math.Max(h, s.y); }
            }
            return new Point(System.Math.Max(w, 24), System.Math.Max(h, 22));
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            var p = preferredSize(wHint, hHint);
            int b = getBorderWidth() * 2;
            return new Point((wHint != SWT.DEFAULT ? wHint : p.x) + b, (hHint != SWT.DEFAULT ? hHint : p.y) + b);
        }

        internal override void releaseChildren()
        {
            foreach (var i in items.ToArray()) if (!i.isDisposed()) i.dispose();
            base.releaseChildren();
        }
    }
}
