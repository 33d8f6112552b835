using com.daltedor.common.ui.widgets;
using org.eclipse.core.runtime;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.swt.@internal.win32;

namespace com.daltedor.common
{
    public partial class JUIUtil
    {
        private const string CssClassKey = "org.eclipse.e4.ui.css.CssClassName";

        private static ikvm.@internal.CallerID _callerID;

        private sealed class CallerIdImpl : ikvm.@internal.CallerID
        {
        }

        static JUIUtil()
        {
            Log = java.util.logging.Logger.getLogger("com.daltedor.common.JUIUtil");
            _internalFlag = System.IntPtr.Size == 4;
            string ok = IDialogConstants.OK_LABEL;
            string cancel = IDialogConstants.CANCEL_LABEL;
            string skip = IDialogConstants.SKIP_LABEL;
            string yes = IDialogConstants.YES_LABEL;
            string no = IDialogConstants.NO_LABEL;
            string yesToAll = IDialogConstants.YES_TO_ALL_LABEL;
            string okToAll = CommonMessages.OkToAll;
            // The orders follow the YesToAll/Yes/No/Cancel constants and the properties in JUIUtil.LabelsAndRunnables.cs.
            _yesNoLabels = new string[] { yes, no };
            _buttonLabels2 = new string[] { yesToAll, yes, no };
            _buttonLabels3 = new string[] { yesToAll, yes, no, cancel };
            _yesNoCancelLabels = new string[] { yes, no, cancel };
            _buttonLabels5 = new string[] { ok };
            _buttonLabels6 = new string[] { ok, cancel };
            _buttonLabels7 = new string[] { ok, okToAll, cancel };
            _buttonLabels8 = new string[] { ok, skip };
            _buttonLabels9 = new string[] { ok, skip, cancel };
            _buttonLabels10 = new string[] { ok, okToAll, skip, cancel };
            _continueBackCancelLabels = new string[] { CommonMessages.Continue, IDialogConstants.BACK_LABEL, cancel };
            _skipAllSkipCancelLabels = new string[] { CommonMessages.SkipAll, skip, cancel };
            _continueCancelLabels = new string[] { CommonMessages.Continue, cancel };
            _sendCancelLabels = new string[] { CommonMessages.Send, cancel };
            _activeContexts = new java.util.HashMap();
            _fontCache = new java.util.HashMap();
            _scaleFactorLock = new object();
            if (JPlatformUtil.isWindows())
            {
                SPIN_EMBEDDED_PROPERTY = OS.GlobalAddAtom(new TCHAR(0, "SPIN_EMBEDDED_PROPERTY", true));
                OutlookModalAtom = OS.GlobalAddAtom(new TCHAR(0, "OutlookModalAtom", true));
            }
        }

        /// <summary>Sets the CSS class of the widget (and, with recursive, of all the controls inside it).</summary>
        public static void setCssClassName(Widget w, string cssClass, bool recursive)
        {
            if (w == null || w.isDisposed())
            {
                return;
            }
            w.setData(CssClassKey, cssClass);
            if (recursive && w is Composite)
            {
                foreach (Control child in ((Composite)w).getChildren())
                {
                    setCssClassName(child, cssClass, true);
                }
            }
        }

        // ---- message boxes ----------------------------------------------------------------------------------------

        public static void openErrorMessageBox(string title, string message, Shell parent)
        {
            showMessageDialog(parent, title, null, message, MessageDialog.ERROR, _buttonLabels5, null, 0, 0);
        }

        public static void openWarningMessageBox(string title, string message, Shell parent)
        {
            showMessageDialog(parent, title, null, message, MessageDialog.WARNING, _buttonLabels5, null, 0, 0);
        }

        public static void openInformationMessageBox(string title, string message, Shell parent)
        {
            showMessageDialog(parent, title, null, message, MessageDialog.INFORMATION, _buttonLabels5, null, 0, 0);
        }

        /// <summary>Like openQuestionMessageBox with the question icon: SWT.YES, SWT.NO or SWT.CANCEL.</summary>
        public static int openQuestionMessageBox(string title, string message, Shell parent)
        {
            return openQuestionMessageBox(title, message, parent, false);
        }

        public static ImprovedMessageDialog getMsgDialog(string title, string text, int icon, string[] buttons, int defaultButton, Shell sh, int closeChoice)
        {
            return getMsgDialog(title, text, icon, buttons, null, defaultButton, sh, closeChoice);
        }

        /// <summary>A Yes/No dialog (Yes is button 0); closing it counts as No.</summary>
        public static ImprovedMessageDialog getYesNoMsgDialog(string title, string message, int icon, Shell parent)
        {
            return getYesNoMsgDialog(title, message, icon, parent, 1);
        }

        public static ImprovedMessageDialog getYesNoMsgDialog(string title, string message, int icon, Shell parent, int closeChoice)
        {
            return getMsgDialog(title, message, icon, _yesNoLabels, null, 0, parent, closeChoice);
        }

        public static InputDialog getInputDialog(string title, string message, Shell parent, string initialValue)
        {
            return new InputDialog(parent != null ? parent : getActiveShell(), title, message, initialValue, null);
        }

        /// <summary>Where a dialog of the given size is centred over the shell's parent (or the screen), kept on the screen.</summary>
        public static Point getCenterDialogLocation(Point dialogSize, Shell shell)
        {
            Display display = shell != null ? shell.getDisplay() : Display.getDefault();
            Rectangle screen = display.getPrimaryMonitor().getClientArea();
            Composite parent = shell != null ? shell.getParent() : null;
            Rectangle over = parent != null && !parent.isDisposed() ? parent.getShell().getBounds() : screen;
            int x = over.x + (over.width - dialogSize.x) / 2;
            int y = over.y + (over.height - dialogSize.y) / 2;
            x = System.Math.Max(screen.x, System.Math.Min(x, screen.x + screen.width - dialogSize.x));
            y = System.Math.Max(screen.y, System.Math.Min(y, screen.y + screen.height - dialogSize.y));
            return new Point(x, y);
        }

        // ---- colours and fonts ------------------------------------------------------------------------------------

        public static Color getAppBackground()
        {
            return getCSSColor("app-background-color", getSystemColor(SWT.COLOR_LIST_BACKGROUND));
        }

        public static Color getAppForeground()
        {
            return getCSSColor("app-foreground-color", getSystemColor(SWT.COLOR_LIST_FOREGROUND));
        }

        public static Color getDisabledBackground()
        {
            return getCSSColor("disabled-background-color", getSystemColor(SWT.COLOR_WIDGET_BACKGROUND));
        }

        /// <summary>The colour of grayed (secondary) text; the system gray-text colour unless the theme gives one.</summary>
        public static Color getGrayTextColor()
        {
            lock (ikvm.@internal.ClassLiteral<JUIUtil>.Value)
            {
                if (_grayTextColor == null || _grayTextColor.isDisposed())
                    _grayTextColor = getCSSColor("gray-text-color", JPlatformUtil.isWindows() ? getOSColor(SYS_GRAYTEXT) : getSystemColor(SWT.COLOR_WIDGET_NORMAL_SHADOW));
                return _grayTextColor;
            }
        }

        public static Control setBoldFont(Control c)
        {
            c.setFont(createBoldFont(c.getFont()));
            return c;
        }

        public static Control setItalicFont(Control c)
        {
            c.setFont(changeFont(c.getFont(), new FontItalicHandler()));
            return c;
        }

        /// <summary>The font without bold and italic.</summary>
        public static Font createRegularFont(Font font)
        {
            return changeFont(font, new FontRegularHandler());
        }

        /// <summary>The font made shift points larger (smaller when negative), style kept.</summary>
        public static Font resizeFont(Font font, int shift)
        {
            return changeFont(font, new FontChangeHandler(shift, false, false));
        }

        public static Control resizeFont(Control ctrl, int shift)
        {
            ctrl.setFont(resizeFont(ctrl.getFont(), shift));
            return ctrl;
        }

        // ---- controls ---------------------------------------------------------------------------------------------

        /// <summary>Runs the handler with the control's drawing switched off, so its changes paint once.</summary>
        public static void singleRedraw(Control c, IOnSingleRedraw handler)
        {
            if (c == null || c.isDisposed())
            {
                handler.onSetRedraw(c);
                return;
            }
            c.setRedraw(false);
            try
            {
                handler.onSetRedraw(c);
            }
            finally
            {
                if (!c.isDisposed())
                {
                    c.setRedraw(true);
                }
            }
        }

        /// <summary>A control kept out of setEnabledRecurse: its enabled state stays as it is set.</summary>
        public static void setStickyEnabled(Control c, bool sticky)
        {
            c.setData(StickyEnabledKey, sticky ? "true" : null);
        }

        /// <summary>Draws a frame around the control while it or a control inside it has the focus.</summary>
        public static void showFrameOnFocus(Control c)
        {
            showFrameOnFocus(c, null, null);
        }

        public static void showFrameOnFocus(Control c, Color focusColor, Color noFocusColor)
        {
            c.addPaintListener(new FocusFramePainter(c, focusColor, noFocusColor));
            c.addFocusListener(new FocusRedrawListener(c));
        }

        /// <summary>Shows or hides the control and leaves it out of its grid/row layout while hidden; returns whether it changed.</summary>
        public static bool setVisibleAndExclude(Control ctl, bool visible, bool layoutParent)
        {
            if (ctl == null || ctl.isDisposed())
            {
                return false;
            }
            object data = ctl.getLayoutData();
            bool changed = ctl.getVisible() != visible;
            if (data is GridData)
            {
                changed |= ((GridData)data).exclude == visible;
                ((GridData)data).exclude = !visible;
            }
            else if (data is RowData)
            {
                changed |= ((RowData)data).exclude == visible;
                ((RowData)data).exclude = !visible;
            }
            ctl.setVisible(visible);
            if (changed && layoutParent && ctl.getParent() != null)
            {
                ctl.getParent().layout(true);
            }
            return changed;
        }

        /// <summary>Lets the TAB key reach the control (or, with false, skip it).</summary>
        public static Control enableTabNavigation(Control c, bool enable)
        {
            if (JPlatformUtil.isWindows())
            {
                int bits = OS.GetWindowLong(c.handle, OS.GWL_STYLE);
                OS.SetWindowLong(c.handle, OS.GWL_STYLE, enable ? bits | OS.WS_TABSTOP : bits & ~OS.WS_TABSTOP);
            }
            if (enable)
            {
                c.addTraverseListener(new TabTraverseListener());
            }
            return c;
        }

        internal class TabTraverseListener : java.lang.Object, TraverseListener
        {
            public virtual void keyTraversed(TraverseEvent e)
            {
                if (e.detail == SWT.TRAVERSE_TAB_NEXT || e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
                {
                    e.doit = true;
                }
            }
        }

        // ---- jobs -------------------------------------------------------------------------------------------------

        /// <summary>Runs the job on this thread and rethrows here what it threw.</summary>
        public static void execJob(SecondJob job)
        {
            setupJobFromExec(job);
            job.run(new NullProgressMonitor());
            checkExceptions(job);
        }

        /// <summary>Waits until everything posted with asyncExec so far has run (dispatching events on the UI thread).</summary>
        public static void runAsyncExecs()
        {
            Display display = Display.getDefault();
            if (display == null || display.isDisposed())
            {
                return;
            }
            bool[] done = new bool[1];
            display.asyncExec(new DoneFlagRunnable(done));
            if (display.getThread() == java.lang.Thread.currentThread())
            {
                while (!done[0] && !display.isDisposed())
                {
                    if (!display.readAndDispatch())
                    {
                        display.sleep();
                    }
                }
                return;
            }
            lock (done)
            {
                while (!done[0])
                {
                    System.Threading.Monitor.Wait(done);
                }
            }
        }
    }
}
