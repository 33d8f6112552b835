using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J23 offline: "Sync to PC" hands a library to the local sync client (OneDrive or Groove), so the sidebar offers
    // it only for a library that supports syncing on a machine where such a client is installed. There is none here:
    // launching a client is out of reach headless, and what is tested is that the sidebar does not offer it.
    public class OfflineTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public OfflineTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void SyncToPc_IsNotOfferedWithoutASyncClient()
        {
            ViewItem library = _sp.Item("/Docs");

            Assert.True(library.getLibrary().isTrue("library.SupportsOfflineLibrarySync"));
            Assert.False(OfflineSyncOperation.isSyncInstalled());
            Assert.False(OfflineSyncOperation.isEnabled(library));
        }

        // A library the OneDrive client syncs under the user's "SharePoint" folder (the client's mount points in
        // HKCU\Software\SyncEngines\Providers\OneDrive) gives the sidebar its offline site on that folder.
        [Fact]
        public void ALibrarySyncedUnderTheSharePointFolder_GivesTheOfflineSite()
        {
            const string Providers = @"Software\SyncEngines\Providers\OneDrive";
            using (RegistryKey library = Registry.CurrentUser.CreateSubKey(Providers + @"\Team"))
            {
                library.SetValue("MountPoint", @"C:\Users\ann\SharePoint\Team - Documents");
                library.SetValue("UrlNamespace", _sp.Site + "/Docs/");
            }
            try
            {
                ISiteConfiguration offline = SiteConfiguration.createOfflineConfiguration();
                Assert.Equal("file:///C:/Users/ann/SharePoint", offline.getSiteUrl());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(Providers, false);
            }
        }
    }
}
