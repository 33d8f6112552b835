using System.Linq;
using System.Xml;
using com.daltedor.contentlibrary;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// The CSOM ProcessQuery request the library writes for reading taxonomy terms: which object
    /// paths and actions it carries and how they point at each other by id. (The requests creating
    /// content types and views are taken by the SharePoint stand-in in HeaderMappingTests.)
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

        private static string Id(XmlNode node)
        {
            return node.Attributes["Id"].Value;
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
