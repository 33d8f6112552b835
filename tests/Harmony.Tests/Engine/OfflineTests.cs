using System;
using System.IO;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.sharepoint.view;
using Daltedor.Harmony.SpinMoudle;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J23 offline: a library the OneDrive client syncs under the user's "SharePoint" folder (the client's mount points in
    // HKCU\Software\SyncEngines\Providers\OneDrive) gives the sidebar, once a site is configured, its offline site on
    // that folder, listed with the configured sites under Sites at the sidebar's home (the rows sorted by name); its row,
    // clicked and opened, lists the folder's libraries.
    public class OfflineTests
    {
        [Fact]
        public void ALibrarySyncedUnderTheSharePointFolder_IsListedAsTheOfflineSite_WhichOpensFromItsRow_UntilTheSiteIsRemoved()
        {
            EmbeddedEngine.Start();
            // The keys above the library's, as found, go back when the process ends: Mono keeps the keys a domain opened in
            // that domain, and the sidebar window's domain, which reads them, would go on reading a key deleted from here.
            var above = new Programs.KeptKey(@"Software\SyncEngines\Providers\OneDrive");
            AppDomain.CurrentDomain.ProcessExit += (s, e) => above.Dispose();
            var kept = new Programs.KeptKey(@"Software\SyncEngines\Providers\OneDrive\Team", "MountPoint", "UrlNamespace");
            using (RegistryKey library = Registry.CurrentUser.CreateSubKey(@"Software\SyncEngines\Providers\OneDrive\Team"))
            {
                library.SetValue("MountPoint", @"C:\Users\ann\SharePoint\Team - Documents");
                library.SetValue("UrlNamespace", FakeSharePointSite.Instance.Site + "/Docs/");
            }
            // The client's folder, a Windows path: here relative to a folder made the working directory while the row opens.
            string drive = Path.Combine(Path.GetTempPath(), "offline-" + Guid.NewGuid().ToString("N")), cwd = Environment.CurrentDirectory;
            Directory.CreateDirectory(Path.Combine(drive, "C:", "Users", "ann", "SharePoint", "Team - Documents"));
            const string title = "Team A"; // as the user typed it when adding the site
            SitesTests.addSite(title);
            try
            {
                // The Sites row at the sidebar's home in Outlook's main window, expanded; the user goes there from the site
                // (opened by a link through the add-in) with the toolbar's Home button. (An earlier test may leave the
                // sidebar on a location it could not reach, which shows no toolbar and no rows.)
                MSGWrapper.NavigateToURL(FakeSharePointSite.Instance.Site, EmbeddedEngine.Window(), UsageInfo.BaseNavigation);
                SitesTests.goHome();
                string[] shown = null;
                for (int i = 0; i < 300 && !(shown?.Length > 1); i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() =>
                    {
                        Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                        TreeItem row = tree.getItems().FirstOrDefault(r => r.getData() is AllSharePointSitesViewItem);
                        if (row == null) return; // not drawn yet
                        if (!row.getExpanded()) tree.notifyListeners(SWT.Expand, new Event { item = row });
                        row.setExpanded(true);
                        shown = row.getItems().Where(r => r.getData() is SiteConfigViewItem).Select(r => r.getText()).ToArray();
                    });

                Assert.Equal(new[] { com.daltedor.sharepoint.sidebar.SideBarMessages.SitesDefaultName_SharePointOffline, title }, shown);
                // Its row clicked (selected: the crumbs show its address) and opened: the folder's libraries are listed.
                Environment.CurrentDirectory = drive;
                SitesTests.openSiteAtHome("file:///C:/Users/ann/SharePoint");
                Programs.Wait.Until(() => EmbeddedEngine.Rows().SequenceEqual(new[] { "Team - Documents" }));
                Environment.CurrentDirectory = cwd;
                // The site removed (on the sites page; shared to the user's links, it is kept flagged for the sync), the
                // offline site goes with it: the home offers to add a site again.
                SitesTests.removeAllSites();
                SitesTests.goHome();
                bool offered = false;
                for (int i = 0; i < 100 && !offered; i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() => offered = StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(EmbeddedEngine.View().getSite().getShell(),
                        l => l.isVisible() && l.getText() == com.daltedor.sharepoint.sidebar.SideBarMessages.SitesClickToAdd) != null);
                Assert.True(offered, "The sidebar's home offers no site to add");
            }
            finally
            {
                // The Sites row's first expansion shows the sort callout in the add-in's tip window, made on the sidebar's
                // UI thread: closed there.
                for (int i = 0; i < 20; i++, System.Threading.Thread.Sleep(100))
                    foreach (var tip in System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Utils.InfoTip>().ToList())
                        if (tip.Message == com.daltedor.sharepoint.sidebar.SideBarMessages.SortCalloutText) SidebarPart.OnUiThread(() => tip.Close());
                Environment.CurrentDirectory = cwd;
                SitesTests.removeAllSites();
                kept.Dispose();
                Directory.Delete(drive, true);
            }
        }
    }

    // J23 offline from the sidebar window (StandaloneSidebar, where the OneDrive client is installed: its odopen handler):
    // Sync to PC in a library's context menu at the site asks whether to keep the library as a favourite and hands the
    // library's odopen:// address to the desktop's program for it (the OneDrive client), here the opener on PATH.
    public class OfflineSyncFromTheMenuTests
    {
        [Fact]
        public void SyncToPCFromTheMenuOfALibraryHandsItsOneDriveAddressOn() => StandaloneSidebar.Run(() =>
        {
            var favorites = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            object[] found = favorites.getFavorites().toArray();
            using (var opener = new DocumentActionsTests.RecordingOpener())
            try
            {
                StandaloneSidebar.AtSite();
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("Documents");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(0).x + 2, row.getBounds(0).y + 2, com.daltedor.sharepoint.sidebar.SideBarMessages.SyncToOffline);
                });
                StandaloneSidebar.Until(() => File.Exists(opener.Opened));
                string handed = File.ReadAllText(opener.Opened);
                Assert.StartsWith("odopen://", handed);
                Assert.Contains(Uri.EscapeDataString("Documents"), handed);
            }
            finally
            {
                // The favourite the user kept the library as goes again.
                SitesTests.settle();
                StandaloneSidebar.OnUi(() =>
                {
                    foreach (var added in favorites.getFavorites().toArray().Except(found).Cast<com.daltedor.sharepoint.sidebar.favorites.IFavorite>())
                        favorites.removeFavorite(added);
                });
            }
        });
    }
}
