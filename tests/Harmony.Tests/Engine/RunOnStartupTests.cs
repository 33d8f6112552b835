using System;
using com.daltedor.common.win32;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Run on Windows start (J33, 037's RunOnStartupManager as the preference page uses it): the per-user Run key gets
    // the quoted shortcut in the install folder with -minimized, and loses it again.
    public class RunOnStartupTests : IDisposable
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string InstallKey = @"Software\harmon.ie for SharePoint";
        // The outermost part of the Run key's path this test makes (null when the key is there).
        private readonly string _madeKey = Array.Find(new[] { @"Software\Microsoft", @"Software\Microsoft\Windows", RunKey },
            k => Registry.CurrentUser.OpenSubKey(k) == null);
        private readonly bool _hadInstallKey = Registry.CurrentUser.OpenSubKey(InstallKey) != null;

        public RunOnStartupTests()
        {
            // Windows always has the Run key; the test registry may not.
            Registry.CurrentUser.CreateSubKey(RunKey).Dispose();
        }

        public void Dispose()
        {
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey, true))
                run?.DeleteValue("spnotes", false);
            if (_madeKey != null)
                Registry.CurrentUser.DeleteSubKeyTree(_madeKey, false);
            if (!_hadInstallKey)
                Registry.CurrentUser.DeleteSubKeyTree(InstallKey, false);
        }

        [Fact]
        public void TurningItOnWritesTheShortcutToTheRunKeyAndOffRemovesIt()
        {
            using (RegistryKey install = Registry.CurrentUser.CreateSubKey(InstallKey))
                install.SetValue("Path", @"C:\Apps\harmon.ie\\");

            Assert.Equal(0, RunOnStartupManager.setRunOnStartup(true));
            Assert.True(RunOnStartupManager.getRunOnStartup());
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Equal("\"C:\\Apps\\harmon.ie\\harmon.ie for SharePoint.lnk\" -minimized", run.GetValue("spnotes"));

            Assert.Equal(0, RunOnStartupManager.setRunOnStartup(false));
            Assert.False(RunOnStartupManager.getRunOnStartup());
        }

        [Fact]
        public void WithoutAnInstallFolderNothingIsWrittenAndTheCallFails()
        {
            Assert.Null(Registry.LocalMachine.OpenSubKey(InstallKey));
            Assert.Null(Registry.CurrentUser.OpenSubKey(InstallKey));

            Assert.Equal(-1, RunOnStartupManager.setRunOnStartup(true));
            Assert.False(RunOnStartupManager.getRunOnStartup());
        }
    }
}
