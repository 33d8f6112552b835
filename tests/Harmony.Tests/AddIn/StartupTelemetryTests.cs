using System.Linq;
using Harmony.Tests.Engine;
using Mixpanel;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A10 telemetry: at the add-in's start (see Outlook) Init's handlers opened the analytics gate for the user's
    /// address, analytics being on; a user action the sidebar tracks (its MixpanelUserActionTracker, registered in the
    /// sidebar bundle's plugin.xml) then reaches the analytics service's stand-in, which the client's address setting
    /// points at, under that address and with the user's trial state; so does an upload (the sidebar's
    /// MixpanelUploadHandler, registered there too; see SpinModuleTests' Save Message menu test). The user has installed
    /// no licence (see EmbeddedEngine), so the events say trial. (The gate's shutdown at the add-in's exit is not fired
    /// here: it would stay shut for the rest of the process.)
    /// </summary>
    public class StartupTelemetryTests
    {
        // Alt+Up pressed on the documents table of the sidebar window in Outlook's main window, in a folder of the sample
        // site's library (a key as SWT delivers it): the sidebar goes up a level and counts it as a
        // navigation (its action Ckn).
        [Fact]
        public void GoingUpALevelInTheSidebarIsReportedUnderTheUsersAddress()
        {
            EmbeddedEngine.Start();
            string address = MixpanelClient.ServerUrl;
            using (var server = new MixpanelServer())
            {
                MixpanelClient.ServerUrl = server.Url;
                try
                {
                    BrowsedSite.Open("/Docs/Plans", true);
                    SidebarPart.OnUiThread(() => StandaloneSidebar.Find<org.eclipse.swt.widgets.Tree>(EmbeddedEngine.View().getSite().getShell()).notifyListeners(
                        org.eclipse.swt.SWT.KeyDown, new org.eclipse.swt.widgets.Event { keyCode = org.eclipse.swt.SWT.ARROW_UP, stateMask = org.eclipse.swt.SWT.ALT }));
                    for (int i = 0; i < 100 && !server.Received.Any(e => e.Contains("\"event\":\"Ckn\"")); i++)
                        System.Threading.Thread.Sleep(50);
                    string navigation = Assert.Single(server.Received, e => e.Contains("\"event\":\"Ckn\""));
                    Assert.Contains("\"distinct_id\":\"dana@contoso.example\"", navigation);
                    Assert.Contains("\"$Trial\":true", navigation);
                }
                finally
                {
                    MixpanelClient.ServerUrl = address;
                    SitesTests.removeAllSites();
                }
            }
        }
    }
}
