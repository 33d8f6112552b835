// B5 Verify Links, as the add-in's start (see Outlook) made it: the ribbon button of a message being written, driven
// through the add-in's ribbon callback; the module hands the message's links and recipients to the sidebar of the
// message's window, which asks the site's permissions report service (the SharePoint stand-in) and shows the result.
using System;
using System.Linq;
using System.Threading;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using Harmony.Tests.Engine;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public class VerifyLinksTests
    {
        // The user writes to Bob and Cy with a link to a.docx, which the site shares with Bob only, and presses Verify
        // Links: the dialog names Cy as the recipient who cannot open the link, and the link by its text.
        [Fact]
        public void VerifyLinks_ShowsTheRecipientsWhoCannotOpenALinkedDocument()
        {
            EmbeddedEngine.Start();
            // Whether sites check recipients' access is taken from the settings at the engine's first connection to a
            // site, once per process; the suite's engine has connected since its start.
            IProperties sites = ContentSiteConnection.getProperties();
            object verify = sites.getProperty("config.site.VerifyRecipientsAccess");
            sites.setProperty("config.site.VerifyRecipientsAccess", "true");
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            var user = new SharingFromTheMenuTests.AtTheDialog();
            try
            {
                using (Outlook.Settings("ShowVerifyLinksRibbonButton"))
                {
                    Outlook.AddIn.ConfigurationProvider.Settings.setValue("ShowVerifyLinksRibbonButton", "true");
                    BrowsedSite.Open("/Docs", true);
                    Outlook.Run(() =>
                    {
                        mail.To = "bob@corp.test; cy@corp.test";
                        mail.HTMLBody = "<html><body>The <a href=\"" + FakeSharePointSite.Instance.Site + "/Docs/a.docx\">plan</a></body></html>";
                        mail.Display();
                    });
                    var session = Outlook.Run(() => Outlook.AddIn.GetOutlookWindow(mail.GetInspector).CurrentSession);
                    JUIUtil.asyncExec(user);
                    Exception failed = null;
                    Outlook.Post(() =>
                    {
                        try { Outlook.AddIn.Button_Action(new WebTabsTests.RibbonControl("VerifyLinksAccessButton", mail.GetInspector)); }
                        catch (Exception e) { failed = e; }
                    });
                    Shell dialog = null;
                    string[] shown = null;
                    for (int i = 0; i < 300 && dialog == null && failed == null; i++)
                    {
                        Thread.Sleep(100);
                        JUIUtil.syncExec(new StandaloneSidebar.Runner(() =>
                        {
                            dialog = Display.getDefault().getShells().FirstOrDefault(s => s.getData() is ImprovedMessageDialog);
                            shown = dialog == null ? null : Texts(dialog).ToArray();
                        }));
                    }
                    user.Dispose();
                    for (int i = 0; i < 300 && session.ProcessingLinks && failed == null; i++)
                        Thread.Sleep(100);

                    Assert.Null(failed);
                    Assert.NotNull(shown);
                    Assert.Contains("cy@corp.test", shown);
                    Assert.Contains("plan", shown);
                    Assert.DoesNotContain(shown, t => t.Contains("bob"));
                }
            }
            finally
            {
                user.Dispose();
                sites.setProperty("config.site.VerifyRecipientsAccess", verify);
                Outlook.Run(() =>
                {
                    // The tip the message window's sidebar showed (one tip at a time is shown).
                    foreach (var tip in System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Utils.InfoTip>().ToList())
                        tip.Close();
                    mail.Close(OlInspectorClose.olDiscard);
                });
                SitesTests.removeAllSites();
            }
        }

        // The texts of the dialog's labels and text boxes.
        private static System.Collections.Generic.IEnumerable<string> Texts(Composite parent)
        {
            foreach (Control child in parent.getChildren())
            {
                if (child is Label label) yield return label.getText();
                if (child is Text text) yield return text.getText();
                if (child is Composite composite)
                    foreach (string below in Texts(composite)) yield return below;
            }
        }
    }
}
