// Plays Outlook's part and no more: Outlook (the stand-in) starts with one explorer window, connects the add-in as it
// connects it at start-up, and runs its message loop until the window is closed.
using System;
using System.Windows.Forms;
using Daltedor.Harmony.AddIn;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var outlook = new ApplicationClass();
            var explorer = (ExplorerClass)outlook.OpenExplorer();
            outlook.ConnectAddIn(new HarmonyAddIn(), "Daltedor.HarmonyAddIn", "{AE725767-D442-496E-867D-4650BD155BF5}");
            System.Windows.Forms.Application.Run((Form)Control.FromHandle(explorer.Handle));
            outlook.Quit();
            // Outlook's process ends then, whatever threads the add-in still runs.
            Environment.Exit(0);
        }
    }
}
