/*
 * Wraps a ContentSite and forwards nearly every ContentSite and ContentNode call to it, so
 * subclasses can change selected behaviour by overriding the virtual members. The wrapped site is
 * held by the ContentNodeProxy base and reached through RealSite. Two members, getSiteDescription
 * and GetComplianceLabels, answer without consulting the wrapped site and both return null. accept
 * dispatches the proxy itself rather than the wrapped site to the visitor.
 */
using System;

using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.visitors;
using com.daltedor.contentlibrary.feed;

namespace com.daltedor.contentlibrary.proxy
{
	/// <summary>
	/// Proxy for a ContentSite object.
	/// </summary>
	public class SiteProxy : ContentNodeProxy, ContentSite
	{
		/// <summary>
		/// The site is stored by the base class; RealSite later casts it back.
		/// </summary>
		public SiteProxy(ContentSite site) : base(site) {}

		/// <summary>
		/// Returns the underlying ContentSite instance.
		/// </summary>
		protected ContentSite RealSite
		{
			get
			{
				// The cast is valid because the only constructor hands the base a ContentSite.
				return (ContentSite)RealNode;
			}
		}

		#region ContentSite Members

		/// <inheritdoc/>
		public virtual ConnectionInfoEx getConnectionInfo()
		{
			// Every forwarding member passes its arguments through unchanged and returns the
			// wrapped site's result, so null and failure handling belong to the wrapped site.
			return RealSite.getConnectionInfo();
		}

		/// <inheritdoc/>
		public virtual string getVersion() 
		{ 
			return RealSite.getVersion();
		}

		/// <inheritdoc/>
		public virtual ContentSite[] getSites(QueryArguments args)
		{
			return RealSite.getSites(args);
		}

		/// <inheritdoc/>
		public string[] getSiteCollectionData(string url)
		{
			return RealSite.getSiteCollectionData(url);
		}

		/// <inheritdoc/>
		public ContentSite[] getSiteCollections(QueryArguments args)
		{
			return RealSite.getSiteCollections (args);
		}

		/// <inheritdoc/>
		public virtual ContentLibrary[] getLibraries(QueryArguments args)
		{
			return RealSite.getLibraries(args);
		}

		/// <inheritdoc/>
		public virtual ContentLibrary getLibrary(string libraryId)
		{
			return RealSite.getLibrary(libraryId);
		}

		/// <inheritdoc/>
		public virtual ContentSite getSite(string path)
		{
			return RealSite.getSite(path);
		}

		/// <inheritdoc/>
		public virtual QueryManager getQueryManager()
		{
			return RealSite.getQueryManager();
		}

		/// <inheritdoc/>
		public CalendarLibrary[] getCalendarLibraries()
		{
			return RealSite.getCalendarLibraries();
		}

		/// <inheritdoc/>
		public virtual void refresh(SiteWebProxyData proxySettings)
		{
			RealSite.refresh(proxySettings);
		}

		
		/// <inheritdoc/>
		public HeadResponse sendHeadRequest(string url)
		{
			return RealSite.sendHeadRequest(url);
		}
        /// <inheritdoc/>
		public UserProfileManager getUserProfileManager()
		{
			return RealSite.getUserProfileManager();
		}
        public com.daltedor.social.IMicroBloggerManager getMicroBloggerManager()
        {
            return RealSite.getMicroBloggerManager();
        }
        public com.daltedor.social.IFollowManager getFollowManager()
        {
            return RealSite.getFollowManager();
        }
        public com.daltedor.social.ILikesManager getLikesManager()
        {
            return RealSite.getLikesManager();
        }
		/// <inheritdoc/>
		public object getManager(string managerName)
		{
			return RealSite.getManager(managerName);
		}

		/// <inheritdoc/>
		public string getSiteDescription(bool refresh)
		{
			// Returns null whatever refresh is, without asking the wrapped site.
			return null;
		}

		/// <inheritdoc/>
		public string  getDocumentUrlByGuestUrl(string url)
		{
			return RealSite.getDocumentUrlByGuestUrl(url);
		}

		/// <inheritdoc/>
		public string getDocumentUrlByWopiFrameUrl(string url)
		{
			return RealSite.getDocumentUrlByWopiFrameUrl(url);
		}

		/// <inheritdoc/>
		public string getDocumentUrlByGuid(string guid)
		{
			return RealSite.getDocumentUrlByGuid(guid);
		}

		/// <inheritdoc/>
		public string getWopiFrameUrlByDocumentUrl(string url)
		{
			return RealSite.getWopiFrameUrlByDocumentUrl(url);
		}

		/// <inheritdoc/>
		public ILabel[] GetComplianceLabels() {
			// Also answered locally with null instead of forwarding.
			return null;
		}
		/// <inheritdoc/>
		public ICommunityManager getCommunityManager(){
			return RealSite.getCommunityManager();
		}
		
		/// <inheritdoc/>
		public IMetricsManager getMetricsManager()
		{
			return this.RealSite.getMetricsManager();
		}
	    
		/// <inheritdoc/>
		public ISiteConfigData[] getProvisinedSitesConfig()
		{
			return this.RealSite.getProvisinedSitesConfig();
		}
		
		/// <inheritdoc/>
		public byte[] downloadURL ( String url )
		{
			return RealSite.downloadURL(url);
		}
		/// <inheritdoc/>
		public bool isFile(string url)
		{
			return RealSite.isFile(url);
		}
		
		/// <inheritdoc/>
		public IFeedItem[] getActivityFeed(QueryArguments qyArgs, PageArguments pgArgs)
		{
			return RealSite.getActivityFeed(qyArgs, pgArgs);
		}
		
		#endregion

		#region ContentNode Members

		/// <inheritdoc/>
		public virtual ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
		{
			// Children come from the wrapped site unless a subclass overrides this, as QuerySite
			// does to return search results.
			return RealSite.getChildren(args, refresh, monitor);
		}

		/// <inheritdoc/>
		public ContentSite getRootSite()
		{
			return RealSite.getRootSite();
		}

		/// <inheritdoc/>
		public override void  accept(ContentNodeVisitor visitor)
		{
			// Passes this proxy, not the wrapped site, so a visitor that collects sites stores the
			// proxy.
			visitor.visitContentSite(this);
		}

		/// <inheritdoc/>
		public string getSiteUrl(string url)
		{
			return RealSite.getSiteUrl(url);
		}
		#endregion
	}
}
