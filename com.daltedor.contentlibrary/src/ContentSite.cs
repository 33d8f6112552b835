using System;
using com.daltedor.contentlibrary.feed;
using com.daltedor.contentlibrary.search;
using com.daltedor.social;

namespace com.daltedor.contentlibrary {

public interface ContentSite : ContentNode,com.daltedor.utils.IPropertiesBase
		{

    // we assume that the site never changes (only refreshed) - it is complex to handle site change and does not make sense
    // to do that

    /**
     * returns same instance as in the node
     */
    ConnectionInfoEx getConnectionInfo();
	
	
	/***
	 * Returns all SiteCollections in the current ContentSite object (url)
	 * */
    ContentSite[] getSites(
    	com.daltedor.social.QueryArguments args);
    
    
    /***
	 * Returns all SiteCollections in the current ContentSite object (url)
	 * */	
    ContentSite[] getSiteCollections(
    	com.daltedor.social.QueryArguments args);
    
    
    String[] getSiteCollectionData(String url);
    
	/// <summary>
	/// Sends an HTTP HEAD request to the address and returns the response.
	/// </summary>
	HeadResponse sendHeadRequest(String url);

    /**
       * all libraries are from current site-collection (even if broken subsites might
       * link to site-collections)
       *
       * IMPORTANT: get refreshed information about the libraries
       * - whether their URL is valid (some broken references might not have valid URL)
       * - whether the item is known to server (in such case use Search service to retrieve this information)
       * */
    ContentLibrary[] getLibraries(
    	com.daltedor.social.QueryArguments args);


    /**
       * same as getLibraries but libraryId is Global ID of the library i.e. includes site id and
       * valid only for current site. Implementation return null if library is not known on the server.
       */
    ContentLibrary getLibrary(String libraryId);


    CalendarLibrary[] getCalendarLibraries();

    /// <summary>
    /// A site is only ever refreshed, never switched to another one, and refresh takes the proxy
    /// settings to use.
    /// </summary>
    void refresh(SiteWebProxyData proxySettings);

    /**
       * get Site by path (preferred to use this method rather then getRootSite().getSite(path))
       */
    ContentSite getSite(String path);
    /**
       * special hook because sites require specific treatment in Drag and drop
       */
    ContentSite getRootSite();

    /**
       * Implementation tip: a single connector should return the same instance..
       *
       * Site never changes for a connector type
       */
    QueryManager getQueryManager();

    /// <summary>
    /// Managers for user profiles, micro blogging, following, likes, communities and metrics on
    /// this site.
    /// </summary>
    UserProfileManager getUserProfileManager();

    IMicroBloggerManager getMicroBloggerManager();

    com.daltedor.social.IFollowManager getFollowManager();

    com.daltedor.social.ILikesManager getLikesManager();

    com.daltedor.social.ICommunityManager getCommunityManager();

    IMetricsManager getMetricsManager();

    /// <summary>
    /// Reads children as a change set. refresh controls how the cached state is updated.
    /// </summary>
    ContentChanges getChildren(com.daltedor.social.QueryArguments args, ChangeRefreshType refresh , ContentTaskProgress monitor);


    ISiteConfigData[] getProvisinedSitesConfig();
    
       
    /// <summary>
    /// Works out the address of the site that holds the given address.
    /// </summary>
    String getSiteUrl(String url);
    
   
    /// <summary>
    /// Reports whether the address points to a file rather than a folder or site.
    /// </summary>
    bool isFile(String url);

    /// <summary>
    /// Looks up a manager by name. The caller casts the result.
    /// </summary>
    Object getManager(String managerName);
    
    String getSiteDescription(bool refresh);
    
    /// <summary>
    /// These methods convert between guest, WOPI frame, GUID and plain document addresses.
    /// </summary>
    String getDocumentUrlByGuestUrl(String url); 
    
    String getDocumentUrlByWopiFrameUrl(String url); 
    
    String getDocumentUrlByGuid(String guid); 
    
    String getWopiFrameUrlByDocumentUrl(String url); 
    
    
    ILabel[] GetComplianceLabels();  
    
    IFeedItem[]
    	getActivityFeed(
    		com.daltedor.social.QueryArguments qyArgs,
    		com.daltedor.social.PageArguments pgArgs); 
    
    /// <summary>
    /// Downloads the whole response into memory.
    /// </summary>
    byte[] downloadURL(String url);
    
    String getVersion(); 
}
}
