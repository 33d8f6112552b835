// Stand-in for org.eclipse.swt.widgets.ToolTip (balloon tooltip: keeps text, message, location and visibility).
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class ToolTip : Widget
    {
        private readonly Shell parent;
        private string text = "", message = "";
        private bool visible, autoHide = true;
        private int x, y;

        public ToolTip(Shell parent, int style)
            : base(parent, checkBits(style, SWT.ICON_ERROR, SWT.ICON_INFORMATION, SWT.ICON_WARNING, 0, 0, 0))
        {
            this.parent = parent;
        }

        public virtual void setText(string text) { checkWidget(); this.text = text ?? throw new java.lang.IllegalArgumentException(); }
        public virtual void setMessage(string message) { checkWidget(); this.message = message ?? throw new java.lang.IllegalArgumentException(); }
        public virtual void setAutoHide(bool autoHide) { checkWidget(); this.autoHide = autoHide; }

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
    }
}
