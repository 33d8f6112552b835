using System;
using System.Windows.Forms;
using Daltedor.Utils;

namespace Daltedor.Harmony.Utils
{
    /// <summary>
    /// Message boxes owned by an Outlook window given by its handle.
    /// </summary>
    public static class DialogUtils
    {
        public static void ShowError(this IntPtr owner, string message)
        {
            ShowError(owner, string.Empty, message);
        }

        public static void ShowError(IntPtr owner, string title, string message)
        {
            Show(owner, title, message, MessageBoxIcon.Error);
        }

        public static void ShowWarning(IntPtr owner, string title, string message)
        {
            Show(owner, title, message, MessageBoxIcon.Warning);
        }

        private static void Show(IntPtr owner, string title, string message, MessageBoxIcon icon)
        {
            if (owner == IntPtr.Zero)
                BiDiMessageBox.Show(message, title, MessageBoxButtons.OK, icon);
            else
                BiDiMessageBox.Show(new Win32WindowWrapper(owner), message, title, MessageBoxButtons.OK, icon);
        }
    }
}
