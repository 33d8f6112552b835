using System.IO;
using System.Linq;
using System.Threading;
using com.daltedor.configurations;
using Daltedor.Harmony.Config;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A9 UI commands of the sidebar menu as the add-in's start made them (see Outlook): ordered by weight, and
    /// "Send logs" opening a new mail to the support address with the zipped logs, which the add-in writes with the
    /// log configuration of its folder. (Options and help open windows or a browser and are not run here; About: SpinModuleTests.)
    /// </summary>
    public class UICommandsTests
    {
        [Fact]
        public void MenuIsOrderedByWeight_AndSendLogsMailsTheZippedLogsToSupport()
        {
            Outlook.Start();
            var commands = Outlook.AddIn.UICommands;
            Assert.Equal(commands.OrderBy(c => c.Weight), commands);
            Assert.Equal(new[] { "Options", "-", "OnlineHelp", "SendLogs", "HarmonyOnTheWeb", "AboutHarmony" },
                commands.Select(c => c.Id).Intersect(new[] { "Options", "-", "OnlineHelp", "SendLogs", "HarmonyOnTheWeb", "AboutHarmony" }));

            string zip = Path.Combine(HarmonyConfig.UserLocalDataPath, "obvaro.logs.zip"), sent = zip + ".sent";
            var inspectors = Outlook.Application.Inspectors;
            int open = inspectors.Count;
            try
            {
                Outlook.Run(() => commands.Single(c => c.Id == "SendLogs").Execute());
                for (int i = 0; i < 100 && inspectors.Count == open; i++)
                    Thread.Sleep(50);

                var mail = (MailItem)inspectors[inspectors.Count].CurrentItem;
                Assert.Equal(SupportEmailConfiguration.MainPageSupportEmail.getValue(), mail.To);
                Assert.Equal("obvaro.logs.zip", mail.Attachments[1].FileName);
                mail.Attachments[1].SaveAsFile(sent);
                using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(sent))
                using (var log = new StreamReader(archive.GetInputStream(archive.GetEntry("Harmony.log"))))
                    Assert.Contains("INFO  Daltedor.Harmony.AddIn.HarmonyAddIn - Connected to Outlook", log.ReadToEnd());
                Outlook.Run(() => inspectors[inspectors.Count].Close(OlInspectorClose.olDiscard));
            }
            finally
            {
                File.Delete(zip);
                File.Delete(sent);
            }
        }
    }
}
