/*
 * Builds the request for a lookup over one SPLibrary. The query is the empty query for changes,
 * the view fields come from the given field names, and the query options are the recursive ones.
 * The base gets the library for both of its first two arguments and int.MaxValue as its third.
 */
using System.Xml;
using com.daltedor.contentlibrary.sharepoint.Search.QueryManagers;

namespace com.daltedor.contentlibrary.sharepoint {
    internal class SPLookupRequestBuilder : BaseRequestBuilder {
        private readonly string[] _fields;

        internal SPLookupRequestBuilder(SPLibrary library, string[] fields) : base(library, library, int.MaxValue) {
            _fields = fields;
        }

        public override XmlNode GetQuery() {
            return SPXmlUtils.CreateEmptyQueryForChanges();
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender) {
            var doc = new XmlDocument();
            return SPXmlUtils.CreateViewFields(doc, _fields, Library);
        }

        public override XmlNode GetQueryOptions() {
            return SPXmlUtils.getOptionsRecursiveAllXml();
        }
    }
}
