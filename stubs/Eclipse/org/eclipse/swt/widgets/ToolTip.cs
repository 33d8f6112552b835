// Stand-in for org.eclipse.swt.widgets.ToolTip (balloon tooltip: keeps text, message, location and visibility).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ToolTip : Widget
    {
        private readonly Shell parent;
        internal TrayItem item;
        private string text = "", message = "";
        private bool visible, autoHide = true;
        private int x, y;

        public ToolTip(Shell parent, int style)
            : base(parent, checkBits(style, SWT.ICON_ERROR, SWT.ICON_INFORMATION, SWT.ICON_WARNING, 0, 0, 0))
        {
            this.parent = parent;
        }

        public virtual Shell getParent() { checkWidget(); return parent; }
        public virtual string getText() { checkWidget(); return text; }
        public virtual void setText(string text) { checkWidget(); this.text = text ?? throw new java.lang.IllegalArgumentException(); }
        public virtual string getMessage() { checkWidget(); return message; }
        public virtual void setMessage(string message) { checkWidget(); this.message = message ?? throw new java.lang.IllegalArgumentException(); }
        public virtual bool getAutoHide() { checkWidget(); return autoHide; }
        public virtual void setAutoHide(bool autoHide) { checkWidget(); this.autoHide = autoHide; }
        public virtual bool getVisible() { checkWidget(); return visible; }
        public virtual bool isVisible() { checkWidget(); return visible; }

        public virtual void setVisible(bool visible)
        {
            checkWidget();
            if (this.visible == visible) return;
            this.visible = visible;
            sendEvent(visible ? SWT.Show : SWT.Hide);
        }

        public virtual void setLocation(int x, int y) { checkWidget(); this.x = x; this.y = y; }
        public virtual void setLocation(Point location)
        {
            if (location == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setLocation(location.x, location.y);
        }

        public virtual void addSelectionListener(SelectionListener l) => addTypedListener(l, SWT.Selection, SWT.DefaultSelection);
        public virtual void removeSelectionListener(SelectionListener l) => removeTypedListener(l, SWT.Selection, SWT.DefaultSelection);
    }
}
