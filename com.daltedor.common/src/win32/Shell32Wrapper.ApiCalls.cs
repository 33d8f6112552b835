using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.daltedor.common.win32
{
    /// <summary>
    /// The native half of Shell32Wrapper (the product's Shell32Lib), over the Windows shell, kernel32, WinINet and
    /// DPAPI functions.
    /// </summary>
    public partial class Shell32Wrapper
    {
        private const int SEE_MASK_NOCLOSEPROCESS = 0x40;
        private const int SEE_MASK_FLAG_NO_UI = 0x400;
        private const int SYNCHRONIZE = 0x00100000;
        private const int PROCESS_QUERY_INFORMATION = 0x0400;
        private const int INFINITE = -1;

        /// <summary>Entropy of the "with entropy" DPAPI protection.</summary>
        private static readonly byte[] Entropy = Encoding.Unicode.GetBytes("com.daltedor.common.win32.Shell32Wrapper");

        /// <summary>Encrypts the text for the current Windows user (DPAPI); the result is Base64.</summary>
        public static string CryptProtectData(string text, bool withEntropy)
        {
            if (text == null) return null;
            byte[] data = System.Security.Cryptography.ProtectedData.Protect(Encoding.UTF8.GetBytes(text), withEntropy ? Entropy : null,
                System.Security.Cryptography.DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>Decrypts what CryptProtectData gave with the same withEntropy.</summary>
        public static string CryptUnprotectData(string encrypted, bool withEntropy)
        {
            if (encrypted == null) return null;
            byte[] data = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(encrypted), withEntropy ? Entropy : null,
                System.Security.Cryptography.DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>The user's locale (.NET takes its culture from the user default locale).</summary>
        public static long GetUserLCID()
        {
            return System.Globalization.CultureInfo.CurrentCulture.LCID;
        }

        /// <summary>The cookies WinINet holds for the url ("name=value; ..."), or null.</summary>
        public static string InternetGetCookieEx(string url, string cookieName, int flags)
        {
            int size = 0;
            if (!InternetGetCookieExW(url, cookieName, null, ref size, flags, IntPtr.Zero) || size <= 0) return null;
            var buffer = new StringBuilder(size);
            return InternetGetCookieExW(url, cookieName, buffer, ref size, flags, IntPtr.Zero) ? buffer.ToString() : null;
        }

        /// <summary>Stores a cookie in WinINet; the result is WinINet's (0 on failure).</summary>
        public static int InternetSetCookieEx(string url, string cookieName, string cookieData, int flags)
        {
            return InternetSetCookieExW(url, cookieName, cookieData, flags, IntPtr.Zero);
        }

        /// <summary>The first child window of parent with the window class, or 0.</summary>
        public static long FindWindowByClass(string className, long parent)
        {
            return FindWindowEx(new IntPtr(parent), IntPtr.Zero, className, null).ToInt64();
        }

        /// <summary>A handle to wait on the process with the id, or 0.</summary>
        public static long OpenProcess(int processId)
        {
            return OpenProcessNative(SYNCHRONIZE | PROCESS_QUERY_INFORMATION, false, processId).ToInt64();
        }

        /// <summary>Blocks until the handle (e.g. of a process) is signalled.</summary>
        public virtual void WaitForHandle(long handle)
        {
            if (handle != 0) WaitForSingleObject(new IntPtr(handle), INFINITE);
        }

        /// <summary>Opens file with the shell; more than 32 means success.</summary>
        public virtual long ShellExecute(long hwnd, string operation, string file, string parameters, string directory, int showCmd)
        {
            return ShellExecuteW(new IntPtr(hwnd), operation, file, parameters, directory, showCmd).ToInt64();
        }

        /// <summary>
        /// Opens file with the shell: the handle of the started process (0 when the shell started none), or -1 on
        /// failure. With waitForIdle it returns once that process waits for input.
        /// </summary>
        public virtual long ShellExecuteEx(long hwnd, string verb, string file, string parameters, string directory, int showCmd, bool waitForIdle)
        {
            var info = new SHELLEXECUTEINFO
            {
                cbSize = Marshal.SizeOf(typeof(SHELLEXECUTEINFO)),
                fMask = SEE_MASK_NOCLOSEPROCESS | SEE_MASK_FLAG_NO_UI,
                hwnd = new IntPtr(hwnd),
                lpVerb = verb,
                lpFile = file,
                lpParameters = parameters,
                lpDirectory = directory,
                nShow = showCmd
            };
            if (!ShellExecuteExW(ref info)) return -1;
            if (waitForIdle && info.hProcess != IntPtr.Zero) WaitForInputIdle(info.hProcess, 10000);
            return info.hProcess.ToInt64();
        }

        /// <summary>The program Windows opens the file with, or null.</summary>
        public virtual string FindExecutable(string file, string directory)
        {
            var result = new StringBuilder(1024);
            return FindExecutableW(file, directory, result).ToInt64() > 32 ? result.ToString() : null;
        }

        private delegate int OpenStorageFn(IntPtr self, IntPtr name, IntPtr priority, int mode, IntPtr exclude, int reserved, out IntPtr storage);

        /// <summary>Calls the COM method at slot fnNumber of the object's vtable (IStorage.OpenStorage's shape).</summary>
        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, long arg1, int arg2, long arg3, int arg4, long[] arg5)
        {
            IntPtr vtable = Marshal.ReadIntPtr(new IntPtr(ppVtbl));
            IntPtr fn = Marshal.ReadIntPtr(vtable, fnNumber * IntPtr.Size);
            var call = (OpenStorageFn)Marshal.GetDelegateForFunctionPointer(fn, typeof(OpenStorageFn));
            int hr = call(new IntPtr(ppVtbl), new IntPtr(arg0), new IntPtr(arg1), arg2, new IntPtr(arg3), arg4, out IntPtr result);
            if (arg5 != null && arg5.Length > 0) arg5[0] = result.ToInt64();
            return hr;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public int fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public int dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess")]
        private static extern IntPtr OpenProcessNative(int access, bool inherit, int processId);

        [DllImport("kernel32.dll")]
        private static extern int WaitForSingleObject(IntPtr handle, int milliseconds);

        [DllImport("user32.dll")]
        private static extern int WaitForInputIdle(IntPtr process, int milliseconds);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr ShellExecuteW(IntPtr hwnd, string operation, string file, string parameters, string directory, int showCmd);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool ShellExecuteExW(ref SHELLEXECUTEINFO info);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindExecutableW(string file, string directory, StringBuilder result);

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool InternetGetCookieExW(string url, string cookieName, StringBuilder cookieData, ref int size, int flags, IntPtr reserved);

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int InternetSetCookieExW(string url, string cookieName, string cookieData, int flags, IntPtr reserved);
    }
}
