using System;
using System.IO;
using System.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J13 item properties: the properties form opens on items the sidebar first re-reads from the site, and the
    // values edited in it are submitted to the list item through the Lists service.
    public class PropertiesTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public PropertiesTests()
        {
            EmbeddedEngine.Start();
        }

        // The form the operation opened over the sidebar's document list is closed again, as its Cancel closes it.
        public void Dispose()
        {
            SitesTests.settle();
            JUIUtil.syncExec(new StandaloneSidebar.Runner(() =>
            {
                PropertiesTabContainer form;
                while ((form = StandaloneSidebar.Find<PropertiesTabContainer>(EmbeddedEngine.View().getSite().getShell())) != null)
                    form.close(null, null);
            }));
        }

        [Fact]
        public void OpenProperties_ReReadsTheItemByItsId()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => null);

            var op = new OpenItemFullPropertiesOperation(EmbeddedEngine.View(), PropertiesTabContainer.PropertiesMode.PropertiesDocView, doc);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            Assert.Contains(_sp.Taken(), r => (r.Action ?? "").EndsWith("GetListItems") && r.Body.Contains("<Eq><FieldRef Name=\"ID\" /><Value Type=\"Integer\">1</Value></Eq>"));
        }

        // An item that is gone from the site by the time its properties are opened fails the operation.
        [Fact]
        public void OpenProperties_OfAnItemGoneFromTheServer_Fails()
        {
            File.WriteAllText(_sp.Disk("/Docs/gone.txt"), "draft");
            var doc = (DocumentItem)_sp.Item("/Docs/gone.txt");
            File.Delete(_sp.Disk("/Docs/gone.txt"));

            var op = new OpenItemFullPropertiesOperation(EmbeddedEngine.View(), PropertiesTabContainer.PropertiesMode.PropertiesDocView, doc);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.False(op.isSuccess());
        }

        // What the form's save does for each item: set the edited field and submit the item's metadata.
        [Fact]
        public void EditedTitle_IsWrittenToTheListItem()
        {
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => null);

            MetadataItem metadata = doc.getMetadata();
            ((StringValue)metadata.getFieldValue("Title")).setValue("Plan B");
            metadata.submit();

            Assert.Equal("Plan B", _sp.Kept("/Docs/a.docx").Elements("field").Single(f => (string)f.Attribute("name") == "Title").Value);
            Assert.DoesNotContain(_sp.Taken(), r => r.Path.EndsWith("author.dll"));
        }
    }
}
