// Stand-in for org.eclipse.swt.widgets.TrayItem (a tray icon with tooltip and menu events).
using org.eclipse.swt.events;

namespace org.eclipse.swt.widgets
{
    public class TrayItem : Item
    {
        private readonly Tray parent;
        private string toolTipText;

        public TrayItem(Tray parent, int style) : base(parent, style)
        {
            this.parent = parent;
            parent.items.Add(this);
        }

        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);

        internal override void releaseParent() => parent.items.Remove(this);
    }
}
