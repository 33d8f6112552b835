using System;
using System.Linq;
using System.Threading;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using Daltedor.Harmony.SpinMoudle;
using Daltedor.Native;
using Harmony.Tests.Engine;
using Xunit;

namespace Harmony.Tests.Programs
{
    // The sign-in dialog as the sidebar opens it: a Microsoft 365 site that signs in through the browser, whose server
    // refuses requests that carry no sign-in cookie, is added to the sidebar's sites; the engine connects to it, and the
    // sidebar's cookie handler (BrowserCookies) asks the add-in's dialog bridge, which the SharePoint module registered at
    // the add-in's start, to sign in, and waits while the dialog is up.
    public class OAuthDialogTests
    {
        // The user closes the dialog; opening a link to the site in the sidebar of Outlook's main window asks again, the
        // user closes it again, and the sidebar shows that the location cannot be reached.
        [Fact]
        public void TheSignInDialogOpensForTheSiteAndClosedByTheUserLeavesItSignedOut()
        {
            IntPtr window = EmbeddedEngine.Window();
            SitesTests.removeAllSites();
            var sp = FakeSharePointSite.Instance;
            string site = sp.LocalhostRoot + "/sites/a";
            sp.SignInHost = "localhost";
            try
            {
                ISiteConfiguration config = SiteConfiguration.createSyncedSiteConfiguration("Team A", site, false, ISiteConfiguration.ePreviewStatus.Default, false, null, false, false);
                config.setBrowserAuthentication(true);
                var adding = new Thread(() => ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(config));
                adding.Start();
                CloseSignIn(site);
                Assert.True(adding.Join(30000));

                MSGWrapper.NavigateToURL(site + "/Docs", window, UsageInfo.BaseNavigation);
                CloseSignIn(site);
                string message = JTextUtil.format(SideBarMessages.LocationNotAccessible, site + "/Docs");
                bool shown = false;
                for (int i = 0; i < 300 && !shown; i++)
                {
                    Thread.Sleep(100);
                    JUIUtil.syncExec(new StandaloneSidebar.Runner(() => shown = StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(
                        EmbeddedEngine.View().getSite().getShell(), t => t.isVisible() && t.getText() == message) != null));
                }
                Assert.True(shown);
                Assert.True(EmbeddedEngine.View().getNavigationContent().isNavigationFailed());
            }
            finally
            {
                sp.SignInHost = null;
                SitesTests.removeAllSites();
                // The user goes home: the page of a location that cannot be reached has no toolbar and no rows, and the
                // next test (the class order changes between runs) would find the sidebar there.
                SidebarPart.OnUiThread(() => EmbeddedEngine.View().getUserOperations().navigateHome());
            }
        }

        // The user closes the sign-in dialog the sidebar opened for the site (its title names the site).
        private static void CloseSignIn(string site)
        {
            IntPtr dialog = IntPtr.Zero;
            Wait.Until(() => (dialog = TopLevelWindow(site)) != IntPtr.Zero);
            Win32.SendMessage(dialog, (WindowsMessages)Win32.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            Wait.Until(() => TopLevelWindow(site) == IntPtr.Zero);
        }

        // The dialog among the process's open windows, by the site its title begins with (read as the window keeps it,
        // without asking X).
        private static IntPtr TopLevelWindow(string site)
        {
            var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray().FirstOrDefault(f => f.Text.StartsWith(site + " - "));
            return dialog != null && dialog.IsHandleCreated && dialog.Visible ? dialog.Handle : IntPtr.Zero;
        }
    }
}
