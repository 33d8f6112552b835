using System;
using System.Xml;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// A library folder built from one row of a list query. Its children, sub folders and new items
    /// are reached through the library's queries scoped to the folder's path.
    /// </summary>
    internal class SPFolder : Folder
    {
        protected readonly SPLibrary _library;
        private readonly Folder _parent;
        private readonly string _id;
        private readonly string _name;
        private readonly string _title;
        private readonly string _path;
        private readonly DateTime _created;
        private readonly string _createdBy;
        private readonly DateTime _modified;
        private readonly string _modifiedBy;
        private readonly double _rating;
        private readonly string _moderationStatus;
        private readonly string _moderationComments;
        protected readonly MetadataItemImpl _metaImpl;

        internal SPFolder(SPLibrary library, IDocumentReader reader, SPLazyFolderProvider parentProvider)
        {
            _library = library;
            _id = reader.Id.ToString();
            _name = reader.Name ?? string.Empty;
            _title = reader.Title;
            _path = reader.RelativeUrl;
            _created = reader.Created;
            _createdBy = reader.CreatedBy;
            _modified = reader.Modified;
            _modifiedBy = reader.ModifiedBy;
            _rating = reader.Rating;
            _moderationStatus = reader.ModerationStatus;
            _moderationComments = reader.ModerationComments;
            _metaImpl = new MetadataItemImpl(this, _library, reader.GetMetadata(), null, reader.ContentTypeId, reader.ContentType);
            _parent = parentProvider.getParent(_path);
            // Children read later link to this folder rather than to a lazy copy of it.
            parentProvider.addRealFolder(this);
        }

        #region ContentNode

        public virtual string getName()
        {
            return _metaImpl.getItemNameOverride() ?? _name;
        }

        public virtual string getPath()
        {
            return _path != null ? _metaImpl.getItemPath(_path) : null;
        }

        public string getId()
        {
            return _metaImpl.getNewItemID() ?? _id;
        }

        public virtual string getUrl()
        {
            return _library.getUrl(getPath());
        }

        public virtual string getAccessUrl()
        {
            return SPUtils.EscapeUriString(getUrl(), ContentNodePathHelper.allowSpecialCharacters(this));
        }

        public MetadataItem getMetadata()
        {
            return _metaImpl;
        }

        public ContentNode getParent()
        {
            return _parent;
        }

        public ContentLibrary getLibrary()
        {
            return _library;
        }

        public ContentSite getSite()
        {
            return _library.getSite();
        }

        public virtual void accept(ContentNodeVisitor visitor)
        {
            visitor.visitFolder(this);
        }

        /// <summary>
        /// Folder flags of the library (upload and folder creation limits) hold for its folders.
        /// </summary>
        public virtual string getString(string propName)
        {
            switch (propName)
            {
                case "folder.IsDocumentSet":
                    return bool.FalseString;
                case "folder.NoFileUpload":
                case "folder.NoFolderUpload":
                    return _library.getString(propName);
                case "node.OnlineAccessUrl":
                    return getAccessUrl();
            }
            return null;
        }

        public bool isTrue(string propName)
        {
            return SPUtils.IsTrue(getString(propName));
        }

        #endregion

        #region Folder

        public virtual string getTitle()
        {
            return _title ?? getName();
        }

        public object getCreated()
        {
            return _created;
        }

        public string getCreatedBy()
        {
            return DocumentListReader.GetSPCombinedValue(_createdBy);
        }

        public UserInfo getCreatedByInfo()
        {
            return _metaImpl.getCreatedByInfo(_createdBy);
        }

        public object getModified()
        {
            return _modified;
        }

        public string getModifiedBy()
        {
            return DocumentListReader.GetSPCombinedValue(_modifiedBy);
        }

        public UserInfo getModifiedByInfo()
        {
            return _metaImpl.getModifiedByInfo(_modifiedBy);
        }

        public ListModifications getLastModifications(int maxNum, string token, int rangeInDays, bool recursive)
        {
            return _library.getLastModifications(this, maxNum, null, token, rangeInDays, recursive);
        }

        public Document getDocument(string docName)
        {
            return getContentNode(docName) as Document;
        }

        public Folder getSubFolder(string folderName)
        {
            return getContentNode(folderName) as Folder;
        }

        public ContentNode getContentNode(string nodeName)
        {
            return SPUtils.getContentNode(_library, this, nodeName);
        }

        public ContentNode[] getContentNodes(string nodeName, bool checkUploadConflicts)
        {
            return FolderHelper.toArray(getContentNode(nodeName));
        }

        public string createLegalName(string name)
        {
            return _library.createLegalName(this, name, SPLibrary.GetMaxSharepointFileLength((SPSite)_library.getSite()));
        }

        public string createLegalFolderName(string name)
        {
            return _library.createLegalName(this, name, SPLibrary.GetMaxSharepointFolderLength((SPSite)_library.getSite()));
        }

        public Folder getRefreshedFolder()
        {
            Folder folder = _library.getRefreshedContentNode(this) as Folder;
            if (folder == null) throw ContentLibraryError.ItemNotFound.create();
            return folder;
        }

        public Folder createFolder(string folderName, ContentType contentType, IPropertiesBase createOptions)
        {
            return _library.createFolder(folderName, getPath(), contentType, createOptions);
        }

        public Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType)
        {
            return _library.createDocumentLink(docLinkName, linkDescription, linkUrl, parentPath, contentType);
        }

        public ApprovalStatus getApprovalStatus()
        {
            return SPUtils.getApprovalStatus(_moderationStatus);
        }

        public string getApprovalComments()
        {
            return _moderationComments ?? "";
        }

        public bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            return _library.approveReject(this, approveStatus, comment);
        }

        public RatedSocialData getRatedSocialData()
        {
            ContentType ct = _metaImpl.getContentType();
            if (ct == null || ct.getFieldDefinition("AverageRating") == null)
                return null;
            return new RatedSocialDataItem(_library.getConnection(true).SocialData, getAccessUrl(), _rating);
        }

        /// <summary>
        /// The direct children of the folder, read in one query scoped to its path.
        /// </summary>
        public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            XmlNode options = SPXmlUtils.getOptionsXml(ContentNodePathHelper.getPathEscapedSpecial(this));
            return new AllChildren(SPUtils.getListItems(this, options));
        }

        /// <summary>
        /// The library's content types, less those restricted to other folders.
        /// </summary>
        public virtual ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
            return SPUtils.completeAndFilterAllowed(_library, _library.getContentTypes(monitor), getPath());
        }

        #endregion
    }
}
