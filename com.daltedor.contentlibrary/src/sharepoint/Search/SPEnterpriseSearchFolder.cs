/*
 * Presents one search result as a read-only folder node. The title comes from the item's
 * LinkFileName, and both author getters return the item's Author. Queries for children, documents,
 * sub-folders and approval return null or an empty result. Folder creation and document links
 * throw NotImplementedException, while legal-name checks are passed to the owning library.
 * getString marks the node as a container that accepts no uploads, and sends all other property
 * names to the base item.
 */
using System;
using com.daltedor.contentlibrary.search;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    /// <summary>
    /// Because it derives from SPEnterpriseSearchItem, URL, path and metadata lookups still come
    /// from the search item; this class adds only the Folder surface.
    /// </summary>
    internal class SPEnterpriseSearchFolder : SPEnterpriseSearchItem, Folder
    {
        #region Methods

        public SPEnterpriseSearchFolder(SPVirtualBaseLibrary lib, SearchItem item)
            : base(lib, item) { }
     

        public string getTitle()
        {
            return Item.LinkFileName;
        }

        /// <summary>
        /// A search item carries no creation date, so this returns null; getModified does return
        /// the item's Modified value.
        /// </summary>
        public virtual object getCreated()
        {
            return null;
        }

        public string getCreatedBy()
        {
            return Item.Author;
        }

        /// <summary>
        /// The search item has a single Author field, so the creator and the last modifier are
        /// always reported as the same person.
        /// </summary>
        public virtual string getModifiedBy()
        {
            return Item.Author;
        }

        public UserInfo getCreatedByInfo()
        {
            return null;
        }

        public object getModified()
        {
            return Item.Modified;
        }

        public UserInfo getModifiedByInfo()
        {
            return null;
        }

        public Folder[] getFolders()
        {
            return null;
        }

        public Document[] getDocuments()
        {
            return null;
        }

        public ListModifications getLastModifications(int maxNum, string token, int rangeInDays, bool recursive)
        {
            return null;
        }

        public Document getDocument(string docName)
        {
            return null;
        }

        /// <summary>
        /// Name legalisation rules belong to the owning library, so a search folder gives the same
        /// answer as the library it was found in.
        /// </summary>
        public string createLegalName(string name)
        {
            return getLibrary().createLegalName(name);
        }

        public string createLegalFolderName(string name)
        {
            return getLibrary().createLegalFolderName(name);
        }

        /// <summary>
        /// There is no backing store to reload from, so the refreshed folder is this same instance.
        /// </summary>
        public Folder getRefreshedFolder()
        {
            return this;
        }

        public Folder getSubFolder(string folderName)
        {
            return null;
        }

        public ContentNode getContentNode(string nodeName)
        {
            return null;
        }

        public ContentNode[] getContentNodes(string fileName, bool checkUploadConflicts)
        {
            return null;
        }

        public virtual ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
            return null;
        }

        public Folder createFolder(string folderName, ContentType contentType, IPropertiesBase createOptions)
        {
            throw new NotImplementedException();
        }

        public Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType)
        {
            throw new NotImplementedException();
        }

        public ApprovalStatus getApprovalStatus()
        {
            return null;
        }

        public string getApprovalComments()
        {
            return null;
        }

        public bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            return false;
        }

        public RatedSocialData getRatedSocialData()
        {
            return null;
        }

        /// <summary>
        /// Returns an empty AllChildren rather than null, so callers that enumerate children get
        /// zero nodes instead of a null reference.
        /// </summary>
        public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            return new AllChildren(new ContentNode[0]);
        }
        #endregion

        #region ContentNode methods
        /// <summary>
        /// Visitors see this node as a folder; SPEnterpriseSearchLibrary overrides this to visit it
        /// as a library.
        /// </summary>
        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitFolder(this);
        }

        /// <summary>
        /// Uses LinkFileName instead of the base name, which is the last segment of the access URL,
        /// so a folder's display name matches its title.
        /// </summary>
        public override string getName()
        {
            return getTitle();
        }

        /// <summary>
        /// The four listed flags are always "True" here. Any other name falls through to
        /// SPEnterpriseSearchItem.getString, which returns null for names it does not know.
        /// </summary>
        public override string getString(string propertyName)
        {
            switch (propertyName)
            {
                case "folder.NoFileUpload":
                case "folder.NoFolderUpload":
                case "node.UseGoToLocation":
                case "searchnode.IsContainer":
                    return bool.TrueString;
                default:
                    break;
            }
            return base.getString(propertyName);
        }
        #endregion
    }
}
