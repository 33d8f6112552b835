// Plays Outlook's part and no more: Outlook (the stand-in) starts with one explorer window, connects the add-in as it
// connects it at start-up, and runs its message loop until the window is closed. Under Mono, the registry's handles are
// kept apart first, as Windows keeps them (build/RegistryHandles.cs): the add-in holds its settings key open while its
// engine writes there.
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
            RegistryHandles.KeepApart();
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
