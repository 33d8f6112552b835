using System;
using System.Collections.Generic;
using System.IO;
using Daltedor.Harmony.Utils;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A11 registry upkeep at start: per-user COM class registrations (of the mail library and the
    /// sidebar control) whose server file is gone are removed; ones whose file exists, or that
    /// name no class id, stay. The class ids are fresh; what the machine had of these keys is put back, and every key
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

        [Fact]
        public void ClassWhoseServerFileIsGoneIsRemoved_OthersStay()
        {
            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeTaskItem"));
            Register("Redemption.SafeTaskItem", _orphanId, null, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll"));
            Register("Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx", _liveId, "CodeBase", _server);
            _kept.Add(new Programs.KeptKey(Classes + "Redemption.SafeJournalItem"));

            RedemptionCleaner.CleanOrphanRegistryKeys();

            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeTaskItem"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Classes + @"CLSID\" + _orphanId));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + "Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + @"CLSID\" + _liveId));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Classes + "Redemption.SafeJournalItem"));
        }
    }
}
