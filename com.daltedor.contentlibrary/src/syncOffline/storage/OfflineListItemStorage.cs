/*
 * Keeps a local database copy of document lists so they can be read offline. Each list gets a
 * LIST_INFO row holding its schema, URL, change token and last sync time, plus a main item table,
 * _CHANGES and _OFFLINE_CHANGES tables and a _FILES table that maps item ids to local paths.
 * updateList is the write path: it records the location, creates or migrates the tables to match
 * the schema, and then applies content types, views, deleted and updated items and the new token.
 * The read methods query those tables. A lock-guarded in-memory cache keeps URL-to-list-id lookups
 * and last sync times, and the schema and delete paths keep it up to date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using com.daltedor.utils;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.fileSystem;
using javax.sql;
using DS = System.Data;
using com.daltedor.utils.log;
using System.Data.SqlClient;
using com.daltedor.settings;
using com.daltedor.sharepoint.services;
using Url = System.Uri;
using java.sql;
using REGION = System.Globalization.RegionInfo;



namespace com.daltedor.contentlibrary.syncOffline.storage
{
    public class OfflineListItemStorage
    {
        /// <summary>
        /// Placeholder text written to the _FILES row where a node has no real value, such as the
        /// version of a non-document and the edited-file path.
        /// </summary>
        private const string DefaultValue = "default"
        ;
        /// <summary>
        /// Guards publication of the shared instance.
        /// </summary>
        private static readonly object InstanceLock = new object();
        /// <summary>
        /// Guards every read and write of _cache; the getter passed to getCachedValue runs outside
        /// this lock.
        /// </summary>
        private readonly object CacheLock = new object();
        private readonly DataSource database;

        private static volatile OfflineListItemStorage _instance;
        private IQueuedTasksScheduler _scheduler;

        /// <summary>
        /// Two-level cache: the outer key names a region (an SQL text or "LAST_SYNC") and the inner
        /// key is a URL or a formatted list id.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> _cache;

        public static OfflineListItemStorage Instance
        {
            get
            {
                // Fast path: returns the instance already published.
                lock (InstanceLock) if (_instance != null) return _instance;
                // Built outside the lock, so two threads may each create one; only the first one
                // published under the lock is kept.
                var o = new OfflineListItemStorage();
                // An instance without a database is never published, so the getter then returns
                // whatever _instance holds, which is null if nothing was published.
                if (o.database != null)
                {
                    lock (InstanceLock) if (_instance == null) _instance = o;
                }
                return _instance;
            }
        }

        public IQueuedTasksScheduler getScheduler()
        {
            return _scheduler;
        }

        public OfflineFieldsSchema getFieldsSchema(VFContentLibrary listDomainItem)
        {
            var listID = getListIdForSQL(listDomainItem);
            // An empty list id returns null without touching the database.
            return listID.NotEmpty() ?
                database.executeQuery(true, conn => loadListSchema(conn, listDomainItem, listID))
                : null;
        }

        public List<Dictionary<string, object>> getItemsMetadata(VFContentLibrary listDomainItem, IEnumerable<ContentNode> items)
        {
            return database.executeQuery(conn => getItemsMetadata(conn, listDomainItem, items));
        }

        #region storage methods

        public void updateList(VFContentLibrary lib, OfflineFieldsSchema schema, string startToken, ContentChanges changes
            , OfflineSyncModes syncMode)
        {
            var listId = getListIdForSQL(lib);
            database.executeUpdate(conn =>
            {
                // Auto-commit is turned off so all steps below run on the same connection without
                // committing each statement separately.
                conn.setAutoCommit(false);
                // Registers the list URL with an empty location type; the MERGE keyed by URL makes
                // repeated calls overwrite the row.
                addLocation(conn, lib, string.Empty);
                // The schema must be applied first so the item tables exist with the right columns
                // before content types, views and items are written.
                updateListSchema(conn, lib, schema
                    , changes != null ? changes.getToken() : null, listId);
                // Without a change set, only the location and schema are refreshed, and the token
                // passed to the schema step is null.
                if (changes != null)
                {
                    updateContentTypes(conn, lib, listId);
                    updateListViews(conn, lib, listId);
                    updateItemsMetadata(conn, lib, schema, changes, listId);
                }
            });
        }

        public void deleteList(VFContentLibrary lib)
        {
            var listId = getListIdForSQL(lib);
            database.executeUpdate(conn => destroyListOfflineStorage(conn, listId));
            // Once the tables are gone, cached ids for this list are dropped so later URL lookups
            // and last-sync reads go back to the database.
            lock (CacheLock)
            {
                var urlCache = _cache["SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)"];
                // Several URLs can map to one list id, so every matching entry is removed; ToList
                // snapshots the keys before the dictionary is changed.
                foreach (var key in urlCache.Where(p => listId.Equals(p.Value)).Select(p => p.Key).ToList())
                    urlCache.Remove(key);
                _cache["LAST_SYNC"].Remove(listId);
            }
        }

        #endregion

        #region extraction methods

        public ContentType[] getListContentTypes(VFContentLibrary listDomainItem)
        {
            return database.executeQuery(conn => getListContentTypes(conn, listDomainItem));
        }

        public List<Dictionary<string, object>> getAllItemsInFolder(string folderName, string listId)
        {
            // The raw list id is formatted here, so callers pass an unformatted GUID.
            return database.executeQuery(conn => getAllItemsInFolder(conn, formatGuidForSQL(listId), folderName));
        }

        public List<object> getColumnData(VFContentLibrary list, FieldDefinition fld, bool origData)
        {
            return database.executeQuery(conn => getColumnData(conn, list, fld, origData));
        }

        #endregion

        #region connection management

        public string getListToken(VFContentLibrary lib)
        {
            var listId = getListIdForSQL(lib);
            return database.executeQuery(conn =>
            {
                var row = conn.executeQuery("SELECT TOKEN FROM LIST_INFO WHERE LIST_ID=?", listId);
                object val;
                // Returns null when no row exists; otherwise the stored TOKEN column as is, which
                // updateListToken writes through Ext.encode while the LIST_INFO merge writes it
                // raw.
                return (row != null && row.TryGetValue("TOKEN", out val)) ? (string)val : null;
            });
        }

        public List<Dictionary<string, object>> getFilteredItemsInFolder(Folder folder, VFContentLibrary list, SPLibraryView view)
        {
            return database.executeQuery(conn => getFilteredItemsInFolder(conn, list, folder, view));
        }

        public string getListIdForURL(string url)
        {
            // With no database or an empty URL, the answer is null and nothing is cached.
            if (database == null || string.IsNullOrEmpty(url)) return null;
            
            url = unescapeUrl(url);
            // The SQL text doubles as the cache region name, so deleteList and the schema methods
            // must use the same string to reach these entries.
            return getCachedValue("SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)", url
                , () =>
                {
                    var row = database.executeQuery(true, conn => conn.executeQuery("SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)", unescapeUrl(url)));
                    // A missing list yields an empty string rather than null; because
                    // getCachedValue only accepts a cached value of type T, an empty string is
                    // served from the cache next time while a null would cause another query.
                    return row != null ? row.getString("LIST_ID") : string.Empty;
                });
        }

        public List<XmlNode> getListViewsInfo(VFContentLibrary listDomainItem)
        {
            return database.executeQuery(conn => getListViewsInfo(conn, listDomainItem));
        }
        #endregion

        #region internal serealization

        public static string formatGuidForSQL(string id)
        {
            // Turns a GUID into a table-name-safe id: hyphens become underscores and letters are
            // upper-cased. For example, if toJsonGuid yields ab12-cd34, the result is AB12_CD34. A
            // null id stays null.
            return id != null ? id.toJsonGuid().Replace("-", "_").ToUpperInvariant() : null;
        }
        private static void addLocation(Connection conn, VFContentLibrary lib, string locationType)
        {
            // One OFFLINE_LOCATION row per URL; the list UUID is stored unformatted, unlike the
            // LIST_INFO ids.
            conn.executeUpdate("MERGE INTO OFFLINE_LOCATION (URL, LIST_ID, LOCATION_TYPE) KEY(URL) VALUES(?,?,?)",
                getNodeUrl(lib), lib.getListUUID(), locationType);
        }

        private static ContentType[] getListContentTypes(Connection conn, VFContentLibrary lib)
        {
            string listID = getListIdForSQL(lib);
            List<ContentType> result = new List<ContentType>();
            var itr = conn.executeQueryMultiValue("SELECT * FROM LIST_CONTENT_TYPES WHERE list_id = ?", listID);

            foreach (var dr in itr)
            {
                // An empty DEFINITION gives a null node, which is passed on to the content type as
                // is.
                XmlNode definition = stringToXmlNode(dr.getString("DEFINITION"));

                result.Add(new SPContentType(lib, definition, dr.getString("CONTENT_TYPE_ID")
                    , dr.getString("NAME"), dr.getBool("IS_DEFAULT"), dr.getString("DESCRIPTION")));
            }
            return result.ToArray();
        }

        private static void updateContentTypes(Connection conn, VFContentLibrary library, string listID)
        {

            // Delete-then-insert in one batch replaces the whole set of content types for the
            // list, so removed types disappear.
            var sql = new List<SQLUpdate>();
            sql.push(new SQLUpdate("DELETE FROM LIST_CONTENT_TYPES WHERE list_id=?", listID));
            // Each insert supplies seven values: list id, type id, definition XML (empty when the
            // cache has no node), name, description, default flag and the constant "1.0".
            sql.push(library.getContentTypes().ConvertAll(ct => new SQLUpdate(
                    "INSERT INTO LIST_CONTENT_TYPES VALUES(?,?,?,?,?,?,?)"
                    , listID
                    , ct.getID()
                    , xmlNodeToString(SPCache.GetListContentType(library, ct.getID()))
                    , ct.getName()
                    , ct.getDescription()
                    , ct.isDefault()
                    , "1.0")));
            conn.executeUpdates(sql);
        }

        private static void deleteItemByIds(Connection conn, string listID, string[] ids)
        {
            // One placeholder per id, for example three ids give "ID in (?,?,?)", and the ids are
            // bound to them in order. The only caller skips empty arrays.
            conn.executeUpdate("DELETE FROM \"{0}\" WHERE ID in ({1})".format(listID, ids.Select(id => "?").ToArray().join(",")), ids);
        }

        public bool listExists(string listId)
        {
            return database.executeQuery(conn => listExists(conn, formatGuidForSQL(listId)));
        }

        private static bool listExists(Connection conn, string listID)
        {
            var row = conn.executeQuery("SELECT LIST_ID FROM LIST_INFO WHERE LIST_ID=?", listID);
            object val;
            // True only when a row exists and its LIST_ID value is not null.
            return row != null && row.TryGetValue("LIST_ID", out val) && val != null;
        }

        private static object getLastSyncFromDB(Connection conn, string listID)
        {
            // The id is formatted again here even though getLastUpdateTime already formatted it.
            var row = conn.executeQuery("SELECT LAST_SYNC FROM LIST_INFO WHERE LIST_ID=?", formatGuidForSQL(listID));
            object val;
            // Returns the raw column value, or null when the list has no row.
            if (row != null && row.TryGetValue("LAST_SYNC", out val))
                return val;

            return null;
        }

        private static void updateListToken(Connection conn, string listID, string token)
        {
            conn.executeUpdate("UPDATE LIST_INFO SET TOKEN=? WHERE LIST_ID=?", Ext.encode(token), listID);
        }

        private static string generateListTableName(string tableName, SchemaSQLHelper.TableSuffix suffix)
        {
            // Strips surrounding quotes and appends the suffix name, so "AB_CD" with _CHANGES
            // gives AB_CD_CHANGES; NONE leaves the name unchanged.
            return "{0}{1}".format(tableName.Trim('"'), suffix == SchemaSQLHelper.TableSuffix.NONE ? string.Empty
                : suffix.ToString());
        }

        private static string generateCreateListFileStorageTableSQL(string listID)
        {
            // The eight text columns match, in order, the eight values inserted per item in
            // updateItemMetadata.
            return ("CREATE TABLE IF NOT EXISTS \"{0}_FILES\" (\"ITEMID\" TEXT, \"URL\" TEXT NOT NULL, \"LOCAL_FILE_PATH\" TEXT, \"PARENT\" TEXT, \"FILE_SIZE\" TEXT,\"FILE_VERSION\" TEXT, \"LAST_MODIFIED\" TEXT, \"EDITED_FILE_PATH\" TEXT)").format(listID);
        }

        private static List<Dictionary<string, object>> getItemsMetadata(Connection conn, VFContentLibrary listDomainItem, IEnumerable<ContentNode> items)
        {
            var listID = getListIdForSQL(listDomainItem);
            var paths = new List<string>();
            // Paths are quote-escaped and stripped of leading and trailing slashes so they match
            // the LOCAL_FILE_PATH values stored for each item.
            foreach (var path in items) paths.Add(formatPathValueForSQL(path.getPath()));
            var onlineIDs = getOnlineIds(conn, listID, paths.ToArray());
            // Two lookups: local paths are first resolved to ITEMID through the _FILES table, and
            // the item rows are then selected by those ids using one bound placeholder per id.
            return conn.executeQueryMultiValue("SELECT * FROM \"{0}\" WHERE ID IN({1})".format(listID, onlineIDs.Select(id => "?").ToArray().join(",")), onlineIDs.ToArray());
        }

        private static List<Dictionary<string, object>> getAllItemsInFolder(Connection conn, string listId, string folderName)
        {
            string q = "SELECT * FROM \"{0}\" WHERE \"$folder_path\"=?".format(listId);
            return conn.executeQueryMultiValue(q, folderName);
        }

        private static List<object> getColumnData(Connection conn, VFContentLibrary list, FieldDefinition fld, bool origData)
        {
            var listId = getListIdForSQL(list);
            // origData picks the field's own column; otherwise the derived query column from
            // SchemaSQLHelper is read.
            var fldName = origData ? fld.getName() : SchemaSQLHelper.getQueryColumnName(fld);
            string q = ("SELECT \"{0}\" FROM \"{1}\" WHERE \"{0}\" IS NOT NULL".format(fldName, listId));
            var rowRes = conn.executeQueryMultiValue(q);
            var res = new List<object>();
            foreach (var row in rowRes)
                if (row.ContainsKey(fldName)) res.Add(row[fldName]);
            return res;
        }
        private static List<Dictionary<string, object>> getFilteredItemsInFolder(Connection conn, VFContentLibrary list, Folder folder, SPLibraryView view)
        {
            var viewId = formatGuidForSQL(view.getId());
            var listId = getListIdForSQL(list);
            
            List<string> columns = new List<string>();
            var scope = view.getViewScope();
            string SQLQuery;
            string userQuery;
            // With visible fields, only the path, the type and the view's columns are selected;
            // otherwise every column is selected.
            if (view.getVisibleFields().notEmpty())
            {
                // Recursive scopes match every folder path that starts with the folder (LIKE
                // prefix%); other scopes match the folder exactly.
                SQLQuery = scope == SPLibraryViewScope.Recursive || scope == SPLibraryViewScope.RecursiveAll
                    ? "SELECT \"$ItemPath\",\"$Type\",{2} FROM \"{0}\" WHERE \"$folder_path\" LIKE '{1}%'"
                    : "SELECT \"$ItemPath\",\"$Type\",{2} FROM \"{0}\" WHERE \"$folder_path\"='{1}'";

                foreach (FieldDefinition fld in SPUtils.getViewFields(list, view))
                {
                    columns.Add(string.Format("\"{0}\"", fld.getName()));
                    // Query fields add a second column holding their query value next to the raw
                    // value.
                    if (fld is VFQueryFieldDefinition)
                        columns.Add(string.Format("\"{0}\"", SchemaSQLHelper.getQueryColumnName(fld)));
                }
            }
            else
            {
                SQLQuery = scope == SPLibraryViewScope.Recursive || scope == SPLibraryViewScope.RecursiveAll
                    ? "SELECT * FROM \"{0}\" WHERE \"$folder_path\" LIKE '{1}%'"
                    : "SELECT * FROM \"{0}\" WHERE \"$folder_path\"='{1}'";
            }
            // Recursive and FilesOnly drop folder rows; RecursiveAll and the default scope keep
            // them.
            if (scope == SPLibraryViewScope.Recursive || scope == SPLibraryViewScope.FilesOnly)
                SQLQuery += " AND \"$Type\"<>'folder'";

            // Fills {0} with the list table, {1} with the folder path and {2} with the column
            // list: several columns are comma-joined, one is used alone, and none gives an empty
            // string, which is the SELECT * case.
            SQLQuery = SQLQuery.format(new[] { listId, SchemaSQLHelper.getItemPathForQuery(folder)
                , columns.Count > 1 ? columns.ToArray().join(",") : columns.Count == 1 ? columns[0] : string.Empty});

            userQuery = new SQLQueryBuilder(list).parseViewQuery(view.getQuery());
            // The view's own filter, once parsed into SQL, is appended with AND; a blank result
            // adds nothing.
            if (userQuery.Trim().NotEmpty()) SQLQuery += " AND " + userQuery;

            return conn.executeQueryMultiValue(SQLQuery);
        }

        private static List<string> getOnlineId(Connection conn, string listId, string path)
        {
            // A single-path version of getOnlineIds; quotes in the path are doubled and a null
            // path matches an empty LOCAL_FILE_PATH.
            var sql = "SELECT \"ITEMID\" FROM \"{0}_FILES\" WHERE \"LOCAL_FILE_PATH\"='{1}'".format(listId, formatStringValueForSQL(path ?? string.Empty));
            var resSet = conn.executeStringQuery(sql);
            return resSet;
        }

        private static List<string> getOnlineIds(Connection conn, string listId, string[] paths)
        {
            // Paths are joined into one quoted IN list, for example a/b.doc and c.doc give IN
            // ('a/b.doc','c.doc'). Callers must escape quotes first, as getItemsMetadata does
            // through formatPathValueForSQL.
            var sql = "SELECT \"ITEMID\" FROM \"{0}_FILES\" WHERE \"LOCAL_FILE_PATH\" IN ('{1}')".format(listId, paths.join("','"));
            var resSet = conn.executeStringQuery(sql);
            return resSet;
        }
        private static void updateItemsMetadata(Connection conn, VFContentLibrary lib, OfflineFieldsSchema schema, ContentChanges changes, string listId)
        {
            var delIds = changes.getDeletedNodeIds();
            // Deletions run before upserts, and the token is stored last, once every change in the
            // set has been applied.
            if (delIds.Length > 0) deleteItemByIds(conn, listId, delIds);
            var nodes = changes.getUpdatedNodes();
            foreach (var node in nodes) updateItemMetadata(conn, lib, node, schema);
            updateListToken(conn, listId, changes.getToken());
        }
        private static void updateItemMetadata(Connection conn, VFContentLibrary listDomainItem, ContentNode item, OfflineFieldsSchema schema)
        {
            try
            {
                var listID = getListIdForSQL(listDomainItem);
                var paramsList = new List<string>();
                var fieldNames = "";
                var valNames = "";
                var properties = getItemProperties(item, schema);
                // Ensures the row always has an ID, taken from the node when the metadata gave
                // none.
                if (!properties.ContainsKey("ID") || properties["ID"] == null)
                    properties.push("ID", item.getId());
                foreach (var pair in properties)
                {
                    // Both strings start with a comma because they are appended after the fixed
                    // Etag column and its literal value in the INSERT.
                    fieldNames += ",\"{0}\"".format(pair.Key);
                    valNames += ",?";
                }

                // Existing item and file rows are removed first, so the inserts below act as a
                // replace; the file row is matched by the node id as text.
                conn.executeUpdate("DELETE FROM \"{0}\" WHERE ID=?".format(listID), properties["ID"]);
                conn.executeUpdate("DELETE FROM \"{0}_FILES\" WHERE \"ITEMID\"=?".format(listID), "{0}".format(item.getId()));

                // Values are copied in the dictionary's enumeration order, the same order used to
                // build fieldNames above, so each value lines up with its column.
                var values = new object[properties.Values.Count];
                properties.Values.CopyTo(values, 0);
                conn.executeUpdate("INSERT INTO \"{0}\" (Etag {1}) VALUES ('Etag Text' {2})".format(listID, fieldNames, valNames), values);
                var path = item.getPath();
                // The first path segment is dropped and the rest is the local file path, for
                // example Docs/A/b.txt gives A/b.txt with folder A; a path without a slash is kept
                // whole with an empty folder.
                var fileName = path.Contains("/") ? path.Substring(path.IndexOf("/") + 1) : path;
                var folderPath = fileName.Contains("/") ? fileName.Substring(0, fileName.LastIndexOf('/')) : String.Empty;
                // Non-documents get size 0, version "default" and the current UTC time; every
                // value is stored as text to match the _FILES columns.
                conn.executeUpdate("INSERT INTO \"{0}_FILES\" VALUES (?,?,?,?,?,?,?,?)".format(listID),
                    "{0}".format(item.getId()),
                    "{0}".format(getNodeUrl(item)),
                    "{0}".format(fileName),
                    "{0}".format(folderPath),
                    "{0}".format(item is Document ? ((Document)item).getFileSize() : 0L),
                    "{0}".format(item is Document ? ((Document)item).getVersion() : DefaultValue),
                    "{0}".format(item is Document ? ((Document)item).getModified() : DateTime.UtcNow),
                    DefaultValue);

            }
            catch (SQLException)
            {
                // The failure is logged with the item name and URL and then rethrown so the
                // caller's update fails too.
                var msg = "updateItemMetadata for item {0}<{1} failed.".format(item.getName(), getNodeUrl(item));
                Logger.Error(msg);
                throw;
            }
        }

        private static Dictionary<string, object> getItemProperties(ContentNode item, OfflineFieldsSchema schema)
        {
            var fieldsHelper = new SchemaSQLHelper(item.getLibrary(), schema, string.Empty);
            var properties = new Dictionary<string, object>();

            // Only library fields that also appear in the offline schema are stored, and only when
            // they hold a value; empty fields are left out of the INSERT.
            foreach (var fld in item.getLibrary().getFieldsDefinition(false))
                if (schema[fld.getID()] != null)
                {
                    var value = item.getMetadata().getFieldValue(fld.getName(), false) as VFFieldValue;
                    var dbVal = value != null && value.hasValue() ? value.getNodeValue() : null;
                    if (dbVal != null)
                    {
                        properties.push(fld.getName(), dbVal);
                        if (fld is VFQueryFieldDefinition)
                            properties.push(SchemaSQLHelper.getQueryColumnName(fld), value.getQueryValue());
                    }
                }
            // Additional schema columns are filled by their extractor and overwrite any value of
            // the same name already set above.
            foreach (var bc in fieldsHelper.getAdditionalSchemaColumnsDeclarations())
                if (bc.extractValueMethod != null)
                    properties[bc.columnName] = bc.extractValueMethod.Invoke(item);


            var ct = item.getMetadata().getContentType();
            // The content type id is set last, so it wins over a field of the same name.
            if (ct != null) properties["ContentTypeId"] = ct.getID();
            return properties;
        }

        private static string xmlNodeToString(XmlNode node)
        {
            return node != null ? node.OuterXml : string.Empty;
        }

        private static XmlNode stringToXmlNode(string data)
        {
            if (string.IsNullOrEmpty(data)) return null;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while parsing.
            doc.XmlResolver = null;
            doc.LoadXml(data);
            // An empty string yields null instead of a parse error.
            return doc.DocumentElement;
        }

        private static List<XmlNode> getListViewsInfo(Connection conn, VFContentLibrary listDomainItem)
        {
            string listID = getListIdForSQL(listDomainItem);
            // Returns null for an unknown list, as opposed to an empty list for a stored list with
            // no views.
            if (listID == null || !listExists(conn, listID)) return null;

            List<XmlNode> res = new List<XmlNode>();
            var defnSet = conn.executeStringQuery("SELECT VIEW_DEFINITION FROM LIST_VIEWS WHERE LIST_ID='{0}'".format(listID));
            if (defnSet != null)
            {
                foreach (var def in defnSet)
                    res.Add(stringToXmlNode(def));
            }

            return res;
        }

        private static void updateListViews(Connection conn, VFContentLibrary listDomainItem, string listId)
        {
            var views = listDomainItem.getViewFactory().getViews();
            // Starts with every stored view id; ids still present after the loop belong to views
            // no longer on the list.
            var existingIds = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            conn.executeStringQuery("SELECT VIEW_ID FROM LIST_VIEWS WHERE LIST_ID='{0}'".format(listId))
                .ForEach(id => existingIds[id] = true);

            foreach(var b in views)
            {
                // Only views of this concrete type are stored; stored rows of any other view are
                // treated as stale and deleted below.
                if (!(b is SPLibraryView.SPLibraryViewImpl)) continue;
                var viewDto = (b as SPLibraryView.SPLibraryViewImpl).Info;
                var id = formatGuidForSQL(viewDto.Id);
                existingIds.Remove(id);
                // Delete then insert replaces the stored definition of each current view.
                conn.executeUpdate("DELETE FROM LIST_VIEWS WHERE LIST_ID='{0}' AND VIEW_ID='{1}'".format(listId, id));
                conn.executeUpdate("INSERT INTO LIST_VIEWS VALUES(?,?,?)", listId, id, xmlNodeToString(viewDto.ViewSchema));
            }

            foreach (var id in existingIds.Keys)
                conn.executeUpdate("DELETE FROM LIST_VIEWS WHERE LIST_ID='{0}' AND VIEW_ID='{1}'".format(listId, id));
        }

        private void updateListSchema(Connection conn, VFContentLibrary lib, OfflineFieldsSchema schema, string token, string listId)
        {
            // A stored schema means the tables exist and are migrated; otherwise everything is
            // created from scratch.
            OfflineFieldsSchema oldSchema = loadListSchema(conn, lib, listId);
            if (oldSchema != null)
            {
                //updating all existing object tables (full is expected in DB but major scheme changes
                //probably should be handled by reloading data only - need more intelligence to be built on top of that
                var tables = new[]{
                    generateListTableName(listId, SchemaSQLHelper.TableSuffix.NONE)
                    , generateListTableName(listId, SchemaSQLHelper.TableSuffix._CHANGES)
                    , generateListTableName(listId, SchemaSQLHelper.TableSuffix._OFFLINE_CHANGES)
                };
                var sql = new List<string>();
                Array.ForEach(tables, table =>
                {
                    // Each of the three tables is rebuilt through a _TEMP copy built from the new
                    // schema.
                    var helperNew = new SchemaSQLHelper(lib, schema, generateListTableName(table, SchemaSQLHelper.TableSuffix._TEMP));
                    var schemaOldFields = helperNew.getSchemaFields(oldSchema);
                    var schemaNewFields = helperNew.getSchemaFields(schema);

                    var newFields = Coll.difference(schemaNewFields.Keys, schemaOldFields.Keys);
                    var oldFields = Coll.difference(schemaOldFields.Keys, schemaNewFields.Keys);
                    var newColumns = Coll.difference(schemaNewFields.Values, schemaOldFields.Values);
                    // When no field was added or removed and no column definition changed, that
                    // table is left untouched.
                    if (oldFields.Length == 0 && newColumns.Length == 0 && newFields.Length == 0)
                        return;//all schema fields are in place old table can be used as is

                    //major schema changes we are betting are having something common in the design
                    //old schema has everything deleted so all we need to do is to copy old data and add new fields dropping old
                    sql.Add(helperNew.generateDropTableQuery());
                    sql.Add(helperNew.generateCreateListTableQuery());
                    // Only columns present in both schemas are copied, so data in removed fields
                    // is dropped and new fields start empty.
                    sql.Add("INSERT INTO \"{0}_TEMP\" ({1}) SELECT {1} FROM \"{0}\"".format(table, Coll.intersect(schemaNewFields.Keys, schemaOldFields.Keys).join(",")));
                    sql.Add("DROP TABLE IF EXISTS \"{0}\"".format(table));
                    sql.Add("ALTER TABLE \"{0}_TEMP\" RENAME TO \"{0}\"".format(table));
                });

                DateTime now = DateTime.Now;
                // All table rebuilds run as one batch before LIST_INFO is updated.
                conn.executeUpdates(sql);
                //updating table attributes 
                conn.executeUpdate("MERGE INTO LIST_INFO KEY(LIST_ID) VALUES (?,?,?,?,?,?)"
                    , listId, schema.getSchemaString(), getNodeUrl(lib), token, Ext.getAccountId(lib), now);

                // Keeps the URL lookup and last sync time in the cache in line with what was just
                // written.
                setCachedValue("SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)", getNodeUrl(lib), listId);
                setCachedValue("LAST_SYNC", listId ,now);
            }
            else rebuildOfflineStorage(conn, lib, schema);
        }

        public object getLastUpdateTime(string listId)
        {
            try
            {
                listId = formatGuidForSQL(listId);
                // A cached time is returned when present; otherwise it is read from the database
                // and cached, including a null result, which leads to another read next time.
                return getCachedValue("LAST_SYNC", listId
                    , () => database.executeQuery(conn => getLastSyncFromDB(conn, listId)));
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as null instead of being thrown.
                Logger.Error(e, "getLastUpdateTime()");
                return null;
            }
        }

        private void rebuildOfflineStorage(Connection conn, VFContentLibrary lib, OfflineFieldsSchema resolvedSchema)
        {
            var listID = getListIdForSQL(lib);
            var now = DateTime.Now;
            // Existing tables and rows for the list are removed before creating new ones.
            destroyListOfflineStorage(conn, listID);
            var sql = new List<SQLUpdate>()
                .push(new SQLUpdate(generateCreateListFileStorageTableSQL(listID)))
                .push(new SQLUpdate("MERGE INTO LIST_INFO KEY(LIST_ID) VALUES (?,?,?,?,?,?)"
                , listID, resolvedSchema.getSchemaString(), getNodeUrl(lib), string.Empty, Ext.getAccountId(lib), now));
            // The same three item tables that updateListSchema migrates are created here with the
            // resolved schema.
            var tableSet = new[]{
                generateListTableName(listID, SchemaSQLHelper.TableSuffix.NONE)
                ,generateListTableName(listID, SchemaSQLHelper.TableSuffix._CHANGES)
                , generateListTableName(listID, SchemaSQLHelper.TableSuffix._OFFLINE_CHANGES)};
            foreach (var table in tableSet)
            {
                var fieldsHelper = new SchemaSQLHelper(lib, resolvedSchema, table);
                sql.push(new SQLUpdate(fieldsHelper.generateCreateListTableQuery()));
            }
            conn.executeUpdates(sql);
            setCachedValue("SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)", getNodeUrl(lib), listID);
            setCachedValue("LAST_SYNC", listID,now);
        }
        #endregion

        #region cache utils

        private void setCachedValue(string cahceKey, string valKey, object val)
        {
            lock (CacheLock)
            {
                // The region dictionary must already exist; only the inner entry is added or
                // replaced.
                _cache[cahceKey][valKey] = val;
            }
        }

        private T getCachedValue<T>(string cahceKey, string valKey, Functor<T> getter)
        {
            object res;
            lock (CacheLock)
            {
                _cache[cahceKey].TryGetValue(valKey, out res);
            }
            // Also accepts a cached value of the wrong type or a null as a miss and refetches.
            if (res is T) return (T)res;
            // The getter runs outside the lock, so concurrent misses can each run it and the last
            // write wins.
            res = getter();
            setCachedValue(cahceKey, valKey, res);
            // A result that isn't of type T is still cached but returned as default(T).
            return res is T ? (T)res : default(T);
        }

        #endregion

        #region converters
        private static string getNodeUrl(ContentNode node)
        {
            return unescapeUrl(node.getUrl());
        }

        private static string unescapeUrl(string url)
        {
            // URLs are normalized the same way for storing and for lookup so both sides compare
            // alike.
            return url.normalizeUrl(false);
        }

        private static void destroyListOfflineStorage(Connection conn, string listID)
        {
            // Each statement in SQLQueries.DeleteOfflineLocation is filled with the list id and
            // the whole set runs as one batch.
            var sqlQueries = SQLQueries.DeleteOfflineLocation.ConvertAll(st => st.format(listID));
            conn.executeUpdates(sqlQueries);
        }

        private static OfflineFieldsSchema loadListSchema(Connection conn, VFContentLibrary lib, string listID)
        {
            var res = conn.executeStringQuery("SELECT LIST_SCHEMA FROM LIST_INFO WHERE LIST_ID='{0}'".format(listID));
            // No LIST_INFO row means no stored schema, which makes updateListSchema rebuild the
            // list.
            if (res.Count == 0) return null;

            var table = SharePointListSchemaTable.FromString(res[0]);
            // The schema is rebuilt from the stored string together with the content type fields
            // resolved for this library.
            return new OfflineFieldsSchema(lib, SPUtils.getContentTypeFields(table, lib, null), table);
        }

        private static string getListIdForSQL(VFContentLibrary list)
        {
            return formatGuidForSQL(list.getListUUID());
        }
        private static string formatPathValueForSQL(string val)
        {
            // Quotes are doubled before trimming, so /Docs/it's/ becomes Docs/it''s.
            return formatStringValueForSQL(val).Trim('/');
        }
        private static string formatStringValueForSQL(string val)
        {
            return val.Replace("'", "''");
        }
        #endregion

        public IQueuedTasksScheduler registerScheduler(IQueuedTasksScheduler scheduler)
        {
            // Returns the previous scheduler so the caller can restore it; any value, null
            // included, replaces the current one.
            var oldRegistration = _scheduler;
            _scheduler = scheduler;
            return oldRegistration;
        }
    }
}
