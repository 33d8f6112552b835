/*
 * Moves the sidebar's navigation state to a refreshed location, a search, a virtual item or a
 * different library view, and reacts to site and column configuration changes. Each change works
 * on a copy from getNavigationDataCopy and never edits the live object. Navigation methods pass
 * the copy to raiseNavigationContextChangedEvent from a finally block, so the event is raised even
 * when the navigation step throws. Configuration handlers store the copy in _navigationData
 * themselves. Static helpers resolve library views, default libraries and tag-filter views, and
 * the nested jobs return their result through a one-element array passed in by the caller.
 */
using System;
using java.lang;
using java.util;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.model
{
    public partial class NavigationContent : java.lang.Object, SidebarModelChangedListener, com.daltedor.utils.IPropertiesBase
    {
        /// <summary>
        /// Refreshes a copy of the navigation data from sourceData. Because the event call is in
        /// finally, a refresh that fails partway still hands on the copy as it stands, with reason
        /// RefreshNavigationLocation and false as the flag.
        /// </summary>
        public virtual void refreshItself(INavigationData sourceData, org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.refreshItself(sourceData, monitor);
            }
            finally
            {
                raiseNavigationContextChangedEvent(navigationData, NavigationContextChangeReason.RefreshNavigationLocation, false, monitor);
            }
        }

        /// <summary>
        /// Returns null in three cases: folder is null, the library has no view factory, or viewId
        /// fails JTextUtil.notEmpty. Only when all three checks pass is the view looked up by id.
        /// For example, a valid folder with viewId "" gives null without asking the factory.
        /// </summary>
        public static com.daltedor.contentlibrary.LibraryView getLibraryView(com.daltedor.contentlibrary.Folder folder, string viewId)
        {
            if (folder == null)
                return null;
            com.daltedor.contentlibrary.LibraryViewFactory viewFactory = folder.getLibrary().getViewFactory();
            return viewFactory == null || !com.daltedor.common.JTextUtil.notEmpty(viewId) ? null : viewFactory.getView(viewId);
        }

        /// <summary>
        /// Accepts only ContentSite or Folder nodes, including subclasses, since the check uses is.
        /// Any other node type raises IllegalArgumentException, and the message names the node's
        /// runtime class.
        /// </summary>
        public static void testNavigationArgument(com.daltedor.contentlibrary.ContentNode node)
        {
            if (!(node is com.daltedor.contentlibrary.ContentSite) && !(node is com.daltedor.contentlibrary.Folder))
            {
                string s = com.daltedor.common.JTextUtil.format("Item type must be folder or site. Actual type is {0}.", java.lang.Object.instancehelper_getClass(node).getName());
                throw new IllegalArgumentException(s);
            }
        }

        /// <summary>
        /// Switches the copy to the default view before starting the search, so the search never
        /// runs under a custom view left from an earlier navigation. The event is raised with
        /// NavigateToAnyLocation and false.
        /// </summary>
        public virtual void gotoSearch(ViewItem item, org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.useDefaultView();
                navigationData.gotoSearch(item, monitor);
            }
            finally
            {
                raiseNavigationContextChangedEvent(navigationData, NavigationContextChangeReason.NavigateToAnyLocation, false, monitor);
            }
        }

        /// <summary>
        /// Same copy-then-raise pattern as gotoSearch, but the event is raised with true as the
        /// third argument, and the current view is left as it is.
        /// </summary>
        public virtual void gotoVirtualItem(BaseViewItem.VirtualBaseViewItem virtualLoc, org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.gotoVirtualItem(virtualLoc, monitor);
            }
            finally
            {
                raiseNavigationContextChangedEvent(navigationData, NavigationContextChangeReason.NavigateToAnyLocation, true, monitor);
            }
        }

        /// <summary>
        /// The view is set before gotoInstance, so the target is loaded under the new view. A null
        /// item means "stay here": the current location from getLocation(true) is reloaded under
        /// the view. The event uses the overload without the bool flag.
        /// </summary>
        public virtual void gotoView(ViewItem item, com.daltedor.contentlibrary.LibraryView view, org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.setView(view);
                navigationData.gotoInstance(item != null ? item : navigationData.getLocation(true), monitor);
            }
            finally
            {
                raiseNavigationContextChangedEvent(navigationData, NavigationContextChangeReason.NavigationSetView, monitor);
            }
        }

        /// <summary>
        /// Same as gotoView, except useDefaultView replaces setView. A null item reloads the
        /// current location under the default view.
        /// </summary>
        public virtual void gotoDefaultView(ViewItem item, org.eclipse.core.runtime.IProgressMonitor monitor)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.useDefaultView();
                navigationData.gotoInstance(item != null ? item : navigationData.getLocation(true), monitor);
            }
            finally
            {
                raiseNavigationContextChangedEvent(navigationData, NavigationContextChangeReason.NavigationSetView, monitor);
            }
        }

        /// <summary>
        /// Raises no navigation event. The copy is stored straight into _navigationData in finally,
        /// so it replaces the live data even when addItemsToView throws. Unlike
        /// siteConfigurationChanged, it does not check whether _navigationData changed after the
        /// copy was taken.
        /// </summary>
        public virtual void addItemsToView(com.daltedor.contentlibrary.ContentNode[] items, ViewItem targetItem)
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            try
            {
                navigationData.addItemsToView(items, targetItem);
            }
            finally
            {
                _navigationData = navigationData;
                // Full fence after the store, so the assignment is not reordered with later memory
                // operations on this thread.
                System.Threading.Thread.MemoryBarrier();
            }
        }

        /// <summary>
        /// Reads the tags filter from the navigation data live at the moment of the call, without
        /// taking a copy.
        /// </summary>
        public virtual com.daltedor.contentlibrary.metadata.ITerm[] getCurrentTagsFilter()
        {
            return this._navigationData.getTagsFilter();
        }

        /// <summary>
        /// Goes through getNavigationData() rather than reading the _navigationData field directly
        /// as the getters around it do.
        /// </summary>
        public virtual com.daltedor.social.IOffice365TeamChannel getCurrentTeamChannel()
        {
            return this.getNavigationData().getTeamChannel();
        }

        public virtual com.daltedor.sharepoint.sidebar.favorites.IFavorite getFavorite()
        {
            return this._navigationData.getFavorite();
        }

        public virtual void siteConfigurationChanged(List siteConfigurations)
        {
            // With no try/finally here, an exception leaves the previous navigation data in place
            // and the copy is discarded. Data that a navigation put in place meanwhile is not put
            // back: the change is made again on it.
            NavigationContentData current, navigationData;
            // Optimistic retry loop. Each pass clones the latest data for _model and applies the
            // change to the clone. The clone is stored only if _navigationData still refers to the
            // snapshot read at the start of the pass. Example: this thread reads D1, another
            // thread stores D2, so CompareExchange returns D2, which is not D1, and the loop
            // repeats on D2.
            do
            {
                current = _navigationData;
                navigationData = current.cloneFor(_model);
                navigationData.siteConfigurationChanged(siteConfigurations);
            }
            while (System.Threading.Interlocked.CompareExchange(ref _navigationData, navigationData, current) != current);
        }

        /// <summary>
        /// No try/finally: if the copy's handler throws, the exception propagates, the copy is
        /// dropped and _navigationData keeps its previous value. On success the copy replaces the
        /// live data with a plain store, followed by a fence.
        /// </summary>
        public virtual void visibleColumnsConfigurationChanged()
        {
            NavigationContentData navigationData = getNavigationDataCopy();
            navigationData.visibleColumnsConfigurationChanged();
            _navigationData = navigationData;
            System.Threading.Thread.MemoryBarrier();
        }

        /// <summary>
        /// Listener callback with an empty body: this class takes no action when notified of a
        /// navigation context change.
        /// </summary>
        public virtual void navigationContextChanged(INavigationData newCtx, NavigationContextChangeReason reason) { }

        /// <summary>
        /// Listener callback with an empty body: a change of selected site configuration is ignored
        /// here.
        /// </summary>
        public virtual void siteConfigurationSelectionChanged(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration newSite, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldSite) { }

        /// <summary>
        /// Reads the int from whichever navigation data is live at call time.
        /// </summary>
        public virtual int getPrevNonSearchItem()
        {
            return _navigationData.getPrevNonSearchItem();
        }

        /// <summary>
        /// Always refreshes at SchemaRefresh level with a NullProgressMonitor, so progress from
        /// this path is reported to no one.
        /// </summary>
        public virtual void refresh(com.daltedor.settings.ISettingsEnum configurationChange)
        {
            this.refresh(com.daltedor.sharepoint.sidebar.RefreshLevel.SchemaRefresh, configurationChange, new org.eclipse.core.runtime.NullProgressMonitor());
        }

        /// <summary>
        /// Returns null if the site's node is not a ContentSite, or if the "site.DefaultLibraryId"
        /// property is null. An empty id is not filtered out here and goes on to getLibrary. A null
        /// site argument raises NullReferenceException on the first call.
        /// </summary>
        public static ViewItem getDefaultLibrary(ViewItem site)
        {
            if (!(site.getContentNode() is com.daltedor.contentlibrary.ContentSite))
                return null;
            string libraryId = site.getString("site.DefaultLibraryId");
            if (libraryId != null)
            {
                return site.createViewItem(((com.daltedor.contentlibrary.ContentSite)site.getContentNode()).getLibrary(libraryId));
            }
            return null;
        }

        /// <summary>
        /// True only when JTextUtil.isTrue reports the "library.view.IsRecursiveView" property as
        /// true for this view.
        /// </summary>
        public static bool isRecursiveView(com.daltedor.contentlibrary.LibraryView view)
        {
            return com.daltedor.common.JTextUtil.isTrue(view, "library.view.IsRecursiveView");
        }

        /// <summary>
        /// Builds one view that filters the library by tags. Only columns passing
        /// TaxonomyFieldFilter are offered to TermViewTransformer, which turns the terms into view
        /// conditions. combineViews joins these conditions with pred, for example Or to match any
        /// tag.
        /// </summary>
        public static com.daltedor.contentlibrary.LibraryView createTagsFilterView(com.daltedor.contentlibrary.ContentLibrary lib, com.daltedor.contentlibrary.LibraryViewFactory viewFact, com.daltedor.contentlibrary.metadata.ITerm[] tags, bool useViewScope, com.daltedor.contentlibrary.CamlLogicalOperator pred)
        {
            bool useView = useViewScope;

            // Only fields accepted by TaxonomyFieldFilter can be used as tag filter columns.
            var allowedColumnNames = com.daltedor.common.collections.JColl.collect(lib.getFieldsDefinition(), new TaxonomyFieldFilter());

            com.daltedor.contentlibrary.LibraryView tagsView = combineViews(viewFact, tags, pred, new TermViewTransformer(lib, allowedColumnNames, viewFact));

            // With useViewScope false, the tag view is ANDed with a recursive view created from a
            // null node with true, scoping the filter to the whole library. With useViewScope
            // true, the tag view is returned as is, for the caller to use at view level.
            if (!useView)
            {//Use library level
                return viewFact.combineViews(viewFact.createRecursiveView((com.daltedor.contentlibrary.ContentNode)null, true), tagsView, com.daltedor.contentlibrary.CamlLogicalOperator.And);
            }

            return tagsView; //Use view level
        }

        //------------------------------------------------------------------------------------
        internal class FetchFolderJob : global::com.daltedor.common.SecondJob
        {
            /// <summary>
            /// The fields are set once in the constructor. parent is a caller-owned array: run
            /// writes the resolved library or folder into parent[0], which makes it visible to
            /// whoever holds the array.
            /// </summary>
            private readonly global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite;
            private readonly global::com.daltedor.contentlibrary.ContentSite site;
            private readonly global::com.daltedor.contentlibrary.Folder[] parent;

            internal FetchFolderJob(global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, global::com.daltedor.contentlibrary.ContentSite site, global::com.daltedor.contentlibrary.Folder[] parent)
            {
                this.favorite = favorite;
                this.site = site;
                this.parent = parent;
            }

            /// <summary>
            /// Finds the favorite's library by id. If that fails and the location is offline, it
            /// tries the offline location URL before throwLocationIsUnreachable is called.
            /// parent[0] is set to the library first, so a favorite with an empty folder path
            /// resolves to the library itself.
            /// </summary>
            protected internal override void run()
            {
                // Offline handling applies only when both the favorite and the site's
                // "site.IsOffline" property say offline.
                bool isOffline = this.favorite.isOffline() && this.site.isTrue("site.IsOffline");
                global::com.daltedor.contentlibrary.ContentLibrary library = this.site.getLibrary(this.favorite.getLibraryId());
                if (library == null)
                {
                    if (isOffline)
                    {
                        library = this.site.getLibrary(global::com.daltedor.contentlibrary.syncoffline.OfflineSyncHelper.getOfflineLocationUrl(this.favorite.getFullUrl(), false));
                    }
                    if (library == null)
                    {
                        NavigationContent.throwLocationIsUnreachable(this.favorite);
                    }
                }
                this.parent[0] = library;
                if (global::com.daltedor.common.JTextUtil.notEmpty(this.favorite.getFolderPath()))
                {
                    this.parent[0] = library.getFolder(this.favorite.getFolderPath());
                    if (this.parent[0] == null)
                    {
                        // A missing folder is tolerated only offline, where the result falls back
                        // to the library itself. Online, throwLocationIsUnreachable is called.
                        if (isOffline)
                        {
                            this.parent[0] = library;
                        }
                        else
                        {
                            NavigationContent.throwLocationIsUnreachable(this.favorite);
                        }
                    }
                }
            }
        }
        //------------------------------------------------------------------------------------
        internal class CreateSiteViewItemJob : global::com.daltedor.common.SecondJob
        {
            /// <summary>
            /// refreshLevel is passed to each user-profile lookup in run. sitePath, when not empty,
            /// selects a subsite of the configured site. The created ViewItem goes into parent[0].
            /// </summary>
            private readonly global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration;
            private readonly global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel refreshLevel;
            private readonly string sitePath;
            private readonly global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite;
            private readonly global::com.daltedor.sharepoint.view.ViewItem[] parent;

            internal CreateSiteViewItemJob(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration, global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel refreshLevel, string sitePath, global::com.daltedor.sharepoint.sidebar.favorites.IFavorite favorite, global::com.daltedor.sharepoint.view.ViewItem[] parent)
            {
                this.siteConfiguration = siteConfiguration;
                this.refreshLevel = refreshLevel;
                this.sitePath = sitePath;
                this.favorite = favorite;
                this.parent = parent;
            }

            /// <summary>
            /// Prefers the server's user-profile cache: its site is taken and, if sitePath is not
            /// empty, narrowed to that subsite. With no cache, the site is fetched through
            /// getSiteForConfig with true. Either way, a null site calls one of the throw helpers
            /// before the ViewItem is created from the site and configuration.
            /// </summary>
            protected internal override void run()
            {
                global::com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache cacheForServer = global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getCacheForServer(this.siteConfiguration, this.refreshLevel);
                global::com.daltedor.contentlibrary.ContentSite contentSite;
                if (cacheForServer != null)
                {
                    contentSite = cacheForServer.getSite();
                    if (contentSite != null && global::com.daltedor.common.JTextUtil.notEmpty(this.sitePath))
                    {
                        contentSite = contentSite.getSite(this.sitePath);
                    }
                    if (contentSite == null)
                    {
                        // The cache path can name the cause of failure: a
                        // NoBrowserCredentialsException goes to throwNoBrowserCredentials. Any
                        // other connection exception is passed to throwLocationIsUnreachable.
                        if (cacheForServer.getConnectionException() is global::com.daltedor.sharepoint.sidebar.NoBrowserCredentialsException)
                        {
                            NavigationContent.throwNoBrowserCredentials(this.favorite);
                        }
                        else
                        {
                            NavigationContent.throwLocationIsUnreachable(this.favorite, cacheForServer.getConnectionException());
                        }
                    }
                }
                else
                {
                    // This path has no connection exception to inspect, so any failure is reported
                    // with throwLocationIsUnreachable and the favorite alone.
                    contentSite = global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSiteForConfig(this.siteConfiguration, this.refreshLevel, true);
                    if (contentSite != null && global::com.daltedor.common.JTextUtil.notEmpty(this.sitePath))
                    {
                        contentSite = contentSite.getSite(this.sitePath);
                    }
                    if (contentSite == null)
                    {
                        NavigationContent.throwLocationIsUnreachable(this.favorite);
                    }
                }
                this.parent[0] = global::com.daltedor.sharepoint.view.ViewItem.createViewItem(contentSite, this.siteConfiguration);
            }
        }
        //------------------------------------------------------------------------------------
        internal partial class GetChildrenJob : global::com.daltedor.common.SecondJob
        {
            /// <summary>
            /// The fields describe a child lookup: node is the parent node, and view, query, fields
            /// and queryArguments shape the request. result is a caller-owned array, so anything
            /// written into its elements is visible to the caller that passed it.
            /// </summary>
            private readonly global::com.daltedor.contentlibrary.ContentNode node;
            private readonly global::com.daltedor.social.QueryArguments queryArguments;
            private readonly global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration;
            private readonly global::com.daltedor.contentlibrary.ContentChanges[] result;
            private readonly global::com.daltedor.sharepoint.sidebar.RefreshLevel refreshLevel;
            private readonly global::com.daltedor.contentlibrary.LibraryView view;
            private readonly string query;
            private readonly string[] fields;

            /// <summary>
            /// Stores every argument unchanged, with no null checks. The result and fields arrays
            /// are kept by reference, not copied.
            /// </summary>
            internal GetChildrenJob(global::com.daltedor.contentlibrary.ContentNode node, global::com.daltedor.social.QueryArguments queryArguments, global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration, global::com.daltedor.contentlibrary.ContentChanges[] result, global::com.daltedor.sharepoint.sidebar.RefreshLevel refreshLevel, global::com.daltedor.contentlibrary.LibraryView view, string query, string[] fields)
            {
                this.node = node;
                this.queryArguments = queryArguments;
                this.siteConfiguration = siteConfiguration;
                this.result = result;
                this.refreshLevel = refreshLevel;
                this.view = view;
                this.query = query;
                this.fields = fields;
            }
        }
    }
}
