using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using Daltedor.Native;
using Harmony.Tests.Engine;
using Xunit;

namespace Harmony.Tests.Programs
{
    // The sign-in dialog as the sidebar opens it: the user adds a site that signs in through the browser, whose server
    // refuses requests that carry no sign-in cookie, on the sites page of the add-in's preferences; the engine connects to
    // it (it becomes the social server, whose profile the sidebar reads), and the sidebar's cookie handler
    // (BrowserCookies) asks the add-in's dialog bridge, which the SharePoint module registered at the add-in's start, to
    // sign in, and waits while the dialog is up.
    public class OAuthDialogTests
    {
        // The user closes the dialog each time it opens while the sidebar takes the site in (it may come only after the site
        // is added); the site opened from its row at the home of the sidebar of Outlook's main window then shows that it
        // cannot be reached (among the details of the failed connection; a dialog opened meanwhile is closed too).
        [Fact]
        public void TheSignInDialogOpensForTheSiteAndClosedByTheUserLeavesItSignedOut()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
            SitesTests.goHome();
            var sp = FakeSharePointSite.Instance;
            string site = sp.LocalhostRoot + "/sites/a";
            sp.SignInHost = "localhost";
            try
            {
                // The user adds the site on the sites page of the add-in's preferences: Add, the add-site dialog choosing
                // sign-in through the browser, Apply.
                var adding = Task.Run(() => AddIn.PreferencesTests.InTheDialog(find =>
                {
                    var add = (Button)AddIn.Outlook.Run(() => find("btnAdd"));
                    AddIn.Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(add));
                    SitesTests.atTheAddSiteDialog(site, () => AddIn.Outlook.Run(() => add.PerformClick()), "Team A", browser: true);
                    AddIn.Outlook.Run(() => ((Button)find("propertiesApply")).PerformClick());
                    SitesTests.settle();
                }));
                bool asked = CloseSignInUntil(site, () => adding.IsCompleted);
                adding.Wait();

                SitesTests.openSiteAtHome(site);
                string message = JTextUtil.format(SideBarMessages.LocationNotAccessible, site);
                bool shown = false;
                asked |= CloseSignInUntil(site, () =>
                {
                    JUIUtil.syncExec(new StandaloneSidebar.Runner(() => shown = StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(
                        EmbeddedEngine.View().getSite().getShell(), t => t.isVisible() && t.getText().Contains(message)) != null));
                    return shown;
                });
                Assert.True(asked, "No sign-in dialog opened.");
                Assert.True(shown);
                Assert.True(EmbeddedEngine.View().getNavigationContent().isNavigationFailed());
            }
            finally
            {
                sp.SignInHost = null;
                SitesTests.removeAllSites();
                // The user goes back (Alt+Left) to the home the site was opened from: the page of a location that cannot be
                // reached has no toolbar and no rows, and the next test (the class order changes between runs) would find
                // the sidebar there.
                SidebarPart.OnUiThread(() => StandaloneSidebar.Find<org.eclipse.swt.widgets.Tree>(EmbeddedEngine.View().getSite().getShell()).notifyListeners(
                    org.eclipse.swt.SWT.KeyDown, new org.eclipse.swt.widgets.Event { keyCode = org.eclipse.swt.SWT.ARROW_LEFT, stateMask = org.eclipse.swt.SWT.ALT }));
                SitesTests.goHome();
            }
        }

        // A site whose server asks for forms sign-in outside the tenant (the sign-in host is the sites' own, 127.0.0.1), added
        // with sign-in through the browser and opened from its row at the home: the sidebar's browser sign-in dialog opens (on
        // the sign-in page the server's refusal names, X-Forms_Based_Auth_Required, not on the site, where it would close at
        // once; the page waits for the user, who does not sign in), and the refusal the site's connection failed with reads
        // with its status.
        [Fact]
        public void TheBrowserSignInOpensOnTheSignInPageTheServerNames()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
            SitesTests.goHome();
            var sp = FakeSharePointSite.Instance;
            string shown = null;
            var dialogs = new SitesTests.OnShow(e =>
            {
                if (e.widget is org.eclipse.swt.widgets.Shell s && s.getData() is com.daltedor.sharepoint.cookieshelper.BrowserCookies.BrowserDialogEx)
                    shown = s.getText();
            });
            JUIUtil.syncExec(new StandaloneSidebar.Runner(() => org.eclipse.swt.widgets.Display.getDefault().addFilter(org.eclipse.swt.SWT.Show, dialogs)));
            var connections = java.util.logging.Logger.getLogger(typeof(com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCacheManager).FullName);
            var failures = new Failures();
            connections.addHandler(failures);
            sp.SignInHost = "127.0.0.1";
            sp.AnswerWith(r => r.Url.AbsolutePath == "/_forms/default.aspx" ? new SharePoint.Server.Reply("<html><form>Sign in</form></html>") : null);
            try
            {
                SitesTests.addSite(browser: true);
                shown = null; // (it opened as the sidebar took the site in too)
                SitesTests.openSiteAtHome(sp.Site);
                Wait.Until(() => shown != null);
                Assert.StartsWith(sp.Site + " - ", shown);
                Assert.True(failures.Messages.Contains("The request failed with HTTP status 403: Forbidden."), string.Join(" | ", failures.Messages));
            }
            finally
            {
                sp.SignInHost = null;
                sp.AnswerWith(r => null);
                connections.removeHandler(failures);
                JUIUtil.syncExec(new StandaloneSidebar.Runner(() => org.eclipse.swt.widgets.Display.getDefault().removeFilter(org.eclipse.swt.SWT.Show, dialogs)));
                SitesTests.removeAllSites();
                SidebarPart.OnUiThread(() => StandaloneSidebar.Find<org.eclipse.swt.widgets.Tree>(EmbeddedEngine.View().getSite().getShell()).notifyListeners(
                    org.eclipse.swt.SWT.KeyDown, new org.eclipse.swt.widgets.Event { keyCode = org.eclipse.swt.SWT.ARROW_LEFT, stateMask = org.eclipse.swt.SWT.ALT }));
                SitesTests.goHome();
            }
        }

        // The messages of the failures logged (a failed connection to a site is logged with its cause).
        private sealed class Failures : java.util.logging.Handler
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<string> Messages = new System.Collections.Concurrent.ConcurrentQueue<string>();
            public override void publish(java.util.logging.LogRecord record) { if (record.getThrown() != null) Messages.Enqueue(record.getThrown().Message); }
            public override void flush() { }
            public override void close() { }
        }

        // The user closes each sign-in dialog the sidebar opens for the site until done (in 60 s); whether one opened.
        private static bool CloseSignInUntil(string site, Func<bool> done)
        {
            bool asked = false;
            for (int i = 0; i < 600 && !done(); i++, Thread.Sleep(100))
                if (TopLevelWindow(site) != IntPtr.Zero)
                {
                    CloseSignIn(site);
                    asked = true;
                }
            return asked;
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
