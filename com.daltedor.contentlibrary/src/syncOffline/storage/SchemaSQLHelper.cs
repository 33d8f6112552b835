/*
 * Turns a list's offline field schema into SQLite-style table definitions for local storage.
 * getSchemaFields is the core step: it maps each field to a quoted column declaration and adds a
 * second column for each query field. It then appends the extra bookkeeping columns from
 * getAdditionalSchemaColumnsDeclarations, and generateCreateListTableQuery joins the result into
 * one CREATE TABLE statement. A field's SQL type is looked up by its name first and then by its
 * field type. The SchemExt extensions provide the quoted-key dictionary insert and the array
 * concatenation that these steps depend on.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.utils;
using com.daltedor.configurations;
using Exception = System.Exception;
using string_StringEquals = com.daltedor.utils.CultureUtils;
namespace com.daltedor.contentlibrary.syncOffline.storage
{
    public class SchemaSQLHelper
    {
        /// <summary>
        /// Path of the library node, captured at construction; the $ItemPath extractor strips this
        /// prefix plus one separator character from each item path.
        /// </summary>
        private readonly String listPath;
        private readonly OfflineFieldsSchema listSchema;
        private readonly String tableName;

        public SchemaSQLHelper(ContentLibrary listDomainItem, OfflineFieldsSchema schema, String tableName)
        {
            this.listSchema = schema;
            this.tableName = tableName;
            // The library item must be a ContentNode, or this cast throws InvalidCastException.
            this.listPath = ((ContentNode) listDomainItem).getPath();
        }

        public String getTableName()
        {
            return tableName;
        }

        public OfflineFieldsSchema getListSchema()
        {
            return listSchema;
        }

        /// <summary>
        /// Builds the table of column types chosen by field name, which override type-based
        /// mapping. It runs once, when the static spKnownFieldTypes is initialised, so the
        /// ShowItemCounterFields setting is read only at that point.
        /// </summary>
        private static Dictionary<String, String> initKnownFieldTypes()
        {
            var res = new Dictionary<String, String>().push("ID", "int").push("FileSizeDisplay", "bigint");
            if (ViewConfiguration.ShowItemCounterFields.isTrue())
            {
                res.push("ItemChildCount", "int");
                res.push("FolderChildCount", "int");
            }
            return res;
        }

        private static readonly FieldTypeEnum[] mangledTypes = new[]
        {
            FieldTypeEnum.Lookup,
            FieldTypeEnum.File,
            FieldTypeEnum.PersonOrGroup,
            FieldTypeEnum.HyperlinkOrPicture,
            FieldTypeEnum.TaxonomyFieldType
        };

        private static String[] taxonomyTypes = new[] {"TaxonomyFieldType", "TaxonomyFieldTypeMulti"};

        /// <summary>
        /// Maps field types to SQL column types; a field type missing from this table gives a null
        /// SQL type.
        /// </summary>
        private static readonly Dictionary<FieldTypeEnum, String> schemaTypeToSQLType =
            new Dictionary<FieldTypeEnum, String>()
                .push(FieldTypeEnum.AllDayEvent, "Boolean")
                .push(FieldTypeEnum.Attachments, "TEXT")
                .push(FieldTypeEnum.Calculated, "TEXT")
                .push(FieldTypeEnum.Choice, "TEXT")
                .push(FieldTypeEnum.MultipleChoice, "TEXT")
                .push(FieldTypeEnum.Computed, "TEXT")
                .push(FieldTypeEnum.CrossProjectLink, "TEXT")
                .push(FieldTypeEnum.Currency, "DOUBLE")
                .push(FieldTypeEnum.Custom, "TEXT")
                .push(FieldTypeEnum.DateAndTime, "DateTime")
                .push(FieldTypeEnum.File, "TEXT")
                .push(FieldTypeEnum.HyperlinkOrPicture, "TEXT")
                .push(FieldTypeEnum.Lookup, "TEXT")
                .push(FieldTypeEnum.ModerationStatus, "TEXT")
                .push(FieldTypeEnum.MulitLineString, "TEXT")
                .push(FieldTypeEnum.Number, "DOUBLE")
                .push(FieldTypeEnum.PersonOrGroup, "TEXT")
                .push(FieldTypeEnum.Rating, "REAL")
                .push(FieldTypeEnum.RatingsNumber, "int")
                .push(FieldTypeEnum.Recurrence, "TEXT")
                .push(FieldTypeEnum.SingleString, "TEXT")
                .push(FieldTypeEnum.TaxonomyFieldType, "TEXT")
                .push(FieldTypeEnum.UnKnown, "TEXT")
                .push(FieldTypeEnum.WorkflowStatus, "TEXT")
                .push(FieldTypeEnum.YesNo, "Boolean");

        private static readonly Dictionary<String, String> spKnownFieldTypes = initKnownFieldTypes();

        /// <summary>
        /// An extra column that has no schema field behind it. A non-null extractor derives the
        /// column value from a ContentNode; the columns declared without one get no value from the
        /// node here.
        /// </summary>
        public class BoundColumn
        {
            public readonly String columnName;
            public readonly String columnType;
            public readonly Converter<ContentNode, String> extractValueMethod;


            public BoundColumn(String columnName, String columnType)
                : this(columnName, columnType, null)
            {
            }

            public BoundColumn(String columnName, String columnType, Converter<ContentNode, String> extractValueMethod)
            {
                this.columnName = columnName;
                this.columnType = columnType;
                this.extractValueMethod = extractValueMethod;
            }
        }

        public Dictionary<String, String> getSchemaFields(OfflineFieldsSchema fields)
        {
            var res = new Dictionary<String, String>();

            // Declared under the plain key "Etag", while setSQLField stores keys in quotes, so
            // nothing later in this method overwrites this entry.
            res["Etag"] = "Etag Text";

            foreach (var field in fields.getValues())
            {
                var fieldName = field.getName();
                // Only the field named ID becomes the primary key. Because name lookup wins, an ID
                // field of type Number is declared as "\"ID\" int PRIMARY KEY".
                var primaryKeyCondition = field.getName() == "ID" ? " PRIMARY KEY" : String.Empty;
                var sqlType = getSqlType(field);
                res.setSQLField(field.getName(), "\"{0}\" {1}{2}".format(fieldName, sqlType, primaryKeyCondition));
                // A query field adds a second column named by getQueryColumnName. A multi-valued
                // query field is stored as TEXT through SingleString; otherwise its single query
                // type picks the SQL type.
                if (field is VFQueryFieldDefinition)
                {
                    var queryField = field as VFQueryFieldDefinition;
                    var queryFieldSqlType = getSqlType(queryField.isMulti()
                                                           ? FieldTypeEnum.SingleString
                                                           : queryField.getSingleQueryType());
                    res.setSQLField(getQueryColumnName(queryField), "\"{0}\" {1}"
                                                                        .format(getQueryColumnName(queryField),
                                                                                queryFieldSqlType));
                }
            }


            // Additional columns are added last, keyed by quoted name, so one that shares a name
            // with a schema field replaces that field's declaration.
            foreach (var additionalColumn in getAdditionalSchemaColumnsDeclarations(fields))
            {
                res.setSQLField(additionalColumn.columnName, "\"{0}\" {1}"
                                                                 .format(additionalColumn.columnName,
                                                                         additionalColumn.columnType));
            }

            return res;
        }


        public String generateCreateListTableQuery()
        {
            // Each value in the dictionary is already a full column declaration, so joining them
            // with commas forms the column list.
            var schemaFields = getSchemaFields(getListSchema());
            return "CREATE TABLE IF NOT EXISTS \"{0}\" ({1})"
                .format(getTableName(), schemaFields.Values.join(", "));
        }

        public String generateDropTableQuery()
        {
            var schemaFields = getSchemaFields(getListSchema());
            return "DROP TABLE IF EXISTS \"{0}\""
                .format(getTableName());
        }

        public BoundColumn[] getAdditionalSchemaColumnsDeclarations()
        {
            return getAdditionalSchemaColumnsDeclarations(getListSchema());
        }

        /// <summary>
        /// Every table gets the view columns. Tables whose name contains "offline_changes" (a
        /// case-sensitive match) also get the sync-tracking columns. For other tables the sync
        /// array stays null, and concat returns the view columns alone.
        /// </summary>
        private BoundColumn[] getAdditionalSchemaColumnsDeclarations(OfflineFieldsSchema fields)
        {
            BoundColumn[] additionalOfflineChangesTableColumns = null;
            if (getTableName().IndexOf("offline_changes") >= 0)
            {
                additionalOfflineChangesTableColumns = new BoundColumn[]
                {
                    new BoundColumn("$sync_status", "TEXT"),
                    new BoundColumn("$sync_error_details", "TEXT"),
                    new BoundColumn("$changed_fields", "TEXT"),
                    new BoundColumn("$has_metadata_changes", "TEXT"),
                    new BoundColumn("$source", "TEXT"),
                };
            }
            // Example: with listPath "/sites/a/Docs" and item path "/sites/a/Docs/f/x.docx",
            // $ItemPath becomes "f/x.docx". $folder_path uses the parent node's URL relative to
            // its library.
            BoundColumn[] additionalOfflineViewColumns = new BoundColumn[]
            {
                new BoundColumn("$folder_path", "TEXT", item => getItemPathForQuery(item.getParent())),
                new BoundColumn("$ItemPath", "TEXT", sharepointItem =>
                {
                    var itemPath = sharepointItem.getPath();
                    return itemPath.Substring(listPath.Length + 1);
                }),
                new BoundColumn("$Type", "TEXT", Ext.getListItemType),
                new BoundColumn("Item$Url", "TEXT",
                    sharepointItem => WebHelpers.normalizeUrl(sharepointItem.getUrl(), false)),
                new BoundColumn("$status", "TEXT"),
                new BoundColumn("$last_updated", "TEXT"),
            };
            var additionalSchemaColumns = additionalOfflineViewColumns.concat(additionalOfflineChangesTableColumns);
            return additionalSchemaColumns;
        }

        /// <summary>
        /// Returns the node URL relative to its library URL, with single quotes doubled for use
        /// inside an SQL string literal. Example: library ".../Docs" and node ".../Docs/Bob's" give
        /// "Bob''s". A node at or outside the library URL gives an empty string. The prefix match
        /// ignores case.
        /// </summary>
        public static String getItemPathForQuery(ContentNode node)
        {
            var listPath = node.getLibrary().getUrl();
            var itemPath = node.getUrl();
            if (CultureUtils.StartsWithIgnoreCase(itemPath, listPath) && itemPath.Length > listPath.Length)
            {
                return itemPath.Substring(listPath.Length + 1).Replace("'", "''");
            }
            return String.Empty;
        }


        /// <summary>
        /// Query fields use the property-value name that PropertyUtils derives from the field name,
        /// which keeps their second column separate from the field's own column.
        /// </summary>
        public static String getQueryColumnName(FieldDefinition field)
        {
            if (field is VFQueryFieldDefinition)
                return PropertyUtils.getPropertyValueName(field.getName());

            return field.getName();
        }

        /// <summary>
        /// Removes every "$value" occurrence, so "Status$value" maps back to "Status".
        /// </summary>
        public static String getFieldNameFromColumnName(String columnName)
        {
            return columnName.Replace("$value", String.Empty);
        }

        /// <summary>
        /// Name-based types take precedence, so ID is always int, whatever its declared field type.
        /// </summary>
        private static String getSqlType(FieldDefinition field)
        {
            String type = null;

            if (spKnownFieldTypes.TryGetValue(field.getName(), out type))
                return type;

            return getSqlType(field.getFieldType());
        }

        private static String getSqlType(FieldTypeEnum fieldType)
        {
            String type = null;

            if (schemaTypeToSQLType.TryGetValue(fieldType, out type)) return type;
            return null;
        }

        public enum TableSuffix
        {
            NONE,
            _FILES,
            _CHANGES,
            _OFFLINE_CHANGES,
            _TEMP
        }
    }

    public static class SchemExt
    {
        public static void setSQLField(this Dictionary<String, String> schema, String name, String value)
        {
            // Stores the key as the quoted name, so a lookup must also quote the name; "Title" is
            // stored under "\"Title\"".
            schema["\"{0}\"".format(name)] = value;
        }

        public static int indexOf<T>(this T[] that, T val)
        {
            return System.Array.IndexOf(that, val);
        }

        /// <summary>
        /// Returns one input unchanged when the other is null or empty, and null when both are.
        /// Otherwise Array.Resize allocates a new array and assigns it to the local parameter, so
        /// the caller's first array keeps its length and contents.
        /// </summary>
        public static T[] concat<T>(this T[] that, T[] other)
        {
            if (that == null || that.Length == 0) return other;
            if (other == null || other.Length == 0) return that;
            var thatLen = that.Length;
            System.Array.Resize(ref that, that.Length + other.Length);
            other.CopyTo(that, thatLen);
            return that;
        }
    }
}
