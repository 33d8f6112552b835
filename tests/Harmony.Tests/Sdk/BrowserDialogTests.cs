using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.view;
using Daltedor.Native;
using Daltedor.Utils;
using Harmony.Tests.Engine;
using Harmony.Tests.Programs;
using Obvaro.OAuthDialog;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Sdk
{
    // J21 sharing on a Microsoft 365 site: Share in a document's context menu, in the sidebar of Outlook's main window,
    // hands the document to the site's own share page, opened at that page's size in the add-in's browser dialog through
    // the dialog bridge the SharePoint module registered at the add-in's start (ShareOperation.shareUsingSharePointOnline);
    // the page's script sizes and closes the dialog. (Mono's browser control loads no page, so the page's address is not
    // seen.) The sample site counts as a Microsoft 365 site by the tenant's custom domains setting (its host).
    public class BrowserDialogTests : IDisposable
    {
        private readonly string _domains = Office365Configuration.Office365CustomDomains.getSettingsValue();

        public BrowserDialogTests()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
            Domains(new Uri(FakeSharePointSite.Instance.Root).Host);
        }

        public void Dispose()
        {
            Domains(_domains);
            SitesTests.removeAllSites();
        }

        // The custom domains setting, taken in as the settings' start takes it.
        private static void Domains(string domains)
        {
            Office365Configuration.Office365CustomDomains.setValue(domains);
            com.daltedor.utils.Office365AuthHelpers.initOffice365AuthHelpers(Office365Configuration.Office365CustomDomains.getValue(),
                Office365Configuration.MicrosoftCloudService.getValue());
        }

        [Fact]
        public void ShareFromTheMenuOfADocumentOnAMicrosoft365SiteOpensTheSitesSharePageInTheBrowserDialog()
        {
            BrowsedSite.Open("/Docs", true);
            // The row is found and chosen on in one go on the sidebar's thread: the sidebar builds a new tree for each
            // change of its location's listing, so a row found in an earlier call may be gone (disposed) by the next.
            Wait.Until(() =>
            {
                bool chosen = false;
                SidebarPart.OnUiThread(() =>
                {
                    TreeItem row = EmbeddedEngine.View().getSharepointExplorer().getTree().getItems()
                        .FirstOrDefault(i => (i.getData() as BaseViewItem)?.getName() == "a.docx");
                    if (chosen = row != null)
                        EmbeddedEngine.ChooseOnRow(row, SideBarMessages.ShareMenu);
                });
                return chosen;
            });

            // The share page's script, through the dialog's window.external: it sizes the dialog to its content (a
            // negative width keeps the dialog's) and closes it.
            BrowserDialog dialog = null;
            Wait.Until(() => (dialog = Application.OpenForms.Cast<Form>().ToArray().OfType<BrowserDialog>().FirstOrDefault(f => f.IsHandleCreated && f.Visible)) != null);
            var page = (BrowserDialog.FormObvaZoandler)dialog.Controls.OfType<DynWebView>().Single().ObjectForScripting;
            Size before = Size.Empty, after = Size.Empty;
            // (the page's script runs once the dialog is up: the X server's late report of the shown dialog's size, taken
            // after a resize, would put the earlier size back)
            System.Threading.Thread.Sleep(2000);
            dialog.Invoke((MethodInvoker)(() =>
            {
                before = dialog.ClientSize;
                page.resizeTo(-1, 250);
            }));
            // (the X server may report the window's earlier size once more before the new one)
            for (int i = 0; i < 200 && after.Height != UIUtil.scale(250); i++, System.Threading.Thread.Sleep(50))
                dialog.Invoke((MethodInvoker)(() => after = dialog.ClientSize));
            dialog.Invoke((MethodInvoker)(() => page.close()));
            Wait.Until(() => dialog.IsDisposed);

            Assert.Equal(new Size(480, 484), before);
            Assert.Equal(new Size(before.Width, UIUtil.scale(250)), after);
        }
    }
}
