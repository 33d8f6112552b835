using System;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs.viewmodels;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J22 workflows: the start-workflow dialog's model lists the K2 processes of the configured K2 server, and the
    // start operation starts the chosen one on the selected SharePoint item.
    public class WorkflowTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public WorkflowTests()
        {
            EmbeddedEngine.Start();
            // The K2 server address, as the administrator provisions it.
            K2Configuration.K2WebServiceUrl.setOverride(_sp.Root + "k2");
        }

        public void Dispose()
        {
            K2Configuration.K2WebServiceUrl.setOverride(null);
        }

        private const string Definitions = "<ProcessDefinitions xmlns=\"http://schemas.k2.com/process/d1\">" +
                                           "<ProcessDefinition FullName=\"Approvals.Review\" Name=\"Review\" /></ProcessDefinitions>";

        private K2StartWorkflowViewModel chooseReview(Func<FakeSharePointSite.Request, string> startReply)
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Path.EndsWith("/Process/Definitions") ? Definitions : r.Path.EndsWith("/StartInstance") ? startReply(r) : null);
            var model = new K2StartWorkflowViewModel(doc);
            K2Workflow review = Assert.Single(model.getWorkflows());
            model.setWorkflow(review, "Plan review");
            return model;
        }

        [Fact]
        public void StartWorkflow_StartsTheChosenProcessOnTheItem()
        {
            var model = chooseReview(r => "<ProcessInstance xmlns=\"http://schemas.k2.com/process/d1\" ID=\"9\" />");

            var op = new StartWorkflowOperation(null, model);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            FakeSharePointSite.Request start = Assert.Single(_sp.Taken(), r => r.Path.EndsWith("/StartInstance"));
            Assert.Equal("/k2/K2Services/REST.svc/Process/Definitions(Approvals.Review)/StartInstance", start.Path);
            Assert.Contains("Folio=\"Plan review\"", start.Body);
            Assert.Contains("<DataField Name=\"ItemId\">1</DataField>", start.Body);
        }

        // K2 refusing the start is an error carrying K2's own message.
        [Fact]
        public void StartWorkflow_RefusedByK2_IsAnErrorWithK2sMessage()
        {
            var model = chooseReview(r => "<Failure><Message>No rights to start Review</Message></Failure>");

            var e = Assert.Throws<K2Exception>(() => model.startWorkflow());

            Assert.Equal("No rights to start Review", e.Message);
        }
    }
}
