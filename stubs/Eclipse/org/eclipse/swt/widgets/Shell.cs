// Stand-in for org.eclipse.swt.widgets.Shell (a top-level window: open/close/activate, shell events).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Shell : Decorations
    {
        private Point minimumSize = new Point(0, 0);

        public Shell() : this((Display)null) { }
        public Shell(int style) : this((Display)null, style) { }
        public Shell(Display display) : this(display, SWT.SHELL_TRIM) { }
        public Shell(Display display, int style) : this(display, null, style) { }
        public Shell(Shell parent, int style) : this(parent?.display, parent, style)
        {
        }

        private Shell(Display display, Shell parent, int style)
        {
            checkSubclass();
            if (parent != null && parent.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.display = display ?? Display.getCurrent() ?? Display.getDefault();
            this.display.checkDevice();
            this.style = style;
            this.parent = parent;
            visible = false;
            createHandle();
            this.display.addShell(this);
            parent?.addChild(this);
        }

        public override Shell getShell() { checkWidget(); return this; }

        public override bool isVisible() { checkWidget(); return visible; }

        public override bool isEnabled() { checkWidget(); return getEnabled(); }

        public virtual void open()
        {
            checkWidget();
            setVisible(true);
            setActive();
            if (isDisposed()) return;
            var focus = display.focusControl;
            if (focus == null || focus.isDisposed() || focus.getShell() != this) setFocus();
        }

        public virtual void close()
        {
            checkWidget();
            var e = new Event();
            sendEvent(SWT.Close, e);
            if (e.doit && !isDisposed()) dispose();
        }

        public virtual void setActive()
        {
            checkWidget();
            if (visible) display.setActiveShell(this);
        }

        public override void setVisible(bool visible)
        {
            checkWidget();
            if (this.visible == visible) return;
            base.setVisible(visible);
            if (!visible && display.activeShell == this) display.setActiveShell(null);
        }

        public virtual void setMinimumSize(int width, int height)
        {
            checkWidget();
            minimumSize = new Point(System.Math.Max(0, width), System.Math.Max(0, height));
            var size = getSize();
            if (size.x < minimumSize.x || size.y < minimumSize.y)
                setSize(System.Math.Max(size.x, minimumSize.x), System.Math.Max(size.y, minimumSize.y));
        }

        public virtual void addShellListener(ShellListener l) =>
            addTypedListener(l, SWT.Close, SWT.Iconify, SWT.Deiconify, SWT.Activate, SWT.Deactivate);
        public virtual void removeShellListener(ShellListener l) =>
            removeTypedListener(l, SWT.Close, SWT.Iconify, SWT.Deiconify, SWT.Activate, SWT.Deactivate);

        protected internal override void releaseWidget()
        {
            if (display.activeShell == this) display.activeShell = null;
            display.removeShell(this);
            base.releaseWidget();
        }
    }
}
