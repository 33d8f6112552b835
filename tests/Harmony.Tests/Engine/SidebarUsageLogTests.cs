using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The usage log (J30): with usage logs provisioned, the engine's start sets up its usage log, and a user's action
    // (adding a site with "Click to add a site", the crumb the sidebar in Outlook shows at its home while it has no
    // site) is written as a CSV row under the header, in the workspace's usage-log folder; the user sends the usage
    // information from the add-in's options drop-down, as a zip of those CSVs mailed and copied to the provisioned folder.
    public class SidebarUsageLogTests : IDisposable
    {
        public SidebarUsageLogTests()
        {
            EmbeddedEngine.Start();
            SitesTests.removeAllSites();
        }

        public void Dispose() => SitesTests.removeAllSites();

        private const string Header = "Date,Operation,Windows User,SharePoint User,Location,Document or SrchTerm";

        [Fact]
        public void AddingASiteIsWrittenAsACsvRowUnderTheHeader()
        {
            string log = Directory.GetFiles(Path.Combine(EmbeddedEngine.Root, "workspace", "Daltedor Usage Logs"), "UsageLog_*.0.csv").Single();
            int before = File.ReadAllText(log).Length;
            // The sidebar at its home, once the bar shows the crumb.
            SitesTests.goHome();
            Func<ClickableLabel> crumb = () => StandaloneSidebar.Find<ClickableLabel>(EmbeddedEngine.View().getSite().getShell(),
                l => l.isVisible() && l.getText() == SideBarMessages.SitesClickToAdd);
            bool shown = false;
            for (int i = 0; i < 300 && !shown; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => shown = crumb() != null);
            Assert.True(shown, "The sidebar's home offers no site to add");
            var box = new AnswersOk();
            SidebarPart.OnUiThread(() => Display.getDefault().addFilter(SWT.Show, box));
            try
            {
                SitesTests.AtTheAddSiteDialog(() => SidebarPart.OnUiThread(() =>
                {
                    ClickableLabel add = crumb();
                    add.notifyListeners(SWT.MouseDown, new Event { button = 1, x = 2, y = 2 });
                    add.notifyListeners(SWT.MouseUp, new Event { button = 1, x = 2, y = 2 });
                }));
            }
            finally
            {
                SidebarPart.OnUiThread(() => Display.getDefault().removeFilter(SWT.Show, box));
            }

            string text = File.ReadAllText(log);
            Assert.Equal(0, text.LastIndexOf(Header));
            Assert.DoesNotMatch(new Regex("^\r?$", RegexOptions.Multiline), text); // (no empty row, under the header or elsewhere)
            Assert.Matches(new Regex("^" + DateTime.Now.ToString("yyyy-MM-dd") + ",Add new site,[^,\n]+,[^,\n]+," + Regex.Escape(FakeSharePointSite.Instance.Site) + "\r?$",
                RegexOptions.Multiline), text.Substring(before));
        }

        // "Send Usage Information" in the options drop-down of the sidebar in Outlook's main window (offered by the add-in's
        // start while usage logs are provisioned with an address, EmbeddedEngine.PrepareProfile) zips the usage-log CSVs,
        // each under its name, opens a new mail to the provisioned address with the zip attached, and copies the zip to the
        // provisioned target folder. The mail, the folder and the zips go at the end.
        [Fact]
        public void SendUsageInformationMailsAndCopiesTheZippedLogsToTheTargetFolder()
        {
            string logs = Path.Combine(EmbeddedEngine.Root, "workspace", "Daltedor Usage Logs"), sent = Path.Combine(EmbeddedEngine.Root, "sent");
            Directory.CreateDirectory(sent);
            var inspectors = Harmony.Tests.AddIn.Outlook.Application.Inspectors;
            int open = inspectors.Count;
            try
            {
                var send = Harmony.Tests.AddIn.UICommandsTests.OptionsMenu().Single(i => i.Text == Daltedor.Harmony.SpinMoudle.Properties.DisplayStrings.Send_Usage_Information);
                Harmony.Tests.AddIn.Outlook.Run(() => send.PerformClick());
                Harmony.Tests.Programs.Wait.Until(() => inspectors.Count > open);
                SidebarPart.OnUiThread(() => { }); // (the engine's operation, mail then folder, is done)
                var mail = (Microsoft.Office.Interop.Outlook.MailItem)inspectors[inspectors.Count].CurrentItem;
                Assert.Equal(EmbeddedEngine.Settings.getProperty("TargetEmail", null), mail.To);
                Assert.Equal(com.daltedor.sharepoint.sidebar.logging.LoggingMessages.UsageLogFileName, mail.Attachments[1].FileName);
                // Each entry's name and text.
                string[] zipped;
                using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(Directory.GetFiles(sent).Single()))
                    zipped = archive.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>()
                        .Select(e => e.Name + "\n" + new StreamReader(archive.GetInputStream(e)).ReadToEnd()).ToArray();
                Assert.Equal(Directory.GetFiles(logs, "UsageLog_*.csv").Select(csv => Path.GetFileName(csv) + "\n" + File.ReadAllText(csv)).OrderBy(e => e),
                    zipped.OrderBy(e => e));
            }
            finally
            {
                if (inspectors.Count > open)
                    Harmony.Tests.AddIn.Outlook.Run(() => inspectors[inspectors.Count].Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard));
                Directory.Delete(sent, true);
                foreach (string zip in Directory.GetFiles(logs, "*.zip"))
                    File.Delete(zip);
            }
        }

        // Presses OK on the message box that shows (the one telling the site was added).
        private sealed class AnswersOk : java.lang.Object, Listener
        {
            public void handleEvent(Event e)
            {
                if (e.widget is Shell box && box.getData() is org.eclipse.jface.dialogs.IconAndMessageDialog)
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => box.getDefaultButton().notifyListeners(SWT.Selection, new Event())));
            }
        }
    }
}
