/*
 * Builds the XML for SharePoint list web service calls: CAML query fragments, QueryOptions,
 * ViewFields, and Batch elements for creating, updating and deleting items and folders. Most
 * builders concatenate strings and parse them with XmlDocument.LoadXml or InnerXml, so any raw
 * value must already be well-formed markup. Query builders compose bottom-up: single Eq conditions
 * are joined into balanced Or trees, optionally And-ed with an extra fragment, wrapped in Where
 * and Query, and followed by an OrderBy. Every QueryOptions document built by getOptionsXml passes
 * through FinalizeQueryOptions, which adds DateInUtc, IncludeMandatoryColumns and, when given,
 * ExtraIds before the node is returned.
 */
using System;
using System.Text;
using System.Xml;
using com.daltedor.utils;
using System.Security.Cryptography;
using com.daltedor.contentlibrary.metadata;
using System.Xml.XPath;
using com.daltedor.obvaro.bridge;
using com.daltedor.utils.log;
using System.Collections;

namespace com.daltedor.contentlibrary.sharepoint {
    internal static class SPXmlUtils {

        #region SPQuery
        /// <summary>
        /// FormatCondition writes the member names as CAML element names, so renaming a member
        /// changes the emitted element.
        /// </summary>
        internal enum Condition {
            BeginsWith,
            Contains
        }

        internal enum Operator {
            And,
            Or
        }

        /// <summary>
        /// The enum name becomes the element name. For example, BeginsWith, "Title" and "ab" give
        /// &lt;BeginsWith&gt;&lt;FieldRef Name="Title"/&gt;&lt;Value
        /// Type="Text"&gt;ab&lt;/Value&gt;&lt;/BeginsWith&gt;. Field name and value go into the
        /// markup as given; GetCAMLStringFieldEq escapes its value, but this method does not.
        /// </summary>
        internal static String FormatCondition(Condition condition, String fieldName, String value) {
            return String.Format("<{0}><FieldRef Name=\"{1}\"/><Value Type=\"Text\">{2}</Value></{0}>", condition, fieldName, value);
        }

        /// <summary>
        /// Wraps exactly two fragments in one And or Or element. For example, Or with "A" and "B"
        /// gives &lt;Or&gt;AB&lt;/Or&gt;.
        /// </summary>
        internal static String FormatOperator(Operator op, String query1, String query2) {
            return String.Format("<{0}>{1}{2}</{0}>", op, query1, query2);
        }

        internal static String FormatOrOperator(String query1, String query2) {
            return FormatOperator(Operator.Or, query1, query2);
        }

        /// <summary>
        /// Despite the parameter names, the first argument is the field name and the second is the
        /// compared value.
        /// </summary>
        internal static String FormatBeginsWith(String query1, String query2) {
            return FormatCondition(Condition.BeginsWith, query1, query2);
        }

        internal static String FormatContains(String query1, String query2) {
            return FormatCondition(Condition.Contains, query1, query2);
        }


        #endregion

        #region XmlNode Helpers

        /// <summary>
        /// Compares LocalName, so a namespace prefix on the node is ignored.
        /// </summary>
        public static bool nameIgnoreCaseEquals(this XmlNode node, string val) {
            return CultureUtils.EqualsIgnoreCase(node.LocalName, val);
        }

        /// <summary>
        /// Returns the first child element with the given name, not its text. A null node yields
        /// null instead of throwing.
        /// </summary>
        internal static XmlNode GetElementValue(this XmlNode nd, String elemName) {
            return nd != null ? nd[elemName] : null;
        }

        /// <summary>
        /// Returns null when the node, its attribute collection or the named attribute is missing.
        /// </summary>
        internal static String GetAttributeValue(this XmlNode nd, String attribName) {
            XmlAttribute attrib = nd != null && nd.Attributes != null ? nd.Attributes[attribName] : null;
            return attrib != null ? attrib.Value : null;
        }
        #endregion

        /// <summary>
        /// Binds the given alias to the SharePoint SOAP namespace on the owner document's name
        /// table. XPath passed to the two Select helpers below must use that alias to reach
        /// elements in that namespace.
        /// </summary>
        internal static XmlNamespaceManager CreateNamespaceManager(XmlNode rootNode, String soapNsAlias) {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(rootNode.OwnerDocument.NameTable);
            nsmgr.AddNamespace(soapNsAlias, "http://schemas.microsoft.com/sharepoint/soap/");
            return nsmgr;
        }

        internal static XmlNodeList SelectNodes(XmlNode rootNode, String xpath, String soapNsAlias) {
            XmlNamespaceManager nsmgr = CreateNamespaceManager(rootNode, soapNsAlias);
            return rootNode.SelectNodes(xpath, nsmgr);
        }

        internal static XmlNode SelectSingleNode(XmlNode rootNode, String xpath, String soapNsAlias) {
            XmlNamespaceManager nsmgr = CreateNamespaceManager(rootNode, soapNsAlias);
            return rootNode.SelectSingleNode(xpath, nsmgr);
        }

        /// <summary>
        /// Binds the alias to whatever namespace the root node itself is in, so a path such as
        /// "a:Child" matches children that share the root's namespace.
        /// </summary>
        internal static XmlNode SelectSingleNode2(XmlNode rootNode, String xpath, String soapNsAlias) {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(rootNode.OwnerDocument.NameTable);
            nsmgr.AddNamespace(soapNsAlias, rootNode.NamespaceURI);
            return rootNode.SelectSingleNode(xpath, nsmgr);
        }

        #region CAML Queries

        /// <summary>
        /// Escapes the value with SecurityElement.Escape so characters such as &amp; and &lt;
        /// survive in the Text value. The field name is not escaped.
        /// </summary>
        internal static String GetCAMLStringFieldEq(String fieldName, String value) {
            return String.Format("<Eq><FieldRef Name=\"{0}\"/><Value Type=\"Text\">{1}</Value></Eq>", fieldName, System.Security.SecurityElement.Escape(value));
        }
        internal static String GetCAMLFileRefEq(String fileUrl) {
            return GetCAMLStringFieldEq("FileRef", fileUrl);
        }

        /// <summary>
        /// Compares the ID field as an Integer; the long is written in its default decimal form.
        /// </summary>
        internal static String GetCAMLIDEq(long id) {
            return "<Eq><FieldRef Name=\"ID\"/><Value Type=\"Integer\">" + id + "</Value></Eq>";
        }


        /// <summary>
        /// Covers the half-open range [start, end) by splitting it at the midpoint, so every Or has
        /// exactly two children and nesting depth grows with log2 of the count. For example, values
        /// a, b, c give &lt;Or&gt;Eq(a)&lt;Or&gt;Eq(b)Eq(c)&lt;/Or&gt;&lt;/Or&gt;. An empty range
        /// appends nothing.
        /// </summary>
        static void AppendStringFieldEqQuery(StringBuilder str, string fieldName, string[] fieldValues, int start, int end) {
            if (start >= end) 
                return;
            else if (start + 1 == end) {
                str.Append(GetCAMLStringFieldEq(fieldName, fieldValues[start]));
            }
            else {
                str.Append("<Or>");
                AppendStringFieldEqQuery(str, fieldName, fieldValues, start, (start + end) / 2);
                AppendStringFieldEqQuery(str, fieldName, fieldValues, (start + end) / 2, end);
                str.Append("</Or>");
            }

        }

        /// <summary>
        /// Same midpoint split as AppendStringFieldEqQuery, but each leaf is an Integer ID
        /// comparison. For example, ids 4 and 9 give &lt;Or&gt;Eq(4)Eq(9)&lt;/Or&gt;.
        /// </summary>
        static void AppendIDEqQuery(StringBuilder str, long[] ids, int start, int end) {
            if (start >= end)
                return;
            else if (start + 1 == end) {
                str.Append(GetCAMLIDEq(ids[start]));
            }
            else {
                str.Append("<Or>");
                AppendIDEqQuery(str, ids, start, (start + end) / 2);
                AppendIDEqQuery(str, ids, (start + end) / 2, end);
                str.Append("</Or>");
            }
        }

        /// <summary>
        /// Builds the Where clause. When both keys and ids are non-empty, the key tree and the ID
        /// tree become the two children of one Or. When extraQuery is non-empty, that block and
        /// extraQuery become the two children of an And. For example, key k, id 5 and extra X give
        /// &lt;Where&gt;&lt;And&gt;&lt;Or&gt;Eq(k)Eq(5)&lt;/Or&gt;X&lt;/And&gt;&lt;/Where&gt;.
        /// </summary>
        static String GetCAMLStringFieldEq(String keyFieldName, String[] keys, long[] ids, String extraQuery) {
            StringBuilder sb = new StringBuilder();

            sb.Append("<Where>");

            bool addExtraQuery = CultureUtils.NotEmpty(extraQuery);
            // With only one group present, that group's own tree is already a single node, so no
            // outer Or is needed.
            bool addKeys = (keys.Length > 0 && ids.Length > 0);

            if (addExtraQuery) sb.Append("<And>");
            if (addKeys) sb.Append("<Or>");

            AppendStringFieldEqQuery(sb, keyFieldName, keys, 0, keys.Length);
            AppendIDEqQuery(sb, ids, 0, ids.Length);

            if (addKeys) sb.Append("</Or>");
            // Appended as given. A null or empty extraQuery adds nothing, which is why the And
            // wrapper depends on the same test.
            sb.Append(extraQuery);

            if (addExtraQuery) sb.Append("</And>");

            sb.Append("</Where>");

            return sb.ToString();
        }

        /// <summary>
        /// Key matching is skipped by passing no key values, so the null field name is never used.
        /// </summary>
        internal static XmlDocument GetCAMLQuery(long[] ids, bool overrideOption) {
            return GetCAMLQuery(null, new string[] { }, ids, overrideOption);
        }

        internal static XmlDocument GetCAMLQuery(String fieldName, String[] fieldValues, long[] ids, bool overrideOption) {
            return GetCAMLQuery(fieldName, fieldValues, ids, overrideOption, null);
        }

        /// <summary>
        /// When both fieldValues and ids are empty, no Where is emitted and the query only orders
        /// by Id, so it matches every item. extraQuery is then ignored as well.
        /// </summary>
        internal static XmlDocument GetCAMLQuery(String fieldName, String[] fieldValues, long[] ids, bool overrideOption, String extraQuery) {
            String eq = String.Empty;
            if (fieldValues.Length > 0 || ids.Length > 0)
                eq = GetCAMLStringFieldEq(fieldName, fieldValues, ids, extraQuery);

            string order = GetCAMLOrderBy(overrideOption, SortingField.Id); 

            String CAML_Query = "<Query>" + eq + order + "</Query>";
            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException if extraQuery or any other raw piece is not well-formed.
            doc.LoadXml(CAML_Query);
            return doc;
        }

        /// <summary>
        /// Returns an empty string when no fields are given, so callers can concatenate the result
        /// unconditionally. overrideOption adds Override='TRUE' to the OrderBy element.
        /// </summary>
        internal static String GetCAMLOrderBy(bool overrideOption, params SortingField[] fields) {
            if (fields == null || fields.Length == 0) return string.Empty;
            StringBuilder sb = new StringBuilder();

            foreach (var field in fields)
	            sb.Append(String.Format(@"<FieldRef Name=""{0}"" Ascending=""{1}""/>", field.fieldName, field.ascending.ToString().ToUpperInvariant()));

            return "<OrderBy" + (overrideOption ? (" Override='TRUE' ") : "") + ">" + sb.ToString() + "</OrderBy>";
        }

        /// <summary>
        /// Matches an item by FileRef, the server-relative URL, and wraps it in a full Query
        /// element.
        /// </summary>
        internal static String GetCAMLStrQuery(String fileUrl) {
            return "<Query><Where>" + MiscExts.xmlFormat("<Eq><FieldRef Name=\"FileRef\"/><Value Type=\"Text\">{0}</Value></Eq>", fileUrl ) + "</Where></Query>";
        }

        /// <summary>
        /// wrapWithQuery chooses between a complete Query element and a bare Where fragment for
        /// callers that add their own wrapper. The ID is compared as Text here.
        /// </summary>
        internal static String GetCAMLIdQuery(String id, bool wrapWithQuery) {
            return (wrapWithQuery ? "<Query>" : string.Empty) +
                        "<Where>" +
                        MiscExts.format("<Eq><FieldRef Name=\"ID\"/><Value Type=\"Text\">{0}</Value></Eq>", id)
            + "</Where>" +
            (wrapWithQuery ? "</Query>": string.Empty);
        }
        internal static String GetCAMLUniqueIdQuery(String id) {
            return "<Query><Where>" + MiscExts.format("<Eq><FieldRef Name=\"UniqueId\"/><Value Type=\"Text\">{0}</Value></Eq>", id) + "</Where></Query>";
        }
        #endregion

        #region QueryOptions
        static internal XmlNode getOptionsRecursiveAllXml() {
            return getOptionsXml(null, true);
        }

        static internal XmlNode getOptionsXml() {
            return getOptionsXml(null);
        }

        static internal XmlNode getOptionsXml(String folderPath) {
            return getOptionsXml(folderPath, false);
        }

        /// <summary>
        /// isRecursiveAll selects the RecursiveAll view scope, and false leaves the Scope attribute
        /// empty.
        /// </summary>
        static internal XmlNode getOptionsXml(String folderPath, bool isRecursiveAll) {
            return getOptionsXml(folderPath, isRecursiveAll ? "RecursiveAll" : "", "");
        }

        /// <summary>
        /// viewAdditonalAttributes is inserted raw after ViewAttributes and must be well-formed XML
        /// or an empty string. The scope is escaped before it goes into the attribute.
        /// </summary>
        static internal XmlNode getOptionsXml(String folderPath, String scope, String viewAdditonalAttributes) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<QueryOptions>" + getFolderElement(folderPath) + "<ViewAttributes Scope=\"" + MiscExts.xmlEscape(scope) + "\"/> " + viewAdditonalAttributes + "</QueryOptions>");
            // The whole XmlDocument is passed, so FinalizeQueryOptions first locates the
            // QueryOptions element inside it.
            return FinalizeQueryOptions(doc);
        }

        private static string getFolderElement(string folderPath) {

            if (string.IsNullOrEmpty(folderPath)) return string.Empty;
            // A null or empty path produces no Folder element. Otherwise "#" is replaced with
            // "%23" before formatting, so "Docs/A#1" becomes "Docs/A%231".
            return MiscExts.xmlFormat("<Folder>{0}</Folder>", folderPath.Replace("#", "%23"));
        }

        #endregion

        internal static XmlDocument GetCAMLQuery(String fileUrl) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(GetCAMLStrQuery(fileUrl));
            return doc;
        }

        internal static XmlDocument GetCAMLQuery(String fileName, String path, String prefix) {
            // Builds the server URL from name, path and site prefix with SPUtils.GetServerUrl,
            // then queries FileRef for it.
            return GetCAMLQuery(SPUtils.GetServerUrl(fileName, path, prefix));
        }

        private static string GetFieldString(string attrName, string value) {
            return String.Format(@"<Field Name=""{0}"">{1}</Field>", attrName, value);
        }


        /// <summary>
        /// builds the batch that creates a folder
        /// </summary>
        /// <param name="folderName">the name of the folder</param>
        /// <param name="siteRelativePath">site relative path</param>
        /// <returns>xml node represting the folder parameters</returns>
        internal static XmlNode CreateCAMLParam2CreateFolder(String folderName, String siteRelativePath, ContentType contentType, bool addFSObjType) {
            string ctId = string.Empty;
            // With a content type, its ID is written as a ContentTypeId field, and document-set
            // content types also force FSObjType.
            if (contentType != null) {
                ctId = string.Format(@"<Field Name=""ContentTypeId"">{0}</Field>", contentType.getID());
                addFSObjType |= SPUtils.IsDocumentSet(contentType.getID());
            }

            // FSObjType=1 is written when the caller asks for it, when the content type is a
            // document set, or when there is no content type at all. RootFolder and BaseName are
            // escaped.
            String strQuery = "<Doc>" +
                            "<Batch OnError=\"Return\" PreCalc=\"TRUE\" RootFolder=\"" + System.Security.SecurityElement.Escape(siteRelativePath) + "\">" +
                            "<Method ID=\"1\" Cmd=\"New\">" +
                            "<Field Name=\"ID\">New</Field>" +
                            (addFSObjType || contentType == null ? "<Field Name=\"FSObjType\">1</Field>" : string.Empty) +
                            "<Field Name=\"BaseName\">" + System.Security.SecurityElement.Escape(folderName) + "</Field>" +
                            ctId + 
                            "</Method>" +
                            "</Batch>" +
                            "</Doc>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strQuery);
            // Returns the Batch element, which stays owned by the temporary document built here.
            return doc.SelectSingleNode("//Batch");
        }

        /// <summary>
        /// The Query element is created in the caller's document, so it can be appended there
        /// without importing. It matches FileLeafRef against the escaped file name.
        /// </summary>
        internal static XmlNode CreateQuery(XmlDocument xmlDoc, String fileName) {
            XmlNode query = xmlDoc.CreateNode(XmlNodeType.Element, "Query", "");
            query.InnerXml = "<Where><Eq><FieldRef Name=\"FileLeafRef\"/>" +
                "<Value Type=\"Text\">" + System.Security.SecurityElement.Escape(fileName) + "</Value>" +
                "</Eq></Where>";

            return query;
        }
        /// <summary>
        /// Returns a childless Query element in a new document, so no filter is applied.
        /// </summary>
        internal static XmlNode CreateEmptyQueryForChanges(){
            XmlDocument xmlemptyDoc = new XmlDocument();
            XmlNode query = xmlemptyDoc.CreateNode(XmlNodeType.Element, "Query", "");
            return query;
        }

        internal static XmlNode CreateEmptyQuery(){
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode query = xmlDoc.CreateNode(XmlNodeType.Element, "Query", "");
            query.InnerXml = "<Query><Where/></Query>";

            return query;
        }

        internal static XmlNode CreateQuery(XmlDocument xmlDoc, String fileName, String folder, String sitePrefix) {
            // File name and folder are escaped before the URL is built; the site prefix is passed
            // as given.
            String serverName= SPUtils.GetServerUrl(System.Security.SecurityElement.Escape(fileName), System.Security.SecurityElement.Escape(folder), sitePrefix);

            XmlNode query = xmlDoc.CreateNode(XmlNodeType.Element, "Query", "");
            query.InnerXml = "<Where><Eq><FieldRef Name=\"FileRef\"/>" +
                "<Value Type=\"Text\">" + serverName + "</Value>" +
                "</Eq></Where>";

            return query;
        }


        internal static XmlNode[] CreateViewFields(XmlDocument xmlDoc, String[] fields, SPLibrary lib) {
            XmlNode viewFields = xmlDoc.CreateNode(XmlNodeType.Element, "ViewFields", "");
            // When no field list is given, the nodes come from SPUtils.SplitLookupFields instead
            // of the ViewFields element created above.
            if(fields == null) return SPUtils.SplitLookupFields(lib, null, new SortingField[0]);
            StringBuilder sb = new StringBuilder();
            foreach(String field in fields) {
                // Each name goes into the Name attribute without escaping.
                sb.AppendLine("<FieldRef Name=\"" + field + "\"/>");
            }
            viewFields.InnerXml = sb.ToString();

            return new XmlNode[] { viewFields };
        }

        /// <summary>
        /// Accepts either a QueryOptions element or the document holding it. The additions run in
        /// this order and are appended as children, so DateInUtc and IncludeMandatoryColumns come
        /// before any ExtraIds.
        /// </summary>
        internal static XmlNode FinalizeQueryOptions(XmlNode queryOptions, string[] invalidatedIds) {

            if (queryOptions.NodeType == XmlNodeType.Document) {
                queryOptions = queryOptions.SelectSingleNode("//QueryOptions");
            }

            AddDateInUtc(queryOptions);
            AddIncludeMandatoryColumnsSection(queryOptions);

            // Coll.notEmpty guards this call, so ExtraIds is added only when there are ids.
            if (Coll.notEmpty(invalidatedIds)) AddExtraIdsRefresh(queryOptions, invalidatedIds);

            return queryOptions;
        }

        /// <summary>
        /// use queryOptions to pass info
        /// </summary>
        internal static XmlNode FinalizeQueryOptions(XmlNode queryOptions) {
            return FinalizeQueryOptions(queryOptions, null);
        }

        private static void AddExtraIdsRefresh(XmlNode queryOptions, string[] extraIds) {
            if (queryOptions.OwnerDocument != null) {
                XmlElement el = queryOptions.OwnerDocument.CreateElement("ExtraIds");
                // Ids are comma-joined in array order; "3" and "7" give <ExtraIds>3,7</ExtraIds>.
                el.InnerText = String.Join(",", extraIds);
                queryOptions.AppendChild(el);
            }
        }

        private static void AddIncludeMandatoryColumnsSection(XmlNode queryOptions) {
            // An existing child element wins over the configured default. The path only checks
            // direct children.
            if (queryOptions.SelectSingleNode("IncludeMandatoryColumns") != null) return;
            
            // The site configuration value sets the element text to TRUE or FALSE.
            bool isTrue = SPSiteConfiguration.IncludeMandatoryColumns.isTrue();
            if (queryOptions.OwnerDocument != null) {
                XmlElement el = queryOptions.OwnerDocument.CreateElement("IncludeMandatoryColumns");
                el.InnerText = isTrue ? "TRUE" : "FALSE";
                queryOptions.AppendChild(el);
            }
        }

        private static void AddDateInUtc(XmlNode queryOptions) {
            // A DateInUtc child that is already present is left untouched; otherwise TRUE is added
            // so dates are exchanged in UTC.
            if (queryOptions.SelectSingleNode("DateInUtc") != null) return;

            XmlElement el = queryOptions.OwnerDocument.CreateElement("DateInUtc");
            el.InnerText = "TRUE";
            queryOptions.AppendChild(el);
        }


        /// <summary>
        /// Builds an Update method without a RootFolder, so the ID of the item to update is
        /// expected among the given fields.
        /// </summary>
        internal static XmlNode CreateUpdateQuery(Hashtable fields) {
            return CreateUpdateListItemsQueryInternal(fields, null, false);
        }

        /// <summary>
        /// Builds a New method whose RootFolder comes from the parent folder.
        /// </summary>
        internal static XmlNode CreateNewQuery(Hashtable fields, Folder parent) {
            return CreateUpdateListItemsQueryInternal(fields, parent, true);
        }

        /// <summary>
        /// creates a query for deleting id item
        /// </summary>
        internal static XmlNode CreateDeleteQuery(string id) {
            // A single Delete method with ID 1. The id is placed as given, and the Batch carries
            // no attributes.
            StringBuilder queryBuilder = new StringBuilder("<Method ID='1' Cmd='Delete'>");
            queryBuilder.Append("<Field Name='ID'>" + id + "</Field>");
            queryBuilder.Append("</Method>");

            string query = queryBuilder.ToString();


            XmlDocument xmlDoc = new XmlDocument();
            XmlNode batchElment = xmlDoc.CreateNode(XmlNodeType.Element, "Batch", "");
            batchElment.InnerXml = query;

            return batchElment;
        }

        internal static XmlNode CreateDeleteDocumentsQuery(ContentNode[] docs) {
            StringBuilder queryBuilder = new StringBuilder();
            for (int i = 0; i < docs.Length; i++) {
                // Method IDs start at 0 and follow array order. Each method carries the item ID
                // and the escaped URL; an empty array yields an empty Batch.
                queryBuilder.Append("<Method ID='" + i + "' Cmd='Delete'>");
                queryBuilder.Append("<Field Name='ID'>" + SPUtils.GetUnderlyningId(docs[i]) + "</Field>");//id
                queryBuilder.Append("<Field Name='FileRef'>" + System.Security.SecurityElement.Escape(docs[i].getUrl()) + "</Field>");//url
                queryBuilder.Append("</Method>");
            }

            string query = queryBuilder.ToString();


            XmlDocument xmlDoc = new XmlDocument();
            XmlNode batchElment = xmlDoc.CreateNode(XmlNodeType.Element, "Batch", "");
            batchElment.InnerXml = query;

            return batchElment;
        }


        /// <summary>
        /// creates a batch that adds a new list item or updates an existing one
        /// </summary>
        private static XmlNode CreateUpdateListItemsQueryInternal(Hashtable fields, Folder parent, bool newItem) {
            String methodType = newItem ? "New" : "Update";

            StringBuilder queryBuilder = new StringBuilder("<Method ID='" + 1 + "' Cmd='"+ methodType  +"'>");
            // Hashtable enumeration order decides the field order. Values are escaped and keys are
            // not.
            foreach(string key in fields.Keys) {
                string value = System.Security.SecurityElement.Escape(GetFieldValueAsString(fields[key]));
                queryBuilder.Append("<Field Name='" + key + "'>" + value + "</Field>");
            }

            queryBuilder.Append("</Method>");

            string query = queryBuilder.ToString();


            XmlDocument xmlDoc = new XmlDocument();
            XmlNode batchElment = xmlDoc.CreateNode(XmlNodeType.Element, "Batch", "");
            // Per the OnError value Continue, an error on one method does not prevent later
            // methods from being processed.
            batchElment.Attributes.Append(CreateXmlAttribute(xmlDoc, "OnError", "Continue"));
            batchElment.Attributes.Append(CreateXmlAttribute(xmlDoc, "DateInUtc", "TRUE"));
            batchElment.Attributes.Append(CreateXmlAttribute(xmlDoc, "Properties", "TRUE"));

            // The RootFolder is the site prefix joined to the folder path with a leading slash.
            // For example, prefix "sites/a" and path "Docs/F" give "/sites/a/Docs/F". An empty
            // prefix and empty path stay empty.
            if (parent != null) {
                String folderPath = parent.getPath();
                String prefix = ((SPSite)parent.getSite()).SitePrefix;
                if (CultureUtils.NotEmpty(prefix))
                    folderPath = prefix + "/" + folderPath;
                if (folderPath != string.Empty && !folderPath.StartsWith("/"))
                    folderPath = "/" + folderPath;
                batchElment.Attributes.Append(CreateXmlAttribute(xmlDoc, "RootFolder", folderPath));
            }

            batchElment.InnerXml = query;

            return batchElment;
        }


        private static XmlAttribute CreateXmlAttribute(XmlDocument xmlDoc, String name, String value) {
            XmlAttribute attr = xmlDoc.CreateAttribute(name);
            attr.Value = value;
            return attr;
        }


        /// <summary>
        /// Null becomes an empty string, DateTime is formatted as ISO 8601 through Utils, and
        /// anything else uses ToString.
        /// </summary>
        private static string GetFieldValueAsString(object val) {
            return val == null ? string.Empty : (val is DateTime ? com.daltedor.utils.Utils.formatDateTimeInISO8601(val) : val.ToString());
        }
    }

}
