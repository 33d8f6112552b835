/*
 * Exposes a directory on disk as a content library. Incoming URLs are stripped of their scheme
 * through FsPath and then handled with System.IO file and directory calls. Folder-style requests
 * on the library itself go to an FsRootFolder built over the same path, and nodes looked up by
 * path get a chain of FsFolder parents rebuilt from the library root. Field definitions, content
 * types, views, list UUID and last sync time are loaded lazily from the offline storage and cached
 * in fields, and refresh clears only some of those caches. View contents merge the disk listing
 * with stored metadata rows, or use the rows alone when only metadata is synced offline.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using com.daltedor.contentlibrary.fileSystem;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.syncOffline;
using com.daltedor.contentlibrary.syncOffline.storage;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.obvaro.bridge;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System.IO;
using com.daltedor.sharepoint.services;
using Uri=System.Uri;


namespace com.daltedor.contentlibrary.fileSystem
{
    /// <summary>
    /// The class acts as both the library and its own root folder: node-level calls in the Nodes
    /// region are passed straight to _libAsFolder, which wraps the same directory.
    /// </summary>
    public class FsLibrary : SPLibraryBase, VFContentLibrary
    {
        /// <summary>
        /// A constructor path starting with this prefix carries the list UUID after it. For
        /// example, "--path-as-id:abc" gives the UUID "abc".
        /// </summary>
        public const string IdAsPath = "--path-as-id:";
        /// <summary>
        /// Set only by getViewDescriptions and read back through the "library.SupportsMetadata"
        /// property. It is separate from supportsMetadata(), which checks the schema instead.
        /// </summary>
        volatile bool _supportsMetadata = false;
        /// <summary>
        /// The library root. Its PathWithoutSchema is the stop condition when the parent chains are
        /// rebuilt in getFolder and getContentNodeById.
        /// </summary>
        private readonly FsPath _path;
        /// <summary>
        /// int.MinValue means "not computed yet", so a real offset of 0 is still cached after the
        /// first call.
        /// </summary>
        private int _utcOffset = int.MinValue;
        private String _listUUID;
        /// <summary>
        /// Keeps the UUID taken from the path so that refresh can restore it instead of forcing a
        /// storage lookup.
        /// </summary>
        private readonly String _pathListUUID;
        OfflineFieldsSchema _libSchema;
        StringClosedDictionary<FieldDefinition> _fieldDefs;
        private readonly ContentSite _site;
        private readonly FsFolder _libAsFolder;
        private SPLibraryViewFactory _viewFactory;
        private StringClosedDictionary<ContentType> _contentTypesById;
        private StringClosedDictionary<ContentType> _contentTypesByName;
        private String _onlineLocation;
        /// <summary>
        /// The last update time reported by the offline store for this list. It stays null until a
        /// store is available.
        /// </summary>
        private Object _lastSync;
        
        public FsLibrary(string path, ContentSite site)
        {
            // The root folder gets the raw path string, so any IdAsPath prefix is passed on to it
            // unchanged.
            _path = new FsPath(path);
            _site = site;
            _libAsFolder = new FsRootFolder(path, this, this);
            // Both fields get the same value here. Later, refresh resets _listUUID back to
            // _pathListUUID, which keeps the UUID derived from the path.
            if (path.StartsWith(IdAsPath)) _listUUID = _pathListUUID = path.Substring(IdAsPath.Length);
        }

        public Document uploadDocument(Folder folder, string docName, ContentType contentType, ContentInputStream inputStream, bool createNewName)
        {
            // The content type argument is not passed on. The actual write goes through
            // FsFileTransferOperations, which is bound to the target folder and document name.
            return FileHttpTransferHelper.uploadDocument(folder, docName, inputStream, createNewName, new FsFileTransferOperations(folder, docName));
        }

        public Document updateDocument(Document doc, ContentInputStream inputStream, String changeComment)
        {
            return FileHttpTransferHelper.updateDocument(doc, inputStream, changeComment, new FsFileTransferOperations());
        }

        public ContentInputStream getDownloadStream(string fullUrl)
        {
            Logger.Debug("Starting getDownloadStream({0})", fullUrl);
            try
            {
                // The URL is turned back into a local path. The returned stream reads the file
                // directly and is owned by the caller.
                FsPath path = new FsPath(fullUrl);
                String fsPath = path.PathWithoutSchema;
                return new ContentInputStreamAdapter(File.OpenRead(fsPath), null);
            }
            catch (Exception ex)
            {
                // Any open failure is rethrown as a ContentLibraryException that carries only the
                // original message.
                throw new ContentLibraryException(ex.Message);
            }
        }

        public void removeFiles(string[] urls)
        {
            // Each URL is taken as relative to the library root. Entries that are neither an
            // existing file nor a directory are skipped silently.
            foreach (string it in urls)
            {
                FsPath path = new FsPath(FsUtil.CombinePath(_path.PathWithoutSchema, it));
                if (File.Exists(path.PathWithoutSchema))
                    File.Delete(path.PathWithoutSchema);
                else
                    if (Directory.Exists(path.PathWithoutSchema))
                        Directory.Delete(path.PathWithoutSchema);
            }
        }

        public BatchResult removeItems(ContentNode[] nodes, bool fromParentOnly, ContentTaskProgress prog)
        {
            // Progress is advanced once per node, even when that node fails, so the monitor always
            // reaches nodes.Length.
            prog.beginTask(nodes.Length);
            String aggregateError = String.Empty;
            foreach (ContentNode node in nodes)
            {
                try
                {
                    FsPath path = new FsPath(node.getUrl());
                    if (File.Exists(path.PathWithoutSchema))
                    {
                        File.Delete(path.PathWithoutSchema);
                    }
                    else
                        if (Directory.Exists(path.PathWithoutSchema))
                        {
                            // Unlike removeFiles, directories here are deleted with all their
                            // contents.
                            Directory.Delete(path.PathWithoutSchema, true);
                        }
                }
                catch (Exception)
                {
                    // A failure does not stop the batch. Each failed URL adds one line to the
                    // error text, and the batch counts as successful only when that text stays
                    // empty.
                    aggregateError += (String.Format("removeFiles([{0}]) failed", node.getUrl())) + Environment.NewLine;
                }
                prog.worked(1);
            }
            prog.done();
            return new SPBatchResult(String.IsNullOrEmpty(aggregateError), aggregateError);
        }

        public void moveCopyItems(String sourceFolderUrl, String targetFolderUrl, String[] itemNames, String[] newItemNames, bool overwrite, bool copy)
        {
            for (int i = 0; i < itemNames.Length; i++)
            {
                String itemName = itemNames[i];
                // newItemNames is optional and may be shorter than itemNames. For example, items
                // {a, b} with new names {x} move a to x and keep b as b.
                String newItemName = newItemNames != null && newItemNames.Length > i ? newItemNames[i] : itemName;
                FsPath sourcePath = new FsPath(FsUtil.CombinePath(sourceFolderUrl, itemName));
                FsPath targetPath = new FsPath(FsUtil.CombinePath(targetFolderUrl, newItemName));
                try
                {
                    // An existing target file is deleted first when overwrite is set. Otherwise
                    // the item is skipped without any error.
                    if (File.Exists(targetPath.PathWithoutSchema))
                        if (overwrite)
                            File.Delete(targetPath.PathWithoutSchema);
                        else
                            continue;
                }
                catch (Exception e)
                {
                    String errorMsg = string.Format("moveFile {0}, {1} failed on delete action", sourceFolderUrl, targetFolderUrl);
                    Logger.Error(e, errorMsg);
                    // A failure ends the whole loop. Items handled before it remain moved or
                    // copied.
                    throw new ContentLibraryException(errorMsg, e);
                }
                try
                {
                    // Only file APIs are used, and both paths are built from the folder URLs plus
                    // the item names.
                    if (copy)
                        File.Copy(sourcePath.PathWithoutSchema, targetPath.PathWithoutSchema);
                    else
                        File.Move(sourcePath.PathWithoutSchema, targetPath.PathWithoutSchema);
                }
                catch (Exception e)
                {
                    String errorMsg = string.Format("moveFile {0}, {1} failed", sourceFolderUrl, targetFolderUrl);
                    Logger.Error(e, errorMsg);
                    throw new ContentLibraryException(errorMsg, e);
                }
            }
        }

        public Folder getFolder(string path)
        {
            bool relativeWithFolders = true;
            // The "<|>" prefix marks the single retry made further down, so a path is stripped of
            // its leading segment at most once.
            if (path.StartsWith("<|>"))
            {
                relativeWithFolders = false;
                path = path.Substring("<|>".Length);
            }
            if (string.IsNullOrEmpty(path)) return null;
            // A path equal to the library path returns the library itself rather than a new folder
            // object.
            if (path == getPath()) return this;
            String newPath = new FsPath(FsUtil.CombinePath(getUrl(), path)).PathWithoutSchema;
            if (Directory.Exists(newPath))
            {
                Stack<DirectoryInfo> missingDirs = new Stack<DirectoryInfo>();
                DirectoryInfo parent;
                // The loop walks up from the parent directory until it reaches the library root,
                // so the target must lie under that root. The stack pops nearest-to-root first.
                // For example, root C:\lib and target C:\lib\a\b\c push b and then a, which builds
                // the chain lib→a→b before c.
                for (parent = new DirectoryInfo(Path.GetDirectoryName(newPath)); _path.PathWithoutSchema != parent.FullName; parent = parent.Parent)
                {
                    missingDirs.Push(parent);
                }
                Folder folder = this;
                foreach (var dirInfo in missingDirs)
                    folder = new FsFolder(dirInfo.FullName, folder, this);
                return new FsFolder(newPath, folder, this);
            }
            else
                if(relativeWithFolders && path.IndexOf('/')+1 < path.Length)
                    return getFolder("<|>" + path.Substring(path.IndexOf('/') + 1));
                else
                    return null;
        }

        public ContentType[] getContentTypes()
        {
            return getContentTypes(null);
        }

        public ContentType[] getContentTypes(ContentTaskProgress monitor)
        {
            // The monitor is not used. The ID map is the one returned.
            return Coll.getValues(initContentTypes(true));
        }

        private StringClosedDictionary<ContentType> initContentTypes(bool byId)
        {
            // The maps are built only once, and only while the schema has fields. When metadata is
            // not supported, both calls return a null map.
            if (_contentTypesById == null && supportsMetadata())
            {
                ContentType[] cts = OfflineListItemStorage.Instance.getListContentTypes(this);
                // Both maps are built from the same array. Entries with equal IDs or names
                // collapse into one key.
                _contentTypesById = new StringClosedDictionary<ContentType>(cts, delegate(ContentType ct) { return ct.getID(); });
                _contentTypesByName = new StringClosedDictionary<ContentType>(cts, delegate(ContentType ct) { return ct.getName(); });
            }
            return byId ? _contentTypesById : _contentTypesByName;
        }

        public ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
            return getContentTypes(monitor);
        }

        public ContentLibrary[] getLibraries(QueryArguments args)
        {
            return null;
        }

        public LibraryViewFactory getViewFactory()
        {
            // There is no view factory without metadata. Once created, the factory is cached, and
            // refresh resets it rather than replacing it.
            return supportsMetadata() ? _viewFactory ?? (_viewFactory = new FsLibraryViewFactory(this)) : null;
        }

        public void resolveUsersInfos(ContentNode[] nodes, LibraryView view)
        {
        }

        public override SharePointListSchemaTable getLibrarySchema()
        {
            return getFieldsSchema().getSchema();
        }

        private OfflineFieldsSchema getFieldsSchema()
        {
            if (_libSchema == null)
            {
                OfflineListItemStorage storage = OfflineListItemStorage.Instance;
                // OfflineListItemStorage.Instance can be null. In that case, or when the storage
                // has no schema, an empty schema is cached. supportsMetadata() then stays false
                // until this field is cleared.
                if (storage != null) _libSchema = storage.getFieldsSchema(this);
                if (_libSchema == null) _libSchema = new OfflineFieldsSchema(this, new FieldDefinition[0]);
            }
            return _libSchema;
        }

        public FieldDefinition[] getFieldsDefinition(bool resolve)
        {
            return Coll.getValues(initFieldsDefinition());
        }
        public FieldDefinition[] getFieldsDefinition()
        {
            return getFieldsDefinition(false);
        }

        private StringClosedDictionary<FieldDefinition> initFieldsDefinition()
        {
            if (_fieldDefs == null)
            {
                FieldDefinition[] defs = Coll.getValues(getFieldsSchema());
                // When the schema yields no definitions, the five standard disk fields are used
                // instead.
                if (defs == null)
                {
                    List<FieldDefinition> list = new List<FieldDefinition>();
                    CreateStandardFieldDefinitions(list);
                    defs = list.ToArray();
                }
                // Field names are matched ignoring case, so "title" and "Title" find the same
                // definition.
                _fieldDefs = new StringClosedDictionary<FieldDefinition>(StringComparer.OrdinalIgnoreCase, defs, delegate(FieldDefinition fd) { return fd.getName(); });
            }
            return _fieldDefs;
        }

        public FieldDefinition getFieldDefinition(string fieldName, bool resolve)
        {
            return initFieldsDefinition()[fieldName];
        }

        public FieldDefinition getNIFieldDefinition(string fieldName)
        {
            // Does not trigger loading: it returns null until something else has filled
            // _fieldDefs.
            return _fieldDefs == null ? null : getFieldDefinition(fieldName, false);
        }

        public FieldDefinition getFieldDefinition(string fieldName)
        {
            return getFieldDefinition(fieldName, false);
        }

        public List<KeyValuePair<FieldValue, string>> getLookupValues(ContentLibrary lib, string field, Predicate<string> filter)
        {
            return new List<KeyValuePair<FieldValue, string>>();
        }

        /// <summary>
        /// Clears the cached field definitions, the views and the UUID (one the path carries is kept),
        /// so the next access reloads them. The schema and content type maps are not cleared here.
        /// </summary>
        public void refresh()
        {
            if (_viewFactory != null) _viewFactory.reset();
            _fieldDefs = null;
            _listUUID = _pathListUUID;
        }

        public void refreshLookupValues()
        {
        }

        public int getUtcOffset()
        {
            // Computed once. The offset defaults to 0 when the schema's regional settings have no
            // TimeZone entry.
            if (_utcOffset == int.MinValue)
            {
                _utcOffset = 0;
                SharePointListSchemaTable props = getLibrarySchema();
                string val = props.RegionalSettings["TimeZone"];
                // The value is parsed with the invariant culture straight into the cached field.
                if (val != null) CultureUtils.InvTryParse(val, out _utcOffset);
            }
            return _utcOffset;
        }

        public void resolveData()
        {
        }

        public IQueuedTask syncOffline(OfflineSyncModes syncMode)
        {
            return null;
        }

        #region Nested
        #region Nested
        public virtual Object getLastSync(bool refresh)
        {
            // Reloads when forced or when nothing is cached yet. Without an offline store, the
            // cached value (possibly null) is returned.
            if ((refresh || _lastSync == null) && OfflineInst != null)
                _lastSync = OfflineInst.getLastUpdateTime(getListUUID());
            return _lastSync;
        }
        #endregion


        public SharepointViewDescription[] getViewDescriptions()
        {
            List<SharepointViewInfo> views = new List<SharepointViewInfo>();
            if (OfflineInst != null)
            {
                List<XmlNode> nodes = OfflineInst.getListViewsInfo(this);
                // Any non-null list, even an empty one, marks the library as supporting metadata.
                // Without an offline store the flag is left unchanged.
                _supportsMetadata = nodes != null;
                if (nodes != null)
                {
                    foreach (XmlNode node in nodes)
                        views.Add(SharePointListSchema.ParseView(node, null));
                }
            }
            return views.ToArray();
        }

        public ContentChanges getChangesForView(SPLibraryView owner, Folder folder, String token, ChangeRefreshType refresh)
        {
            // In metadata-only mode, the view comes entirely from stored rows. Otherwise the disk
            // children in the view's scope are listed first and then merged with the rows.
            if(OfflineSyncConfiguration.SyncOfflineMetadataOnly.isTrue()) 
                return getAllChangesFromDB(folder, owner);
            else
            {
                QueryArguments args = new QueryArguments(getId(), owner != null ? owner.getViewScopeString() : String.Empty);
                ContentChanges changes = folder.getChildren(args, ChangeRefreshType.MaxItemsFetch, new NullContentTaskProgress());
                return combineWithChangesFromDB(folder, owner, changes);
            }
        }

        private ContentChanges combineWithChangesFromDB(Folder folder, SPLibraryView owner, ContentChanges allItems)
        {
            // Without an offline store, the disk listing is returned unchanged.
            if (OfflineInst == null) return allItems;
            List<Dictionary<String, Object>> dbItems = OfflineInst.getFilteredItemsInFolder(folder, this, owner);
            // Rows are keyed by library URL + '/' + $ItemPath, ignoring case, so they match the
            // URLs of nodes listed from disk.
            StringClosedDictionary<Dictionary<String, Object>> nodeMap = new StringClosedDictionary<Dictionary<String, Object>>(StringComparer.OrdinalIgnoreCase, dbItems, delegate(Dictionary<String, Object> n) { return _path.PathUrl + '/' + n["$ItemPath"]; });
            List<ContentNode> newItems = new List<ContentNode>();

            bool viewHasQuery = owner.hasSameQuery(null, true);
            StringClosedDictionary<ContentNode> addItemsMap = new StringClosedDictionary<ContentNode>(StringComparer.OrdinalIgnoreCase, owner.getAdditionalItems(), delegate(ContentNode n) { return n.getUrl();});
            // Folders without stored metadata are kept only when the view has a query and its
            // scope shows folders, meaning it is neither Recursive nor FilesOnly.
            bool addFoldersToStandardView = viewHasQuery && owner.getViewScope() != SPLibraryViewScope.Recursive && owner.getViewScope() != SPLibraryViewScope.FilesOnly;

            foreach (ContentNode checkOnlineNode in allItems.getUpdatedNodes())
            {
                ContentNode node = checkOnlineNode;
                Dictionary<String, Object> metadata = nodeMap[node.getUrl()];
                if (metadata != null)
                {
                    // A disk folder whose row says "documentset" is replaced by an FsDocumentSet
                    // with the same URL and parent. Nodes are assumed to be FsPathNode for the
                    // cast that follows.
                    if (node is Folder && "documentset" == metadata["$Type"] as string)
                        node = new FsDocumentSet(node.getUrl(), (Folder) node.getParent(), this);
                    ((FsPathNode) node).setMetadata(metadata, false);
                }
                // A node without a stored row is dropped unless it is a document in a view with a
                // query, a folder allowed by the rule above, or a node explicitly added to the
                // view.
                if (metadata == null && //new items
                    !(viewHasQuery && node is Document) &&
                    !(addFoldersToStandardView && node is Folder)&&
                    addItemsMap[node.getUrl()] == null)//the node wasn't added explicitly to view
                    continue;
                newItems.Add(node);
            }
            return new AllChildren(newItems.ToArray());
        }

        private ContentChanges getAllChangesFromDB(Folder folder, SPLibraryView owner)
        {
            // Returns null without an offline store, whereas the combined path falls back to the
            // disk listing.
            if (OfflineInst == null) return null; 
            List<ContentNode> items = new List<ContentNode>();

            List<Dictionary<String, Object>> fsItems = OfflineInst.getFilteredItemsInFolder(folder, this, owner);
            foreach (Dictionary<String, Object> n in fsItems)
            {
                // The item URL is the library URL and $ItemPath joined with "/". Every node built
                // here gets the queried folder as its parent.
                String url = new object[] { _path.PathUrl, n["$ItemPath"] }.join("/");
                FsPathNode pathNode = null;
                string type = n["$Type"] as string;
                if (type == "folder") pathNode = new FsFolder(url, folder, this);
                else if (type == "document") pathNode = new FsDocument(url, folder, this);
                else if (type == "documentset") pathNode = new FsDocumentSet(url, folder, this);
                else continue;
                items.Add(pathNode);
                pathNode.setMetadata(n, true);
            }
            return new AllChildren(items.ToArray());
        }

        public FieldDefinition getFieldDefinitionById(String fieldId)
        {
            foreach (FieldDefinition it in getFieldsDefinition())
                if (CultureUtils.EqualsIgnoreCase(SPFieldDefinition.normalizeId(it.getID()), SPFieldDefinition.normalizeId(fieldId)))
                    return it;
            return null;
        }

        public ContentType getContentType(String contentTypeName)
        {
            var nameMap = initContentTypes(false);
            // Returns null when metadata is not supported, because the map was never built.
            return nameMap == null ? null : nameMap[contentTypeName];
        }

        public ContentType getContentTypeById(String contentTypeId)
        {
            var idMap = initContentTypes(true);
            return idMap == null ? null : idMap[contentTypeId];
        }
        #region Nodes
        public string getTitle()
        {
            return _libAsFolder.getTitle();
        }

        public object getCreated()
        {
            return _libAsFolder.getCreated();
        }

        public string getCreatedBy()
        {
            return _libAsFolder.getCreatedBy();
        }

        public string getModifiedBy()
        {
            return _libAsFolder.getModifiedBy();
        }

        public UserInfo getCreatedByInfo()
        {
            return _libAsFolder.getCreatedByInfo();
        }

        public object getModified()
        {
            return _libAsFolder.getModified();
        }

        public UserInfo getModifiedByInfo()
        {
            return _libAsFolder.getModifiedByInfo();
        }

        public Folder[] getFolders()
        {
            return _libAsFolder.getFolders();
        }

        public Document[] getDocuments()
        {
            return _libAsFolder.getDocuments();
        }

        public ListModifications getLastModifications(int maxNum, string token, int rangeInDays, bool recursive)
        {
            return _libAsFolder.getLastModifications(maxNum, token, rangeInDays, recursive);
        }

        public Document getDocument(string docName)
        {
            return _libAsFolder.getDocument(docName);
        }

        public ContentNode[] getContentNodesByIds(string[] ids)
        {
            // IDs that match nothing on disk are skipped, so the result can be shorter than ids
            // and its positions may not line up with them.
            List<ContentNode> nodes = new List<ContentNode>(ids.Length);
            foreach (string id in ids)
            {
                ContentNode node = getContentNodeById(id);
                if (node != null) nodes.Add(node);
            }
            return nodes.ToArray();
        }

        /// <summary>
        /// Refresh specific node details (if needed)
        /// </summary>
        public ContentNode[] getRefreshedContentNodes(ContentNode[] nodes)
        {
            // The passed array is updated in place and returned. Every non-null entry must be an
            // FsPathNode.
            List<Dictionary<String, Object>> items = OfflineListItemStorage.Instance.getItemsMetadata(this, nodes);
            StringClosedDictionary<Dictionary<String, Object>> nodeMap = new StringClosedDictionary<Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase, items, (Dictionary<String, Object> n) => _path.PathUrl + '/' + n["$ItemPath"]);
            foreach (ContentNode cont in nodes)
            {
                FsPathNode node = (FsPathNode)cont;
                if (node == null) continue;
                Dictionary<String, Object> metadata = nodeMap[node.getUrl()];
                if (metadata != null)
                    node.setMetadata(metadata, OfflineSyncConfiguration.SyncOfflineMetadataOnly.isTrue());
            }
            return nodes;
        }

        internal ContentNode getContentNodeById(string id)
        {
            String path = new FsPath(id).PathWithoutSchema;
            bool isDir = Directory.Exists(path);
            // Builds the same root-to-parent FsFolder chain as getFolder. A directory gets the
            // scheme-less path, while a document keeps the original id as its URL.
            if (File.Exists(path) || isDir)
            {
                Stack<DirectoryInfo> missingDirs = new Stack<DirectoryInfo>();
                DirectoryInfo parent;
                for (parent = new DirectoryInfo(Path.GetDirectoryName(path)); _path.PathWithoutSchema != parent.FullName; parent = parent.Parent)
                {
                    missingDirs.Push(parent);
                }
                FsFolder folder = _libAsFolder;
                foreach (var dirInfo in missingDirs)
                {
                    folder = new FsFolder(dirInfo.FullName, folder, this);
                }
                return isDir ? (ContentNode)new FsFolder(path, folder, this) : new FsDocument(id, folder, this);
            }
            return null;
        }

        public string createLegalName(string filename)
        {
            return _libAsFolder.createLegalName(filename);
        }
        public string createLegalFolderName(string name)
        {
            return _libAsFolder.createLegalFolderName(name);
        }

        public Folder getRefreshedFolder()
        {
            return this;
        }

        public Folder getSubFolder(string folderName)
        {
            return _libAsFolder.getSubFolder(folderName);
        }

        public ContentNode getContentNode(String nodeName)
        {
            return _libAsFolder.getContentNode(nodeName);
        }

        public ContentNode[] getContentNodes(string fileName, bool checkUploadConflicts)
        {
            // Wraps the single-name lookup in an array. checkUploadConflicts does not change the
            // result.
            return FolderHelper.toArray(getContentNode(fileName));
        }

        public Folder createFolder(string folderName, ContentType contentType, IPropertiesBase createOptions)
        {
            return _libAsFolder.createFolder(folderName, contentType, createOptions);
        }

        public ApprovalStatus getApprovalStatus()
        {
            return _libAsFolder.getApprovalStatus();
        }

        public string getApprovalComments()
        {
            return _libAsFolder.getApprovalComments();
        }

        public bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            return _libAsFolder.approveReject(approveStatus, comment);
        }

        public Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType)
        {
            return _libAsFolder.createDocumentLink(docLinkName, linkDescription, linkUrl, parentPath, contentType);
        }

        // A disk library has no feed, record center or retention labels.
        public String getFeedUrl()
        {
            return String.Empty;
        }

        public com.daltedor.contentlibrary.feed.IFeedItem[] getLibraryFeed()
        {
            return new com.daltedor.contentlibrary.feed.IFeedItem[0];
        }

        public String sendToRecordCenter(Document doc)
        {
            throw new NotSupportedException("FsLibrary.sendToRecordCenter");
        }

        public void setLabel(ContentNode node, ILabel label)
        {
            throw new NotSupportedException("FsLibrary.setLabel");
        }

        public RatedSocialData getRatedSocialData()
        {
            return _libAsFolder.getRatedSocialData();
        }

        public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            // Called for its side effect: it loads and caches the fields schema before the
            // children are listed.
            supportsMetadata(); //refresh info
            return _libAsFolder.getChildren(args, refresh, monitor);
        }
        #endregion
        #endregion

        #region ContentNode & ContentLibrary & VFContentLibrary & ContentLibraryBasic &ContentLibraryView
        public String getName()
        {
            return Path.GetFileName(_path.PathWithoutSchema);
        }

        public String getPath()
        {
            String sitePath = getSite().getPath();
            String path = Path.GetFileName(_path.PathWithoutSchema);
            // A leading site path is removed from the directory name. For example, site path
            // "Team" and directory "TeamDocs" give "Docs".
            if (path.NotEmpty() && path.StartsWith(sitePath))
            {
                return path.Substring(sitePath.Length);
            }
            return path;
        }

        public String getId()
        {
            return _path.PathUrl;
        }

        public String getListUUID()
        {
            if (_listUUID == null && OfflineInst != null)
                _listUUID = OfflineInst.getListIdForURL(getOnlineAccessUrl()) ?? String.Empty;
            return _listUUID;
        }

        public String getUrl()
        {
            return _path.PathUrl;
        }

        public String getAccessUrl()
        {
            return _path.PathUrl;
        }

        public MetadataItem getMetadata()
        {
            return null; //not relevant
        }

        public ContentNode getParent()
        {
            return getSite();
        }

        public ContentLibrary getLibrary()
        {
            return this;
        }

        public override ContentSite getSite()
        {
            return _site;
        }

        public void accept(ContentNodeVisitor visitor)
        {
            visitor.visitOfflineLibrary(this);
        }

        /// <summary>
        /// Most answers are fixed for disk libraries. SupportsViewActions is computed from the
        /// schema, while SupportsMetadata reflects the flag set by getViewDescriptions, so the two
        /// can differ.
        /// </summary>
        public override String getString(String propName)
        {
            switch (propName)
            {
                case "library.SupportsMetadataEditing":
                case "library.schema.EnableVersioning":
                case "library.schema.RequireCheckout":
                    return Boolean.FalseString;
                case "library.LibraryIcon":
                    return "SharePointOfflineLibrary";
                case "library.settings.StrictViewFields":
                case "library.FullySupportsPersonalViews":
                    return Boolean.TrueString;
                case "library.SupportsViewActions":
                    return supportsMetadata().ToString();
                case "library.SupportsMetadata":
                    return _supportsMetadata.ToString();
                case "node.OnlineAccessUrl":
                    return getOnlineAccessUrl();
                case "node.OfflineAccessUrl":
                    return getPathWithoutSchema();
                default:
                    return base.getString(propName);
            }
        }

        public String getOnlineAccessUrl()
        {
            // Only a non-empty result is cached, so an empty or null URL is recomputed on every
            // call.
            if (_onlineLocation.NotEmpty()) return _onlineLocation;
            _onlineLocation = sharepoint.offline.SPOfflineUtils.getOnlineAccessUrl(getPathWithoutSchema());
            return _onlineLocation;
        }

        public bool supportsMetadata()
        {
            return !getFieldsSchema().isEmpty();
        }
        #endregion
        #region UTILS
        /// <summary>
        /// These are the fallback fields used when the schema supplies no definitions. The field
        /// names and display titles are given as the first two arguments.
        /// </summary>
        void CreateStandardFieldDefinitions(List<FieldDefinition> list)
        {
            list.Add(new FieldDefinitionAdapter("DocIcon", "Type", true, true, false, true, FieldTypeEnum.SingleString, null, true));
            list.Add(new FieldDefinitionAdapter("LinkFilename", "Name", true, true, false, true, FieldTypeEnum.SingleString, null));
            list.Add(new FieldDefinitionAdapter("Title", "Title", true, true, false, true, FieldTypeEnum.SingleString, null));
            list.Add(new DateTimeFieldDefinitionAdapter("Modified", "Modified", true, true, false, true, null));
            list.Add(new FieldDefinitionAdapter("FileSizeDisplay", "FileSizeDisplay", true, true, false, false, FieldTypeEnum.SingleString, null, true));
        }

        public String getPathWithoutSchema()
        {
            return _path.PathWithoutSchema;
        }
        #endregion
    }
}
