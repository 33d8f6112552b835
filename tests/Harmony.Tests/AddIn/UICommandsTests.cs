using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.daltedor.configurations;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.Config;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A9 UI commands as the user has them in the options drop-down (⋮) of the sidebar in Outlook's main window, which
    /// the sidebar fills from the commands the add-in's start made (see Outlook): ordered by weight, and "Send logs"
    /// opening a new mail to the support address with the zipped logs, which the add-in writes with the log
    /// configuration of its folder. (Options and help open windows or a browser and are not run here; About:
    /// SpinModuleTests.)
    /// </summary>
    public class UICommandsTests
    {
        /// <summary>The items of the options drop-down in Outlook's main window's sidebar, opened as the user opens it.</summary>
        internal static ToolStripItem[] OptionsMenu()
        {
            return Outlook.Run(() =>
            {
                var sidebar = ((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(Outlook.Explorer)).Sidebar;
                var options = (ToolStripDropDownItem)PreferencesTests.All(Control.FromHandle(sidebar.Handle)).OfType<ToolStrip>()
                    .Single(t => t.GetType().Name == "ContentPanelToolStrip").Items[6];
                options.ShowDropDown();
                return options.DropDownItems.Cast<ToolStripItem>().ToArray();
            });
        }

        [Fact]
        public void MenuIsOrderedByWeight_AndSendLogsMailsTheZippedLogsToSupport()
        {
            Harmony.Tests.Engine.EmbeddedEngine.Start();
            var items = OptionsMenu();
            var shown = new[] { DisplayStrings.Options, "-", DisplayStrings.OnlineHelp, DisplayStrings.SendLogsMenu, DisplayStrings.About };
            Assert.Equal(shown, items.Select(i => i is ToolStripSeparator ? "-" : i.Text).Intersect(shown));

            string zip = Path.Combine(HarmonyConfig.UserLocalDataPath, "obvaro.logs.zip"), sent = zip + ".sent";
            var inspectors = Outlook.Application.Inspectors;
            int open = inspectors.Count;
            try
            {
                Outlook.Run(() => items.Single(i => i.Text == DisplayStrings.SendLogsMenu).PerformClick());
                for (int i = 0; i < 100 && inspectors.Count == open; i++)
                    Thread.Sleep(50);

                var mail = (MailItem)inspectors[inspectors.Count].CurrentItem;
                Assert.Equal(SupportEmailConfiguration.MainPageSupportEmail.getValue(), mail.To);
                Assert.Equal("obvaro.logs.zip", mail.Attachments[1].FileName);
                mail.Attachments[1].SaveAsFile(sent);
                using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(sent))
                using (var log = new StreamReader(archive.GetInputStream(archive.GetEntry("Harmony.log"))))
                    Assert.Contains("INFO  Daltedor.Harmony.AddIn.HarmonyAddIn - Connected to Outlook", log.ReadToEnd());
            }
            finally
            {
                if (inspectors.Count > open) Outlook.Run(() => inspectors[inspectors.Count].Close(OlInspectorClose.olDiscard));
                File.Delete(zip);
                File.Delete(sent);
            }
        }
    }
}
