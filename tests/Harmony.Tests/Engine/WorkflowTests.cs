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
    // provisions, Start Workflow in a document's context menu in the sidebar window (StandaloneSidebar) opens the
    // start-workflow dialog, which lists the K2 processes; the one the user picks is started on the item with the
    // reference the user typed.
    public class WorkflowTests
    {
        private const string Definitions = "<ProcessDefinitions xmlns=\"http://schemas.k2.com/process/d1\">" +
                                           "<ProcessDefinition FullName=\"Approvals.Review\" Name=\"Review\" /></ProcessDefinitions>";

        // In the sidebar window: K2 answering with its processes and the reply to the start; Start Workflow chosen on
        // a.docx, the process Review picked, the reference typed and OK pressed. The texts of the message boxes that
        // showed until the start reached K2 are checked before the server answers on its own again.
        private static void startReviewFromTheMenuOfADocument(string startReply, Action<List<string>> check)
        {
            string service = K2Configuration.K2WebServiceUrl.getSettingsValue();
            K2Configuration.K2WebServiceUrl.setValue(FakeSharePointSite.Instance.Root + "k2");
            var user = new User();
            try
            {
                StandaloneSidebar.InLibrary();
                FakeSharePointSite.Instance.Answer(r => r.Path.EndsWith("/Process/Definitions") ? Definitions : r.Path.EndsWith("/StartInstance") ? startReply : null);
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
            startReviewFromTheMenuOfADocument("<ProcessInstance xmlns=\"http://schemas.k2.com/process/d1\" ID=\"9\" />", messages =>
            {
                Assert.Empty(messages);
                FakeSharePointSite.Request start = Assert.Single(FakeSharePointSite.Instance.Taken(), r => r.Path.EndsWith("/StartInstance"));
                Assert.Equal("/k2/K2Services/REST.svc/Process/Definitions(Approvals.Review)/StartInstance", start.Path);
                Assert.Contains("Folio=\"Plan review\"", start.Body);
                Assert.Contains("<DataField Name=\"ItemId\">1</DataField>", start.Body);
            });
        });

        // K2 refusing the start is an error box carrying K2's own message.
        [Fact]
        public void StartWorkflow_RefusedByK2_ShowsK2sMessage() => StandaloneSidebar.Run(() =>
            startReviewFromTheMenuOfADocument("<Failure><Message>No rights to start Review</Message></Failure>",
                messages => Assert.Contains(messages, m => m.Contains("No rights to start Review"))));
    }
}
