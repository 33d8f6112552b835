// Stand-in for org.eclipse.swt.widgets.Shell (a top-level window: open/close/activate, shell events).
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;

namespace org.eclipse.swt.widgets
{
    public class Shell : Decorations
    {
        private Point minimumSize = new Point(0, 0);
        private int alpha = 255, imeInputMode;
        private bool fullScreen, modified;

        public Shell() : this((Display)null) { }
        public Shell(int style) : this((Display)null, style) { }
        public Shell(Display display) : this(display, SWT.SHELL_TRIM) { }
        public Shell(Display display, int style) : this(display, null, style) { }
        public Shell(Shell parent) : this(parent, SWT.DIALOG_TRIM) { }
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

        /// <summary>Wraps a native window handle as a shell (SWT's platform entry point).</summary>
        public static Shell win32_new(Display display, long handle)
        {
            var shell = new Shell(display, null, SWT.NO_TRIM);
            shell.handle = handle;
            return shell;
        }

        public static Shell internal_new(Display display, long handle) => win32_new(display, handle);

        public override Shell getShell() { checkWidget(); return this; }

        public virtual Shell[] getShells()
        {
            checkWidget();
            return display.childShells(this);
        }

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

        public virtual void forceActive() => setActive();

        public override void setVisible(bool visible)
        {
            checkWidget();
            if (this.visible == visible) return;
            base.setVisible(visible);
            if (!visible && display.activeShell == this) display.setActiveShell(null);
        }

        public virtual Point getMinimumSize() { checkWidget(); return new Point(minimumSize.x, minimumSize.y); }
        public virtual void setMinimumSize(int width, int height)
        {
            checkWidget();
            minimumSize = new Point(System.Math.Max(0, width), System.Math.Max(0, height));
            var size = getSize();
            if (size.x < minimumSize.x || size.y < minimumSize.y)
                setSize(System.Math.Max(size.x, minimumSize.x), System.Math.Max(size.y, minimumSize.y));
        }
        public virtual void setMinimumSize(Point size)
        {
            if (size == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            setMinimumSize(size.x, size.y);
        }

        public virtual int getAlpha() { checkWidget(); return alpha; }
        public virtual void setAlpha(int alpha) { checkWidget(); this.alpha = alpha & 0xFF; }
        public virtual bool getFullScreen() { checkWidget(); return fullScreen; }
        public virtual void setFullScreen(bool fullScreen) { checkWidget(); this.fullScreen = fullScreen; }
        public virtual bool getModified() { checkWidget(); return modified; }
        public virtual void setModified(bool modified) { checkWidget(); this.modified = modified; }
        public virtual int getImeInputMode() { checkWidget(); return imeInputMode; }
        public virtual void setImeInputMode(int mode) { checkWidget(); imeInputMode = mode; }
        public virtual ToolBar getToolBar() { checkWidget(); return null; }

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
