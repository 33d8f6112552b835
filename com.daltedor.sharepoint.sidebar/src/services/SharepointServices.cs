/*
 * Provides static helpers for a document library: checking documents in and out, creating
 * documents from a template, downloading files and writing metadata values into items.
 * createDocument downloads the template to a temporary file, uploads it into the folder, and then
 * passes any content-type or title change to updateMetadataFields. updateMetadataFields checks the
 * item out when the library needs it and matches the requested values to the item's fields by
 * name. It then writes each value according to the field's type and submits the metadata.
 * Downloads go through DownloadFileJob, which streams the file in chunks and deletes the partial
 * file if the copy does not finish.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;

using System.Text;
using System.IO;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.common;
using Obvaro.SDK;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using System.Security.Cryptography.X509Certificates;
using com.daltedor.configurations;

using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.@internal;
using com.daltedor.sharepoint.sidebar.operations;
using java.util;
using java.util.logging;
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using Document = com.daltedor.contentlibrary.Document;

namespace com.daltedor.sharepoint.sidebar.services
{
    public class SharepointServices : Object
    {
        #region enum
        /// <summary>
        /// Enum-style class whose ordinal is the check-in type passed to the server. checkIn sends
        /// it as a decimal string, so MinorVersion sends "0", MajorVersion "1" and OverwriteVersion
        /// "2". Reordering the constants changes what is sent.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
        public sealed class CheckInAction : java.lang.Enum
        {
            internal static readonly CheckInAction minorVersion = new CheckInAction("MinorVersion", 0);
            internal static readonly CheckInAction majorVersion = new CheckInAction("MajorVersion", 1);
            internal static readonly CheckInAction overwriteVersion = new CheckInAction("OverwriteVersion", 2);
            /// <summary>
            /// Kept in ordinal order so that values() lists the constants the same way as their
            /// ordinals.
            /// </summary>
            private static readonly CheckInAction[] enumArray = new[] { minorVersion, majorVersion, overwriteVersion };

            private CheckInAction(String name, int ordinal) : base(name, ordinal)
            {
            }

            public static CheckInAction[] values()
            {
                // Returns a clone so that a caller who changes the returned array cannot change
                // the shared one.
                return (CheckInAction[])enumArray.Clone();
            }

            public static CheckInAction valueOf(String name)
            {
                // Looks the constant up by its declared name, for example "MajorVersion". The
                // lookup is case-sensitive.
                return (CheckInAction)java.lang.Enum.valueOf(ClassLiteral<CheckInAction>.Value, name);
            }

            public static CheckInAction MinorVersion { [HideFromJava] get => minorVersion; }
            public static CheckInAction MajorVersion { [HideFromJava] get => majorVersion; }
            public static CheckInAction OverwriteVersion { [HideFromJava] get => overwriteVersion; }
            // Names the compiled callers use for MinorVersion and OverwriteVersion.
            public static CheckInAction ipt { [HideFromJava] get => minorVersion; }
            public static CheckInAction ipv { [HideFromJava] get => overwriteVersion; }
            /// <summary>
            /// The Minor/Major/OverwriteCheckIn properties return the same three instances as the
            /// properties above, so comparing any two aliases by reference works.
            /// </summary>
            public static CheckInAction MinorCheckIn { [HideFromJava] get => minorVersion; }
            public static CheckInAction MajorCheckIn { [HideFromJava] get => majorVersion; }
            public static CheckInAction OverwriteCheckIn { [HideFromJava] get => overwriteVersion; }
        };
        #endregion
        /// <summary>
        /// The logger is named after the full class name. Most steps log at fine level, and
        /// failures log at severe or warning level.
        /// </summary>
        private static Logger Log = Logger.getLogger(ClassLiteral<SharepointServices>.Value.getName());

        /// <summary>
        /// updateManagedMetadata adds missing terms under this parent id.
        /// </summary>
        private const string RootTermId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// getUniqName returns this name.
        /// </summary>
        public const string UNIQ_NAME = "SharepointServices";

        // UpdateMetadataFields special names
        public const string CONTENTTYPE = "contenttype";
        public const string TITLE = "title";

        #region Document methods

        /// <summary>
        /// Finds new field definition for column. Value for placing into the column will be related to new definition. 
        /// </summary>
        /// <param name="library"></param>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        public static FieldDefinition getFieldDefinitionForColumn(ContentLibrary library, String[] columnNames)
        {
            // A null library yields null instead of throwing, just as when no definition matches.
            if(library == null) return null;
            FieldDefinition[] fieldsDefinition = library.getFieldsDefinition();
            // Returns the first definition, in the library's order, whose internal name or display
            // name equals any of the column names, ignoring case. With columns {"status"}, a field
            // named "Status" matches even if its display name differs.
            foreach (FieldDefinition field in fieldsDefinition)
            {
                if (JTextUtil.containsIgnoreCase(columnNames, field.getName()) || JTextUtil.containsIgnoreCase(columnNames, field.getDisplayName()))
                {
                    return field;
                }
            }
            return null;
        }


        /// <summary>
        /// Performs the check-in operation on the specified document, using the specified check-in type
        /// and check-in comment..
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="action"></param>
        /// <param name="comment"></param>
        /// <param name="returnRefreshedDoc">Should we return Document object created from checked in file (true), or we can return te same file reference (false)</param>
        /// <returns>Checked in document with refreshed version, or the same document if returnRefreshedDoc is false</returns>
        public static Document checkIn(Document doc, CheckInAction action, String comment, bool returnRefreshedDoc)
        {
            // The flag is turned into 0 or 1 here and tested again at the return. refreshedDoc ==
            // 0 means the caller asked for the same reference back.
            int refreshedDoc = returnRefreshedDoc ? 1 : 0;
            Log.fine(JTextUtil.format("Checking in {0} {1}", doc.getName(), action));

            //HACK LOGIC: used to fix bug that new file version is not shown in client (SP2010 specific)
            if (com.daltedor.configurations.UploadConfiguration.RefreshNewDocumentBeforeCheckIn.isTrue() && DocumentItem.hasNoVersion(doc))
            {
                // The refresh happens before the check-in only when both the configuration switch
                // is on and the document has no version yet. Otherwise the caller's reference is
                // checked in as it is.
                doc = (Document)doc.getRefreshedDocument();
            }

            // The action's ordinal travels as text. For example, OverwriteVersion is sent as "2".
            doc.checkInFile(comment, java.lang.Integer.toString(action.ordinal()));
            // When a refresh is requested, it happens after the check-in, so the returned object
            // reflects the new version.
            return (refreshedDoc == 0) ? doc : doc.getRefreshedDocument();
        }

        /// <summary>
        /// Performs the check-in operation on the specified document with an empty comment
        /// and returns the refreshed document.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="action"></param>
        /// <returns>Checked in document with refreshed version</returns>
        public static Document checkIn(Document doc, CheckInAction action)
        {
            // Uses an empty comment and always returns the refreshed document.
            return checkIn(doc, action, "", true);
        }
        
        /// <summary>
        /// Upload document to selected folder.
        /// </summary>
        /// <param name="current">Selected folder</param>
        /// <param name="ct">Document content type</param>
        /// <param name="templateUrl">Local document path</param>
        /// <param name="docName">Document name</param>
        /// <param name="overwrite">Overwrite existing document</param>
        /// <param name="monitor"></param>
        /// <returns></returns>
        public static Document createDocument(Folder current, ContentType ct, String templateUrl, String docName, bool overwrite, IProgressMonitor monitor)
        {
            // overwrite is turned into 0 or 1 here and back into a bool for CopyTemplateDocument.
            int overwrite2 = overwrite ? 1 : 0;
            String documentName = docName;
            // Copy the file to the content library.
            // First, copy the file from the file system, to the Temp dir of content library:
            String dest = null;
            // When templateUrl is null or empty, dest is null, and CopyTemplateDocument then
            // uploads an empty file instead of a copy.
            dest = downloadTemplate(current.getLibrary(), templateUrl);
            Document doc;
            try
            {
                // The final argument false is passed on as createNewName to uploadDocument. A
                // ContentLibraryException from the upload is rethrown as a
                // ServiceOperationFailedException carrying the same message.
                doc = CopyTemplateDocument(dest, current, documentName, ct, (overwrite2 != 0 ? true : false), false);
            }
            catch (ContentLibraryException e)
            {
                String message = java.lang.Throwable.instancehelper_getMessage(e);
                throw new ServiceOperationFailedException(message);
            }

            // if the document don't have any metadata we don't need to check it out
            if ((doc == null) || (doc.getMetadata() == null))
            {
                // A null upload result or a document without metadata is returned as it is, so no
                // check-out or check-in happens.
                return doc;
            }
            // docPre keeps the uploaded reference. If a later step replaces doc, for example after
            // a check-out, the two differ, and that difference is what triggers the final
            // check-in.
            Document docPre = doc;
            bool returnDoc = false;
            try
            {
                // This map collects only the values that differ. If it stays empty,
                // updateMetadataFields is never called and the document is not checked out.
                HashMap fields = new HashMap();
                // Update content type
                if (!(ct.getName().Equals(doc.getMetadata().getContentTypeName())))
                {
                    putField(fields, CONTENTTYPE, ct.getName());
                }
                

                // Update title
                string curTitle = JFileUtil.getFileNameWithoutExtension(docPre.getName());

                if (curTitle != null && !(curTitle.Equals(doc.getTitle())) && canSetTitle4Upload(doc.getName()))
                {
                    putField(fields, TITLE, curTitle);
                }

                

                //if documet metadata fields update is needed, first check out and update contype
                //we need to check out the document in order to update its metadata values
                if (!(fields.isEmpty()))
                {
                    try
                    {
                        // updateMetadataFields may check the document out and returns the
                        // refreshed node, which is why doc is reassigned here.
                        doc = (Document)updateMetadataFields(doc, fields);
                    }

                    catch (Exception e)
                    {
                        try
                        {
                            // On failure, the code tries to re-read the document so the finally
                            // block can see whether it changed. An error from that refresh is
                            // ignored so the original error is the one reported.
                            doc = docPre.getRefreshedDocument();
                        }
                        catch (Exception) { }
                        Log.log(Level.SEVERE, "UpdateDocContentType failed", e);
                        String errMessage = SideBarMessages.CannotUpdateContentType + docName;
                        Exception cause = e;
                        throw new ServiceOperationFailedException(errMessage, cause);
                    }
                    }

                // returnDoc is set only on the success path. The finally block below therefore
                // runs its check-in only when an exception is leaving the method.
                returnDoc = true;
            }
            
            finally
            {
                if (!(returnDoc))
                {
                    try
                    {
                        // On the failure path, a document that was replaced, which means it was
                        // checked out, is checked in again with OverwriteVersion. Any error from
                        // that is swallowed so the original exception still propagates.
                        if (!ReferenceEquals(docPre, doc) && CheckInOperation.canCheckin(doc))
                        {
                            doc = SharepointServices.checkIn(doc, CheckInAction.OverwriteVersion);
                        }
                    }
                    catch (Exception localException1) { }
                    }
            }
            try
            {
                // On the success path, a document that was replaced is checked in with
                // OverwriteVersion, and the refreshed result is returned. Errors here are ignored,
                // and doc keeps its last value.
                if (docPre != doc && CheckInOperation.canCheckin(doc)) doc = SharepointServices.checkIn(doc, CheckInAction.OverwriteVersion);
            }
            catch (Exception localException2) { }

            return doc;
        }

        /// <summary>
        /// Generic method for all file downloads that get called
        /// when user clicks the Download/Download list buttons at Navigation bar.
        /// </summary>
        /// <param name="library"></param>
        /// <param name="downloadUrl"></param>
        /// <param name="targetPath">Absolute path to the target directory for the download.</param>
        /// <param name="itemSize">Size of the downloaded item, or -1 when unknown.</param>
        /// <param name="monitor"></param>
        public static String downloadFile(ContentLibrary library, String downloadUrl, String targetPath, long itemSize, IProgressMonitor monitor)
        {
            // The transfer runs as a child job of the given monitor, through DownloadFileJob.
            // targetPath is returned exactly as given.
            JUIUtil.execChildJob(monitor, new DownloadFileJob(library, downloadUrl, targetPath, itemSize));
            return targetPath;
        }

        /// <summary>
        /// Updates the fields supplied in <c>fields</c> with the file type
        /// <c>node</c>.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fields">
        ///            Fields names listed here, with their new field value.
        ///            A list of names can be obtained by calling:
        ///            <ul>
        ///            <li> ContentNode.getContentType().getName(); -
        ///            for the content type</li> <li> ContentNode.getMetaData().getFields()
        ///            for the node metadata fields list</li>
        ///            </ul>
        /// </param>
        /// <returns>The refreshed doc for the given node.</returns>
        public static ContentNode updateMetadataFields(ContentNode item, Map fields)
        {
            // Checkout item, if needed
            Object doc = item;
            // Entries whose value is null or empty are removed from the caller's map before
            // anything else. A map of only empty values returns the item unchanged, and the item
            // is not checked out.
            filterEmptyFieldValues(item, fields);

            if (fields.size() == 0)
            {
                return item;
            }
            // Only Document items can be checked out. Other nodes are used as they are.
            doc = checkOutIfNeeded((ContentNode)doc);
            // Create fields and add them in a HashMap for quick reference
            CaseInsensitiveHashMap itemFields = new CaseInsensitiveHashMap(((ContentNode)(doc)).getLibrary().getFieldsDefinition(true).Length * 2);
            MetadataItem metadata = ((ContentNode)(doc)).getMetadata();

            // The content-type field is registered first so that the CONTENTTYPE key can be
            // resolved even though it is not among the regular fields.
            itemFields.put(CONTENTTYPE, metadata.getField(CONTENTTYPE));

            // Process content type
            if (fields.containsKey(CONTENTTYPE))
            {
                // Content type is applied before the other fields, then removed from the caller's
                // map so the loop below does not apply it again.
                updateMetadataField(itemFields, (MetaDataValue)fields.get(CONTENTTYPE), CONTENTTYPE);
                fields.remove(CONTENTTYPE);
            }

            // Create dictionary of fields==> expand field names to: logical name, display name
            Field[] items;
            int items2 = (items = metadata.getFields()).Length;
            for (int defId = 0; defId < items2; defId++)
            {
                Field field = items[defId];
                FieldDefinition defTemp = field.getDefinition();
                // Both names point to the same Field. If a display name equals another field's
                // internal name, the later put wins.
                itemFields.put(defTemp.getName(), field);
                itemFields.put(defTemp.getDisplayName(), field);
            }

            // Entries are applied in ascending Priority order, so a value with a higher priority
            // is written later.
            List sortedInternalNames = sortFieldsByPriority(fields);
            Iterator metaField_iterator = sortedInternalNames.iterator();
            while (metaField_iterator.hasNext())
            {
                Map.Entry metaField = (Map.Entry) metaField_iterator.next();
                // Internal values carry a whole Field and are copied by type through
                // setFieldValue. All other values are text that updateMetadataField parses.
                if (metaField.getValue() is GroupByDropAction.InternalMetadataValue)
                {
                    updateInternal((ContentNode) doc, (String) metaField.getKey(), ((GroupByDropAction.InternalMetadataValue) (metaField.getValue())));
                }
                else
                {
                    updateMetadataField(itemFields, (MetaDataValue) (metaField.getValue()), (String) (metaField.getKey()));
                }
            }
            try
            {
                JContentLibraryUtils.throwsContentLibraryException();
                // The item is refreshed only when submit reports true and the item is a Document.
                // refreshDoc carries over any values the server did not take.
                if (metadata.submit() && ((ContentNode) doc) is Document)
                    doc = refreshDoc((Document) ((ContentNode) doc));
            }
            catch (ContentLibraryException e)
            {
                // A server validation error is swallowed, so the method goes on and returns the
                // node. Any other library error is rethrown.
                if (e.getErrorCode() != ContentLibraryError.ServerValidationError)
                    Utils.rethrow(e);
            }

            // The check is only a diagnostic: fields that stayed empty are logged as warnings, and
            // nothing is thrown.
            checkUpdatedFields((ContentNode) doc, fields);
            return (ContentNode) (doc);
        }

        /// <summary>
        /// Downloads the document (referenced by the document) to the download location specified
        /// in the configuration file.
        /// If the targetUri is not a document. the method does nothing.
        ///
        /// </summary>
        /// <param name="item"></param>
        /// <param name="downloadUrl">Url to the document reference</param>
        /// <param name="targetPath">temp directory.</param>
        /// <param name="monitor"></param>
        /// <returns>Path to the downloaded document</returns>
        public static String downloadDocument(IDownloadableItem item, String downloadUrl, String targetPath, IProgressMonitor monitor)
        {
            // Delegates to the download manager of the resource provider for the item's owner.
            return ResourceProvider.instance(item.getOwner()).getDownloadManager().downloadDocument(item, downloadUrl, targetPath, monitor);
        }

        /// <summary>
        /// By content types and columns names in the target, will find appropriate field definition.
        /// It can be used to find suitable group destination.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="columnNames"></param>
        /// <returns></returns>
        public static FieldDefinition getFieldDefinitionForColumn(ViewItem target, String[] columnNames)
        {
            // find field definition in folder where column name is same as parameter
            return getFieldDefinitionForColumn(target.getLibrary(), columnNames);
        }

        #endregion Document methods

        /// <summary>
        /// Returns the file name part of a local path or url.
        /// </summary>
        private static String getFileName(String fullUrl)
        {
            // A null input is returned as null.
            if (fullUrl == null)
            {
                return fullUrl;
            }
            // The backslash is tried first. If there is none, LastIndexOf returns -1, the
            // substring is the whole string, and the lengths match, so the slash is tried next.
            // For example, "C:\tmp\a.docx" gives "a.docx" and "lib/sub/b.docx" gives "b.docx".
            String fileName = fullUrl.Substring(fullUrl.LastIndexOf('\\') + 1);
            if (fileName.Length == fullUrl.Length)
            {
                fileName = fullUrl.Substring(fullUrl.LastIndexOf('/') + 1);
            }
            return fileName;
        }

        /// <summary>
        /// Downloads the template document into a temporary file.
        /// </summary>
        /// <param name="library"></param>
        /// <param name="docTemplateUrl"></param>
        /// <returns>Path to the temporary file, or null if no template was given.</returns>
        public static String downloadTemplate(ContentLibrary library, String docTemplateUrl)
        {
            // The library path is logged, so library must not be null even when the template url
            // is empty.
            LogUtils.LogMethodInfo(Log, "downloadTemplate", new object[] { docTemplateUrl, library.getPath() });
            if (JTextUtil.IsNullOrEmpty(docTemplateUrl))
            {
                return null;
            }
            // The temp file name is derived from the template url. A size of -1 marks the length
            // as unknown, and the null monitor means no parent progress.
            return downloadFile(library, docTemplateUrl, JFileUtil.getTempFileName(docTemplateUrl), -1L, null);
        }

        private static Document CopyTemplateDocument(String templateDocument, Folder current, String docName, ContentType ct, bool overwrite, bool createNewName)
        {
            LogUtils.LogMethodInfo(Log, "CopyTemplateDocument", new object[] { current.getPath() + "/" + docName });
            // An empty template path uploads an empty content provider, which creates a blank
            // document with the given name.
            DnDFileProvider fileProvider = !JTextUtil.IsNullOrEmpty(templateDocument)
                ? DnDFileProvider.createFromFile(templateDocument, docName, "", true)
                : DnDFileProvider.empty();
            return current.getLibrary().uploadDocument(current, docName, ct, fileProvider.open(), createNewName);
        }

        public static void putField(Map fields, String key, String value)
        {
            // Wraps the plain text in a MetaDataValue without destination names, so
            // updateMetadataField later writes it to the field whose name matches key.
            fields.put(key, new MetaDataValue(value));
        }

        public static bool canSetTitle4Upload(String docName)
        {
            // Returns false when the document name matches an extension in the configured exclude
            // list, so titles are not set for those file types.
            return !Utils.matchFileExt(com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration.getUploadConfiguration().getSetTitleOnUploadExcludeList(), docName);
        }

        private static void filterEmptyFieldValues(ContentNode item, Map fields)
        {
            // The keys are copied into an array first so that entries can be removed from the map
            // while looping.
            String[] keys = (String[])fields.keySet().toArray(new String[fields.size()]);
            foreach (String key in keys)
            {
                // Every value is assumed to be a MetaDataValue. A value of another type fails the
                // cast.
                if (JTextUtil.IsNullOrEmpty(((MetaDataValue)fields.get(key)).Value))
                {
                    fields.remove(key);
                }
            }
        }

        private static ContentNode checkOutIfNeeded(ContentNode item)
        {
            if (item is Document)
            {
                Log.fine("Updating metadata of " + item.getName());
                // Passes the node to the Document overload, which decides from the library and
                // document settings whether a check-out is needed.
                return checkOutIfNeeded((Document)item);
            }
            return item;
        }

        /// <summary>
        /// Update field according to name and presence with supplied value, if the name match several fields - all are updated.
        /// </summary>
        /// <param name="itemFields">Map of field definitions to field values(MetaData)</param>
        /// <param name="fieldValue">Field value as recived from the request</param>
        /// <param name="origKeyName">Name of field used when the value has no destination field names</param>
        private static void updateMetadataField(Map itemFields, MetaDataValue fieldValue, String origKeyName)
        {
            // When the value names no destination fields, the key it was stored under is used as
            // the only field name.
            String[] destinationNames = fieldValue.DestinationFieldNames;
            if (destinationNames == null || destinationNames.Length == 0)
            {
                destinationNames = new String[] { origKeyName };
            }
            foreach (String destinationName in destinationNames)
            {
                // Names not found in itemFields are skipped silently. Read-only fields are skipped
                // without an error.
                Field field = (Field)itemFields.get(destinationName);
                if (field != null)
                {
                    if (field.getDefinition().isReadOnly())
                    {
                        continue;
                    }
                    // Only a MultiLineMetaDataValue turns on the multi-line handling of text
                    // fields.
                    updateMetadataField(field, fieldValue, fieldValue is MultiLineMetaDataValue);
                }
            }
        }

        private static List sortFieldsByPriority(Map fields)
        {
            // Copies the map into a HashMap first, so the sort works on a fresh list of entries
            // without touching the caller's map.
            Map realMap = convertToRealMap(fields);
            ArrayList entries = new ArrayList(realMap.entrySet());
            // Collections.sort is stable, so entries with equal Priority keep the iteration order
            // of the HashMap.
            Collections.sort(entries, new FieldPriorityComparator());
            return entries;
        }

        private static void updateInternal(ContentNode item, String key, GroupByDropAction.InternalMetadataValue value)
        {
            // The key is not needed, because the target field is found from the internal field's
            // own definition name.
            setFieldValue(item, value.getInternalValue());
        }

        public static Document refreshDoc(Document doc)
        {
            // The refreshed document gets any values from the old metadata that were set but not
            // yet submitted, so local edits survive the reload. Null metadata skips that step.
            Document refreshedDoc = doc.getRefreshedDocument();
            if (doc.getMetadata() != null)
            {
                refreshedDoc.getMetadata().uploadUnsubmittedValuesFrom(doc.getMetadata());
            }
            return refreshedDoc;
        }

        /// <summary>
        /// Logs a warning for every requested field value that did not end up in the item.
        /// </summary>
        private static void checkUpdatedFields(ContentNode item, Map newFields)
        {
            MetadataItem metadata = item.getMetadata();
            foreach (Field field in metadata.getFields())
            {
                FieldDefinition definition = field.getDefinition();
                String name = definition.getName();
                String displayName = definition.getDisplayName();
                String newValue = null;
                // The internal name takes precedence over the display name when both keys are
                // present.
                if (newFields.containsKey(name))
                {
                    newValue = ((MetaDataValue)newFields.get(name)).Value;
                }
                else if (newFields.containsKey(displayName))
                {
                    newValue = ((MetaDataValue)newFields.get(displayName)).Value;
                }
                // Only non-empty requested values are checked. A field that still has no value
                // after submitting is reported with a warning.
                if (JTextUtil.notEmpty(newValue))
                {
                    FieldValue value = field.getValue();
                    if (!value.hasValue())
                    {
                        String message = JTextUtil.format("The field \"{0}\" was not updated to the value \"{1}\"", new object[] { displayName, newValue });
                        Log.warning(message);
                    }
                }
            }
        }

        private static Map convertToRealMap(Map fields)
        {
            HashMap result = new HashMap();
            Iterator keys = fields.keySet().iterator();
            while (keys.hasNext())
            {
                String key = (String)keys.next();
                // Each value is cast to MetaDataValue while being copied, so a value of another
                // type fails here before sorting.
                result.put(key, (MetaDataValue)fields.get(key));
            }
            return result;
        }

        /// <summary>
        /// Copies the value of the given field into the field with the same name of the item.
        /// </summary>
        public static void setFieldValue(ContentNode item, Field field)
        {
            // The target is looked up by the source field's internal name. When it is missing, the
            // item is left unchanged.
            Field targetField = item.getMetadata().getField(field.getDefinition().getName(), true);
            if (targetField == null)
            {
                return;
            }
            FieldValue targetValue = targetField.getValue();
            FieldValue sourceValue = field.getValue();
            // The branches are tested in order and the first match wins. The source value is cast
            // to the target's type, so a source of a different type throws InvalidCastException.
            // Target types with no branch are left unchanged.
            if (targetValue is ChoiceValue)
            {
                ChoiceValue choiceTarget = (ChoiceValue)targetValue;
                ChoiceValue choiceSource = (ChoiceValue)sourceValue;
                choiceTarget.setValue((object[])choiceSource.getComparableValues());
            }
            else if (targetValue is CustomTaxonomyValue)
            {
                CustomTaxonomyValue customTarget = (CustomTaxonomyValue)targetValue;
                CustomTaxonomyValue customSource = (CustomTaxonomyValue)sourceValue;
                ((TaxonomyValue)customTarget).setValue(((TaxonomyValue)customSource).getValue());
            }
            else if (targetValue is DateTimeValue)
            {
                DateTimeValue dateTarget = (DateTimeValue)targetValue;
                DateTimeValue dateSource = (DateTimeValue)sourceValue;
                dateTarget.setValue((object)dateSource.getValue());
                // An empty source date clears the target, so the copy never leaves an old date in
                // place.
                if (dateSource.hasValue())
                {
                    dateTarget.setValue((object)dateSource.getValue());
                }
                else
                {
                    dateTarget.clearValue();
                }
            }
            else if (targetValue is StringValue)
            {
                StringValue stringTarget = (StringValue)targetValue;
                StringValue stringSource = (StringValue)sourceValue;
                stringTarget.setValue(stringSource.getValue());
            }
            else if (targetValue is LookupValue)
            {
                LookupValue lookupTarget = (LookupValue)targetValue;
                LookupValue lookupSource = (LookupValue)sourceValue;
                ((ChoiceValue)lookupTarget).setValue((object[])((ChoiceValue)lookupSource).getValue());
            }
            else if (targetValue is NumberValue)
            {
                NumberValue numberTarget = (NumberValue)targetValue;
                NumberValue numberSource = (NumberValue)sourceValue;
                // An empty source number clears the target instead of copying a missing value.
                if (numberSource.hasValue())
                {
                    numberTarget.setValue(numberSource.getValue());
                }
                else
                {
                    numberTarget.clearValue();
                }
            }
            else if (targetValue is PersonOrGroupValue)
            {
                PersonOrGroupValue personTarget = (PersonOrGroupValue)targetValue;
                PersonOrGroupValue personSource = (PersonOrGroupValue)sourceValue;
                personTarget.setValue(personSource.getPrincipals());
            }
            else if (targetValue is TaxonomyValue)
            {
                TaxonomyValue taxonomyTarget = (TaxonomyValue)targetValue;
                TaxonomyValue taxonomySource = (TaxonomyValue)sourceValue;
                taxonomyTarget.setValue(taxonomySource.getValue());
            }
            else if (targetValue is URLValue)
            {
                URLValue urlTarget = (URLValue)targetValue;
                URLValue urlSource = (URLValue)sourceValue;
                ((StringValue)urlTarget).setValue(((StringValue)urlSource).getValue());
            }
        }

        /// <summary>
        /// Sets the supplied value into the field according to the field type.
        /// </summary>
        private static void updateMetadataField(Field f, MetaDataValue metadataValue, bool isMulti)
        {
            // A null value is treated as an empty string in every branch below.
            String value = metadataValue.Value;
            try
            {
                if (value == null)
                {
                    value = "";
                }
                // Required fields are never cleared: an empty value for a required field returns
                // without changes.
                if (f.getDefinition().isRequired() && JTextUtil.IsNullOrEmpty(value))
                {
                    return;
                }
                if (f.getValue() is DateTimeValue)
                {
                    DateTimeValue dateValue = (DateTimeValue)f.getValue();
                    try
                    {
                        // An empty value clears the date. A value that cannot be parsed is logged,
                        // and the field keeps its old value.
                        if (JTextUtil.IsNullOrEmpty(value))
                        {
                            dateValue.clearValue();
                        }
                        else
                        {
                            dateValue.setValue(DateTimeConverter.parseDate(value));
                        }
                    }
                    catch (Exception)
                    {
                        Log.severe("SharePointServicesImpl.uploadFile - Could not parse date " + value);
                    }
                }
                else if (f.getValue() is ChoiceValue)
                {
                    String[] choices;
                    // Only checkbox-format choice fields split on ";", so "A;B" becomes ["A","B"].
                    // Any other format stores the whole text, including an empty one, as a single
                    // choice.
                    if (((ChoiceFieldDefinition)f.getDefinition()).getFormat() == ChoiceFormat.Checkbox && JTextUtil.notEmpty(value))
                    {
                        choices = java.lang.String.instancehelper_split(value, ";");
                    }
                    else
                    {
                        choices = new String[] { value };
                    }
                    ((ChoiceValue)f.getValue()).setValue((object[])choices);
                }
                else if (f.getValue() is StringValue)
                {
                    String text = value;
                    if (f.getDefinition() is SingleLineFieldDefinition)
                    {
                        int maxLength = ((SingleLineFieldDefinition)f.getDefinition()).getMaxLength();
                        // A positive maximum length cuts the text to that length. When that branch
                        // does not apply, text longer than 255 is cut to 255. For example, with a
                        // maximum of 0, a 300-character value keeps its first 255 characters.
                        if (maxLength > 0 && text.Length > maxLength)
                        {
                            text = text.Substring(0, maxLength);
                        }
                        else if (text.Length > 255)
                        {
                            text = text.Substring(0, 255);
                        }
                    }
                    else if (f.getDefinition() is MultiLineFieldDefinition && isMulti)
                    {
                        // Rich-text fields are HTML-encoded first, and both kinds of multi-line
                        // field then go through getMultilineEmailFieldValue.
                        if (((MultiLineFieldDefinition)f.getDefinition()).isRichText())
                        {
                            text = Utils.HtmlEncode(text);
                        }
                        text = JTextUtil.getMultilineEmailFieldValue(text);
                    }
                    ((StringValue)f.getValue()).setValue(removeNonVisibleCharacters(text));
                }
                else if (f.getValue() is NumberValue)
                {
                    try
                    {
                        NumberValue numberValue = (NumberValue)f.getValue();
                        // An empty value clears the number. A parse failure is logged, and the old
                        // number stays.
                        if (JTextUtil.IsNullOrEmpty(value))
                        {
                            numberValue.clearValue();
                        }
                        else
                        {
                            numberValue.setValue(Utils.parseDouble(value));
                        }
                    }
                    catch (Exception)
                    {
                        Log.severe("SharePointServicesImpl.uploadFile - Could not parse date " + value);
                    }
                }
                else if (f.getValue() is PersonOrGroupValue)
                {
                    PersonOrGroupValue personValue = (PersonOrGroupValue)f.getValue();
                    // A user is set only when the search returns exactly one user whose email
                    // equals the value, ignoring case. Any other result leaves the field
                    // unchanged.
                    UserInfo[] users = personValue.search(value);
                    if (users.Length == 1 && users[0].getEmail().Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        personValue.setValue(users);
                    }
                }
                else if (f.getValue() is TaxonomyValue)
                {
                    TaxonomyValue taxonomyValue = (TaxonomyValue)f.getValue();
                    if (f.getDefinition() is TaxonomyFieldDefinition)
                    {
                        TaxonomyFieldDefinition taxonomyDefinition = (TaxonomyFieldDefinition)f.getDefinition();
                        // A multi-valued taxonomy field splits non-empty text on ";". Otherwise
                        // the whole text, even an empty one, is one term label.
                        String[] terms = (!JTextUtil.IsNullOrEmpty(value) && ((ITermsProvider)taxonomyDefinition).isMulti())
                            ? java.lang.String.instancehelper_split(value, ";")
                            : new String[] { value };
                        updateManagedMetadata(terms, taxonomyValue, metadataValue, taxonomyDefinition);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in this method is logged with the field's internal name and not
                // rethrown, so one bad field does not stop the others.
                Log.log(Level.SEVERE, "SharePointServicesImpl.uploadFile - Could not update metadata field " + f.getDefinition().getName(), e);
            }
        }

        /// <summary>
        /// Replaces control characters, except line breaks and tabs, with spaces.
        /// </summary>
        private static String removeNonVisibleCharacters(String s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch < ' ' && ch != '\r' && ch != '\n' && ch != '\t')
                {
                    result.Append(' ');
                }
                else
                {
                    result.Append(ch);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Sets the terms matching the given values, adding missing terms when the value allows it.
        /// </summary>
        public static void updateManagedMetadata(String[] fieldValues, TaxonomyValue managedValue, MetaDataValue metadataValue, TaxonomyFieldDefinition taxonomyDefinition)
        {
            ArrayList terms = new ArrayList();
            foreach (String fieldValue in fieldValues)
            {
                // Each label is looked up on its own. Only the first term found is kept, so a
                // label that matches several terms contributes one term.
                ITerm[] found = ((ITermsProvider)taxonomyDefinition).getTerms(fieldValue, 0, true);
                // A missing term is created only when the value is a ManagedMetadataValue whose
                // addValueIfNotExist returns true. A failure to add is logged, and that label is
                // dropped.
                if (!JColl.hasElements(found) && metadataValue is ManagedMetadataValue && ((ManagedMetadataValue)metadataValue).addValueIfNotExist())
                {
                    try
                    {
                        JContentLibraryUtils.throwsSharePointException();
                        found = taxonomyDefinition.addTerms(RootTermId, fieldValue);
                    }
                    catch (SharePointException e)
                    {
                        Log.log(Level.SEVERE, "addTerms failed", e);
                    }
                }
                if (JColl.hasElements(found))
                {
                    terms.add(found[0]);
                }
            }
            // The field's terms are replaced by the collected list. If no label resolved, the list
            // is empty.
            managedValue.setValue((ITerm[])terms.toArray(new ITerm[0]));
        }

        private static Document checkOutIfNeeded(Document doc)
        {
            // No check-out is done when the document has an owner, when the document sets
            // document.NoCheckInOut, when the library needs neither check-out nor versioning, or
            // when the document carries a compliance label.
            if (JTextUtil.notEmpty(doc.getOwner())
                || ((IPropertiesBase)doc).isTrue("document.NoCheckInOut")
                || (JTextUtil.isFalse(doc.getLibrary(), "library.schema.RequireCheckout") && JTextUtil.isFalse(doc.getLibrary(), "library.schema.EnableVersioning"))
                || hasComplianceLabel(doc))
            {
                return doc;
            }
            Log.fine("Check out was needed for " + doc.getName());
            try
            {
                JContentLibraryUtils.throwsContentLibraryException();
                // After the check-out, the document is re-read through refreshDoc so the caller
                // works on the checked-out copy. Any library error becomes a
                // ServiceOperationFailedException with the check-out message.
                doc.checkOutFile(false);
                return refreshDoc(doc);
            }
            catch (ContentLibraryException e)
            {
                throw new ServiceOperationFailedException(SideBarMessages.FailedToCheckOut, e);
            }
        }

        private static bool hasComplianceLabel(Document doc)
        {
            if (doc.getMetadata() == null)
            {
                return false;
            }
            // Missing metadata counts as no label. A label field that exists but has no value also
            // counts as no label.
            FieldValue label = doc.getMetadata().getFieldValue("_ComplianceTag", true);
            return label != null && label.hasValue();
        }

        private static void internalDownloadFile(ContentLibrary library, String downloadUrl, String targetPath, long itemSize, IProgressMonitor monitor)
        {
            // The progress text shows only the file name of the target path.
            String message = JTextUtil.escapeFormat(SideBarMessages.DownloadingDocument, new object[] { getFileName(targetPath) });
            // The target file is created before the source stream is opened. If opening the source
            // fails, the file is closed and removed, and the error is rethrown.
            java.io.FileOutputStream output = new java.io.FileOutputStream(targetPath);
            ContentInputStream input;
            try
            {
                input = library.getDownloadStream(downloadUrl);
            }
            catch (Exception)
            {
                output.close();
                JFileUtil.try2RemoveFile(targetPath);
                throw;
            }
            bool completed = false;
            try
            {
                // A size of -1 means the length is unknown, so the progress stream is built
                // without a total.
                if (itemSize == -1L)
                {
                    input = new ProgressiveInputStream(input, monitor, message);
                }
                else
                {
                    input = new ProgressiveInputStream(input, itemSize, monitor, message);
                }
                byte[] buffer = new byte[4096];
                int read;
                // The file is copied in 4096-byte chunks until read returns 0 or a negative
                // number.
                while ((read = input.read(buffer, 0, buffer.Length)) > 0)
                {
                    output.write(buffer, 0, read);
                }
                completed = true;
            }
            finally
            {
                input.close();
                output.close();
                // completed is set only after the last chunk is written, so any exception during
                // the copy deletes the partial file after both streams are closed.
                if (!completed)
                {
                    // we didn't finish downloading - remove the data
                    JFileUtil.try2RemoveFile(targetPath);
                }
            }
        }

        /// <summary>
        /// Puts internal (file type related) field to the map of fields to be filled. 
        /// Field will be filled as internal property of the file type.
        /// </summary>
        /// <param name="fields">Map of field to be filled in file.</param>
        /// <param name="key">Key associated with internal field.</param>
        /// <param name="value">Field that should be filled in file. </param>
        public static void putInternalField(Map fields, String key, Field value)
        {
            // Wrapping the Field marks the entry as internal, so updateMetadataFields copies it by
            // type through setFieldValue instead of parsing text.
            fields.put(key, new GroupByDropAction.InternalMetadataValue(value));
        }

        #region helper functions for upladling files

        private static String titleFromDocName(String name)
        {
            // Only text after a dot past the first character is removed, so "a.b.docx" becomes
            // "a.b" and ".profile" stays ".profile".
            if (name.LastIndexOf('.') > 0)
            {
                name = name.Substring(0, name.LastIndexOf('.'));
            }
            return name;
        }

        #endregion

        private static ProgressMonitorAdapter GetNullProgressMonitor()
        {
            // The adapter is built around a null monitor.
            return (new ProgressMonitorAdapter((IProgressMonitor) null));
        }

        public virtual String getUniqName()
        {
            return UNIQ_NAME;
        }

        public static String sendToRecordCenter(ViewItem item)
        {
            ContentLibrary library = item.getContentNode().getLibrary();
            // The node is cast to Document, so a view item whose node is not a Document throws
            // InvalidCastException.
            return library.sendToRecordCenter((Document) item.getContentNode());
        }

        /// <summary>
        /// Job that holds the download arguments until run is called. It reports progress to its
        /// own monitor, not to the one given to downloadFile.
        /// </summary>
        private class DownloadFileJob : SecondJob
        {
            private readonly ContentLibrary library;
            private readonly String downloadUrl;
            private readonly String targetPath;
            private readonly long itemSize;

            internal DownloadFileJob(ContentLibrary library, String downloadUrl, String targetPath, long itemSize)
            {
                this.library = library;
                this.downloadUrl = downloadUrl;
                this.targetPath = targetPath;
                this.itemSize = itemSize;
            }

            protected internal override void run()
            {
                internalDownloadFile(library, downloadUrl, targetPath, itemSize, getMonitor());
            }
        }

        private class FieldPriorityComparator : Object, java.util.Comparator
        {
            /// <summary>
            /// Orders entries by ascending Priority. Equal priorities compare as 0, and every value
            /// must be a MetaDataValue.
            /// </summary>
            public virtual int compare(Map.Entry o1, Map.Entry o2)
            {
                if (((MetaDataValue)o1.getValue()).Priority > ((MetaDataValue)o2.getValue()).Priority)
                {
                    return 1;
                }
                if (((MetaDataValue)o1.getValue()).Priority < ((MetaDataValue)o2.getValue()).Priority)
                {
                    return -1;
                }
                return 0;
            }

            public virtual int compare(object o1, object o2)
            {
                return compare((Map.Entry)o1, (Map.Entry)o2);
            }

            /// <summary>
            /// The default Comparator methods below forward to the library's shared default
            /// implementations with this comparator as the base.
            /// </summary>
            public virtual java.util.Comparator thenComparing(java.util.Comparator other)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
            }

            public virtual java.util.Comparator reversed()
            {
                return java.util.Comparator.__DefaultMethods.reversed(this);
            }

            public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
            }

            public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
            {
                return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
            }

            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
            }

            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
            }

            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
            {
                return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
            }

            bool java.util.Comparator.equals(object obj)
            {
                // Equality is by identity, so only this same instance is equal.
                return ReferenceEquals(this, obj);
            }
        }
    };
}
