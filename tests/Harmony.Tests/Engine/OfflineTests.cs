using System;
using System.Linq;
using com.daltedor.sharepoint.sidebar.extensions;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J23 offline: a library the OneDrive client syncs under the user's "SharePoint" folder (the client's mount points in
    // HKCU\Software\SyncEngines\Providers\OneDrive) gives the sidebar, once a site is configured, its offline site on
    // that folder, listed after the configured sites.
    public class OfflineTests
    {
        [Fact]
        public void ALibrarySyncedUnderTheSharePointFolder_IsListedAsTheOfflineSite()
        {
            EmbeddedEngine.Start();
            string made = Registry.CurrentUser.OpenSubKey(@"Software\SyncEngines") == null ? @"Software\SyncEngines" : @"Software\SyncEngines\Providers\OneDrive\Team";
            using (RegistryKey library = Registry.CurrentUser.CreateSubKey(@"Software\SyncEngines\Providers\OneDrive\Team"))
            {
                library.SetValue("MountPoint", @"C:\Users\ann\SharePoint\Team - Documents");
                library.SetValue("UrlNamespace", FakeSharePointSite.Instance.Site + "/Docs/");
            }
            SitesTests.addSite();
            try
            {
                object[] sites = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1 | 4).toArray();

                Assert.Equal(new[] { FakeSharePointSite.Instance.Site, "file:///C:/Users/ann/SharePoint" }, sites.Select(s => ((ISiteConfiguration)s).getSiteUrl()));
            }
            finally
            {
                SitesTests.removeAllSites();
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\SyncEngines\Providers\OneDrive\Team", false);
                // The keys above it go when the process ends: Mono keeps the keys a domain opened in that domain, and the
                // sidebar window's domain, which reads them, would go on reading a key deleted from here.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Registry.CurrentUser.DeleteSubKeyTree(made, false);
            }
        }
    }
}
