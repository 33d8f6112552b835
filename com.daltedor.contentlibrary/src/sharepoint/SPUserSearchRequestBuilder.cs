/*
 * Assembles the parts of a user-search request: a Where clause built from the escaped search text,
 * a fixed list of view fields, and query options from a shared helper. The base class receives the
 * row limit, and each call builds fresh XML documents.
 */
using System.Security;
using System.Text;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint {
    internal class SPUserSearchRequestBuilder : BaseRequestBuilder {
        /// <summary>
        /// Holds the search text already XML-escaped, so markup characters cannot break the query
        /// string; for example "a&amp;b" is stored as "a&amp;amp;b".
        /// </summary>
        private readonly string _text;

        /// <summary>
        /// A row limit of zero or below becomes 1500.
        /// </summary>
        public SPUserSearchRequestBuilder(string text, int rowLimit) : base(null, null, (rowLimit > 0) ? rowLimit : 1500) {
            _text = SecurityElement.Escape(text);
        }

        public override XmlNode GetQuery() {
            // Matches users whose name, e-mail, first, last or title begins with the text, or
            // whose Name or Title contains "\" + text, so a bare account name after a domain
            // prefix is found. The text is XML-escaped before it is inserted.
            var query = "<Query><Where>" +
                        SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatBeginsWith("ImnName", _text),
                                                                                                           SPXmlUtils.FormatBeginsWith("EMail", _text)),
                                                                                    SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatBeginsWith("FirstName", _text),
                                                                                                                SPXmlUtils.FormatBeginsWith("LastName", _text))),
                                                                         SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatOrOperator(SPXmlUtils.FormatBeginsWith("Title", _text),
                                                                                                                                 SPXmlUtils.FormatContains("Name", "\\" + _text)),
                                                                                                     SPXmlUtils.FormatContains("Title", "\\" + _text))) +
                        "</Where></Query>";
            var xmlDoc = new XmlDocument();
            // LoadXml throws an XmlException if the assembled string is not well-formed XML.
            xmlDoc.LoadXml(query);
            // The whole XmlDocument is returned as the query node, not its Query child element.
            return xmlDoc;
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender) {
            var xmlDoc = new XmlDocument();

            // The field names are fixed constants, so they need no escaping before being placed in
            // the attribute.
            var sb = new StringBuilder();
            sb.Append(string.Format("<FieldRef Name=\"{0}\" />", "Name"));
            sb.Append(string.Format("<FieldRef Name=\"{0}\" />", "EMail"));
            sb.Append(string.Format("<FieldRef Name=\"{0}\" />", "Title"));
            sb.Append(string.Format("<FieldRef Name=\"{0}\" />", "ContentType"));

            // Wrapping the FieldRef elements in ViewFields gives LoadXml the single root element
            // it requires.
            xmlDoc.LoadXml(string.Format("<ViewFields>{0}</ViewFields>", sb));

            // A one-element array holding the whole document, with ViewFields as its root.
            return new XmlDocument[] {
                                     xmlDoc
                                 };
        }

        public override XmlNode GetQueryOptions() {
            return SPXmlUtils.getOptionsXml();
        }
    }
}
