/*
 * Keeps XML query parts supplied by the caller for a BaseRequestBuilder. The library, folder and
 * row limit go to the base constructor, and the three overrides return the stored nodes.
 */
using System.Xml;

using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Returns the query parts it was given unchanged. forStreamRender has no effect on the fields
    /// returned.
    /// </summary>
    public class SimpleRequestBuilder : BaseRequestBuilder
    {

        private XmlNode[] _fields;
        private XmlNode _queryOptions;
        private XmlNode _query;

        /// <summary>
        /// Nothing is checked here, so a null part is returned as null. The fields array is kept by
        /// reference, so later changes to it show through GetFieldsNodes.
        /// </summary>
        public SimpleRequestBuilder(SPLibrary lib, Folder folder, XmlNode query, XmlNode[] fields, XmlNode queryOptions, int rowLimit)
            : base(lib, folder, rowLimit)
        {
            _query = query;
            _fields = fields;
            _queryOptions = queryOptions;
        }
        public override XmlNode GetQuery()
        {
            return _query;
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender)
        {
            return _fields;
        }

        public override XmlNode GetQueryOptions()
        {
            return _queryOptions;
        }
    }
}
