using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.sharepoint.view;
using Daltedor.Harmony.SpinMoudle;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J8 mail header mapping: the mail plug-in turns the header mappings (defaults merged with the stored ones) into
    // the optional columns the sidebar's plug-in chain offers, each naming the SharePoint fields a mail header is
    // written to.
    public class HeaderMappingTests
    {
        public HeaderMappingTests()
        {
            EmbeddedEngine.Start();
        }

        private static ListColumn column(string name) =>
            ExtensionsHelper.getSidebarPluginsChain().extendedVisibleColumns().SingleOrDefault(c => c.getName() == name);

        [Fact]
        public void EachMailHeaderIsAnOptionalColumnOverItsSharePointFields()
        {
            ListColumn from = column("From");
            Assert.True(from.isOptional());
            Assert.True(from.getVisible());
            Assert.Equal("hrmV2From", from.getServerNames(false)[0]);
            Assert.Contains("Sender", from.getServerNames(false));

            Assert.False(column("Date").getVisible());
            // Header names become column names the way SharePoint encodes field names.
            Assert.Equal("hrmReplyTo", column("Reply_x002d_To").getServerNames(false)[0]);
        }

        // On Outlook's thread: the dialog of the type once the sidebar shows it.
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

        // "Configure" on the add-in's page in Outlook's options asks the sidebar to edit the mappings (EDITHEADERMAPPING);
        // the user edits the fields of a header (in Outlook the dialog edits only: no Add or Remove) and presses OK: the
        // column shows the new fields at once.
        [Fact]
        public void AMappingEditedInTheDialogChangesItsColumn()
        {
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    MSGWrapper.EditHeaderMapping(IntPtr.Zero);
                    Shell mappings = shown<MailHeadersMappingDialog>();
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Table table = StandaloneSidebar.Find<Table>(mappings);
                        table.setSelection(table.getItems().Single(r => ((IMailHeaderMapping)r.getData()).getHeader() == "Subject"));
                        table.notifyListeners(SWT.Selection, new Event());
                        StandaloneSidebar.Find<Button>(mappings, b => b.getText() == MailDialogsMessages.MailHeadersMappingDialogEdit).notifyListeners(SWT.Selection, new Event());
                    }));
                    Shell edit = shown<EditMailHeaderMappingDialog>();
                    SidebarPart.OnUiThread(() =>
                    {
                        Text header = StandaloneSidebar.Find<Text>(edit);
                        StandaloneSidebar.Find<Text>(edit, t => t != header).setText("hrmV2Subject;Topic;");
                        edit.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    });
                    // (once the edit dialog has closed and its row shows the new fields)
                    SidebarPart.OnUiThread(() => mappings.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                }
                for (int i = 0; i < 100 && column("Subject").getServerNames(false).Length != 2; i++) System.Threading.Thread.Sleep(100);
                Assert.Equal(new[] { "hrmV2Subject", "Topic" }, column("Subject").getServerNames(false));
            }
            finally
            {
                if (configuration.getMailHeaderMappingList().getMappingForHeader("Subject") is ProvisionedMailHeaderMapping edited)
                    configuration.getMailHeaderMappingList().removeItem(edited);
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
            }
        }
    }
}
