// Stand-in for org.eclipse.swt.widgets.CoolItem (a band of a CoolBar holding one control).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class CoolItem : Item
    {
        private readonly CoolBar parent;
        private Control control;
        private Point size = new Point(0, 0);

        public CoolItem(CoolBar parent, int style) : this(parent, style, -1) { }

        public CoolItem(CoolBar parent, int style, int index) : base(parent, style)
        {
            this.parent = parent;
            if (index == -1) parent.items.Add(this); else parent.items.Insert(index, this);
        }

        public virtual CoolBar getParent() { checkWidget(); return parent; }
        public virtual void setControl(Control control) { checkWidget(); this.control = control; }
        public virtual void setSize(int width, int height) { checkWidget(); size = new Point(System.Math.Max(0, width), System.Math.Max(0, height)); }
        public virtual void setSize(Point p) => setSize(p.x, p.y);
        public virtual Point computeSize(int wHint, int hHint) { checkWidget(); return new Point(wHint == SWT.DEFAULT ? 32 : wHint, hHint == SWT.DEFAULT ? 32 : hHint); }
        public virtual Rectangle getBounds() { checkWidget(); return new Rectangle(0, 0, size.x, size.y); }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseParent() => parent.items.Remove(this);
    }
}
