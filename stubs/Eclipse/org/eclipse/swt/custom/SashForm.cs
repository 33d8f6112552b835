// Stand-in for org.eclipse.swt.custom.SashForm (children side by side, sized by weights).
using System.Collections.Generic;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class SashForm : Composite
    {
        private int sashWidth = 3, orientation;
        private Control maxControl;
        private readonly Dictionary<Control, long> weights = new Dictionary<Control, long>();

        public SashForm(Composite parent, int style) : base(parent, style & ~(SWT.HORIZONTAL | SWT.VERTICAL))
        {
            orientation = (style & SWT.VERTICAL) != 0 ? SWT.VERTICAL : SWT.HORIZONTAL;
            base.setLayout(new SashFormLayout());
        }

        private Control[] controls() => System.Array.FindAll(getChildren(), c => !(c is Sash) && c.getVisible());

        private long weightOf(Control c) => weights.TryGetValue(c, out var w) ? w : 200;

        /// <summary>Gives each visible child its share of the area (the maximized control gets all of it).</summary>
        private sealed class SashFormLayout : Layout
        {
            protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
            {
                var sf = (SashForm)composite;
                bool vertical = sf.orientation == SWT.VERTICAL;
                int w = 0, h = 0;
                var cs = sf.controls();
                foreach (var c in cs)
                {
                    var s = c.computeSize(wHint, hHint, flushCache);
                    if (vertical) { w = System.Math.Max(w, s.x); h += s.y; } else { h = System.Math.Max(h, s.y); w += s.x; }
                }
                int gaps = System.Math.Max(0, cs.Length - 1) * sf.sashWidth;
                if (vertical) h += gaps; else w += gaps;
                return new Point(wHint != SWT.DEFAULT ? wHint : w, hHint != SWT.DEFAULT ? hHint : h);
            }

            protected internal override void layout(Composite composite, bool flushCache)
            {
                var sf = (SashForm)composite;
                var area = sf.getClientArea();
                if (sf.maxControl != null && !sf.maxControl.isDisposed())
                {
                    foreach (var c in sf.getChildren()) if (c != sf.maxControl) c.setBounds(-200, -200, 0, 0);
                    sf.maxControl.setBounds(area);
                    return;
                }
                var cs = sf.controls();
                if (cs.Length == 0) return;
                long total = 0;
                foreach (var c in cs) total += sf.weightOf(c);
                bool vertical = sf.orientation == SWT.VERTICAL;
                int extent = (vertical ? area.height : area.width) - (cs.Length - 1) * sf.sashWidth, pos = vertical ? area.y : area.x;
                for (int i = 0; i < cs.Length; i++)
                {
                    int size = i == cs.Length - 1 ? (vertical ? area.y + area.height : area.x + area.width) - pos
                        : (int)(total == 0 ? 0 : sf.weightOf(cs[i]) * extent / total);
                    size = System.Math.Max(0, size);
                    if (vertical) cs[i].setBounds(area.x, pos, area.width, size);
                    else cs[i].setBounds(pos, area.y, size, area.height);
                    pos += size + sf.sashWidth;
                }
            }
        }

        public override void setLayout(Layout layout) { checkWidget(); }

        public virtual void setMaximizedControl(Control control)
        {
            checkWidget();
            maxControl = control;
            layout(false);
        }

        public virtual void setWeights(params int[] weights)
        {
            checkWidget();
            var cs = System.Array.FindAll(getChildren(), c => !(c is Sash));
            if (weights == null || weights.Length != cs.Length) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            for (int i = 0; i < cs.Length; i++) this.weights[cs[i]] = System.Math.Max(0, weights[i]);
            layout(false);
        }
    }
}
