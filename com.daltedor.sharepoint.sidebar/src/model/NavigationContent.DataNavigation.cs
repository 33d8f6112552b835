/*
 * Turns a saved favorite or a chosen site or folder into the sidebar's current location.
 * gotoFavorite resolves the site configuration and view item, then hands off to gotoSite or
 * gotoFolder. Both of those funnel into gotoContentNode, which sets the back link, breadcrumbs,
 * history, children and background jobs. The shared fields _navigationFailed, _siteConfiguration,
 * _favorite and _backLink are overwritten on every navigation. _navigationFailed is set to true
 * early and cleared only once gotoContentNode finishes. The work is meant to run off the SWT UI
 * thread, but that rule is only logged, not enforced.
 */
using System;
using System.Reflection.Emit;
using ikvm;
using ikvm.runtime;
using com;
using com.daltedor;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
namespace com.daltedor.sharepoint.sidebar.model
{
    public partial class NavigationContent : java.lang.Object, SidebarModelChangedListener,IPropertiesBase
    {
        public partial class NavigationContentData : java.lang.Object, INavigationData,IPropertiesBase 
        {
            /// <summary>
            /// Navigates to a favorite. An explicit conf wins; otherwise the stored configuration
            /// is reused when its site URL matches the favorite's, ignoring case. Failing that, the
            /// configuration is resolved from the favorite itself. A favorite without a library id
            /// opens the site, and one with a library id opens its folder with the saved view,
            /// document and tags.
            /// </summary>
            internal void gotoFavorite(IFavorite fav, ISiteConfiguration conf, IProgressMonitor monitor) 
            {
                // A null favorite, or one whose type gotoVirtualFavorite reports as handled, ends
                // here before any state is touched.
                if (fav == null || this.gotoVirtualFavorite(fav.getType(), monitor)) 
                {
                    return;
                }
                this.setNoLocation();
                this._favorite = fav;
                // An uninitialized favorite marks the navigation as failed before the
                // unreachable-location error is raised, so the flag reflects the failure.
                if (!this._favorite.isInitialized(true)) 
                {
                    this._navigationFailed = true;
                    NavigationContent.throwLocationIsUnreachable(this._favorite);
                }
                monitor.beginTask(JTextUtil.escapeFormat(SideBarMessages.RetrievingFromLocation, new object[] { 
                        fav.getTitle()
                     }), -1);
                // The flag is set to 1 when the site may differ from the current one, so the task
                // is renamed with the site name further down.
                int on = 0;
                ISiteConfiguration siteConfiguration = null;
                if (conf != null) 
                {
                    siteConfiguration = conf;
                    on = 1;
                }
                else 
                {
                    siteConfiguration = this._siteConfiguration;
                    if (siteConfiguration == null || !java.lang.String.instancehelper_equalsIgnoreCase(fav.getSiteUrl(), siteConfiguration.getSiteUrl())) 
                    {
                        siteConfiguration = SiteHelper.resolveFavoriteConfig(fav);
                        on = 1;
                    }
                }
                if (this.getSite() == null) 
                {
                    on = 1;
                }
                // Stays true if anything below throws; only a completed gotoContentNode sets it
                // back to false.
                this._navigationFailed = true;
                if (siteConfiguration == null) 
                {
                    monitor.done();
                    string message = SideBarMessages.SiteNotRegistered;
                    
                    throw new NavigationFailedException(message);
                }
                // The resolved configuration is stored before the personal-site substitution
                // below, so the field keeps the base site while the local variable may become a
                // copy for the favorite's personal-site URL.
                this._siteConfiguration = siteConfiguration;
                int on2 = 0;
                string mySiteName;
                // Favorites that point to a personal site get a copied configuration for the
                // personal-site URL. That copy is only made when the resolved site is not already
                // marked as one.
                if (fav.referToMySite() && !siteConfiguration.isAnyOneDriveSite()) 
                {
                    siteConfiguration = SiteConfiguration.createSiteConfiguration(siteConfiguration, fav.getMySiteUrl(), siteConfiguration.getFriendlyName());
                    mySiteName = fav.getMySiteName();
                    siteConfiguration.setAnyOneDriveSite();
                    if (mySiteName != null) 
                    {
                        siteConfiguration.setFriendlyName(mySiteName);
                    }
                    else 
                    {
                        // With no stored personal-site name, the friendly name is taken from the
                        // loaded content site after the view item is created.
                        on2 = 1;
                    }
                }
                if (on != 0) 
                {
                    monitor.beginTask(JTextUtil.format(SideBarMessages.RetrievingFromLocation, new object[] { 
                            this.getSiteName(siteConfiguration)
                         }), -1);
                }
                // Only logs when called on the UI thread; execution continues either way.
                this.assertNotUIThread();
                ViewItem viewItem = NavigationContent.createViewItemForSite(fav, siteConfiguration, UserProfileHelper.CacheRefreshLevel.RefreshOnError, monitor);
                ContentSite contentSite = (ContentSite)viewItem.getContentNode();
                if (contentSite != null) 
                {
                    // Refreshes the configuration's properties from the loaded site before it is
                    // registered as a known site.
                    siteConfiguration.initPropertiesFromSite(contentSite, true);
                }
                ExtensionsHelper.getConfigurationProvider().registerKnownSite(siteConfiguration);
                if (on2 != 0) 
                {
                    siteConfiguration.setFriendlyName(contentSite.getName());
                }
                if (JTextUtil.IsNullOrEmpty(fav.getLibraryId())) 
                {
                    this.setTagsFilter(null);
                    this.gotoSite(viewItem, RefreshLevel.ItemsRefresh, monitor);
                }
                else 
                {
                    Folder folder = NavigationContent.fetchFolder(fav, contentSite, monitor);
                    ViewItem viewItem2 = ViewItem.createViewItem(folder, siteConfiguration);
                    if (fav.isDefaultView()) 
                    {
                        this.useDefaultView();
                    }
                    else 
                    {
                        // A specific view id selects that view when the folder still has it. A
                        // missing view leaves the current view unchanged rather than failing.
                        if (JTextUtil.notEmpty(fav.getLibraryViewId())) 
                        {
                            LibraryView libraryView = NavigationContent.getLibraryView(folder, fav.getLibraryViewId());
                            if (libraryView != null) 
                            {
                                this.setView(libraryView);
                            }
                            try 
                            {
                                // A saved document is only added when a document name exists, the
                                // view was found, and hasSameQuery(null, false) returns false.
                                if (JTextUtil.notEmpty(fav.getDocumentName()) && libraryView != null && !libraryView.hasSameQuery(null, false)) 
                                {
                                    this.setDocument(folder.getDocument(fav.getDocumentName()));
                                }
                            }
                            catch (Exception ex) 
                            {
                                // A document that cannot be added is logged, and navigation to the
                                // folder still goes ahead.
                                NavigationContent.getLogger().log(java.util.logging.Level.WARNING, "Goto location Document favorite: Failed to add document to view", ex);
                            }
                        }
                        else 
                        {
                            this.setView(null);
                        }
                    }
                    // Saved tags are resolved through the folder library's view factory before the
                    // folder is opened.
                    this.setTagsFilter(resolveTags(folder.getLibrary().getViewFactory(), fav.getLibraryTags(), monitor));
                    this.gotoFolder(viewItem2, monitor);
                }
            }
            
            /// <summary>
            /// Rebuilds the breadcrumbs from the node using whatever _siteConfiguration holds at
            /// call time.
            /// </summary>
            public virtual void updateBreadCrumbs(ContentNode node) 
            {
                this._breadCrumbs = NavigationContent.getBreadCrumbs(node, this._siteConfiguration);
            }
            
            /// <summary>
            /// Records a history entry, but only while the model is in the documents tab. When no
            /// view item is given and a configuration is, one is built from the node. If both are
            /// null, a null view item is recorded.
            /// </summary>
            private void addToNavigationHistory(ContentNode node, BaseViewItem viewItem, ISiteConfiguration siteConfig) 
            {
                if (!this._model.inDocumentsTab()) 
                {
                    return;
                }
                this._historyItemAdded = true;
                if (siteConfig != null && viewItem == null) 
                {
                    viewItem = ViewItem.createViewItem(node, siteConfig);
                }
                this._navigationHistory.add(new DocumentsHistoryItem(viewItem, this));
            }
            
            /// <summary>
            /// Starts the search-availability check as a child job, and only when a site is loaded.
            /// gotoContentNode clears _isSearchEnabled just before this runs.
            /// </summary>
            private void setSearchEnabled(IProgressMonitor monitor) 
            {
                if (this.getSite() != null) 
                {
                    JUIUtil.execChildJob(monitor, new NavigationContent.NavigationContentData.SearchEnabledJob(this));
                }
            }
            
            /// <summary>
            /// Rebuilds _favorite from the current location, base view, default-view flag and tags,
            /// titled with the location name. With no location, a query, or a library flagged
            /// library.IsVirtualLibrary, the previous _favorite is kept.
            /// </summary>
            private void setFavorite() 
            {
                ViewItem location = this.getLocation();
                if (location == null || this.isQuery() || JTextUtil.isTrue(this.getLibrary(), "library.IsVirtualLibrary")) 
                {
                    return;
                }
                this._favorite = Favorite.create(location, this.getBaseView(), this._navigationView.isDefaultView(), this.getTagsFilter(), false);
                this._favorite.setTitle(location.getName());
            }
            
            /// <summary>
            /// Falls back to a generic site label when no configuration is given.
            /// </summary>
            private string getSiteName(ISiteConfiguration config) 
            {
                if (config == null) 
                {
                    return SideBarMessages.ASite;
                }
                return config.getFriendlyName();
            }
            
            private void clearState() 
            {
                this.setInitialState(null);
            }
            
            /// <summary>
            /// Always throws after marking the navigation as failed. The "not configured" message
            /// is used when there are no site configurations or no URL; otherwise the "not
            /// registered" message is used.
            /// </summary>
            private void siteNavigationFailed(string url) 
            {
                this._navigationFailed = true;
                ISiteConfiguration[] siteConfigurations = this._model.getSiteConfigurations();
                if (JColl.isNullOrEmpty(siteConfigurations) || JTextUtil.IsNullOrEmpty(url)) 
                {
                    string message = SideBarMessages.SiteIsNotConfigured;
                    
                    throw new NavigationFailedException(message);
                }
                string error = SideBarMessages.SiteNotRegistered;
                
                throw new NavigationFailedException(error);
            }
            
            /// <summary>
            /// Convenience overload that always uses RefreshLevel.ItemsRefresh.
            /// </summary>
            private void gotoFolder(ViewItem viewItem, IProgressMonitor monitor) 
            {
                this.gotoFolder(viewItem, RefreshLevel.ItemsRefresh, monitor);
            }
            
            /// <summary>
            /// Switches to the default view before loading the site. The monitor is marked done in
            /// the finally block, so the progress task ends even when navigation throws.
            /// </summary>
            private void gotoSite(ViewItem site, RefreshLevel refresh, IProgressMonitor monitor) 
            {
                this.useDefaultView();
                this.assertNotUIThread();
                try
                {
                    monitor.beginTask(this.getTaskName(site), -1);
                    this.setInitialState(site);
                    this.gotoContentNode(site, refresh, monitor);
                }
                finally
                {
                    monitor.done();
                }
            }
            
            /// <summary>
            /// Display.getCurrent returns a display only on an SWT UI thread. A severe log entry is
            /// written, but the call is not stopped.
            /// </summary>
            private void assertNotUIThread() 
            {
                if (Display.getCurrent() != null) 
                {
                    NavigationContent.getLogger().severe("****************Assertion failed: NavigationContent called from UI thread");
                }
            }
            
            /// <summary>
            /// Picks the progress text: query items show their title and query context; sites show
            /// their own name; other nodes show the name of their library.
            /// </summary>
            private string getTaskName(ViewItem item) 
            {
                string name = item.getName();
                ContentNode contentNode = item.getContentNode();
                if (item is IQueryItem) 
                {
                    name = ((IQueryItem)item).getQueryTitle();
                    return JTextUtil.escapeFormat(SideBarMessages.Query, new object[] { 
                            name, ((ContentQueryNode)contentNode).getQueryContext()
                         });
                }
                if (contentNode is ContentSite) 
                {
                    return JTextUtil.escapeFormat(SideBarMessages.RetrievingFromLocation, new object[] { 
                            name
                         });
                }
                return JTextUtil.escapeFormat(SideBarMessages.RetrievingFromLocation, new object[] { 
                        ((ContentNode)contentNode.getLibrary()).getName()
                     });
            }
            
            /// <summary>
            /// Core navigation step shared by gotoSite and gotoFolder. Breadcrumbs and the history
            /// entry are written before children are fetched, so they are recorded even if fetching
            /// fails. Background jobs, visible columns, search history or site location, and the
            /// favorite follow only after a successful fetch.
            /// </summary>
            private void gotoContentNode(ViewItem viewItem, RefreshLevel refreshLevel, IProgressMonitor monitor) 
            {
                this._isSearchEnabled = false;
                ContentNode contentNode = viewItem.getContentNode();
                ContentNode parent = contentNode.getParent();
                // At the top level, with the branding flag set, an empty back link is used. Query
                // nodes, and top-level nodes without the flag, leave the previous _backLink in
                // place.
                if (parent == null && BrandingProvider.HideGoUpLinkAtUppestLocation.isTrue(new object[0])) 
                {
                    this._backLink = new BrowseUpItem();
                }
                else 
                {
                    if (parent != null && !(contentNode is ContentQueryNode)) 
                    {
                        BrowseUpItem backLink;
                        // Office 365 group locations link back to the all-favorites item instead
                        // of to their parent.
                        if (com.daltedor.sharepoint.sidebar.social.Office365GroupsHelper.isOffice365Group(contentNode.getAccessUrl())) 
                        {
                            BrowseUpItem.isOverrideAtSearchResult();
                            backLink = new BrowseUpItem((BaseViewItem.VirtualBaseViewItem)AllFavoritesViewItem.instance);
                        }
                        else 
                        {
                            BrowseUpItem.isOverrideAtSearchResult();
                            backLink = new BrowseUpItem(parent, this._siteConfiguration);
                        }
                        this._backLink = backLink;
                    }
                }
                this.updateBreadCrumbs(contentNode);
                this.addToNavigationHistory(contentNode, viewItem, this._siteConfiguration);
                try 
                {
                    this.fetchChildren(contentNode, refreshLevel, monitor);
                }
                catch (org.eclipse.core.runtime.OperationCanceledException) 
                {
                    throw;
                }
                catch (Exception ex) 
                {
                    // The exception class name is matched by substring. For a
                    // ViewIsNotSupportedException the failed flag is cleared, but the wrapped
                    // exception is still thrown.
                    if (java.lang.String.instancehelper_indexOf(java.lang.Object.instancehelper_getClass(ex).getName(), "ViewIsNotSupportedException") != -1) 
                    {
                        this._navigationFailed = false;
                    }
                    string message = java.lang.Throwable.instancehelper_getMessage(ex);
                    throw new NavigationFailedException(message, ex);
                }
                if (contentNode.getLibrary() != null) 
                {
                    // Content types are only loaded for nodes inside a library.
                    JUIUtil.execChildJob(monitor, new NavigationContent.NavigationContentData.ContentTypesJob(this, contentNode));
                }
                this.initVisibleColumns();
                this.setSearchEnabled(monitor);
                // Query results go to the search history; other nodes update the site location in
                // the navigation history.
                if (contentNode is ContentQueryNode) 
                {
                    this._searchHistory.add(contentNode);
                }
                else 
                {
                    this._navigationHistory.setSiteLocation(this._siteConfiguration, contentNode);
                }
                this._navigationFailed = false;
                this.setFavorite();
            }
            
            /// <summary>
            /// Accepts only ContentSite and Folder nodes. For any other type it throws
            /// IllegalArgumentException, naming the actual class in the message.
            /// </summary>
            public virtual void testNavigationArgument(ContentNode node) 
            {
                if (!(node is ContentSite) && !(node is Folder)) 
                {
                    string message = JTextUtil.format("Item type must be folder or site. Actual type is {0}.", new object[] { 
                            java.lang.Object.instancehelper_getClass(node).getName()
                         });
                    
                    throw new java.lang.IllegalArgumentException(message);
                }
            }
            
            /// <summary>
            /// Unlike gotoSite, this keeps the current view, so a view set by gotoFavorite just
            /// before the call survives. The monitor is still marked done in finally.
            /// </summary>
            private void gotoFolder(ViewItem folder, RefreshLevel refreshLevel, IProgressMonitor monitor) 
            {
                try
                {
                    monitor.beginTask(this.getTaskName(folder), -1);
                    this.setInitialState(folder);
                    this.gotoContentNode(folder, refreshLevel, monitor);
                }
                finally
                {
                    monitor.done();
                }
            }
            
            /// <summary>
            /// Returns the current folder only when it is a query node, otherwise null.
            /// </summary>
            public virtual ContentQueryNode getQueryFolder() 
            {
                if (this.getFolder() is ContentQueryNode) 
                {
                    return (ContentQueryNode)this.getFolder();
                }
                return null;
            }
            
            /// <summary>
            /// A site-level query takes precedence; the folder query is the fallback.
            /// </summary>
            public virtual ContentQueryNode getQuery() 
            {
                ContentQueryNode contentQueryNode = this.getQuerySite();
                if (contentQueryNode == null) 
                {
                    contentQueryNode = this.getQueryFolder();
                }
                return contentQueryNode;
            }
            
            /// <summary>
            /// Returns the favorite as rebuilt by setFavorite. When setFavorite skips the rebuild,
            /// the earlier _favorite, possibly null, is returned.
            /// </summary>
            private IFavorite createFavorite() 
            {
                this.setFavorite();
                return this._favorite;
            }
            
            /// <summary>
            /// True when either the site or the folder holds a query node.
            /// </summary>
            public virtual bool isQuery() 
            {
                return this.getQuery() != null;
            }
        }
    }
}
