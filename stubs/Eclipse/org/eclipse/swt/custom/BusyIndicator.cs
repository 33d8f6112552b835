// Stand-in for org.eclipse.swt.custom.BusyIndicator (shows the wait cursor on a display's shells while a runnable runs).
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.swt.custom
{
    public class BusyIndicator : java.lang.Object
    {
        public static void showWhile(Display display, java.lang.Runnable runnable)
        {
            if (runnable == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (display == null) display = Display.getCurrent();
            if (display == null) { runnable.run(); return; }
            Shell[] shells = display.getShells();
            var saved = new Cursor[shells.Length];
            Cursor wait = display.getSystemCursor(SWT.CURSOR_WAIT);
            for (int i = 0; i < shells.Length; i++)
            {
                saved[i] = shells[i].getCursor();
                shells[i].setCursor(wait);
            }
            try
            {
                runnable.run();
            }
            finally
            {
                for (int i = 0; i < shells.Length; i++)
                    if (!shells[i].isDisposed()) shells[i].setCursor(saved[i]);
            }
        }
    }
}
