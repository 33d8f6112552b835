// Stand-in for org.eclipse.swt.widgets.Composite (a control holding child controls placed by a Layout).
using System.Collections.Generic;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Composite : Scrollable
    {
        internal readonly List<Control> children = new List<Control>();
        private Layout layoutManager;
        private int backgroundMode, layoutCount;
        private Control[] tabList;

        protected internal Composite() { }

        public Composite(Composite parent, int style) : base(parent, style) { }

        internal void addChild(Control child)
        {
            if (!children.Contains(child)) children.Add(child);
        }

        internal void removeChild(Control child) => children.Remove(child);

        internal void moveChild(Control child, Control other, bool above)
        {
            children.Remove(child);
            int i = other == null ? -1 : children.IndexOf(other);
            if (i < 0) i = above ? 0 : children.Count;
            else if (!above) i++;
            children.Insert(i, child);
        }

        /// <summary>The child controls, first created first (shells and other top-level windows excluded).</summary>
        public virtual Control[] getChildren()
        {
            checkWidget();
            return children.FindAll(c => !(c is Shell)).ToArray();
        }

        public virtual Layout getLayout() { checkWidget(); return layoutManager; }

        public virtual void setLayout(Layout layout) { checkWidget(); layoutManager = layout; }

        public virtual void setLayoutDeferred(bool defer)
        {
            checkWidget();
            if (defer) layoutCount++;
            else if (layoutCount > 0 && --layoutCount == 0) layout(true, true);
        }

        public virtual bool isLayoutDeferred()
        {
            checkWidget();
            return layoutCount > 0 || (parent != null && parent.isLayoutDeferred());
        }

        public virtual void layout() => layout(true);

        public virtual void layout(bool changed) => layout(changed, false);

        public virtual void layout(bool changed, bool all)
        {
            checkWidget();
            if (isLayoutDeferred()) return;
            layoutManager?.layout(this, changed);
            if (all)
                foreach (var c in children.ToArray())
                    if (c is Composite cc && !(c is Shell) && !c.isDisposed()) cc.layout(changed, true);
        }

        public virtual void layout(Control[] changed) => layout(changed, SWT.NONE);

        public virtual void layout(Control[] changed, int flags)
        {
            checkWidget();
            if (changed == null) { layout(true, (flags & SWT.ALL) != 0); return; }
            var dirty = new List<Composite>();
            foreach (var c in changed)
            {
                if (c == null || c.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
                for (var p = c.parent; p != null; p = p.parent)
                {
                    if (!dirty.Contains(p)) dirty.Add(p);
                    if (p == this) break;
                }
            }
            for (int i = dirty.Count - 1; i >= 0; i--) dirty[i].layout(true, false);
        }

        public virtual int getBackgroundMode() { checkWidget(); return backgroundMode; }
        public virtual void setBackgroundMode(int mode) { checkWidget(); backgroundMode = mode; }

        public virtual Control[] getTabList()
        {
            checkWidget();
            return tabList != null ? System.Array.FindAll(tabList, c => !c.isDisposed()) : getChildren();
        }

        public virtual void setTabList(Control[] tabList)
        {
            checkWidget();
            this.tabList = tabList == null ? null : (Control[])tabList.Clone();
        }

        public override bool setFocus()
        {
            checkWidget();
            foreach (var c in children.ToArray())
                if (!(c is Shell) && c.getVisible() && c.setFocus()) return true;
            return base.setFocus();
        }

        public override Point computeSize(int wHint, int hHint, bool changed)
        {
            checkWidget();
            Point size;
            if (layoutManager != null && (wHint == SWT.DEFAULT || hHint == SWT.DEFAULT))
                size = layoutManager.computeSize(this, wHint, hHint, changed);
            else
            {
                size = minimumSize();
                if (size.x == 0) size.x = 64;
                if (size.y == 0) size.y = 64;
            }
            if (wHint != SWT.DEFAULT) size.x = wHint;
            if (hHint != SWT.DEFAULT) size.y = hHint;
            var trim = computeTrim(0, 0, size.x, size.y);
            return new Point(trim.width, trim.height);
        }

        private Point minimumSize()
        {
            int w = 0, h = 0;
            foreach (var c in children)
                if (!(c is Shell))
                {
                    w = System.Math.Max(w, c.x + c.width);
                    h = System.Math.Max(h, c.y + c.height);
                }
            return new Point(w, h);
        }

        internal override void resizedTo()
        {
            base.resizedTo();
            if (!isDisposed() && layoutManager != null) layout(false);
        }


        internal override void releaseChildren()
        {
            foreach (var c in children.ToArray())
                if (!c.isDisposed()) c.dispose();
            children.Clear();
        }
    }
}
