using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A9 UI commands of the sidebar menu: their order, Options left out when options are hidden,
    /// and "Send logs" opening a new mail to the support address with the zipped logs. (Options,
    /// help and About open windows or a browser and are not run here.)
    /// </summary>
    public class UICommandsTests : IDisposable
    {
        private readonly bool _hadDaltedorKey = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor") != null;
        private readonly ApplicationClass _outlook = new ApplicationClass();

        public void Dispose()
        {
            foreach (Inspector inspector in _outlook.Inspectors.Cast<Inspector>().ToArray())
                inspector.Close(OlInspectorClose.olDiscard);
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            if (!_hadDaltedorKey)
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Daltedor", false);
        }

        [Fact]
        public void MenuIsOrderedByWeight_WithoutOptionsWhenHidden_AndSendLogsMailsTheZippedLogsToSupport()
        {
            var addin = new HarmonyAddIn();
            Array custom = new object[0];
            addin.OnConnection(_outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);

            addin.InitUICommands(true);
            Assert.Equal(new[] { "OnlineHelp", "SendLogs", "HarmonyOnTheWeb", "AboutHarmony" }, addin.UICommands.Select(c => c.Id));
            addin.InitUICommands(false);
            Assert.Equal(new[] { "Options", "-", "OnlineHelp", "SendLogs", "HarmonyOnTheWeb", "AboutHarmony" },
                addin.UICommands.OrderBy(c => c.Weight).Select(c => c.Id));

            var zip = Path.Combine(HarmonyConfig.UserLocalDataPath, "obvaro.logs.zip");
            try
            {
                addin.UICommands.Single(c => c.Id == "SendLogs").Execute();
                for (int i = 0; i < 100 && _outlook.Inspectors.Count == 0; i++)
                    Thread.Sleep(50);

                var mail = (MailItem)_outlook.Inspectors[1].CurrentItem;
                Assert.Equal(SupportEmailConfiguration.MainPageSupportEmail.getValue(), mail.To);
                Assert.Equal("obvaro.logs.zip", mail.Attachments[1].FileName);
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
