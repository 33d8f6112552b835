using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// Subclasses list views through the comctl32 subclass chain (SetWindowSubclass) instead of
    /// replacing GWL_WNDPROC, which the shell's own list-view subclassing does not survive. The
    /// procedure added for a list view gets its messages; OrigProc passes a message on to the
    /// next procedure of the chain.
    /// </summary>
    internal static class ListViewSubClass
    {
        private const string ListViewClass = "SysListView32";
        private static readonly UIntPtr SubclassId = new UIntPtr(0x4C565343);

        private delegate IntPtr SubclassProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, UIntPtr idSubclass, UIntPtr refData);

        private static readonly Dictionary<IntPtr, User32.WndProcDelegate> Procs = new Dictionary<IntPtr, User32.WndProcDelegate>();
        // Native code holds pointers to these two delegates, so they live as long as the class.
        private static readonly SubclassProc Dispatcher = Dispatch;
        private static readonly User32.WndProcDelegate NextProc = DefSubclassProc;

        public static IntPtr OrigProc
        {
            get { return Marshal.GetFunctionPointerForDelegate(NextProc); }
        }

        public static bool IsValidListView(IntPtr window)
        {
            StringBuilder className = new StringBuilder(256);
            User32.GetClassName(window, className, className.Capacity);
            return className.ToString() == ListViewClass;
        }

        public static void Add(IntPtr window, User32.WndProcDelegate proc)
        {
            Procs[window] = proc;
            SetWindowSubclass(window, Dispatcher, SubclassId, UIntPtr.Zero);
        }

        public static void Remove(IntPtr window)
        {
            RemoveWindowSubclass(window, Dispatcher, SubclassId);
            Procs.Remove(window);
        }

        private static IntPtr Dispatch(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, UIntPtr idSubclass, UIntPtr refData)
        {
            User32.WndProcDelegate proc;
            return Procs.TryGetValue(hWnd, out proc) ? proc(hWnd, msg, wParam, lParam) : DefSubclassProc(hWnd, msg, wParam, lParam);
        }

        [DllImport("comctl32.dll")]
        private static extern bool SetWindowSubclass(IntPtr hWnd, SubclassProc proc, UIntPtr idSubclass, UIntPtr refData);

        [DllImport("comctl32.dll")]
        private static extern bool RemoveWindowSubclass(IntPtr hWnd, SubclassProc proc, UIntPtr idSubclass);

        [DllImport("comctl32.dll")]
        private static extern IntPtr DefSubclassProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
