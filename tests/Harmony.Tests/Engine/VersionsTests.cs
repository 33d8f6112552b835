using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J14 version history: the version history tab's operation reads a document's versions from the site's Versions
    // service and hands them on oldest first, each with its author as the site's user list names them.
    public class VersionsTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public VersionsTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void VersionHistory_ListsTheServersVersionsOldestFirstWithTheirAuthors()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => null);

            var op = new RetrieveVersionsOperation(doc, EmbeddedEngine.View());
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            Assert.Contains(_sp.Taken(), r => (r.Action ?? "").EndsWith("GetVersions") && r.Body.Contains("<fileName>Docs/a.docx</fileName>"));
            VersionInfo[] versions = op.getUpdatedVersions();
            Assert.Equal(new[] { "1.0", "2.0" }, Array.ConvertAll(versions, v => v.getVersion()));
            Assert.Equal(new[] { "Draft", "Final" }, Array.ConvertAll(versions, v => v.getComments()));
            Assert.Equal("Ann Lee", versions[0].getCreatedBy().getDisplayName());
        }
    }
}
