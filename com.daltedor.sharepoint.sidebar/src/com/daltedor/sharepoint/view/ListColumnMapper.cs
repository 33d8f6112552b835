/*
 * Translates between list-view columns and the field definitions of a content library. A static
 * table, built once, maps built-in column names to library field names and then adds every
 * configured column under its own name when that name is not already present. transform resolves a
 * column to a field by the mapped name, then by display name, then by server field names. map goes
 * the other way: it turns a field back into a column name through the table and asks the
 * configured ListVisibleColumns for that column under the library's server type. Both directions
 * return null when there is no library.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using java.io;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
using System.Runtime.CompilerServices;
using Logger = java.util.logging.Logger;

namespace com.daltedor.sharepoint.view
{
    [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/sharepoint/view/ListColumn;Lcom/daltedor/contentlibrary/metadata/FieldDefinition;>;")]
    public class ListColumnMapper : java.lang.Object, Transformer
    {
        private static java.util.logging.Logger Log;
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        private static HashMap _mapping;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ContentLibrary _library;

        private static ikvm.@internal.CallerID callerID;

        static ListColumnMapper()
        {
            Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<ListColumnMapper>.Value.getName(), getCallerID());
            {
                _mapping = new HashMap();
                // Keys are column names and values are the library field names they stand for.
                _mapping.put("Type", ListVisibleColumns.TypeFieldName);
                _mapping.put("Name", ListVisibleColumns.NameFieldName);
                _mapping.put("Title", ListVisibleColumns.TitleFieldName);
                _mapping.put("FileSize", ListVisibleColumns.SizeFieldName);
                _mapping.put("Modified", ListVisibleColumns.ModifiedFieldName);
                _mapping.put("ModifiedBy", ListVisibleColumns.ModifiedByFieldName);
                _mapping.put("Created", ListVisibleColumns.CreatedFieldName);
                _mapping.put("CreatedBy", ListVisibleColumns.CreatedByFieldName);
                _mapping.put("Version", ListVisibleColumns.VersionFieldName);

                _mapping.put("CheckedOutTo", ListVisibleColumns.CheckedOutToFieldName);
                _mapping.put("CheckInComments", ListVisibleColumns.ChekinCommentFieldName);

                _mapping.put("ContentType", ListVisibleColumns.ContentTypeFieldName);
                _mapping.put("ModerationStatus", ListVisibleColumns.ApporvalStatusFieldName);
                _mapping.put("ModerationComments", ListVisibleColumns.ApproverCommentFieldName);
                _mapping.put("Rating", ListVisibleColumns.RatingFieldName);
                _mapping.put("Keywords", ListVisibleColumns.KeywordsFieldName);
                _mapping.put("Attachments", ListVisibleColumns.AttachmentsFieldName);


                ListColumn[] cols = ExtensionsHelper.getConfigurationProvider().getListVisibleColumns().getColumns();
                // Configured columns without a built-in entry map to themselves, so getFieldByName
                // can look them up by column name; existing built-in entries are never replaced.
                foreach (ListColumn col in cols)
                {
                    if (!_mapping.containsKey(col.getName()))
                    {
                        _mapping.put(col.getName(), col.getName());
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the class is initialized.
        /// </summary>
        internal static void ClassInit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListColumnMapper(ContentLibrary library)
        {
            this._library = library;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FieldDefinition getFieldByName(String name)
        {
            String fieldName = (String)_mapping.get(name);

            if (_library == null)
            {
                return null;
            }
            // Tries the mapped field name first, then falls back to the raw column name.
            FieldDefinition field = _library.getFieldDefinition(fieldName, false);
            field = (field != null)?field:_library.getFieldDefinition(name, false);
            // For "Keywords" only, a last pass compares internal names against the mapped name,
            // ignoring case.
            if (field == null && ("Keywords").Equals(name))
            {
                FieldDefinition[] fieldDefs = _library.getFieldsDefinition();
                foreach (FieldDefinition fieldDefinition in fieldDefs)
                {
                    if (java.lang.String.instancehelper_equalsIgnoreCase(fieldDefinition.getInternalName(), fieldName))
                    {
                        return fieldDefinition;
                    }
                }
            }
            return field;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String getReversedPredefinedField(FieldDefinition field)
        {
            // Runs two passes over the table: first by field.hasName, then by a case-insensitive
            // internal-name match, so a hasName hit on any entry beats an internal-name hit.
            // HashMap order is unspecified, so if several entries match, which name comes back is
            // not fixed. Returns null when neither pass matches.
            Iterator nameIterator = _mapping.keySet().iterator();
            while (nameIterator.hasNext())
            {
                String name = (String)nameIterator.next();
                if (field.hasName((String)_mapping.get(name)))
                {
                    return name;
                }
            }
            nameIterator = _mapping.keySet().iterator();
            while (nameIterator.hasNext())
            {
                String name = (String)nameIterator.next();
                if (java.lang.String.instancehelper_equalsIgnoreCase((String)_mapping.get(name), field.getInternalName()))
                {
                    return name;
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FieldDefinition transform(ListColumn col)
        {
            // A null library or a null field list gives null before any lookup is made.
            if ((_library == null) || (_library.getFieldsDefinition() == null))
            {
                return null;
            }
            FieldDefinition doc = getFieldByName(col.getName());
            if (doc != null)
            {
                return doc;
            }

            FieldDefinition[] fieldDefs = _library.getFieldsDefinition();
            int count = fieldDefs.Length;
            // Display-name pass: a case-insensitive match with non-empty authoring info is
            // returned at once; otherwise the first match is kept as a fallback. For example, with
            // two fields named "Status" where only the second has authoring info, the second one
            // is returned.
            for (int i = 0; i < count; ++i)
            {
                FieldDefinition fieldDef = fieldDefs[i];
                if (java.lang.String.instancehelper_equalsIgnoreCase(fieldDef.getDisplayName(), col.getDisplayName()))
                {
                    if (JTextUtil.notEmpty(fieldDef.getAuthoringInfo()))
                    {
                        return fieldDef;
                    }
                    if (doc == null)
                    {
                        doc = fieldDef;
                    }
                }
            }
            if (doc != null)
            {
                return doc;
            }

            // Last, each server name is trimmed, encoded with Utils.EncodeMetadataItem and looked
            // up with true as the second argument; the first hit wins. A null list gives an empty
            // loop and so null.
            String[] names = col.getServerNames(true);
            foreach (String name in names)
            {
                FieldDefinition fdef = _library.getFieldDefinition(Utils.EncodeMetadataItem(java.lang.String.instancehelper_trim(name)), true);
                if (fdef != null)
                {
                    return fdef;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ListColumn map(FieldDefinition key)
        {
            if (_library == null)
            {
                return null;
            }
            // The server type comes from the library property "library.FieldsServerType" and
            // selects which variant of the column is returned.
            String serverType = ((IPropertiesBase)_library).getString("library.FieldsServerType");

            // A field that matches a table entry is looked up by that column name; any other field
            // is passed to getColumn as the field definition itself.
            String predefKey = getReversedPredefinedField(key);

            ListVisibleColumns listVisibleColumns = ExtensionsHelper.getConfigurationProvider().getListVisibleColumns(); 
            if (JTextUtil.notEmpty(predefKey))
            {
                return listVisibleColumns.getColumn(predefKey, serverType);
            }
            return listVisibleColumns.getColumn(key, serverType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never), Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Synthetic), LineNumberTable(1)]
        public virtual object transform(object obj) => this.transform((ListColumn)obj);

        internal static ikvm.@internal.CallerID getCallerID()
        {
            // Created lazily on first use; the static constructor needs it to obtain the logger.
            if (callerID == null)
            {
                callerID = new ListColumnMapperCallerID();
            }
            return callerID;
        }

        private sealed class ListColumnMapperCallerID : ikvm.@internal.CallerID
        {
            internal ListColumnMapperCallerID()
            {
            }
        }
    }
}
