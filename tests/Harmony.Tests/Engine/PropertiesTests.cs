using System;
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
    public class PropertiesTests
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public PropertiesTests()
        {
            EmbeddedEngine.Start();
        }

        [Fact]
        public void OpenProperties_ReReadsTheItemByItsId()
        {
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => null);

            var op = new OpenItemFullPropertiesOperation(null, PropertiesTabContainer.PropertiesMode.PropertiesDocView, doc);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.True(op.isSuccess());
            Assert.Contains(_sp.Taken(), r => r.Action == "GetListItems" && r.Body.Contains("<Eq><FieldRef Name=\"ID\" /><Value Type=\"Integer\">1</Value></Eq>"));
        }

        // A failed step is followed by a refresh of the sidebar's view; headless there is no view to refresh.
        private sealed class OpenWithoutView : OpenItemFullPropertiesOperation
        {
            internal OpenWithoutView(DocumentItem doc) : base(null, PropertiesTabContainer.PropertiesMode.PropertiesDocView, doc) { }
            protected override OperationBase onGetNextOperation() => null;
        }

        // An item that is gone from the site by the time its properties are opened fails the operation.
        [Fact]
        public void OpenProperties_OfAnItemGoneFromTheServer_Fails()
        {
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Action == "GetListItems" ? FakeSharePointSite.Soap("GetListItems", "<GetListItemsResult>" + FakeSharePointSite.Rows() + "</GetListItemsResult>") : null);

            var op = new OpenWithoutView(doc);
            Assert.True(op.start(OperationBase.ExecuteMode.Sync));

            Assert.False(op.isSuccess());
        }

        // What the form's save does for each item: set the edited field and submit the item's metadata.
        [Fact]
        public void EditedTitle_IsWrittenToTheListItem()
        {
            _sp.Answer(r => null);
            var doc = (DocumentItem)_sp.Item("/Docs/a.docx");
            _sp.Answer(r => r.Action == "UpdateListItems"
                ? FakeSharePointSite.Soap("UpdateListItems", "<UpdateListItemsResult><Results><Result ID=\"1,Update\"><ErrorCode>0x00000000</ErrorCode>" +
                                                             "<z:row xmlns:z=\"#RowsetSchema\" ows_ID=\"1\" ows_Title=\"Plan B\" /></Result></Results></UpdateListItemsResult>")
                : null);

            MetadataItem metadata = doc.getMetadata();
            ((StringValue)metadata.getFieldValue("Title")).setValue("Plan B");
            metadata.submit();

            FakeSharePointSite.Request update = Assert.Single(_sp.Taken(), r => r.Action == "UpdateListItems");
            Assert.Contains("<Method ID=\"1\" Cmd=\"Update\"><Field Name=\"ID\">1</Field><Field Name=\"Title\">Plan B</Field></Method>", update.Body);
            Assert.DoesNotContain(_sp.Taken(), r => r.Path.EndsWith("author.dll"));
        }
    }
}
