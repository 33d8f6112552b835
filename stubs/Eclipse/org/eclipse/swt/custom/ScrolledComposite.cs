// Stand-in for org.eclipse.swt.custom.ScrolledComposite (shows one content control, scrolled by its origin).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class ScrolledComposite : Composite
    {
        private Control content;
        private bool expandHorizontal, expandVertical, alwaysShowScroll;
        private int minWidth, minHeight;

        public ScrolledComposite(Composite parent, int style) : base(parent, style)
        {
            base.setLayout(new ScrolledCompositeLayout());
        }

        /// <summary>Sizes the content (expanded to the client area if asked, not below the minimum) and keeps it at the origin.</summary>
        private sealed class ScrolledCompositeLayout : Layout
        {
            protected internal override Point computeSize(Composite composite, int wHint, int hHint, bool flushCache)
            {
                var sc = (ScrolledComposite)composite;
                if (sc.content == null) return new Point(64, 64);
                var s = sc.content.computeSize(wHint, hHint, flushCache);
                return new Point(System.Math.Max(s.x, sc.minWidth), System.Math.Max(s.y, sc.minHeight));
            }

            protected internal override void layout(Composite composite, bool flushCache)
            {
                var sc = (ScrolledComposite)composite;
                if (sc.content == null || sc.content.isDisposed()) return;
                var area = sc.getClientArea();
                var loc = sc.content.getLocation();
                var size = sc.content.getSize();
                int w = sc.expandHorizontal ? System.Math.Max(sc.minWidth, area.width) : size.x;
                int h = sc.expandVertical ? System.Math.Max(sc.minHeight, area.height) : size.y;
                int x = System.Math.Min(0, System.Math.Max(loc.x, area.width - w)), y = System.Math.Min(0, System.Math.Max(loc.y, area.height - h));
                sc.content.setBounds(x, y, w, h);
                var hBar = sc.getHorizontalBar();
                if (hBar != null) { hBar.setMaximum(w); hBar.setThumb(System.Math.Min(w, System.Math.Max(1, area.width))); hBar.setSelection(-x); }
                var vBar = sc.getVerticalBar();
                if (vBar != null) { vBar.setMaximum(h); vBar.setThumb(System.Math.Min(h, System.Math.Max(1, area.height))); vBar.setSelection(-y); }
            }
        }

        public virtual Control getContent() { checkWidget(); return content; }

        public virtual void setContent(Control content)
        {
            checkWidget();
            if (this.content != null && !this.content.isDisposed()) this.content.setBounds(new Rectangle(-200, -200, 0, 0));
            this.content = content;
            if (content != null)
            {
                content.setLocation(0, 0);
                layout(false);
            }
        }

        public override void setLayout(Layout layout) { checkWidget(); }

        public virtual void setExpandHorizontal(bool expand) { checkWidget(); expandHorizontal = expand; layout(false); }
        public virtual void setExpandVertical(bool expand) { checkWidget(); expandVertical = expand; layout(false); }
        public virtual void setAlwaysShowScrollBars(bool show) { checkWidget(); alwaysShowScroll = show; }
        public virtual void setMinWidth(int width) => setMinSize(width, minHeight);
        public virtual int getMinHeight() { checkWidget(); return minHeight; }
        public virtual void setMinHeight(int height) => setMinSize(minWidth, height);

        public virtual void setMinSize(Point size)
        {
            if (size == null) setMinSize(0, 0);
            else setMinSize(size.x, size.y);
        }

        public virtual void setMinSize(int width, int height)
        {
            checkWidget();
            minWidth = System.Math.Max(0, width);
            minHeight = System.Math.Max(0, height);
            layout(false);
        }

        public virtual Point getOrigin()
        {
            checkWidget();
            if (content == null) return new Point(0, 0);
            var l = content.getLocation();
            return new Point(-l.x, -l.y);
        }

        public virtual void setOrigin(Point origin) => setOrigin(origin.x, origin.y);

        public virtual void setOrigin(int x, int y)
        {
            checkWidget();
            if (content == null) return;
            var area = getClientArea();
            var size = content.getSize();
            x = System.Math.Max(0, System.Math.Min(x, size.x - area.width));
            y = System.Math.Max(0, System.Math.Min(y, size.y - area.height));
            content.setLocation(-x, -y);
        }

        public virtual void showControl(Control control)
        {
            checkWidget();
            if (control == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (content == null || !control.isDescendantOf(content)) return;
            var p = getDisplay().map(control.getParent(), content, control.getLocation());
            var area = getClientArea();
            var origin = getOrigin();
            if (p.x < origin.x || p.x > origin.x + area.width || p.y < origin.y || p.y > origin.y + area.height) setOrigin(p);
        }
    }
}
