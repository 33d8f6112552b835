/*
 * Finds an already running window of this application by its SWT window class and product-name
 * title, and can restore it and bring it forward. A zero handle means no such window was found.
 */
namespace com.daltedor.common.win32 {
    using global::java.lang;
    using global::java.util.logging;
    using global::org.eclipse.swt.@internal.win32;
    
    
    public class SpinInstanceFinder : global::java.lang.Object {
        
        private static global::java.util.logging.Logger Log;
        
        /// <summary>
        /// Asks Win32 FindWindow for a top-level window whose class is "SWT_Window0" and whose
        /// title equals the short product name followed by one space; the handle is logged at FINE
        /// and wrapped in ExtLONG.
        /// </summary>
        public static global::org.eclipse.swt.@internal.LONG GetSWTWindow() {
            Log.log(global::java.util.logging.Level.FINE, "GetSWTWindow, looking for window \'SWT_Window0\'");
            global::org.eclipse.swt.@internal.win32.TCHAR lpClassName = new global::org.eclipse.swt.@internal.win32.TCHAR(0, "SWT_Window0", true);
            global::org.eclipse.swt.@internal.win32.TCHAR lpWindowName = new global::org.eclipse.swt.@internal.win32.TCHAR(0, global::com.daltedor.common.JTextUtil.getShortProdcutName() + " ", true);
            ExtLONG window = new ExtLONG(global::org.eclipse.swt.@internal.win32.OS.FindWindow(lpClassName, lpWindowName));
            Log.log(global::java.util.logging.Level.FINE, new global::java.lang.StringBuilder().append("GetSWTWindow, window handle: ").append(global::java.lang.String.valueOf(window.value)).toString());
            return window;
        }
        
        static SpinInstanceFinder() {
            Log = global::java.util.logging.Logger.getLogger(((global::java.lang.Class)(typeof(SpinInstanceFinder))).getName());
        }
        
        public SpinInstanceFinder() : 
                base() {
        }
        
        /// <summary>
        /// Returns false when no matching window exists. Otherwise it sends a restore system
        /// command, so a minimized window comes back, brings it to the foreground and returns true.
        /// </summary>
        public static bool CheckRunningInstance() {
            global::org.eclipse.swt.@internal.LONG handle = GetSWTWindow();
            if ((handle.value == 0)) {
                return false;
            }
            global::org.eclipse.swt.@internal.win32.OS.SendMessage(handle.value, global::org.eclipse.swt.@internal.win32.OS.WM_SYSCOMMAND, global::org.eclipse.swt.@internal.win32.OS.SC_RESTORE, 0);
            global::org.eclipse.swt.@internal.win32.OS.SetForegroundWindow(handle.value);
            return true;
        }
        
        /// <summary>
        /// Looks up the window again and asks for it to become active and take keyboard focus.
        /// </summary>
        public static void activateSWTWindow() {
            global::org.eclipse.swt.@internal.LONG handle = GetSWTWindow();
            global::org.eclipse.swt.@internal.win32.OS.SetActiveWindow(handle.value);
            global::org.eclipse.swt.@internal.win32.OS.SetFocus(handle.value);
        }
    }
}
