/*
 * Exposes a search result for a site as a ContentSite that has almost no behaviour of its own.
 * Most members return null, do nothing or throw NotImplementedException. The name comes from the
 * search item. The root site and two capability properties are delegated to the site behind the
 * library that owns this node. getSite and getSite(path) both return this instance, so the node
 * acts as its own site. Children are always an empty set.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint.Search
{
    ///<summary>
    /// Generic representation of ContentSite properties that isn't supoorted by Enterprise Search
    ///</summary>
    internal class SPEnterpriseSearchSite: SPEnterpriseSearchItem, ContentSite
    {
        public SPEnterpriseSearchSite(SPEnterpriseSearchResultsLibrary lib, SearchItem item)
            : base(lib, item)
        {

        }
        public ConnectionInfoEx getConnectionInfo()
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty array; the same holds for site collections and libraries.
        /// </summary>
        public ContentSite[] getSites(QueryArguments args)
        {
            return null;
        }

        public String[] getSiteCollectionData(String url)
        {
            return null;
        }

        public ContentSite[] getSiteCollections(QueryArguments args)
        {
            return null;
        }

        public String createFolder(String relativeUrl)
        {
            return null;
        }

        public HeadResponse sendHeadRequest(String url)
        {
            // Throws on every call.
            throw new NotImplementedException("SPEnterpriseSearchSite.sendHeadRequest");
        }
        public  ContentLibrary[] getLibraries(QueryArguments args) 
        {
            return null;
        }

        public ContentLibrary getLibrary(String libraryId)
        {
            return null;
        }

        public  CalendarLibrary[] getCalendarLibraries()
        {
            return null;
        }

        /// <summary>
        /// Does nothing; the proxy settings are ignored.
        /// </summary>
        public  void refresh(SiteWebProxyData proxySettings)
        {
     
        }

        /// <summary>
        /// The path is ignored, and the node always returns itself.
        /// </summary>
        public  ContentSite getSite(String path)
        {
            return this;
        }

        /// <summary>
        /// Walks from the owning library's site to that site's root, so the answer is the real root
        /// rather than this node; virtual so a subclass can answer itself.
        /// </summary>
        public virtual  ContentSite getRootSite()
        {
            return getLibrary().getSite().getRootSite();
        }

        public  QueryManager getQueryManager()
        {
            return null;
        }

        public UserProfileManager getUserProfileManager()
        {
            return null;
        }

        public  ICommunityManager getCommunityManager()
        {
            return null;
        }

        /// <summary>
        /// Returns an empty AllChildren rather than null, so callers can enumerate it safely and
        /// find no children.
        /// </summary>
        public ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            return new AllChildren(new ContentNode[0]);
        }

        public IFollowManager getFollowManager()
        {
            return null;
        }

        public IMetricsManager getMetricsManager()
        {
            return null;
        }
        public ISiteConfigData[] getProvisinedSitesConfig()
        {
            return null;
        }

        /// <summary>
        /// Always reports that hyperlink property length is limited.
        /// </summary>
        public bool isHyperlinkPropertyLengthLimited()
        {
            return true;
        }

        public string getSiteUrl(string url)
        {
            // The URL helpers from here to getWopiFrameUrlByDocumentUrl throw on every call.
            throw new NotImplementedException("SPEnterpriseSearchSite.getSiteUrl");
        }

        public bool isFile(string url)
        {
            throw new NotImplementedException("SPEnterpriseSearchSite.isFile");
        }

        public object getManager(string managerName)
        {
            return null;
        }

        public string getSiteDescription(bool refresh)
        {
            return null;
        }

        public string getDocumentUrlByGuestUrl(string url)
        {
            throw new NotImplementedException("SPEnterpriseSearchSite.getDocumentUrlByGuestUrl");
        }

        public string getDocumentUrlByWopiFrameUrl(string url)
        {
            throw new NotImplementedException("SPEnterpriseSearchSite.getDocumentUrlByWopiFrameUrl");
        }

        public string getDocumentUrlByGuid(string guid)
        {
            throw new NotImplementedException("SPEnterpriseSearchSite.getDocumentUrlByGuid");
        }

        public string getWopiFrameUrlByDocumentUrl(string url)
        {
            throw new NotImplementedException("SPEnterpriseSearchSite.getWopiFrameUrlByDocumentUrl");
        }

        /// <summary>
        /// This public method and the explicit ContentSite.GetComplianceLabels both return null;
        /// the explicit one is reachable only through the interface.
        /// </summary>
        public List<ILabel> GetCompliancLabels()
        {
            return null;
        }
        ILabel[] ContentSite.GetComplianceLabels()
        {
            return null;
        }

        public ILikesManager getLikesManager()
        {
            return null;
        }


        public IMicroBloggerManager getMicroBloggerManager()
        {
            return null;
        }

        public feed.IFeedItem[] getActivityFeed(QueryArguments qyArgs, PageArguments pgArgs)
        {
            return null;
        }

        public byte[] downloadURL(string url)
        {
            return null;
        }

        public string getVersion()
        {
            return null;
        }

        public com.daltedor.utils.IProperties getConfigurationProperties()
        {
            return null;
        }
        #region ContentNode Members

        public override void accept(ContentNodeVisitor visitor)
        {
            visitor.visitContentSite(this);
        }

        /// <summary>
        /// Unlike other search nodes, a site node is its own site.
        /// </summary>
        public override ContentSite getSite()
        {
            return this;

        }

        public override String getName()
        {
            // Falls back to the base name when the link file name is null or empty.
            String displayName = this.Item.LinkFileName;
            if (String.IsNullOrEmpty(displayName))
                displayName = base.getName();
            return displayName;
        }

        #endregion

        #region IPropertiesBase Members

        public override String getString(String propertyName)
        {
            switch (propertyName)
            {
                // Always "True", so the node is treated as a container to navigate to.
                case "node.UseGoToLocation":
                case "searchnode.IsContainer":
                    return Boolean.TrueString;
                case "site.SupportsDocumentPreview":
                case "site.SupportsFolderSharing":
                    // These capabilities are answered by the owning library's site, so they match
                    // the site behind the search results.
                    return this.getLibrary().getSite().getString(propertyName);
            }
            return base.getString(propertyName);
        }

        #endregion
    }
}
