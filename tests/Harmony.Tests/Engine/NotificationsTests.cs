using System.Linq;
using System.Threading;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Daltedor.Utils;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Callouts (J29): once a site is configured, expanding the Sites row at the sidebar's home in Outlook's main window
    // shows the sort callout (SortCallout, registered in the sidebar bundle's plugin.xml) under the row, in the add-in's
    // tip window through the IAdvancedInfoTip bridge the add-in registers (029 InboundMessageListener). The add-in shows one
    // tip at a time and skips this one for good only once the user closed it with "don't show again" (its InfoTipManager
    // keeps that under SortCallout_v1 in the CalloutManager settings); closed from code, it shows at the next expansion.
    public class NotificationsTests
    {
        [Fact]
        public void ExpandingTheSitesRowAtHome_ShowsTheSortCalloutUnderTheRow_GotItClosesIt()
        {
            EmbeddedEngine.Start();
            // One tip shows at a time: one left open (a collapsed sidebar's, another expansion's) is closed first.
            CloseTips();
            SitesTests.addSite();
            string kept = SidebarConfiguration.CalloutManager.getProperty("SortCallout_v1");
            try
            {
                SitesTests.goHome();
                org.eclipse.swt.graphics.Point under = null;
                for (int i = 0; i < 300 && under == null; i++, Thread.Sleep(100))
                    SidebarPart.OnUiThread(() =>
                    {
                        Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                        TreeItem row = tree.getItems().FirstOrDefault(r => r.getData() is AllSharePointSitesViewItem);
                        if (row == null) return; // not drawn yet
                        tree.notifyListeners(SWT.Expand, new Event { item = row });
                        row.setExpanded(true);
                        org.eclipse.swt.graphics.Rectangle bounds = row.getBounds();
                        under = tree.toDisplay(bounds.x - JUIUtil.scale(12), bounds.y + bounds.height);
                    });
                InfoTip tip = null;
                for (int i = 0; i < 50 && tip == null; i++, Thread.Sleep(100))
                    tip = System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().FirstOrDefault();

                Assert.Equal(new[] { SideBarMessages.GenericCalloutTitle, SideBarMessages.SortCalloutText, SideBarMessages.GenericCalloutButton },
                    new[] { tip?.Title, tip?.Message, tip?.ButtonText });
                Assert.Equal(new System.Drawing.Point(under.x, under.y), tip.PointTo);
                Assert.Equal(PointerLocation.TopLeft, tip.PointerLocation);

                // The user ticks "Do not show these tips" and clicks Got it, through the message loop of the tip's thread.
                tip.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    tip.Controls.OfType<System.Windows.Forms.CheckBox>().Single().Checked = true;
                    tip.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == tip.ButtonText).PerformClick();
                }));
                Programs.Wait.Until(() => tip.IsDisposed);
                Assert.Equal(bool.TrueString, SidebarConfiguration.CalloutManager.getProperty("SortCallout_v1"));
            }
            finally
            {
                SidebarConfiguration.CalloutManager.setProperty("SortCallout_v1", kept);
                CloseTips();
                SitesTests.removeAllSites();
            }
        }

        // Each tip is closed on the thread that made it: the sidebar's UI thread (through its queue) or the add-in's.
        internal static void CloseTips()
        {
            foreach (var tip in System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().ToList())
            {
                SidebarPart.OnUiThread(() => { if (!tip.InvokeRequired) tip.Close(); });
                if (!tip.IsDisposed) tip.Invoke(new System.Windows.Forms.MethodInvoker(tip.Close));
            }
        }
    }
}
