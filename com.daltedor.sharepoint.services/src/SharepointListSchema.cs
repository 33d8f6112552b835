/*
 * Parses SharePoint list schema XML into per-field attribute arrays plus list, server and regional
 * attribute collections, and builds DataTable-based schema tables from them on demand. The
 * constructor parses everything once, interning strings and values through a weakly held hashtable
 * shared by all instances, so many schemas reuse identical objects. GetSharePointListSchemaTable
 * keeps the full table behind a weak reference, while a small static queue holds strong references
 * to the most recent tables. CreateRecordsetSchema builds per-query tables from view fields or
 * from the attributes of returned rows. Views are parsed from view XML into SharepointViewInfo
 * objects cached by view name, while lists of view descriptions are cached per user name.
 */
namespace com.daltedor.sharepoint.services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Xml;

    using com.daltedor.utils;
    using com.daltedor.utils.log;

    /// <summary>
    /// Interacts with ListService to build a schema of a list based on it's containing fields.
    /// </summary>
    public sealed class SharePointListSchema
    {
        #region Internal Classes

        /// <summary>
        /// One parsed Field element. Each attribute that matches a column of _staticTable is stored
        /// as a converted value together with that column's ordinal. AddRowFromField writes these
        /// by ordinal into other SharePointListSchemaTable instances, so it relies on them having
        /// the same column order.
        /// </summary>
        private sealed class ListField
        {
            /// <summary>
            /// Set from the attribute mapped to NameColumn; GetField and RowExistsInSchema compare
            /// against this name.
            /// </summary>
            public string Name;

            /// <summary>
            /// The Field node's child elements, except DisplayPattern, wrapped in an ExtraData
            /// element.
            /// </summary>
            public string ExtraData;

            /// <summary>
            /// Stays null when the field has no string Type attribute, in which case
            /// AddRowFromField leaves the data type column unset.
            /// </summary>
            public Type DataType;

            /// <summary>
            /// Entries for attributes that had no matching column or failed conversion stay 0 with a
            /// null Value, and AddRowFromField skips such slots.
            /// </summary>
            public short[] ValueIndice;

            /// <summary>
            /// Parallel to ValueIndice, with one slot per XML attribute in document order.
            /// </summary>
            public object[] Values;
        }

        #endregion

        #region Consts

        /// <summary>
        /// User key for connections whose credentials yield no Basic credential, so all such
        /// connections share one cached view list.
        /// </summary>
        const string WindowsAuthenticationKey = "@";

        /// <summary>
        /// Number of schema tables kept strongly reachable in _mostRecentSchemes.
        /// </summary>
        const int _recentSchemeNum = 5;

        #endregion

        #region Static Members

        /// <summary>
        /// Used only to look up columns by attribute name and to compare column identity while
        /// parsing fields; no rows are added to it here.
        /// </summary>
        static SharePointListSchemaTable _staticTable = new SharePointListSchemaTable();

        /// <summary>
        /// Holds strong references to the last few schema tables so the weak references in
        /// _listSchemaTable are not cleared for recently used lists. Queue is not synchronized, so
        /// access to it is guarded by locking the queue itself.
        /// </summary>
        static readonly Queue _mostRecentSchemes = new Queue();

        /// <summary>
        /// Weakly held intern table shared by all instances and recreated after it is collected.
        /// Locking this reference also serializes parsing across constructors.
        /// </summary>
        static readonly WeakReference _uniqueVals = new WeakReference(null);

        /// <summary>
        /// Shared empty collection used when ServerSettings or RegionalSettings is absent, so
        /// callers always get a non-null collection. Because every instance shares it, it must not
        /// be modified.
        /// </summary>
        static readonly NameValueCollection _emptyNameValueCollection = new NameValueCollection(0);

        /// <summary>
        /// Native types that GetNativeType maps SharePoint field types to.
        /// </summary>
        internal static readonly Type typeBoolean = typeof(bool);

        internal static readonly Type typeInteger = typeof(Int32);

        internal static readonly Type typeNumber = typeof(Double);

        internal static readonly Type typeDateTime = typeof(DateTime);

        internal static readonly Type typeString = typeof(String);

        internal static readonly Type typeType = typeof(Type);

        #endregion

        #region Readonly fields

        /// <summary>
        /// Weak link to this schema's full table, so an unused table can be collected and rebuilt
        /// on the next GetSharePointListSchemaTable call.
        /// </summary>
        readonly WeakReference _listSchemaTable;

        #endregion

        #region Fields

        ListField[] _listFields;

        NameValueCollection _listAttributes;

        NameValueCollection _serverAttributes;

        NameValueCollection _regionalSettings;

        /// <summary>
        /// Last LastChangeToken seen by UpdateChangesToken; it is copied into tables created
        /// afterwards.
        /// </summary>
        string _latestValidToken;

        /// <summary>
        /// Guards _views. _lockObject below guards _userViews and the change token.
        /// </summary>
        readonly object _viewLockObject = new Object();

        readonly object _lockObject = new Object();

        /// <summary>
        /// View descriptions per user key from GetUserKey. ResetViews stores null here for the
        /// calling user.
        /// </summary>
        readonly Dictionary<string, SharepointViewDescription[]> _userViews;

        /// <summary>
        /// Parsed views keyed by view Id, which is the view's Name attribute.
        /// </summary>
        readonly Dictionary<string, SharepointViewInfo> _views;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SharePointListSchema"/> class.
        /// </summary>
        /// <param name="listSchema">List schema XML</param>
        /// <param name="defaultViewSchema">View schema</param>
        public SharePointListSchema(XmlNode listSchema, XmlNode defaultViewSchema)
        {
            if (listSchema == null)
                throw new ArgumentException("listSchema");
   
            // Starts empty; the full table is created lazily on first request.
            _listSchemaTable = new WeakReference(null);

            // The lock spans the whole parse because GetUniqueValue writes to the shared
            // Hashtable, which allows concurrent readers with only a single writer.
            lock (_uniqueVals)
            {
                Hashtable uniqueValues = (Hashtable)_uniqueVals.Target;
                // A new table with capacity 1000 is made when the previous one was collected or
                // never existed.
                if (null == uniqueValues)
                    _uniqueVals.Target = uniqueValues = new Hashtable(1000);

                ParseSchema(listSchema, uniqueValues);
            }

            _userViews = new Dictionary<string, SharepointViewDescription[]>();
            _views = new Dictionary<string, SharepointViewInfo>();
            // Parsing the default view seeds _views, so GetView can return that view without a
            // server call.
            if (null != defaultViewSchema)
                SetView(defaultViewSchema, null);
        }

        #endregion

        public void UpdateChangesToken(XmlNode node)
        {
            lock (_lockObject)
            {
                // A missing attribute leaves the previous token in place.
                XmlAttribute tokenAttr = node.Attributes["LastChangeToken"];
                if (null != tokenAttr)
                    _latestValidToken = tokenAttr.Value;
                // The token is also pushed into the cached table while it is still alive, so the
                // existing table and tables created later agree.
                SharePointListSchemaTable table = (SharePointListSchemaTable)_listSchemaTable.Target;
                if (null != table)
                    table.LatestChangeToken = _latestValidToken;
            }
        }

        /// <summary>
        /// Gets the SchemaTable with all of the available fields defined in the list.
        /// </summary>
        public SharePointListSchemaTable GetSharePointListSchemaTable()
        {
            // Target is read once into a local; a collection between a separate null check and the
            // cast could otherwise produce a null result.
            object cachedTable = _listSchemaTable.Target;
            if (null != cachedTable)
                return (SharePointListSchemaTable)cachedTable;

            // Two threads that miss at once can both build a table. The last assignment wins, and
            // both tables enter the recent queue.
            cachedTable = CreateListSchemaTable();
            _listSchemaTable.Target = cachedTable;
            lock (_mostRecentSchemes)
            {
                _mostRecentSchemes.Enqueue(cachedTable);
                // Keeps at most five tables strongly referenced across all instances. For example,
                // the sixth enqueue drops the oldest, whose survival then depends on other
                // references.
                if (_mostRecentSchemes.Count > _recentSchemeNum)
                    _mostRecentSchemes.Dequeue();
            }

            return (SharePointListSchemaTable)cachedTable;
        }

        #region Views

        /// <summary>
        /// Resets the views.
        /// </summary>
        /// <param name="conn">The conn.</param>
        public void ResetViews(SharePointConnection conn)
        {
            // Clears only the calling user's description list, by storing null, but clears the
            // parsed views for every user.
            SetCachedViews(conn, null);
            lock (_viewLockObject)
            {
                _views.Clear();
            }
        }

        /// <summary>
        /// Gets the available views for the current list.
        /// </summary>
        /// <returns>Descriptions of the available views for the current list.</returns>
        public SharepointViewDescription[] GetViewsFromServer(SharePointConnection conn, string listName)
        {
            // Descriptions fetched from the server are not stored here; SetCachedViews is the path
            // that caches them.
            return ParseViews(conn, conn.Views.GetViewCollection(listName));
        }

        /// <summary>
        /// Gets the cached views.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        public SharepointViewDescription[] GetCachedViews(SharePointConnection conn)
        {
            // The key is computed outside the lock, since it only reads the connection's
            // credentials.
            string userKey = GetUserKey(conn);
            lock (_lockObject)
            {
                // Returns null both when the user has no entry and when ResetViews stored null for
                // that user.
                if (_userViews.ContainsKey(userKey))
                    return _userViews[userKey];
            }
            return null;
        }

        /// <summary>
        /// Sets the cached views.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="descs">The descs.</param>
        /// <returns></returns>
        public void SetCachedViews(SharePointConnection conn, SharepointViewDescription[] descs)
        {
            string userKey = GetUserKey(conn);
            lock (_lockObject)
            {
                _userViews[userKey] = descs;
            }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="listName">Name of the list.</param>
        /// <param name="viewId">The view id.</param>
        /// <returns></returns>
        public SharepointViewInfo GetView(SharePointConnection conn, string listName, string viewId)
        {
            lock (_viewLockObject)
            {
                // The cache is checked under the lock, but fetching and parsing happen outside it.
                // Concurrent misses may therefore fetch the same view twice, and SetView's store
                // keeps the last result.
                if (_views.ContainsKey(viewId))
                    return _views[viewId];
            }
            // If the fetched view cannot be parsed, ParseView returns null and SetView returns it
            // without caching.
            return SetView(conn.Views.GetView(listName, viewId), null);
        }

        #endregion

        #region Fields

        ListField GetField(string fieldName)
        {
            // Strips a leading ows_ prefix, then scans linearly with case-sensitive comparison;
            // for example, ows_Title looks up Title. An unknown name throws
            // ArgumentOutOfRangeException, which aborts the recordset schema build.
            if (fieldName.StartsWith("ows_", StringComparison.Ordinal))
                fieldName = fieldName.Substring(4);
            foreach (ListField field in _listFields)
            {
                if (field.Name == fieldName)
                    return field;
            }
            throw new ArgumentOutOfRangeException(string.Format("Cannot find field '{0}' in the list schema.", fieldName));
        }

        #endregion

        #region Dataset Schema

        public SharePointListSchemaTable CreateRecordsetSchema(XmlNode dataRow, bool mandatoryFields, IList<string> viewFields)
        {
            SharePointListSchemaTable newSchema = new SharePointListSchemaTable();

            newSchema.ListAttributes = _listAttributes;
            // The table name comes from the list's ServerTemplate attribute and is null when that
            // attribute is absent.
            newSchema.TableName = newSchema.ListAttributes["ServerTemplate"];
            newSchema.ServerAttributes = _serverAttributes;
            newSchema.RegionalSettings = _regionalSettings;

            // With no data row, the table carries only list, server and regional attributes and no
            // field rows, even when view fields were given.
            if (dataRow == null)
                return newSchema;

           // With view fields and mandatoryFields set, every attribute of the returned rows is
           // added first, followed by the requested view fields not yet present; without
           // mandatoryFields, only the view fields are used. With no view fields, the full master
           // schema is used, and hidden fields are included only when mandatoryFields is set.
           if (Coll.notEmpty<string>((ICollection<string>)viewFields)) {
				if (mandatoryFields) {
					AddFieldsFromRecordSet(newSchema, dataRow);
					AddFieldsFromViewFields(newSchema, viewFields);
				} else {
					AddFieldsFromViewFields(newSchema, viewFields);
				}
			}
			else
				AddFieldsFromMasterSchema(newSchema, !mandatoryFields);

			return newSchema;
        }

        void AddFieldsFromMasterSchema(SharePointListSchemaTable target, bool noHiddenFields)
        {
            DataColumn colHidden = target.Columns["Hidden"];
            DataColumn colGroup = target.Columns["Group"];
            foreach (ListField field in _listFields)
            {
                // A row is built for every field before filtering. Rows that are Hidden, or whose
                // Group is _Hidden, are simply never added to the table.
                DataRow row = AddRowFromField(target, field);
                if (noHiddenFields && !row.IsNull(colHidden) && (bool)row[colHidden])
                    continue;
                if (noHiddenFields && !row.IsNull(colGroup) && "_Hidden" == ((string)row[colGroup]))
                    continue;
                target.Rows.Add(row);
            }
        }

        void AddFieldsFromViewFields(SharePointListSchemaTable newSchema, IList<string> viewFields)
        {
            DataRow newField;
            foreach (string viewFieldName in viewFields)
            {
                // Each requested name goes through GetField, so an unknown view field throws;
                // names already present are skipped.
                newField = AddRowFromField(newSchema, GetField(viewFieldName));
                if (RowExistsInSchema(newSchema, newField))
                    continue;
                newSchema.Rows.Add(newField);
            }
        }

        void AddFieldsFromRecordSet(SharePointListSchemaTable newSchema, XmlNode dataRow)
        {
            int pos;
            bool first = true;

            // Walks the data row and its following element siblings, adding one schema row per
            // distinct attribute name. After the first row, a newly seen attribute is inserted at
            // its own attribute position when that index already exists. For example, if a new
            // attribute sits at position 1 of row two and three rows already exist, it goes in at
            // index 1.
            while (dataRow != null)
            {
                for (pos = 0; pos < dataRow.Attributes.Count; pos++)
                {
                    string fieldName = dataRow.Attributes[pos].Name;
                    DataRow newField = AddRowFromField(newSchema, GetField(fieldName));
                    if (RowExistsInSchema(newSchema, newField))
                        continue;
                    else if (!first && newSchema.Rows.Count > pos)
                        newSchema.Rows.InsertAt(newField, pos);
                    else
                        newSchema.Rows.Add(newField);
                }
                first = false;
                // Skips text, whitespace and comment siblings so only element rows are read; the
                // walk ends when no sibling is left.
                while (((dataRow = dataRow.NextSibling) != null) && (dataRow.NodeType != XmlNodeType.Element))
                    ;
            }
        }

        DataRow AddRowFromField(SharePointListSchemaTable schema, ListField field)
        {
            // Creates a detached row and leaves it to the caller to decide whether to add it. Null
            // slots are attributes that were skipped during parsing.
            DataRow row = schema.NewRow();
            for (int i = 0; i < field.ValueIndice.Length; i++)
                if (null != field.Values[i])
                    row[field.ValueIndice[i]] = field.Values[i];
            if (null != field.ExtraData)
                row[schema.ExtraDataColumn] = field.ExtraData;
            if (null != field.DataType)
                row[schema.DataTypeColumn] = field.DataType;
            return row;
        }

        /// <summary>
        /// Two rows match when their name column strings are exactly equal.
        /// </summary>
        static bool RowExistsInSchema(SharePointListSchemaTable schema, DataRow newField)
        {
            string fieldName = ((string)newField[schema.NameColumn]);
            foreach (DataRow row in schema.Rows)
                if (fieldName == ((string)row[schema.NameColumn]))
                    return true;
            return false;
        }

        #endregion

        #region XML parsing

        void ParseSchema(XmlNode listSchema, Hashtable uniqueVals)
        {
            // Each step fills its own member. The intern table must be locked by the caller, as
            // the constructor does.
            ParseFields(listSchema, uniqueVals);
            ParseList(listSchema, uniqueVals);
            ParseServer(listSchema, uniqueVals);
            ParseRegionalSettings(listSchema, uniqueVals);
        }

        void ParseFields(XmlNode listSchema, Hashtable uniqueVales)
        {
            // The Fields element must be present; without it, ChildNodes is read on null and the
            // constructor throws.
            XmlNode fieldsNode = listSchema["Fields"];
            // Only element children become fields; comments and whitespace are skipped.
            List<XmlNode> fieldNodes = new List<XmlNode>();
            foreach (XmlNode child in fieldsNode.ChildNodes)
                if (child.NodeType == XmlNodeType.Element)
                    fieldNodes.Add(child);
            _listFields = new ListField[fieldNodes.Count];

            for (int i = 0; i < _listFields.Length; i++)
            {
                XmlNode node = fieldNodes[i];
                ListField field = new ListField();

                field.Values = new Object[node.Attributes.Count];
                field.ValueIndice = new short[node.Attributes.Count];

                object SPType = null;
                object resultType = null;

                for (int j = 0; j < node.Attributes.Count; j++)
                {
                    XmlAttribute attr = node.Attributes[j];

                    // Attribute names are matched to columns of the static table, and attributes
                    // without a matching column leave an empty slot.
                    DataColumn column = _staticTable.Columns[attr.Name];
                    if (column == null)
                    {
                        continue;
                    }

                    Object val = null;

                    CultureInfo culture = CultureInfo.InvariantCulture;
                    try
                    {
                        // The invariant culture keeps numeric and boolean parsing independent of
                        // the current locale. A value that cannot be converted is logged and its
                        // slot is left empty.
                        val = Convert.ChangeType(attr.Value, column.DataType, culture);
                    }
                    catch (Exception)
                    {
                        Logger.Debug("Could not parse column " + attr.Name + " for value " + attr.Value +
                                           " of type " + column.DataType);
                        continue;
                    }

                    // Interned so that equal values across fields and schemas share one object.
                    field.Values[j] = GetUniqueValue(uniqueVales, val);
                    field.ValueIndice[j] = (short)column.Ordinal;

                    // Column identity decides each attribute's role: Name sets the field name, and
                    // Type and ResultType are kept to choose the native data type.
                    if (column == _staticTable.NameColumn)
                        field.Name = (string)val;
                    else if (column == _staticTable.TypeColumn)
                        SPType = val;
                    else if (column == _staticTable.ResultTypeColumn)
                        resultType = val;
                }

                field.ExtraData = GetUniqueValue(uniqueVales, GetExtraData(node));

                // Calculated fields take their type from ResultType; for example, Type Calculated
                // with ResultType Number gives Double. A missing ResultType passes a null string,
                // which falls to the default branch and yields String.
                if (SPType is String)
                    if (String.Compare((string)SPType, "Calculated", StringComparison.Ordinal)==0)
                         field.DataType = GetNativeType((string)resultType);
                    else
                        field.DataType = GetNativeType((string)SPType);

                _listFields[i] = field;
            }
        }

        object GetUniqueValue(Hashtable set, object val)
        {
            // Returns the first object stored for an equal value, so repeated strings and boxed
            // values share one instance. Callers must hold the _uniqueVals lock, because this
            // writes to the shared table.
            object cached = set[val];
            if (cached != null)
                return cached;
            set[val] = val;
            return val;
        }

        string GetUniqueValue(Hashtable set, string val)
        {
            // String overload, so callers get a string back without casting.
            return (string)GetUniqueValue(set, (object)val);
        }

        void ParseList(XmlNode listSchema, Hashtable uniqueVals)
        {
            // Copies every attribute of the root element. The ordinal comparer makes lookups such
            // as ServerTemplate case-sensitive.
            _listAttributes = new NameValueCollection(listSchema.Attributes.Count, StringComparer.Ordinal);
            foreach (XmlAttribute attr in listSchema.Attributes)
            {
                _listAttributes.Add(GetUniqueValue(uniqueVals, attr.Name), GetUniqueValue(uniqueVals, attr.Value));
            }
        }

        void ParseServer(XmlNode listSchema, Hashtable uniqueVals)
        {
            _serverAttributes = _emptyNameValueCollection;

            XmlNode node = listSchema["ServerSettings"];
            if (node == null)
                return;

            // Works in two passes: it first counts element children to size the collection, then
            // adds each element's name and inner text.
            int count = 0;
            foreach (object curNode in node.ChildNodes)
            {
                XmlNode innerNode = (XmlNode)curNode;
                if (innerNode.NodeType == XmlNodeType.Element)
                    count++;
            }

            _serverAttributes = new NameValueCollection(count, StringComparer.Ordinal);
            foreach (object curNode in node.ChildNodes)
            {
                XmlNode innerNode = (XmlNode)curNode;
                if (innerNode.NodeType == XmlNodeType.Element)
                    _serverAttributes.Add(GetUniqueValue(uniqueVals, innerNode.Name), GetUniqueValue(uniqueVals, innerNode.InnerText));
            }
        }

        void ParseRegionalSettings(XmlNode listSchema, Hashtable uniqueVals)
        {
            // Same two-pass copy as ParseServer, applied to the RegionalSettings element.
            _regionalSettings = _emptyNameValueCollection;

            XmlNode node = listSchema["RegionalSettings"];
            if (node == null)
                return;

            int count = 0;
            foreach (object curNode in node.ChildNodes)
            {
                XmlNode innerNode = (XmlNode)curNode;
                if (innerNode.NodeType == XmlNodeType.Element)
                    count++;
            }

            _regionalSettings = new NameValueCollection(count, StringComparer.Ordinal);
            foreach (object curNode in node.ChildNodes)
            {
                XmlNode innerNode = (XmlNode)curNode;
                if (innerNode.NodeType == XmlNodeType.Element)
                    _regionalSettings.Add(GetUniqueValue(uniqueVals, innerNode.Name), GetUniqueValue(uniqueVals, innerNode.InnerText));
            }
        }

        string GetExtraData(XmlNode node)
        {
            // A field without children yields just the empty wrapper, so the result is always a
            // non-null string.
            StringBuilder builder = new StringBuilder();

            builder.Append("<ExtraData>");
            foreach (XmlNode curNode in node.ChildNodes)
                if (curNode.Name != "DisplayPattern")
                    builder.Append(curNode.OuterXml);

            builder.Append("</ExtraData>");

            return builder.ToString();
        }

        /// <summary>
        /// Gets the native type from the string representation of the SharePoint data type attribute.
        /// </summary>
        /// <param name="spTypeName">Name of the type.</param>
        /// <returns>The native type associated with the SharePoint data type.</returns>
        static Type GetNativeType(string spTypeName)
        {
            // Any type not listed here, including a null name, maps to String.
            switch (spTypeName)
            {
                case "AllDayEvent":
                    return typeBoolean;
                case "Attachments":
                    return typeBoolean;
                case "Boolean":
                    return typeBoolean;
                case "Counter":
                    return typeInteger;
                case "CrossProjectLink":
                    return typeBoolean;
                case "Currency":
                    return typeNumber;
                case "DateTime":
                    return typeDateTime;
                case "File":
                    return typeString;
                case "Integer":
                    return typeInteger;
                case "Number":
                    return typeNumber;
                case "Recurrence":
                    return typeBoolean;
                case "WorkflowEventType":
                    return typeInteger;
                default:
                    return typeString;
            }
        }

        #endregion

        #region List Schema

        SharePointListSchemaTable CreateListSchemaTable()
        {
            SharePointListSchemaTable schema = new SharePointListSchemaTable();
            // Unlike CreateRecordsetSchema, this includes hidden fields and the change token, and
            // it leaves TableName unset.
            AddFieldsFromMasterSchema(schema, false);
            schema.ListAttributes = _listAttributes;
            schema.ServerAttributes = _serverAttributes;
            schema.RegionalSettings = _regionalSettings;
            schema.LatestChangeToken = _latestValidToken;
            return schema;
        }

        #endregion

        #region Views parsing

        SharepointViewDescription[] ParseViews(SharePointConnection conn, XmlNode views)
        {
            // Each child of the view collection becomes a description. A name already in _views
            // returns the full cached SharepointViewInfo instead of a new description.
            return Coll.ConvertAll<XmlNode, SharepointViewDescription>(
                views.ChildNodes.ToArray(),
                viewNode =>
                {
                    string name = GetAttributeValue(viewNode, "Name");
                    lock (_viewLockObject)
                    {
                        if (_views.ContainsKey(name))
                            return _views[name];
                    }
                    return ParseSharepointViewDescription(new SharepointViewDescription { Id = name }, viewNode);
                });
        }

        private static SharepointViewDescription ParseSharepointViewDescription(SharepointViewDescription view, XmlNode viewNode)
        {
            // Fills the shared description fields in place and returns the same object, so
            // ParseViewInternal can reuse it for a SharepointViewInfo; Id is not set here.
            // IsDefaultViewForType is true when either DefaultViewForContentType or DefaultView is
            // true.
            string requiresCI = GetAttributeValue(viewNode, "RequiresClientIntegration");
            view.DisplayName = GetAttributeValue(viewNode, "DisplayName");
            view.RequiresClientIntegration = Utils.IsTrue(requiresCI);
            view.Hidden = Utils.IsTrue(GetAttributeValue(viewNode, "Hidden"));
            view.RenderType = GetAttributeValue(viewNode, "Type");
            view.ContentTypeId = GetAttributeValue(viewNode, "ContentTypeID");
            view.IsDefaultViewForType = Utils.IsTrue(GetAttributeValue(viewNode, "DefaultViewForContentType")) ||
                                        Utils.IsTrue(GetAttributeValue(viewNode, "DefaultView"));

            return view;
        }

        public SharepointViewInfo SetView(XmlNode viewNode, string siteFixPath)
        {
            // The view is cached under its Id and replaces any earlier view with the same name; a
            // null parse result is returned without caching.
            SharepointViewInfo view = ParseView(viewNode, siteFixPath);
            if (null == view)
                return null;
            lock (_viewLockObject)
            {
                _views[view.Id] = view;
            }
            return view;
        }

        public static SharepointViewInfo ParseView(XmlNode viewNode, string siteFixPath)
        {
            // Any exception during parsing is logged and turned into null, so callers must handle
            // a null view.
            try
            {
                return ParseViewInternal(viewNode, siteFixPath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Could not parse view");
                return null;
            }
        }
        private static SharepointViewInfo ParseViewInternal(XmlNode viewNode, string siteFixPath)
        {
            if (viewNode == null)
                return null;
            SharepointViewInfo view = new SharepointViewInfo();

            ParseSharepointViewDescription(view, viewNode);

            // Keeps the raw XML node, which references the fetched document.
            view.ViewSchema = viewNode;
            view.BaseViewId = GetAttributeValue(viewNode, "BaseViewID");
            view.Scope = GetAttributeValue(viewNode, "Scope");
            view.ModerationType = GetAttributeValue(viewNode, "ModerationType");
            var newTemplatesNode = viewNode["NewDocumentTemplates"];
            view.NewTemplates = newTemplatesNode != null ? ExtJson.readJsonArray(newTemplatesNode.InnerText) : null;

            bool isPersonalView;
            // TryParse leaves the value false when Personal is missing or not a boolean.
            bool.TryParse(GetAttributeValue(viewNode, "Personal"), out isPersonalView);
            view.IsPersonalView = isPersonalView;

            view.Id = GetAttributeValue(viewNode, "Name");
            view.ViewUrl = GetAttributeValue(viewNode, "Url");
            // Strips a matching site path prefix regardless of case. For example, siteFixPath
            // /sites/a with Url /sites/a/Lists/x/v.aspx gives /Lists/x/v.aspx.
            if (CultureUtils.NotEmpty(siteFixPath) && CultureUtils.StartsWithIgnoreCase(view.ViewUrl, siteFixPath))
                view.ViewUrl = view.ViewUrl.Substring(siteFixPath.Length);

            view.QueryParts = new ListDictionary();
            if (viewNode["Query"] != null)
            {
                foreach (XmlNode node in viewNode["Query"].ChildNodes)
                {
                    // Each Query child's inner XML is stored under its element name, so a repeated
                    // name keeps the last one.
                    view.QueryParts[node.Name] = node.InnerXml;

                    if (CultureUtils.ContainsIgnoreCase(node.Name, "OrderBy"))
                    {
                        view.IgnoreCompareType = GetAttributeValueBoolean(node, "Override", false);
                        Logger.Debug("In url: " + view.ViewUrl + ", view: " + view.DisplayName +
                                       ", supports ignore compare type: " + view.IgnoreCompareType);
                    }
                }
            }

            var columns = new List<string>();
            XmlNode viewFields = viewNode["ViewFields"];
            if (viewFields != null)
            {
                // Every ViewFields child is taken, with an empty string for a child that has no
                // Name attribute.
                foreach (XmlNode node in viewFields.ChildNodes)
                    columns.Add(GetAttributeValue(node, "Name"));
            }
            view.ViewFields = columns.ToArray();

            XmlNode groupBy = viewNode["Query"] != null ? viewNode["Query"]["GroupBy"] : null;
            if (groupBy != null)
            {
                view.GroupByInfo = new SharepointGroupByInfo();
                view.GroupByInfo.Collapse = GetAttributeValueBoolean(groupBy, "Collapse", true);

                string strGroupLimit = GetAttributeValue(groupBy, "GroupLimit");
                // GroupLimit is preset to 100 before InvTryParse is handed the field by reference
                // to parse the attribute into.
                view.GroupByInfo.GroupLimit = 100;
                CultureUtils.InvTryParse(strGroupLimit, out view.GroupByInfo.GroupLimit);

                var groupByFields = new List<SharepointSortGroupFieldInfo>(2);
                foreach (XmlNode node in groupBy.ChildNodes)
                {
                    // Only FieldRef children count as group fields; LocalName ignores any
                    // namespace prefix.
                    if (node.LocalName == "FieldRef")
                    {
                        var groupField = new SharepointSortGroupFieldInfo();
                        groupField.Name = GetAttributeValue(node, "Name");
                        groupField.Ascending = GetAttributeValueBoolean(node, "Ascending", true);
                        groupByFields.Add(groupField);
                    }
                }
                view.GroupByInfo.GroupByFields = groupByFields.ToArray();
            }

            XmlElement rowLimitElem = viewNode["RowLimit"];
            if (rowLimitElem != null)
            {
                // int.TryParse sets RowLimit to 0 when the text is not a number. Without a
                // RowLimit element, RowLimit keeps its default of 0.
                int.TryParse(rowLimitElem.InnerText, out view.RowLimit);
                view.RowLimitIsPaged = Utils.IsTrue(GetAttributeValue(rowLimitElem, "Paged"));
            }
            
            return view;
        }

		private static string GetAttributeValue(XmlNode node, string attribName) {
			XmlAttribute attrib = node.Attributes[attribName];
			// A missing attribute reads as an empty string, so callers never see null.
			if (attrib == null)
				return string.Empty;
			else
				return attrib.Value;
		}

        private static bool GetAttributeValueBoolean(XmlNode node, string attribName, bool defaultVal) {
            XmlAttribute attrib = node.Attributes[attribName];
            // A missing or empty attribute gives defaultVal; otherwise Utils.IsTrue decides the
            // result.
            if (attrib == null || string.IsNullOrEmpty(attrib.Value))
                return defaultVal;
            else
                return Utils.IsTrue(attrib.Value);
        }
        #endregion

        private static string GetUserKey(SharePointConnection conn)
        {
            // Views are cached per user name taken from the connection's Basic credential for the
            // site URL.
            System.Net.NetworkCredential cred = conn.Credentials.GetCredential(new Uri(conn.SiteUrl), "Basic");
            return null != cred ? cred.UserName : WindowsAuthenticationKey;
        }
    }

    public class SPLIstValidationData
    {
        public string Formula;
        public string Message;
    }

    /// <summary>
    /// Descriptions built by ParseViews leave ViewSchema null; only ParseViewInternal sets it.
    /// </summary>
    public class SharepointViewDescription
    {
        public string Id;
        public string DisplayName;
        public bool RequiresClientIntegration;
        public bool Hidden;
        public bool IsDefaultViewForType;
        public string RenderType;
        public string ContentTypeId;
        public XmlNode ViewSchema;
    }
    public class SharepointSortGroupFieldInfo
    {
        public string Name;
        public bool Ascending;
    }
    public class SharepointGroupByInfo
    {
        public SharepointSortGroupFieldInfo[] GroupByFields;
        public bool Collapse;
        public int GroupLimit;
    }

    /// <summary>
    /// GroupByInfo stays null when the query has no GroupBy element.
    /// </summary>
    public class SharepointViewInfo : SharepointViewDescription
    {
        public string ViewUrl;
        public string BaseViewId;
        public ListDictionary QueryParts;
        public string[] ViewFields;
        public int RowLimit;
        public bool RowLimitIsPaged;
        public bool IsPersonalView;

        public string Scope;
        public string ModerationType;
        public SharepointGroupByInfo GroupByInfo;
        public bool IgnoreCompareType;
        public object[] NewTemplates;
    }
}
