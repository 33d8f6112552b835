using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Daltedor.Harmony.AddIn;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A11 registry upkeep at start (the add-in's Init, once Outlook has connected it): per-user COM class registrations
    /// (of the mail library and the sidebar control) whose server file is gone are removed; ones whose file exists, or
    /// that name no class id, stay. The class ids are fresh; what the machine had of these keys is put back, and every key
    /// made here is removed.
    /// </summary>
    public class RegistryUpkeepTests : IDisposable
    {
        private const string Classes = @"Software\Classes\";
        private readonly string _orphanId = Guid.NewGuid().ToString("B");
        private readonly string _liveId = Guid.NewGuid().ToString("B");
        private readonly string _server = Path.GetTempFileName();

        private readonly List<Programs.KeptKey> _kept = new List<Programs.KeptKey>();

        public void Dispose()
        {
            _kept.Reverse();
            _kept.ForEach(kept => kept.Dispose());
            File.Delete(_server);
        }

        private void Register(string progId, string clsId, string valueName, string server)
        {
            _kept.Add(new Programs.KeptKey(Classes + progId + @"\clsid", ""));
            _kept.Add(new Programs.KeptKey(Classes + @"CLSID\" + clsId + @"\InprocServer32", valueName ?? ""));
            using (var key = Registry.CurrentUser.CreateSubKey(Classes + progId + @"\clsid"))
                key.SetValue(null, clsId);
            using (var key = Registry.CurrentUser.CreateSubKey(Classes + @"CLSID\" + clsId + @"\InprocServer32"))
                key.SetValue(valueName, server);
        }

        // Outlook started with the add-in, which it connects as at start-up, and quit again. Its Init loads the SharePoint
        // module, whose engine and bridges are the process's (the test Outlook's, see Outlook): this Outlook runs in a
        // domain of its own, as its own process, whose engine stays there until the process ends (Outlook's quit leaves
        // it to the process's end). The engine's areas are a folder of its own (as the test Outlook's, see
        // EmbeddedEngine.PrepareProfile), removed when the process ends.
        private static void StartOutlookAndQuit() => RunOutlook(entry => { });

        // That Outlook, which runs the action on its thread with the add-in connected (its entry in COMAddIns), then quits.
        internal static void RunOutlook(Action<Microsoft.Office.Core.COMAddIn> whileConnected)
        {
            string root = Path.Combine(Path.GetTempPath(), "outlook-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "configuration"));
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            };
            java.lang.System.setProperty("osgi.configuration.area", Path.Combine(root, "configuration"));
            java.lang.System.setProperty("osgi.instance.area", Path.Combine(root, "workspace"));
            java.lang.System.setProperty("osgi.user.area", root);
            Exception failed = null;
            var thread = new Thread(() =>
            {
                try
                {
                    var outlook = new ApplicationClass();
                    outlook.OpenExplorer();
                    try { whileConnected(outlook.ConnectAddIn(new HarmonyAddIn(), Outlook.ProgId, Outlook.Guid)); }
                    finally { outlook.Quit(); }
                }
                catch (Exception e) { failed = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failed != null) throw new InvalidOperationException("Outlook did not start.", failed);
        }

        [Fact]
        public void ClassWhoseServerFileIsGoneIsRemoved_OthersStay()
        {
            // (the test Outlook first: it points the installation's licence-status service at this machine's, see Outlook)
            Outlook.Start();
            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeTaskItem"));
            Register("Redemption.SafeTaskItem", _orphanId, null, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll"));
            Register("Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx", _liveId, "CodeBase", _server);
            _kept.Add(new Programs.KeptKey(Classes + "Redemption.SafeJournalItem"));

            Harmony.Tests.Eclipse.Isolated.Run("outlook start", StartOutlookAndQuit);

            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeTaskItem"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + @"CLSID\" + _orphanId));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + "Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + @"CLSID\" + _liveId));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeJournalItem"));
        }
    }
}
