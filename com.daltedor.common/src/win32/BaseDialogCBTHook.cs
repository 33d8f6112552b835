/*
 * Installs a Windows CBT hook for the current thread through an SWT native callback and tells
 * subclasses when a captioned, dialog-like window is created or destroyed. The constructor stores
 * the display and installs the hook. getMsgProc filters each notification with isHandled, calls
 * onCreateDialog or onDestroyDialog, and always passes the event on with CallNextHookEx. dispose
 * unhooks and releases the callback, and is queued to run when the display is disposed.
 */
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using java.lang;

namespace com.daltedor.common.win32
{
    public abstract class BaseDialogCBTHook : Object
    {
        protected internal Display _display;
        long _windowsHook;
        Callback _callback;

        protected internal virtual void dispose()
        {
            // Both fields are reset, so a second call skips the native release calls.
            if (_windowsHook != 0)
            {
                OS.UnhookWindowsHookEx(_windowsHook);
            }
            _windowsHook = 0;
            if (_callback != null)
            {
                _callback.dispose();
            }
            _callback = null;
        }

        void initMsgHook()
        {
            _callback = new Callback(this, "getMsgProc", 3);
            // An address of zero means no native entry point could be bound to getMsgProc.
            if (_callback.getAddress() == 0)
            {
                SWT.error(3);
            }
            int wThreadId = OS.GetCurrentThreadId();
            // The CBT hook is scoped to the current thread, so only windows created on this
            // UI thread are seen.
            _windowsHook = OS.SetWindowsHookEx(OS.WH_CBT, _callback.getAddress(), 0, wThreadId);
            // On failure the dispose runnable is never registered, and _windowsHook stays zero.
            if (_windowsHook == 0)
            {
                _callback.dispose();
                return;
            }

            _display.disposeExec(new DisposeRunnable(this));
        }

        private bool isHandled(long wParam)
        {
            int dwStyle = OS.GetWindowLong(wParam, OS.GWL_STYLE);
            // Windows without a caption are never reported.
            if ((dwStyle & OS.WS_CAPTION) == 0) return false;
            TCHAR lpszClassName = new TCHAR(0, 128);
            OS.GetClassName(wParam, lpszClassName, lpszClassName.length());
            string wClassName = lpszClassName.toString(0, lpszClassName.strlen());
            int ExStyle = OS.GetWindowLong(wParam, OS.GWL_EXSTYLE);
            // A window passes if it has WS_EX_DLGMODALFRAME (bit 1) or the standard dialog class
            // "#32770", so a captioned "#32770" window passes without that bit.
            if ((ExStyle & 1) == 0 && !"#32770".Equals(wClassName)) 
                return false;
            return true;
        }

        public BaseDialogCBTHook(Display display)
        {
            _display = display;
            initMsgHook();
        }

        long getMsgProc(long code, long wParam, long lParam)
        {
            // Code 3 is HCBT_CREATEWND and 4 is HCBT_DESTROYWND, and for both wParam is the window
            // handle.
            if (code == 3 && isHandled(wParam))
            {
                onCreateDialog(new ExtLONG(wParam));
            }
            else if (code == 4 && isHandled(wParam))
            {
                onDestroyDialog(new ExtLONG(wParam));
            }
            return OS.CallNextHookEx(_windowsHook, (int)code, wParam, lParam);
        }

        protected internal abstract void onCreateDialog(LONG hdlg);
        protected internal abstract void onDestroyDialog(LONG hdlg);
       
        internal class DisposeRunnable : Object, Runnable
        {
            internal BaseDialogCBTHook owner;
            internal DisposeRunnable(BaseDialogCBTHook hook)
            {
                owner = hook;
            }

            public virtual void run()
            {
                owner.dispose();
            }
        }
    }
}
