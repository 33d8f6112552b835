using System;
using System.Linq;
using System.Xml;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// The CSOM ProcessQuery requests the library writes for creating views and content types and
    /// for reading taxonomy terms: which object paths and actions they carry and how they point at
    /// each other by id.
    /// </summary>
    public class CsomRequestTests
    {
        private const string ClientQueryNs = "http://schemas.microsoft.com/sharepoint/clientquery/2009";

        private static XmlNamespaceManager Ns(XmlDocument doc)
        {
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("q", ClientQueryNs);
            return ns;
        }

        private static XmlDocument Load(CSOMRequest request)
        {
            var doc = new XmlDocument();
            doc.LoadXml(CSOMSerializer.ToXml<CSOMRequest>(request));
            return doc;
        }

        private static string Id(XmlNode node)
        {
            return node.Attributes["Id"].Value;
        }

        [Fact]
        public void ViewCreator_FindsTheListByIdAddsTheViewAndUpdatesItLast()
        {
            // The SharePoint stand-in's library Docs, as the sidebar makes it from a document's address.
            Harmony.Tests.Engine.EmbeddedEngine.Start();
            var library = ((DocumentItem)Harmony.Tests.Engine.FakeSharePointSite.Instance.Item("/Docs/a.docx")).getLibrary();
            var creator = new ViewCreator();
            creator.ContentLibrary = library;
            creator.ContentTypeName = "Invoice";
            creator.Title = "Invoices";
            creator.Fields.Add("LinkFilename");
            creator.Fields.Add("Amount");

            Assert.True(creator.generate());

            var doc = Load(creator.Request);
            var ns = Ns(doc);
            Assert.Equal("Request", doc.DocumentElement.LocalName);
            Assert.Equal(ClientQueryNs, doc.DocumentElement.NamespaceURI);
            var current = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:StaticProperty[@Name='Current']", ns);
            var web = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='Web']", ns);
            var lists = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='Lists']", ns);
            var getById = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='GetById']", ns);
            var views = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='Views']", ns);
            var add = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='Add']", ns);
            Assert.Equal(Id(current), web.Attributes["ParentId"].Value);
            Assert.Equal(Id(web), lists.Attributes["ParentId"].Value);
            Assert.Equal(Id(lists), getById.Attributes["ParentId"].Value);
            Assert.Equal(((ContentNode)library).getId(), getById.SelectSingleNode("q:Parameters/q:Parameter[@Type='Guid']", ns).InnerText);
            Assert.Equal(Id(getById), views.Attributes["ParentId"].Value);
            Assert.Equal(Id(views), add.Attributes["ParentId"].Value);

            var info = add.SelectSingleNode("q:Parameters/q:Parameter", ns);
            Assert.Equal("Invoices", info.SelectSingleNode("q:Property[@Name='Title']", ns).InnerText);
            Assert.Equal(new[] { "LinkFilename", "Amount" },
                         info.SelectNodes("q:Property[@Name='ViewFields' and @Type='Array']/q:Object[@Type='String']", ns).Cast<XmlNode>().Select(n => n.InnerText).ToArray());
            var query = new XmlDocument();
            query.LoadXml(info.SelectSingleNode("q:Property[@Name='Query']", ns).InnerText);
            Assert.Equal(new[] { "Invoice", "Folder" }, query.SelectNodes("/Where/Or/Eq/Value").Cast<XmlNode>().Select(n => n.InnerText).ToArray());

            var actions = doc.SelectSingleNode("/q:Request/q:Actions", ns).ChildNodes.Cast<XmlNode>().ToList();
            Assert.Contains(actions, a => a.LocalName == "ObjectPath" && a.Attributes["ObjectPathId"].Value == Id(add));
            Assert.Contains(actions, a => a.LocalName == "SetProperty" && a.Attributes["Name"].Value == "ContentTypeId" && a.Attributes["ObjectPathId"].Value == Id(add));
            var update = actions.Last();
            Assert.Equal("Method", update.LocalName);
            Assert.Equal("Update", update.Attributes["Name"].Value);
            Assert.Equal(Id(add), update.Attributes["ObjectPathId"].Value);
            Assert.Equal("true", update.SelectSingleNode("q:Parameters/q:Parameter[@Type='Boolean']", ns).InnerText);
        }

        [Fact]
        public void ContentTypeCreator_AddsTheTypeUnderItsParentIdAndLinksEachFieldByItsLookup()
        {
            var creator = new ContentTypeCreator(null);
            creator.Name = "Invoice";
            creator.Group = "Finance";
            creator.Id = "00AB";
            creator.Fields.Add(new CSOMField { Name = "Amount", StaticName = "Amount", DisplayName = "Amount", Type = "Number", Hidden = true });

            Assert.True(creator.generate());

            var doc = Load(creator.Request);
            var ns = Ns(doc);
            var fields = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='Fields']", ns);
            var lookup = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='GetByInternalNameOrTitle']", ns);
            Assert.Equal(Id(fields), lookup.Attributes["ParentId"].Value);
            Assert.Equal("Amount", lookup.SelectSingleNode("q:Parameters/q:Parameter[@Type='String']", ns).InnerText);

            var contentTypes = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='ContentTypes']", ns);
            var addType = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='Add'][@ParentId='" + Id(contentTypes) + "']", ns);
            var info = addType.SelectSingleNode("q:Parameters/q:Parameter", ns);
            Assert.Equal("0x01010000AB", info.SelectSingleNode("q:Property[@Name='Id']", ns).InnerText);
            Assert.Equal("Invoice", info.SelectSingleNode("q:Property[@Name='Name']", ns).InnerText);
            var parent = info.SelectSingleNode("q:Property[@Name='ParentContentType']", ns);
            Assert.Equal("Null", parent.Attributes["Type"].Value);
            Assert.Equal(string.Empty, parent.InnerText);

            var fieldLinks = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Property[@Name='FieldLinks']", ns);
            Assert.Equal(Id(addType), fieldLinks.Attributes["ParentId"].Value);
            var addLink = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='Add'][@ParentId='" + Id(fieldLinks) + "']", ns);
            var link = addLink.SelectSingleNode("q:Parameters/q:Parameter/q:Property[@Name='Field']", ns);
            Assert.Equal(Id(lookup), link.Attributes["ObjectPathId"].Value);
            var hidden = doc.SelectSingleNode("/q:Request/q:Actions/q:SetProperty[@Name='Hidden']", ns);
            Assert.Equal(Id(addLink), hidden.Attributes["ObjectPathId"].Value);
            Assert.Equal("true", hidden.InnerText);

            var update = doc.SelectSingleNode("/q:Request/q:Actions", ns).LastChild;
            Assert.Equal("Update", update.Attributes["Name"].Value);
            Assert.Equal(Id(addType), update.Attributes["ObjectPathId"].Value);
        }

        [Fact]
        public void GetTerm_AsksTheDefaultTermStoreForTheTermsByGuidWithTheirTermSet()
        {
            var doc = new XmlDocument();
            doc.LoadXml(new CSOMGetTerm(new[] { "11111111-1111-1111-1111-111111111111", "22222222-2222-2222-2222-222222222222" }).toXML());
            var ns = Ns(doc);

            var session = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:StaticMethod[@Name='GetTaxonomySession']", ns);
            var store = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='GetDefaultSiteCollectionTermStore']", ns);
            var getTerms = doc.SelectSingleNode("/q:Request/q:ObjectPaths/q:Method[@Name='GetTermsById']", ns);
            Assert.Equal(Id(session), store.Attributes["ParentId"].Value);
            Assert.Equal(Id(store), getTerms.Attributes["ParentId"].Value);
            Assert.Equal(new[] { "11111111-1111-1111-1111-111111111111", "22222222-2222-2222-2222-222222222222" },
                         getTerms.SelectNodes("q:Parameters/q:Parameter[@Type='Array']/q:Object[@Type='Guid']", ns).Cast<XmlNode>().Select(n => n.InnerText).ToArray());
            var query = doc.SelectSingleNode("/q:Request/q:Actions/q:Query", ns);
            Assert.Equal(Id(getTerms), query.Attributes["ObjectPathId"].Value);
            Assert.Equal("true", query.SelectSingleNode("q:ChildItemQuery/@SelectAllProperties", ns).Value);
            Assert.NotNull(query.SelectSingleNode("q:ChildItemQuery/q:Properties/q:Property[@Name='TermSet' and @SelectAll='true']", ns));
        }
    }
}
