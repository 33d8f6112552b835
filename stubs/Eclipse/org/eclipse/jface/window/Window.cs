// Stand-in for org.eclipse.jface.window.Window (JFace): a top-level window: makes its shell and contents, opens them and keeps a return code. No real UI: open() dispatches what is pending (and what a browser in it loads) and returns the code set so far (OK unless the code set another)
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.jface.window
{
    public abstract class Window : java.lang.Object, IShellProvider
    {
        public const int OK = 0;
        public const int CANCEL = 1;

        private static Image[] defaultImages = new Image[0];

        private IShellProvider parentShell;
        private Shell shell;
        private Control contents;
        private int returnCode = OK;
        private bool block;
        private int shellStyle = SWT.SHELL_TRIM;

        protected Window(Shell parentShell) : this(new SameShellProvider(parentShell)) { }

        protected Window(IShellProvider shellProvider) { parentShell = shellProvider; }

        public static void setDefaultImage(Image image) { defaultImages = image == null ? new Image[0] : new[] { image }; }

        public static Image getDefaultImage() => defaultImages.Length > 0 ? defaultImages[0] : null;

        public static Image[] getDefaultImages() => (Image[])defaultImages.Clone();

        public virtual bool close()
        {
            if (shell == null || shell.isDisposed()) return true;
            shell.dispose();
            shell = null;
            contents = null;
            return true;
        }

        public virtual void create()
        {
            shell = createShell();
            contents = createContents(shell);
            initializeBounds();
        }

        protected internal virtual Shell createShell()
        {
            Shell newShell = new Shell(getParentShell(), getShellStyle());
            newShell.setData(this);
            newShell.addShellListener(new CloseListener(this));
            configureShell(newShell);
            return newShell;
        }

        private sealed class CloseListener : ShellAdapter
        {
            private readonly Window owner;
            internal CloseListener(Window owner) { this.owner = owner; }
            public override void shellClosed(ShellEvent e)
            {
                e.doit = false;
                owner.handleShellCloseEvent();
            }
        }

        protected internal virtual void configureShell(Shell newShell)
        {
            if (defaultImages.Length > 0) newShell.setImages(defaultImages);
            newShell.setLayout(getLayout());
        }

        protected internal virtual Layout getLayout()
        {
            GridLayout layout = new GridLayout();
            layout.marginHeight = 0;
            layout.marginWidth = 0;
            return layout;
        }

        protected internal virtual Control createContents(Composite parent) => new Composite(parent, SWT.NONE);

        protected internal virtual Control getContents() => contents;

        protected internal virtual void initializeBounds()
        {
            Point size = getInitialSize();
            Point location = getInitialLocation(size);
            shell.setBounds(location.x, location.y, size.x, size.y);
        }

        protected internal virtual Point getInitialSize() => shell.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);

        /// <summary>Centres the window on its parent (or on the primary monitor).</summary>
        protected internal virtual Point getInitialLocation(Point initialSize)
        {
            Composite parent = shell.getParent();
            Rectangle area = parent != null ? parent.getBounds() : shell.getDisplay().getPrimaryMonitor().getClientArea();
            return new Point(area.x + (area.width - initialSize.x) / 2, area.y + global::System.Math.Max(0, (area.height - initialSize.y) / 3));
        }

        protected internal virtual void constrainShellSize() { }

        protected internal virtual void handleShellCloseEvent()
        {
            setReturnCode(CANCEL);
            close();
        }

        /// <summary>Creates the window if needed and opens it. When it blocks, the events already queued are dispatched, and
        /// those to come while a browser in it loads a page (what it loads may close it), before the window, unless they
        /// closed it, is closed (nobody is there to wait for), as a modal loop would end (a window closes once).</summary>
        public virtual int open()
        {
            if (shell == null || shell.isDisposed())
            {
                shell = null;
                create();
            }
            constrainShellSize();
            shell.open();
            if (block)
            {
                Display display = shell.getDisplay();
                while (shell != null && !shell.isDisposed() && (display.readAndDispatch() || org.eclipse.swt.browser.Browser.loading(shell) && display.sleep())) { }
                if (shell != null && !shell.isDisposed()) close();
            }
            return returnCode;
        }

        public virtual Shell getShell() => shell;

        protected internal virtual Shell getParentShell()
        {
            Shell parent = parentShell?.getShell();
            return parent != null && parent.isDisposed() ? null : parent;
        }

        public virtual int getReturnCode() => returnCode;

        protected internal virtual void setReturnCode(int code) { returnCode = code; }

        public virtual void setBlockOnOpen(bool shouldBlock) { block = shouldBlock; }

        protected virtual int getShellStyle() => shellStyle;

        protected internal virtual void setShellStyle(int newShellStyle) { shellStyle = newShellStyle; }
    }
}
