// Stand-in for org.eclipse.swt.widgets.TrayItem (a tray icon with tooltip and menu events).
using org.eclipse.swt.events;

namespace org.eclipse.swt.widgets
{
    public class TrayItem : Item
    {
        private readonly Tray parent;
        private string toolTipText;
        private bool visible = true, highlightImage;
        private ToolTip toolTip;

        public TrayItem(Tray parent, int style) : base(parent, style)
        {
            this.parent = parent;
            parent.items.Add(this);
        }

        public virtual Tray getParent() { checkWidget(); return parent; }
        public virtual string getToolTipText() { checkWidget(); return toolTipText; }
        public virtual void setToolTipText(string text) { checkWidget(); toolTipText = text; }
        public virtual ToolTip getToolTip() { checkWidget(); return toolTip; }
        public virtual void setToolTip(ToolTip toolTip) { checkWidget(); this.toolTip = toolTip; if (toolTip != null) toolTip.item = this; }
        public virtual bool getVisible() { checkWidget(); return visible; }
        public virtual void setVisible(bool visible)
        {
            checkWidget();
            if (this.visible == visible) return;
            this.visible = visible;
            sendEvent(visible ? SWT.Show : SWT.Hide);
        }
        public virtual void setHighlightImage(org.eclipse.swt.graphics.Image image) { checkWidget(); }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void addMenuDetectListener(MenuDetectListener l) => addTypedListener(l, SWT.MenuDetect);
        public virtual void removeMenuDetectListener(MenuDetectListener l) => removeTypedListener(l, SWT.MenuDetect);

        internal override void releaseParent() => parent.items.Remove(this);
    }
}
