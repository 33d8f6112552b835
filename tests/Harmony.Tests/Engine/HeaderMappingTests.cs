using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.view;
using Microsoft.Office.Core;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // J8 mail header mapping: the mail plug-in turns the header mappings (defaults merged with the stored ones) into
    // the optional columns the sidebar's plug-in chain offers, each naming the SharePoint fields a mail header is
    // written to; Configure on the SharePoint module's page of the add-in's preferences has the sidebar edit them.
    public class HeaderMappingTests
    {
        private class PreferencesButton : IRibbonControl
        {
            public string Id => "PreferencesLauncher";
            public object Context => Outlook.Explorer;
            public string Tag => null;
        }

        private static ListColumn column(string name) =>
            ExtensionsHelper.getSidebarPluginsChain().extendedVisibleColumns().SingleOrDefault(c => c.getName() == name);

        // The dialog of the type once the sidebar shows it (the engine's dialogs live on its UI thread).
        private static Shell shown<T>()
        {
            Shell shell = null;
            for (int i = 0; i < 300 && shell == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                SidebarPart.OnUiThread(() => shell = Display.getDefault().getShells().FirstOrDefault(s => s.getData() is T && !s.isDisposed()));
            }
            Assert.NotNull(shell);
            return shell;
        }

        // The user opens the add-in's preferences from the ribbon and presses Configure on the module's page
        // (EDITHEADERMAPPING); in the sidebar's dialog the user edits the fields of Reply-To (in Outlook the dialog edits
        // only: no Add or Remove) and presses OK: the header's column (named the way SharePoint encodes field names)
        // shows the new fields at once.
        [Fact]
        public void ConfigureInThePreferencesEditsAMappingAndItsColumnShowsIt()
        {
            EmbeddedEngine.Start();
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            Outlook.Post(() => Outlook.AddIn.Button_Action(new PreferencesButton()));
            System.Windows.Forms.Form preferences = null;
            Programs.Wait.Until(() => (preferences = Outlook.Run(() => System.Windows.Forms.Application.OpenForms
                .OfType<Daltedor.Harmony.AddIn.Preferences.HarmonyPreferncesForm>().SingleOrDefault())) != null);
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    Outlook.Post(() =>
                    {
                        var configure = all(preferences).OfType<System.Windows.Forms.Button>()
                            .Single(b => b.Parent?.Parent?.GetType().FullName == "Daltedor.Harmony.SpinMoudle.Preferences.AdvancedPrefs");
                        // (on the tab that holds it)
                        var tab = all(preferences).OfType<System.Windows.Forms.TabPage>().Single(t => t.Contains(configure));
                        ((System.Windows.Forms.TabControl)tab.Parent).SelectedTab = tab;
                        configure.PerformClick();
                    });
                    Shell mappings = shown<MailHeadersMappingDialog>();
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Table table = StandaloneSidebar.Find<Table>(mappings);
                        table.setSelection(table.getItems().Single(r => ((IMailHeaderMapping)r.getData()).getHeader() == "Reply-To"));
                        table.notifyListeners(SWT.Selection, new Event());
                        StandaloneSidebar.Find<Button>(mappings, b => b.getText() == MailDialogsMessages.MailHeadersMappingDialogEdit).notifyListeners(SWT.Selection, new Event());
                    }));
                    Shell edit = shown<EditMailHeaderMappingDialog>();
                    SidebarPart.OnUiThread(() =>
                    {
                        Text header = StandaloneSidebar.Find<Text>(edit);
                        StandaloneSidebar.Find<Text>(edit, t => t != header).setText("hrmReplyTo;Answer;");
                        edit.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    });
                    SidebarPart.OnUiThread(() => mappings.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                }
                for (int i = 0; i < 100 && column("Reply_x002d_To").getServerNames(false).Length != 2; i++) System.Threading.Thread.Sleep(100);
                Assert.Equal(new[] { "hrmReplyTo", "Answer" }, column("Reply_x002d_To").getServerNames(false));
            }
            finally
            {
                Outlook.Run(() => ((System.Windows.Forms.Button)preferences.Controls.Find("propertiesCancel", true).Single()).PerformClick());
                if (configuration.getMailHeaderMappingList().getMappingForHeader("Reply-To") is ProvisionedMailHeaderMapping edited)
                    configuration.getMailHeaderMappingList().removeItem(edited);
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
            }
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> all(System.Windows.Forms.Control parent) =>
            parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(all(c)));
    }
}
