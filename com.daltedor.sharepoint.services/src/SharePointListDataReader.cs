using System;
using System.Xml;
using com.daltedor.utils;
using Lists = com.daltedor.sharepoint.services.Service.Lists;
using System.Collections.Generic;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Represents a row returned from a Microsoft SharePoint Services List query.
    /// </summary>
    public sealed partial class SharePointListDataReader : SharePointDataReader
    {
        private readonly string _bookmark;
        private readonly XmlNode _rootNode;
        private XmlNode _dataNode;
        private XmlNode _changesNode;

        private readonly string[] _rawValues;
        private bool _valuesRead;

        /// <summary>
        /// Constructor used by the <see cref="SharePointListConnection"/> to create a reader.
        /// </summary>
        /// <param name="recordSet">The XML data to process.</param>
        /// <param name="lws">The <see cref="Lists"/> for the server.</param>
        /// <param name="listName">The name of the list.</param>
        /// <param name="token">The bookmark to use in pagination</param>
        internal SharePointListDataReader(XmlNode recordSet, Lists lws, string listName, string token)
            : this(GetNextElement(recordSet), GetSchema(lws, listName, GetNextElement(recordSet), token))
        {

        }

        private static SharePointListSchemaTable GetSchema(Lists lws, string listName, XmlNode recordSet, string token)
        {
            if (recordSet == null) throw new ArgumentNullException("recordSet");
            // A changes response that carries a List element refreshes the cached schema before it
            // is read; the last argument is true only when a paging or change token was supplied.
            if (recordSet.Name == "Changes" && recordSet.FirstChild != null && recordSet.FirstChild.Name == "List")
                SchemaCacheManager.Set(lws, listName, recordSet.FirstChild, token != null);

            var schema = SchemaCacheManager.Get(lws, listName);
            // The change token is saved onto the cached schema so later queries can request only
            // newer changes.
            if (recordSet.Name == "Changes")
                schema.UpdateChangesToken(recordSet);

            return schema.GetSharePointListSchemaTable();
        }

        private static XmlNode GetDataNode(XmlNode recordSet)
        {
            if (recordSet != null && recordSet.Name == "Changes")
                return recordSet.NextSibling;
            return recordSet;
        }

        internal SharePointListDataReader(XmlNode recordSet, SharePointListSchema listSchema)
            : this(GetNextElement(recordSet), listSchema.GetSharePointListSchemaTable())
        {

        }

        /// <summary>
        /// Constructor used by the <see cref="SharePointListCommand"/> when executing a CAML statement.
        /// </summary>
        /// <param name="recordSet"></param>
        /// <param name="schemaTable"></param>
        public SharePointListDataReader(XmlNode recordSet, SharePointListSchemaTable schemaTable)
            : base(schemaTable, Convert.ToInt32(GetXmlAttributeValue(GetDataNode(recordSet), "ItemCount", "0")))
        {
            if (recordSet == null) throw new ArgumentNullException("recordSet");

            // A changes element comes before the data; it is kept aside, and the data node is its
            // next sibling.
            if (recordSet.Name == "Changes")
            {
                _changesNode = recordSet;
                recordSet = recordSet.NextSibling;
            }
            _dataNode = recordSet;

            // Kept so Reset can return to the start; the data node itself is not a row, and the
            // first Read moves into its first element child.
            _rootNode = _dataNode;
            // Empty means no further page; otherwise the value is passed back to fetch the next
            // page.
            _bookmark = GetXmlAttributeValue(_dataNode, "ListItemCollectionPositionNext", "");

            _rawValues = new string[FieldCount];
        }

        /// <summary>
        /// Gets the XML node that is containing changes.
        /// </summary>
        public XmlNode ChangesNode
        {
            get { return _changesNode; }
        }
        /// <summary>
        /// Gets the query bookmark.
        /// </summary>
        public string PagingBookmark
        {
            get { return _bookmark; }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            _dataNode = _rootNode;
            _valuesRead = false;
            // Cleared together with the flag, so no values from the previous position survive.
            Array.Clear(_rawValues, 0, _rawValues.Length);
        }

        /// <summary>
        /// Advances the row pointer internally to do work.
        /// </summary>
        /// <returns></returns>
        public override bool Read()
        {
            // After the end is reached, Read keeps returning false until Reset.
            if (_dataNode == null) return false;

            _dataNode = GetNextElement(_dataNode);

            _valuesRead = false;
            // Raw values are cleared lazily and reloaded for the new row on first access through
            // ReadValues.
            Array.Clear(_rawValues, 0, _rawValues.Length);
            if (_dataNode == null) return false;
            return true;

        }

        /// <summary>
        /// Gets the schema table.
        /// </summary>
        /// <returns></returns>
        private SharePointListSchemaTable GetSchemaTable()
        {
            return (SharePointListSchemaTable)base.GetSchemaTable();
        }

        /// <summary>
        /// Determines whether the specified ordinal is DBNull.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns>
        /// 	<c>true</c> if the specified ordinal is DBNull; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDBNull(int ordinal)
        {
            ReadValues();
            // A missing attribute leaves the slot null, which is reported as DBNull.
            return _rawValues[ordinal] == null;
        }

        /// <summary>
        /// Gets the raw value.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns></returns>
        protected override string GetRawValue(int ordinal)
        {
            ReadValues();
            return _rawValues[ordinal];
        }
    }
}
