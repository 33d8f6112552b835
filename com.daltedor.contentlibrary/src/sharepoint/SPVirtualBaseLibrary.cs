/*
 * Abstract SharePoint library with no list behind it, so most write, approval and metadata calls
 * throw NotImplementedException and listing calls return empty arrays. Derived classes must supply
 * the name and children; id and title fall back to the name, and URL, parent and site come from
 * the owning SPSite. The view factory and field definitions are created lazily, once, under a lock
 * on the instance. Downloads try the site connection first and fall back to the FrontPage helper
 * with a site-relative URL. Unhandled property keys beginning with "site." are forwarded to the
 * site.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.feed;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.utils;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;


namespace com.daltedor.contentlibrary.sharepoint
{
    /************************************************************************/
    /*  SPVirtualBaseLibrary                                                */
    /************************************************************************/
    internal abstract class SPVirtualBaseLibrary : ContentLibrary
    {
        //====================================================================
        // MEMBERS
        //====================================================================
        protected readonly SPSite _site; 
        /// <summary>
        /// Created on first getViewFactory call and reused afterwards.
        /// </summary>
        private LibraryViewFactory _viewFactory;
        /// <summary>
        /// Cached field list, built once from createFieldDefinitions.
        /// </summary>
        private FieldDefinition[] _fieldDefs;

        //====================================================================
        // CONSTRUCTION
        //====================================================================
        public SPVirtualBaseLibrary(SPSite site)
        {
            _site = site;
        }

        //====================================================================
        // INTERFACE OVERRIDES : Folder
        //====================================================================
        public virtual Document uploadDocument(Folder folder, string docName, ContentType contentType, ContentInputStream inputStream, bool createNewName)
        {
            throw new System.NotImplementedException("SPVirtualBaseLibrary::uploadDocument");
        }

        public virtual Document updateDocument(Document doc, ContentInputStream inputStream, string changeComment)
        {
            throw new System.NotImplementedException();
        }

        public virtual ContentInputStream getDownloadStream(string fullUrl)
        {
            Logger.Debug("Starting SPVirtualBaseLibrary.getDownloadStream({0})", fullUrl);
            try
            {
                // First attempt goes through the site connection; any exception from it triggers
                // the fallback below.
                var response = _site.getConnection(true).GetDownloadResponse(fullUrl);
                return new ContentInputStreamAdapter(response.GetResponseStream(), response);
            }
            catch
            {
                // The fallback needs a decoded path relative to the site's access URL rather than
                // the full URL.
                var relativeUrl = System.Web.HttpUtility.UrlDecode(AccessUrlToRelativeUrl(fullUrl));
                System.IO.Stream stream;
                System.Net.WebResponse webResp;
                var status = _site.getFrontPageHelper().GetDocument(relativeUrl, out stream, out webResp);
                // Only the status message is kept; the exception from the first attempt is not
                // rethrown or logged.
                if (status.IsError)
                {
                    Logger.Error("SPVirtualBaseLibrary.getDownloadStream({0}) failed", fullUrl);
                    throw new System.ApplicationException(status.getMessage());
                }
                return new ContentInputStreamAdapter(stream, webResp);
            }
        }

        public virtual void removeFiles(string[] urls)
        {
            throw new System.NotImplementedException("SPVirtualBaseLibrary::removeFiles");
        }

        public virtual BatchResult removeItems(ContentNode[] nodes, bool fromParentOnly, ContentTaskProgress prog)
        {
            throw new System.NotImplementedException("SPVirtualBaseLibrary::removeItems");
        }  

        public virtual void moveCopyItems(String sourceFolderUrl, String targetFolderUrl, String[] itemNames, String[] newItemNames, bool overwrite, bool copy)
        {
            throw new System.NotImplementedException("SPVirtualBaseLibrary::moveFiles");
        }

        public virtual Folder getFolder(string path)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getFolder");
        }

        public ContentType[] getContentTypes()
        {
            // Delegates with no progress monitor.
            return getContentTypes(null);
        }

        public virtual ContentType[] getContentTypes(ContentTaskProgress monitor)
        {
            return new ContentType[0];
        }

        public virtual ContentType[] getAllowedContentTypes(ContentTaskProgress monitor)
        {
            return new ContentType[0];
        }

        public virtual ContentLibrary[] getLibraries(QueryArguments args)
        {
            return new ContentLibrary[0];
        }

        public LibraryViewFactory getViewFactory()
        {
            // Locking on the instance ensures concurrent first callers get the same factory; the
            // virtual createViewFactory runs inside the lock.
            lock (this)
            {
                if (_viewFactory == null)
                    _viewFactory = createViewFactory();
                return _viewFactory;
            }
        }

        public abstract ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor);

        public abstract string getName();

        public virtual IFeedItem[] getLibraryFeed()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getLibraryFeed");
        }
        public virtual void resolveUsersInfos(ContentNode[] nodes, LibraryView view)
        {
        }

        public virtual string getFeedUrl()
        {
            return string.Empty;
        }

        public FieldDefinition[] getFieldsDefinition()
        {
            return getFieldsDefinition(false);
        }

        /// <summary>
        /// The resolve flag is ignored. Every call returns the same array instance, so changes made
        /// by callers alter the cache.
        /// </summary>
        public FieldDefinition[] getFieldsDefinition(bool resolve)
        {
            lock (this)
            {
                if (_fieldDefs == null)
                {
                    var list = new List<FieldDefinition>();
                    createFieldDefinitions(list);
                    _fieldDefs = list.ToArray();
                }
                return _fieldDefs;
            }
        }

        public virtual FieldDefinition getFieldDefinition(string fieldName, bool resolve)
        {
            // Linear search by hasName; the first match wins and null means no field carries that
            // name.
            FieldDefinition[] fds = getFieldsDefinition(false);
            foreach (var fd in fds)
            {
                if (fd.hasName(fieldName))
                    return fd;
            }
            return null;
        }

        public virtual void refresh()
        {
        }
        public virtual void refreshLookupValues()
        {

        }

        public virtual string sendToRecordCenter(Document doc)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.sendToRecordCenter");
        }

        public virtual int getUtcOffset()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getUtcOffset");
        }

        public virtual ContentNode[] getContentNodesByIds(string[] ids)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getContentNodesByIds");
        }

        public virtual ContentNode[] getRefreshedContentNodes(ContentNode[] nodes)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getRefreshedContentNodes");
        }

        public virtual void resolveData()
        {
        }

        public virtual object getLastSync(bool refresh)
        {
            return null;
        }

        public virtual void setLabel(ContentNode node, ILabel label)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Title and id both come from the abstract getName.
        /// </summary>
        public virtual string getTitle()
        {
            return getName();
        }

        public virtual object getCreated()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getCreated");
        }

        public virtual string getCreatedBy()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getCreatedBy");
        }

        public virtual string getModifiedBy()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getModifiedBy");
        }

        public virtual UserInfo getCreatedByInfo()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getCreatedByInfo");
        }

        public virtual object getModified()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getModified");
        }

       public virtual UserInfo getModifiedByInfo()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getModifiedByInfo");
        }

        public virtual Folder[] getFolders()
        {
            return new Folder[0];
        }

        public virtual Document[] getDocuments()
        {
            return new Document[0];
        }

       public virtual ListModifications getLastModifications(int maxNum, string token, int rangeInDays, bool recursive)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getLastModifications");
        }

        public virtual Document getDocument(string docName)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getDocument");
        }
        public virtual string createLegalName(string name)
        {
            return name;
        }
        public virtual string createLegalFolderName(string name)
        {
            return name;
        }

        /// <summary>
        /// The library is its own folder, so refreshing returns this instance.
        /// </summary>
        public virtual Folder getRefreshedFolder()
        {
            return this;
        }

        public virtual Folder getSubFolder(string folderName)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getSubFolder");
        }

        public virtual ContentNode getContentNode(string nodeName)
        {
            return null;
        }

       public virtual ContentNode[] getContentNodes(string fileName, bool checkUploadConflicts)
        {
            return null;
        }

        public virtual Folder createFolder(string folderName, ContentType contentType, IPropertiesBase createOptions)
        {
            throw new System.NotImplementedException();
        }

        public virtual Document createDocumentLink(string docLinkName, string linkDescription, string linkUrl, string parentPath, ContentType contentType)
        {
            throw new System.NotImplementedException();
        }

        public virtual ApprovalStatus getApprovalStatus()
        {
            return null;
        }

        public virtual string getApprovalComments()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getApprovalComments");
        }

        public virtual bool approveReject(ApprovalStatus approveStatus, string comment)
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.approveReject");
        }

        public virtual RatedSocialData getRatedSocialData()
        {
            throw new System.NotImplementedException("SPVirtualViewFactory.getRatedSocialData");
        }

        //====================================================================
        // INTERFACE OVERRIDES : ContentNode
        //====================================================================
        public virtual string getPath()
        {
            return string.Empty;
        }

        public virtual string getId()
        {
            return getName();
        }

        public virtual string getUrl()
        {
            // URL and access URL are the site's own, since the library has no location of its own.
            return getSite().getUrl();
        }

        public virtual string getAccessUrl()
        {
            return getSite().getAccessUrl();
        }

        public virtual MetadataItem getMetadata()
        {
            return null;
        }

        /// <summary>
        /// The site is the parent, and the library acts as its own library.
        /// </summary>
        public virtual ContentNode getParent()
        {
            return getSite();
        }

        public virtual ContentLibrary getLibrary()
        {
            return this;
        }

        public virtual ContentSite getSite()
        {
            return _site;
        }

        public virtual void accept(ContentNodeVisitor visitor)
        {
            visitor.visitVirtualLibrary(this);
        }

        //INTERFACE OVERRIDES : com.daltedor.utils.IPropertiesBase
        //====================================================================
        public virtual string getString(string propertyName)
        {
            // Fixed keys mark the library as virtual and block file and folder uploads; "site."
            // keys such as "site.IsOffline" go to the site, and anything else yields an empty
            // string, not null.
            switch (propertyName)
            {
                case "library.FieldsServerType":
                    return "SharePoint";
                case "folder.NoFileUpload":
                case "folder.NoFolderUpload":
                case "library.IsVirtualLibrary":
                    return true.ToString();
                default:
                    if (propertyName.StartsWith("site."))
                        return getSite().getString(propertyName);
                    else
                        return string.Empty;
            }
        }

        public bool isTrue(string propertyName)
        {
            // Tests the value from getString, so the fixed keys above always test true.
            return SPUtils.IsTrue(getString(propertyName));
        }

        //====================================================================
        // UTILITIES
        //====================================================================
        internal string AccessUrlToRelativeUrl(string fullUrl)
        {
            var site = getSite();
            string accessUrl = site.getAccessUrl();
            accessUrl = System.Web.VirtualPathUtility.AppendTrailingSlash(accessUrl);
            if (!fullUrl.StartsWith(accessUrl))
            {
                // URLs outside the site's access URL give null.
                return null;
            }
            return fullUrl.Substring(accessUrl.Length);
        }

        //====================================================================
        // Derived Interface
        //====================================================================

        protected virtual LibraryViewFactory createViewFactory()
        {
            // Default factory; called once, from getViewFactory.
            return new SPVirtualViewFactory(this);
        }

        protected virtual void createFieldDefinitions(List<FieldDefinition> list)
        {
            // Six fixed columns in display order; DocIcon, FileSizeDisplay and Author pass an
            // additional trailing true argument.
            list.Add(new FieldDefinitionAdapter("DocIcon", DisplayStrings.FieldTitle_DocIcon, true, true, false, true, FieldTypeEnum.SingleString, null, true));
            list.Add(new FieldDefinitionAdapter("LinkFileName", DisplayStrings.FieldTitle_Name, true, true,false, true, FieldTypeEnum.SingleString, null));
            list.Add(new FieldDefinitionAdapter("Title", DisplayStrings.FieldTitle_Title, true, true,false, true, FieldTypeEnum.SingleString, null));
            list.Add(new FieldDefinitionAdapter("FileSizeDisplay", DisplayStrings.FieldTitle_FileSize, true, true,false, false, FieldTypeEnum.SingleString, null,true));
            list.Add(new DateTimeFieldDefinitionAdapter("Modified", DisplayStrings.FieldTitle_Modified, true, true,false, true, null));
            list.Add(new FieldDefinitionAdapter("Author", DisplayStrings.FieldTitle_CreatedBy, true, true,false, true, FieldTypeEnum.MulitLineString, null,true));

        }
    }
}
