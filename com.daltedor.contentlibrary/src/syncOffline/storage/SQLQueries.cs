namespace com.daltedor.contentlibrary.syncOffline.storage
{
	/// <summary>
	/// Very basic class that contains all the SQL queries that are required by our database.
	/// </summary>
	public class SQLQueries
	{
		public const string TypeField = "$Type";
		public const string FolderPathField = "$folder_path";
		public const string ItemPathField = "$ItemPath";
		public const string ItemUrlField = "Item$Url";
		
		public const string ContentTypeTableVersion = "1.0";
		public const string LastSync = "LAST_SYNC";

		public const string DocumentType = "document";
		public const string ContentLibraryType = "library";
		public const string DocumentSetType = "documentset";
		public const string FolderType = "folder";
		public const string ContentSiteType = "site";

		public static readonly string[] CreateAliases =
		{
			"DROP ALIAS IF EXISTS COMPARE_TAXONOMY",
			"CREATE ALIAS COMPARE_TAXONOMY FOR \"com.daltedor.common.JSQLUtils.compareTaxonomyFieldValue\"",
			"DROP ALIAS IF EXISTS COMPARE_PERGON_OR_GRP",
			"CREATE ALIAS COMPARE_PERGON_OR_GRP FOR \"com.daltedor.common.JSQLUtils.comparePersonOrGroupFieldValue\""

		};

		#region unique table management
		/// <summary>
		/// Delete all sync data from tables master tables
		/// </summary>
		public static readonly string[] DeleteOfflineLocation =
		{
			"DELETE FROM LIST_INFO WHERE LIST_ID='{0}';",
			"DELETE FROM LIST_VIEWS WHERE LIST_ID='{0}';",
			"DELETE FROM OFFLINE_LOCATION WHERE LIST_ID='{0}';",
			"DELETE FROM LIST_CONTENT_TYPES WHERE LIST_ID='{0}';",
			"DROP TABLE IF EXISTS \"{0}\", \"{0}_CHANGES\", \"{0}_FILES\", \"{0}_OFFLINE_CHANGES\";"
		};

		/// <summary>
		/// Drops the table where all the field values are stored.
		/// </summary>
		public const string DeleteTable = "DROP TABLE IF EXISTS \"{0}\"";

		/// <summary>
		/// Select list schema if within list info we have the schema.
		/// STRUCTURE: LIST_SCHEMA
		/// </summary>
		public const string FetchListSchema = "SELECT LIST_SCHEMA FROM LIST_INFO WHERE LIST_ID='{0}'";

		/// <summary>
		/// Merge the list with another one
		/// STRUCTURE: LIST_ID,URL,LIST_SCHEMA,TOKEN,ACCOUNTID,LAST_SYNC
		/// </summary>
		public const string SetListAndSchema = "MERGE INTO LIST_INFO KEY(LIST_ID) VALUES (?,?,?,?,?,?)";

		/// <summary>
		/// Make sure that the list exists.
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string VerifyListExistance = "SELECT LIST_ID FROM LIST_INFO WHERE LIST_ID=?";

		/// <summary>
		/// Get List by URLs
		/// STRUCTURE: URL1,URL2...
		/// </summary>
		public const string FindListByUrl = "SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL) IN ({0})";

		/// <summary>
		/// STRUCTURE: url
		/// </summary>
		public const string GetListIdByUrl = "SELECT LIST_ID FROM LIST_INFO WHERE UPPER(URL)=UPPER(?)";

		/// <summary>
		/// Select the last time a list was synced.
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string GetLastSyncByListId = "SELECT LAST_SYNC FROM LIST_INFO WHERE LIST_ID=?";

		/// <summary>
		/// Check if the table exists.
		/// STRUCTURE: TABLE NAME (handed in uppercase)
		/// </summary>
		public const string CheckIfTableExists = "SELECT ID FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_NAME)=UPPER('{0}')";

		/// <summary>
		/// Check if a list information is defined in the database.
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string CheckIfListInfoExists = "SELECT LIST_ID FROM LIST_INFO WHERE LIST_ID='{0}'";

		/// <summary>
		/// Update the token
		/// STRUCTURE: TOKEN,LIST_ID
		/// </summary>
		public const string UpdateListToken = "UPDATE LIST_INFO SET TOKEN=? WHERE LIST_ID=?";

		/// <summary>
		/// Get the token
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string GetListToken = "SELECT TOKEN FROM LIST_INFO WHERE LIST_ID=?";
		#endregion

		/// <summary>
		/// Should be used only when creating the table.
		/// </summary>
		public const string CreateListTable = "CREATE TABLE IF NOT EXISTS \"{0}\" ({1})";

		/// <summary>
		/// Should be used only when creating the table.
		/// </summary>
		public const string FillItemColumns = "INSERT INTO \"{0}\" (Etag {1}) VALUES ('Etag Text' {2})";

		/// <summary>
		/// Delete a bunch of list items.
		/// STRUCTURE: TABLE_NAME, ids joined by comma.
		/// </summary>
		public const string DeleteItemsById = "DELETE FROM \"{0}\" WHERE ID in ({1})";

		/// <summary>
		/// Deletes a specific list item. 
		/// STRUCTURE: TABLE_NAME, item ID.
		/// </summary>
		public const string DeleteItemById = "DELETE FROM \"{0}\" WHERE ID={1}";

		/// <summary>
		/// Select items by a given index.
		/// STRUCTURE: TABLE, WHERE
		/// </summary>
		public const string SelectItemsByCriteria = "SELECT ID FROM \"{0}\" WHERE {1}";

		/// <summary>
		/// Selects an item data by a specific ID.
		/// STRUCTURE: TABLE, ID
		/// </summary>
		public const string SelectItemDataById = "SELECT * FROM \"{0}\" WHERE ID={1}";

		/// <summary>
		/// Selects a number of items by their IDs.
		/// STRUCTURE: TABLE, IDs
		/// </summary>
		public const string SelectItemsDataById = "SELECT * FROM \"{0}\" WHERE ID IN({1})";

		/// <summary>
		/// STRUCTURE: INDEX FIELD, TABLE
		/// </summary>
		public const string SelectAllMetadataInColumn = "SELECT \"{0}\" FROM \"{1}\" WHERE \"{0}\" IS NOT NULL";

		/// <summary>
		/// STRUCTURE: TABLE, FOLDER
		/// </summary>
		public const string SelectAllMetadataInFolder = "SELECT * FROM \"{0}\" WHERE \"" + FolderPathField + "\"='{1}'";

		/// <summary>
		/// STRUCTURE: TABLE, FOLDER
		/// </summary>
		public const string SelectAllMetadataInFolderRecursive = "SELECT * FROM \"{0}\" WHERE \"" + FolderPathField + "\" LIKE '{1}%'";

		public const string SelectOnlyFiles = " AND \"$Type\"<>'" + FolderType + "'";

		public const string SelectFolders = "(\"$Type\" = '" + FolderType + "')";

		public const string BaseSelectMetadata = "SELECT \"" + ItemPathField + "\",\"" + TypeField;

		/// <summary>
		/// STRUCTURE: TABLE, FOLDER, FIELDS SELECT
		/// </summary>
		public const string SelectMetadataInFolder = BaseSelectMetadata + "\",{2} FROM \"{0}\" WHERE \"" + FolderPathField + "\"='{1}'";

		/// <summary>
		/// STRUCTURE: TABLE, FOLDER, FIELDS SELECT
		/// </summary>
		public const string SelectMetadataInFolderRecursive = BaseSelectMetadata + "\",{2} FROM \"{0}\" WHERE \"" + FolderPathField + "\" LIKE '{1}%'";

		#region list views
		/// <summary>
		/// STRUCTURE: LIST_ID, VIEW_ID
		/// </summary>
		public const string DeleteFromListViews = "DELETE FROM LIST_VIEWS WHERE LIST_ID='{0}' AND VIEW_ID='{1}'";

		/// <summary>
		/// STRUCTURE: LIST_ID, VIEW_ID, VIEW_DEFINITION
		/// </summary>
		public const string InsertToListViews = "INSERT INTO LIST_VIEWS VALUES(?,?,?)";

		/// <summary>
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string SelectListViews = "SELECT VIEW_DEFINITION FROM LIST_VIEWS WHERE LIST_ID='{0}'";

		/// <summary>
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string SelectListViewIds = "SELECT VIEW_ID FROM LIST_VIEWS WHERE LIST_ID='{0}'";

		/// <summary>
		/// STRUCTURE: LIST_ID, VIEW_ID
		/// </summary>
		public const string SelectListViewById = "SELECT VIEW_DEFINITION FROM LIST_VIEWS WHERE LIST_ID='{0}' AND VIEW_ID='{1}'";
		#endregion
		
		#region Content Types
		/// <summary>
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string GetContentTypes = "SELECT * FROM LIST_CONTENT_TYPES WHERE list_id = ?";

		/// <summary>
		/// STRUCTURE: LIST_ID
		/// </summary>
		public const string DeleteListContentTypes = "DELETE FROM LIST_CONTENT_TYPES WHERE list_id=?";

		/// <summary>
		/// STRUCTURE: LIST_ID, CONTENT_TYPE_ID, DEFINITION, NAME, DESCRIPTION, IS_DEFAULT, VERSION
		/// </summary>
		public const string InsertContentType = "INSERT INTO LIST_CONTENT_TYPES VALUES(?,?,?,?,?,?,?)";
		#endregion

		/// <summary>
		/// STRUCTURE: TABLE_NAME, FIELDS
		/// </summary>
		public const string UpdateTempSchemaTable = "INSERT INTO \"{0}_TEMP\" ({1}) SELECT {1} FROM \"{0}\"";

		/// <summary>
		/// STRUCTURE: TABLE_NAME
		/// </summary>
		public const string MoveTempToFinal = "ALTER TABLE \"{0}_TEMP\" RENAME TO \"{0}\"";

		/// <summary>
		/// STRUCTURE: TABLE_NAME
		/// </summary>
		public const string FillFileListTable = "INSERT INTO \"{0}_FILES\" VALUES (?,?,?,?,?,?,?,?)";

		/// <summary>
		/// STRUCTURE: TABLE_NAME, PATH
		/// </summary>
		public const string FindItemIdByPath = "SELECT \"ITEMID\" FROM \"{0}_FILES\" WHERE \"LOCAL_FILE_PATH\"='{1}'";

		/// <summary>
		/// STRUCTURE: TABLE_NAME, PATH1, PATH2 ...
		/// </summary>
		public const string FindItemsIdsByPath = "SELECT \"ITEMID\" FROM \"{0}_FILES\" WHERE \"LOCAL_FILE_PATH\" IN ('{1}')";

		/// <summary>
		/// STRUCTURE: TABLE_NAME, URL
		/// </summary>
		public const string FindItemIdByUrl = "SELECT \"ITEMID\" FROM \"{0}\" WHERE \"URL\"='{1}'";

		/// <summary>
		/// STRUCTURE: TABLE_NAME, FOLDER
		/// </summary>
		public const string SelectAllItemsInFolder = "SELECT * FROM \"{0}_FILES\" WHERE PARENT='{1}'";

		/// <summary>
		/// STRUCTURE: TABLE_NAME
		/// </summary>
		public const string CreateListFileTable = "CREATE TABLE IF NOT EXISTS \"{0}_FILES\" (\"ITEMID\" TEXT, \"URL\" TEXT NOT NULL, \"LOCAL_FILE_PATH\" TEXT, \"PARENT\" TEXT, \"FILE_SIZE\" TEXT,\"FILE_VERSION\" TEXT, \"LAST_MODIFIED\" TEXT, \"EDITED_FILE_PATH\" TEXT)";

		/// <summary>
		/// STRUCTURE: SET Status='Status', Progress='Progress', Token='Token', SYNC_STATUS='SyncStatus' WHERE URL='Url'
		/// </summary>
		public const string LocationStatusUpdate = "UPDATE OFFLINE_LOCATION SET {0} WHERE UPPER(URL)=UPPER(?)";

		/// <summary>
		/// STRUCTURE: URL, LIST_ID, LOCATION_TYPE
		/// </summary>
		public const string InsertOfflineLocation = "MERGE INTO OFFLINE_LOCATION (URL, LIST_ID, LOCATION_TYPE) KEY(URL) VALUES(?,?,?)";
		#region Create db

		/// <summary>
		/// Creates the tables of the offline database.
		/// </summary>
		public static readonly string[] OfflineDBCreation =
		{
			"CREATE TABLE IF NOT EXISTS OFFLINE_LOCATION (URL TEXT NOT NULL, LIST_ID TEXT NOT NULL, LOCATION_TYPE TEXT, LAST_SYNC_DATE DATE, STATUS TEXT, PROGRESS TEXT, TOKEN TEXT, SYNC_STATUS TEXT);",
			"CREATE TABLE IF NOT EXISTS LIST_VIEWS (LIST_ID TEXT NOT NULL, VIEW_ID TEXT NOT NULL, VIEW_DEFINITION TEXT);",
			"CREATE TABLE IF NOT EXISTS LIST_INFO (LIST_ID TEXT NOT NULL PRIMARY KEY, LIST_SCHEMA TEXT NOT NULL, URL TEXT NOT NULL, TOKEN TEXT, ACCOUNTID TEXT, LAST_SYNC TIMESTAMP);",
			"CREATE TABLE IF NOT EXISTS LIST_CONTENT_TYPES (LIST_ID TEXT NOT NULL, CONTENT_TYPE_ID TEXT NOT NULL, DEFINITION TEXT, NAME TEXT, DESCRIPTION TEXT, IS_DEFAULT BOOLEAN DEFAULT FALSE, VERSION TEXT DEFAULT -1);",
			"CREATE TABLE IF NOT EXISTS STORAGE_VERSION (LIST_VERSION INT NOT NULL);"
		};
		#endregion
	}
}
