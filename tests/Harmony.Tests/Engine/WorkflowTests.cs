using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J22 workflows: with K2 integration on (the sidebar window has it from its start) and the K2 server the administrator
    // provisions (the SharePoint stand-in's K2 service, with the sample's process Review), Start Workflow in a document's
    // context menu in the sidebar window (StandaloneSidebar) opens the start-workflow dialog, which lists the K2
    // processes; the one the user picks is started on the item with the reference the user typed.
    public class WorkflowTests
    {
        // In the sidebar window: K2 answering the start with the given reply (null: K2 itself); Start Workflow chosen on
        // a.docx, the process Review picked, the reference typed and OK pressed. The texts of the message boxes that
        // showed until the start reached K2 are checked before the server answers on its own again, and its data put back.
        private static void startReviewFromTheMenuOfADocument(string startReply, Action<List<string>> check)
        {
            string service = K2Configuration.K2WebServiceUrl.getSettingsValue();
            K2Configuration.K2WebServiceUrl.setValue(FakeSharePointSite.Instance.Root + "k2");
            var user = new User();
            System.Xml.Linq.XElement found = FakeSharePointSite.Instance.Data();
            try
            {
                StandaloneSidebar.InLibrary();
                FakeSharePointSite.Instance.Answer(r => r.Path.EndsWith("/StartInstance") ? startReply : null);
                StandaloneSidebar.OnUi(() =>
                {
                    Display.getDefault().addFilter(SWT.Show, user);
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, SideBarMessages.K2StartWorkFlowContextMenu);
                });
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Taken().Any(r => r.Path.EndsWith("/StartInstance")));
                SitesTests.settle();
                StandaloneSidebar.OnUi(() => { });
                check(user.Messages);
            }
            finally
            {
                StandaloneSidebar.OnUi(() => Display.getDefault().removeFilter(SWT.Show, user));
                K2Configuration.K2WebServiceUrl.setValue(service);
                FakeSharePointSite.Instance.Answer(r => null);
                FakeSharePointSite.Instance.Restore(found);
            }
        }

        // Picks the first process in the start-workflow dialog, types the reference and presses OK; notes the message
        // boxes.
        private sealed class User : java.lang.Object, Listener
        {
            internal readonly List<string> Messages = new List<string>();

            public void handleEvent(Event e)
            {
                if (e.widget is Shell shell && shell.getData() is StartWorkflowDialog dialog)
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Table table = dialog.getTableViewer().getTable();
                        table.setSelection(0);
                        table.notifyListeners(SWT.Selection, new Event { item = table.getItem(0) });
                        StandaloneSidebar.Find<Text>(shell).setText("Plan review");
                        shell.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    }));
                else if (e.widget is Shell box && box.getData() is IconAndMessageDialog)
                    StandaloneSidebar.Find<Label>(box, l => { Messages.Add(l.getText()); return false; });
            }
        }

        [Fact]
        public void StartWorkflowFromTheMenuOfADocumentStartsTheChosenProcessOnIt() => StandaloneSidebar.Run(() =>
        {
            startReviewFromTheMenuOfADocument(null, messages =>
            {
                Assert.Empty(messages);
                System.Xml.Linq.XElement started = Assert.Single(FakeSharePointSite.Instance.Data().Elements("instance"));
                Assert.Equal("Approvals.Review", (string)started.Attribute("process"));
                Assert.Equal("Plan review", (string)started.Attribute("folio"));
                Assert.Equal("1", started.Elements("field").Single(f => (string)f.Attribute("name") == "ItemId").Value);
            });
        });

        // K2 refusing the start is an error box carrying K2's own message.
        [Fact]
        public void StartWorkflow_RefusedByK2_ShowsK2sMessage() => StandaloneSidebar.Run(() =>
            startReviewFromTheMenuOfADocument("<Failure><Message>No rights to start Review</Message></Failure>",
                messages => Assert.Contains(messages, m => m.Contains("No rights to start Review"))));
    }
}
