using System.Windows.Forms;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// A message box with a Help button that opens the given help page.
    /// </summary>
    internal static class MessageBoxEx
    {
        public static DialogResult Show(string title, string message, string helpUrl, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, title, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0, helpUrl);
        }
    }
}
