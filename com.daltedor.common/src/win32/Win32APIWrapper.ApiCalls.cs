using System;
using System.Runtime.InteropServices;

namespace com.daltedor.common.win32
{
    /// <summary>The native half of Win32APIWrapper (the product's Kernel32Lib), over kernel32 and user32.</summary>
    public partial class Win32APIWrapper
    {
        private const int WM_COPYDATA = 0x004A;
        private const int FILE_LIST_DIRECTORY = 0x0001;
        private const int FILE_SHARE_ALL = 0x1 | 0x2 | 0x4;
        private const int OPEN_EXISTING = 3;
        private const int FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;

        /// <summary>Sends the text (UTF-16, NUL-terminated) with WM_COPYDATA from one window to another; returns the receiver's answer.</summary>
        public static long SendCopyDataMessage(long fromHwnd, long toHwnd, string message)
        {
            string text = (message ?? "") + "\0";
            IntPtr data = Marshal.StringToHGlobalUni(text);
            IntPtr cds = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(new COPYDATASTRUCT { dwData = IntPtr.Zero, cbData = text.Length * 2, lpData = data }, cds, false);
                return SendMessage(new IntPtr(toHwnd), WM_COPYDATA, new IntPtr(fromHwnd), cds).ToInt64();
            }
            finally
            {
                Marshal.FreeHGlobal(cds);
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>A handle for watching the directory, or -1 (INVALID_HANDLE_VALUE).</summary>
        public static long OpenDirectory(string path)
        {
            return CreateFileW(path, FILE_LIST_DIRECTORY, FILE_SHARE_ALL, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero).ToInt64();
        }

        /// <summary>
        /// Blocks until files of the directory change as the mask says (FILE_NOTIFY_CHANGE_*); returns pairs of
        /// action code (FILE_ACTION_*, as text) and file name, or null when the read fails.
        /// </summary>
        public static string[] ReadDirectoryChanges(long directoryHandle, int changesMask)
        {
            const int size = 64 * 1024;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                if (!ReadDirectoryChangesW(new IntPtr(directoryHandle), buffer, size, false, changesMask, out int returned, IntPtr.Zero, IntPtr.Zero))
                    return null;
                var changes = new System.Collections.Generic.List<string>();
                int offset = 0;
                while (returned > 0)
                {
                    int next = Marshal.ReadInt32(buffer, offset);
                    int action = Marshal.ReadInt32(buffer, offset + 4);
                    int nameLength = Marshal.ReadInt32(buffer, offset + 8);
                    changes.Add(action.ToString());
                    changes.Add(Marshal.PtrToStringUni(new IntPtr(buffer.ToInt64() + offset + 12), nameLength / 2));
                    if (next == 0) break;
                    offset += next;
                }
                return changes.ToArray();
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public static long CreateEvent(long securityAttributes, int manualReset, int initialState, string name)
        {
            return CreateEventW(new IntPtr(securityAttributes), manualReset != 0, initialState != 0, name).ToInt64();
        }

        public static int WaitForSingleObject(long handle, int milliseconds)
        {
            return WaitForSingleObjectNative(new IntPtr(handle), milliseconds);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFileW(string name, int access, int share, IntPtr security, int disposition, int flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadDirectoryChangesW(IntPtr directory, IntPtr buffer, int length, bool watchSubtree, int filter, out int returned, IntPtr overlapped, IntPtr completion);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateEventW(IntPtr security, bool manualReset, bool initialState, string name);

        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject")]
        private static extern int WaitForSingleObjectNative(IntPtr handle, int milliseconds);
    }
}
