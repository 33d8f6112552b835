// Stand-in for org.eclipse.swt.internal.win32.OS (SWT's Win32 bindings). There is no Windows here: window, message,
// registry and hook calls answer as if no such window/key/message exists, except that putting a window into another
// (SetParent), a window's parent, whether it is enabled and its place on the screen, finding a window by class and
// title (FindWindow, this program's or another's on the desktop), its text set (WM_SETTEXT), its place in the z-order
// (SetWindowPos) and its styles are asked of the Windows stand-in (stubs/Windows, bound by Eclipse.dll.config), where
// the embedded sidebar's shell goes into the add-in's panel, the preview program's window is found and a second
// standalone start finds the first's window; memory calls work on process memory; atoms and window messages are numbered in a
// process-wide table, clipboard formats by the Windows stand-in.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.eclipse.swt.@internal.win32
{
    public class OS : java.lang.Object
    {
        public static readonly bool IsWin32s = false, IsWinCE = false, IsUnicode = true, IsDBLocale = false;
        public static readonly int WIN32_MAJOR = 10, WIN32_MINOR = 0, WIN32_VERSION = VERSION(WIN32_MAJOR, WIN32_MINOR);

        public const int GWL_STYLE = -16, GWL_EXSTYLE = -20, GWL_WNDPROC = -4, GWL_ID = -12, GWL_USERDATA = -21;
        public const int WS_CHILD = 0x40000000, WS_VISIBLE = 0x10000000, WS_CLIPSIBLINGS = 0x4000000, WS_CLIPCHILDREN = 0x2000000,
            WS_POPUP = unchecked((int)0x80000000), WS_BORDER = 0x800000, WS_CAPTION = 0xC00000, WS_DISABLED = 0x8000000,
            WS_EX_TOPMOST = 0x8, WS_EX_LAYERED = 0x80000, WS_EX_TOOLWINDOW = 0x80, WS_EX_APPWINDOW = 0x40000,
            WS_EX_TRANSPARENT = 0x20, WS_EX_NOACTIVATE = 0x8000000, WS_TABSTOP = 0x10000;
        public const int WM_SETTEXT = 0xC, WM_SYSCOMMAND = 0x112, WM_CLOSE = 0x10, WM_KEYDOWN = 0x100, WM_KEYUP = 0x101,
            WM_SYSKEYDOWN = 0x104, WM_CHAR = 0x102, WM_SETFOCUS = 0x7, WM_KILLFOCUS = 0x8, WM_PAINT = 0xF, WM_USER = 0x400,
            WM_NULL = 0, WM_ACTIVATE = 0x6, WM_DESTROY = 0x2, WM_SETREDRAW = 0xB, WM_GETDLGCODE = 0x87, WM_MOUSEWHEEL = 0x20A;
        public const int SC_RESTORE = 0xF120, SC_MINIMIZE = 0xF020, SC_MAXIMIZE = 0xF030, SC_CLOSE = 0xF060;
        public const int SWP_NOSIZE = 0x1, SWP_NOMOVE = 0x2, SWP_NOZORDER = 0x4, SWP_NOACTIVATE = 0x10, SWP_SHOWWINDOW = 0x40,
            SWP_FRAMECHANGED = 0x20, SWP_HIDEWINDOW = 0x80;
        public const long HWND_TOP = 0, HWND_BOTTOM = 1, HWND_TOPMOST = -1, HWND_NOTOPMOST = -2, HWND_MESSAGE = -3;
        public const int RDW_INVALIDATE = 0x1, RDW_ERASE = 0x4, RDW_FRAME = 0x400, RDW_ALLCHILDREN = 0x80, RDW_UPDATENOW = 0x100,
            RDW_ERASENOW = 0x200;
        public const int LWA_ALPHA = 0x2, LWA_COLORKEY = 0x1;
        public const int KEY_READ = 0x20019, KEY_QUERY_VALUE = 0x1, KEY_WOW64_64KEY = 0x100;
        public const long HKEY_CLASSES_ROOT = unchecked((int)0x80000000), HKEY_CURRENT_USER = unchecked((int)0x80000001),
            HKEY_LOCAL_MACHINE = unchecked((int)0x80000002);
        public const int GMEM_FIXED = 0, GMEM_MOVEABLE = 2, GMEM_ZEROINIT = 0x40, GHND = 0x42, GPTR = 0x40;
        public const int COLOR_MENU = 4, COLOR_HIGHLIGHT = 13, COLOR_HIGHLIGHTTEXT = 14, COLOR_HOTLIGHT = 26, COLOR_WINDOW = 5,
            COLOR_WINDOWTEXT = 8, COLOR_BTNFACE = 15, COLOR_GRAYTEXT = 17, COLOR_3DFACE = 15, COLOR_INFOBK = 24, COLOR_INFOTEXT = 23;
        public const int TVM_SETITEM = 0x113F, TVM_HITTEST = 0x1111, TVM_SETINDENT = 0x1107, TVM_GETINDENT = 0x1106,
            TVM_GETITEMRECT = 0x1104, TVM_GETNEXTITEM = 0x110A;
        public const int SW_HIDE = 0, SW_SHOWNORMAL = 1, SW_SHOW = 5, SW_RESTORE = 9, SW_SHOWNA = 8, SW_MINIMIZE = 6;
        public const int PM_NOREMOVE = 0, PM_REMOVE = 1, WH_CBT = 5, WH_GETMESSAGE = 3, GW_OWNER = 4, GA_ROOT = 2;
        public const int CP_ACP = 0, CP_UTF8 = 65001, MB_PRECOMPOSED = 1;

        public static int VERSION(int major, int minor) => major << 16 | minor;

        // ---- process-wide name tables (atoms, registered messages, clipboard formats) ----
        private static readonly Dictionary<string, int> atoms = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private static int nextAtom = 0xC000;

        private static int register(TCHAR name)
        {
            if (name == null) return 0;
            var key = name.toString(0, name.strlen());
            lock (atoms)
            {
                if (!atoms.TryGetValue(key, out var id)) atoms[key] = id = nextAtom++;
                return id;
            }
        }

        public static int GlobalAddAtom(TCHAR lpString) => register(lpString);
        public static int RegisterWindowMessage(TCHAR lpString) => register(lpString);
        // Clipboard formats are numbered by the Windows stand-in, as other programs' drags name them.
        public static int RegisterClipboardFormat(TCHAR lpszFormat) => lpszFormat == null ? 0 : RegisterClipboardFormatW(lpszFormat.toString(0, lpszFormat.strlen()));
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegisterClipboardFormatW(string lpszFormat);

        // ---- windows (none but the Windows stand-in's) ----
        public static long FindWindow(TCHAR lpClassName, TCHAR lpWindowName) => FindWindowW(text(lpClassName), text(lpWindowName));
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern long FindWindowW(string lpClassName, string lpWindowName);
        private static string text(TCHAR tchar) => tchar?.toString(0, tchar.strlen());
        [DllImport("user32.dll")]
        public static extern long GetParent(long hWnd);
        public static long GetWindow(long hWnd, int uCmd) => 0;
        public static long GetFocus() => 0;
        public static long SetFocus(long hWnd) => 0;
        public static long GetForegroundWindow() => 0;
        public static bool SetForegroundWindow(long hWnd) => false;
        public static long SetActiveWindow(long hWnd) => 0;
        [DllImport("user32.dll")]
        public static extern long SetParent(long hWndChild, long hWndNewParent);
        public static long WindowFromPoint(POINT lpPoint) => 0;
        [DllImport("user32.dll")]
        public static extern bool IsWindowEnabled(long hWnd);
        public static bool IsWindowVisible(long hWnd) => false;
        public static bool IsIconic(long hWnd) => false;
        public static bool ShowWindow(long hWnd, int nCmdShow) => false;
        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        public static extern int GetWindowLong(long hWnd, int nIndex);
        public static int SetWindowLong(long hWnd, int nIndex, int dwNewLong) => 0;
        public static long GetWindowLongPtr(long hWnd, int nIndex) => 0;
        public static long SetWindowLongPtr(long hWnd, int nIndex, long dwNewLong) => 0;
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(long hWnd, long hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);
        public static bool SetWindowText(long hWnd, TCHAR lpString) => false;
        public static int GetClassName(long hWnd, TCHAR lpClassName, int nMaxCount) => 0;
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool getWindowRect(long hWnd, int[] lpRect);
        public static bool GetWindowRect(long hWnd, java.lang.Object lpRect)
        {
            var rect = new int[4];
            return getWindowRect(hWnd, rect) && SetRect(lpRect, rect[0], rect[1], rect[2], rect[3]);
        }
        public static bool RedrawWindow(long hWnd, java.lang.Object lprcUpdate, long hrgnUpdate, int flags) => false;
        public static bool SetLayeredWindowAttributes(long hwnd, int crKey, byte bAlpha, int dwFlags) => false;
        public static long GetProp(long hWnd, long lpString) => 0;
        public static long GetPropA(long hWnd, long lpString) => 0;
        public static bool SetProp(long hWnd, long lpString, long hData) => false;
        public static bool SetPropA(long hWnd, long lpString, long hData) => false;
        public static long RemoveProp(long hWnd, long lpString) => 0;

        /// <summary>Fills a RECT-shaped record (fields left, top, right, bottom).</summary>
        public static bool SetRect(java.lang.Object lprc, int xLeft, int yTop, int xRight, int yBottom)
        {
            if (lprc == null) return false;
            var t = lprc.GetType();
            t.GetField("left")?.SetValue(lprc, xLeft);
            t.GetField("top")?.SetValue(lprc, yTop);
            t.GetField("right")?.SetValue(lprc, xRight);
            t.GetField("bottom")?.SetValue(lprc, yBottom);
            return true;
        }

        // ---- messages, input and hooks (no message queue) ----
        public static long SendMessage(long hWnd, int Msg, long wParam, long lParam) => 0;
        public static long SendMessage(long hWnd, int Msg, long wParam, TCHAR lParam) => SendMessageW(hWnd, Msg, wParam, text(lParam));
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern long SendMessageW(long hWnd, int Msg, long wParam, string lParam);
        public static long SendMessage(long hWnd, int Msg, long wParam, java.lang.Object lParam) => 0;
        public static bool PostMessage(long hWnd, int Msg, long wParam, long lParam) => false;
        public static bool PostThreadMessage(int idThread, int Msg, long wParam, long lParam) => false;
        public static bool PeekMessage(MSG lpMsg, long hWnd, int wMsgFilterMin, int wMsgFilterMax, int wRemoveMsg) => false;
        public static short GetKeyState(int nVirtKey) => 0;
        public static bool GetCursorPos(POINT lpPoint) => false;
        public static int GetDoubleClickTime() => 500;
        public static long SetWindowsHookEx(int idHook, long lpfn, long hMod, int dwThreadId) => 0;
        public static bool UnhookWindowsHookEx(long hhk) => false;
        public static long CallNextHookEx(long hhk, int nCode, long wParam, long lParam) => 0;

        /// <summary>Windows' default system colours (COLORREF 0x00BBGGRR).</summary>
        public static int GetSysColor(int nIndex)
        {
            switch (nIndex)
            {
                case COLOR_HIGHLIGHT: return 0xD77800;
                case COLOR_HIGHLIGHTTEXT: case COLOR_WINDOW: return 0xFFFFFF;
                case COLOR_HOTLIGHT: return 0xCC6600;
                case COLOR_MENU: case COLOR_BTNFACE: return 0xF0F0F0;
                case COLOR_GRAYTEXT: return 0x6D6D6D;
                case COLOR_INFOBK: return 0xE1FFFF;
                default: return 0x000000;
            }
        }

        // ---- registry (no keys) ----
        public static int RegOpenKeyEx(long hKey, TCHAR lpSubKey, int ulOptions, int samDesired, long[] phkResult) => 2;
        public static int RegQueryValueEx(long hKey, TCHAR lpValueName, long lpReserved, int[] lpType, TCHAR lpData, int[] lpcbData) => 2;
        public static int RegCloseKey(long hKey) => 0;

        // ---- process ----
        public static int GetCurrentProcessId() => System.Diagnostics.Process.GetCurrentProcess().Id;
        public static int GetCurrentThreadId() => System.Threading.Thread.CurrentThread.ManagedThreadId;
        public static int GetLastError() => Marshal.GetLastWin32Error();
        public static bool CloseHandle(long hObject) => false;

        // ---- memory (real, on the process heap) ----
        private static readonly Dictionary<long, int> sizes = new Dictionary<long, int>();

        private static long alloc(int size, bool zero)
        {
            long p = (long)Marshal.AllocHGlobal(Math.Max(1, size));
            if (zero) for (int i = 0; i < size; i++) Marshal.WriteByte((IntPtr)p, i, 0);
            lock (sizes) sizes[p] = size;
            return p;
        }

        private static long free(long p)
        {
            if (p == 0) return 0;
            lock (sizes) if (!sizes.Remove(p)) return p;
            Marshal.FreeHGlobal((IntPtr)p);
            return 0;
        }

        public static long CoTaskMemAlloc(int cb) => (long)Marshal.AllocCoTaskMem(Math.Max(1, cb));
        public static void CoTaskMemFree(long pv) { if (pv != 0) Marshal.FreeCoTaskMem((IntPtr)pv); }
        public static long GlobalAlloc(int uFlags, int dwBytes) => alloc(dwBytes, (uFlags & GMEM_ZEROINIT) != 0);
        public static long GlobalFree(long hMem) => free(hMem);
        public static long GlobalLock(long hMem) => hMem;
        public static bool GlobalUnlock(long hMem) => false;
        public static int GlobalSize(long hMem) { lock (sizes) return sizes.TryGetValue(hMem, out var s) ? s : 0; }
        public static long GetProcessHeap() => 1;
        public static long HeapAlloc(long hHeap, int dwFlags, int dwBytes) => alloc(dwBytes, (dwFlags & 0x8) != 0);
        public static bool HeapFree(long hHeap, int dwFlags, long lpMem) => free(lpMem) == 0;

        public static void MoveMemory(byte[] dst, long src, int size) { if (size > 0) Marshal.Copy((IntPtr)src, dst, 0, size); }
        public static void MoveMemory(long dst, byte[] src, int size) { if (size > 0) Marshal.Copy(src, 0, (IntPtr)dst, size); }
        public static void MoveMemory(char[] dst, long src, int size) { if (size > 0) Marshal.Copy((IntPtr)src, dst, 0, size / 2); }
        public static void MoveMemory(long dst, char[] src, int size) { if (size > 0) Marshal.Copy(src, 0, (IntPtr)dst, size / 2); }
        public static void MoveMemory(int[] dst, long src, int size) { if (size > 0) Marshal.Copy((IntPtr)src, dst, 0, size / 4); }
        public static void MoveMemory(long dst, int[] src, int size) { if (size > 0) Marshal.Copy(src, 0, (IntPtr)dst, size / 4); }
        public static void MoveMemory(long[] dst, long src, int size) { if (size > 0) Marshal.Copy((IntPtr)src, dst, 0, size / 8); }
        public static void MoveMemory(long dst, long[] src, int size) { if (size > 0) Marshal.Copy(src, 0, (IntPtr)dst, size / 8); }

        public static int MultiByteToWideChar(int CodePage, int dwFlags, byte[] lpMultiByteStr, int cchMultiByte, char[] lpWideCharStr, int cchWideChar)
        {
            var enc = CodePage == CP_UTF8 ? System.Text.Encoding.UTF8 : System.Text.Encoding.Default;
            if (cchWideChar == 0) return enc.GetCharCount(lpMultiByteStr, 0, cchMultiByte);
            return enc.GetChars(lpMultiByteStr, 0, cchMultiByte, lpWideCharStr, 0);
        }

        /// <summary>Calls a COM method by vtable slot: only objects made in this process (COMObject) can answer.</summary>
        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, long arg1) => ole.win32.COMObject.call(fnNumber, ppVtbl, arg0, arg1);
        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, int arg1) => ole.win32.COMObject.call(fnNumber, ppVtbl, arg0, arg1);
        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, long arg1, int arg2) => ole.win32.COMObject.call(fnNumber, ppVtbl, arg0, arg1, arg2);
    }
}
