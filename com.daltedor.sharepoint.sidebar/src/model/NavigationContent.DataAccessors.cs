/*
 * Holds the navigation state of the sidebar: the current real or virtual location, its child
 * items, view and tag filters, visible columns, breadcrumbs and the history of visited places. The
 * navigation methods (gotoSite, gotoAllSites, gotoVirtualItem) reset state through clearState or
 * setNoLocation before filling in a new location, and each ends by recording the result in the
 * navigation history or moving on to another navigation step. Sorting, view and tag changes go to
 * the shared navigation view object. Per-place UI context such as the selection and expanded tree
 * paths is stored on the current history entry. siteConfigurationChanged removes history entries
 * whose site configuration is gone.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.contentlibrary.utils;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar.model
{
    public partial class NavigationContent
    {
        public partial class NavigationContentData : java.lang.Object, INavigationData, IPropertiesBase
        {
            ///
            /// <summary> * Display the cached content in navigation badge </summary>
            ///
            public virtual void setNavigationFailed(ContentNode optionalLocation, ISiteConfiguration optionalConfig)
            {
                // An initial state is built only when both a location and a configuration are
                // given; otherwise it is reset to null, while the configuration is stored either
                // way.
                if (optionalConfig != null && optionalLocation != null)
                {
                    setInitialState(ViewItem.createViewItem(optionalLocation, optionalConfig));
                }
                else
                {
                    setInitialState(null);
                }
                _siteConfiguration = optionalConfig;
                initVisibleColumns();
                // The failed attempt is recorded as an error entry in the history, so it appears
                // in back/forward navigation like any other place.
                _navigationHistory.addErrorItem();
            }

            public virtual void sort(TableVisibleColumn col)
            {
                if (col != null)
                {
                    // Ordering is applied against the real location when there is one, else the
                    // virtual one. The returned sort field is what gets saved, not the raw column
                    // values, so the saved UI configuration matches what the view actually
                    // accepted.
                    SortingField sortField = _navigationView.setOrderBy(col.getName(), col.getFieldName(), col.getSortDirection() == SWT.UP, _curLoc != null ? (BaseViewItem)_curLoc : _curVirtualLoc);
                    UIConfiguration uiConfiguration = ExtensionsHelper.getConfigurationProvider().getUIConfiguration();
                    uiConfiguration.setOrderByKey(sortField.fieldName);
                    uiConfiguration.setOrderIsAscending(sortField.ascending);
                    // The UI configuration is read, changed and written back as a whole, so the
                    // chosen order is kept in the UI configuration.
                    ExtensionsHelper.getConfigurationProvider().setUIConfiguration(uiConfiguration);
                }
                else
                {
                    // A null column clears the ordering instead of saving anything.
                    _navigationView.setOrderBy(null);
                }
                // The view and tags are rebuilt after either branch so the new ordering takes
                // effect at once.
                _navigationView.initViewAndTags(this, true);
            }

            public virtual void refresh(ContentNode[] modifiedItems, IProgressMonitor monitor)
            {
                // The modified items are ignored: any change triggers a full refresh of the items
                // with no specific target.
                refresh(RefreshLevel.ItemsFullRefresh, null, monitor);
            }

            /// <summary>
            /// Refresh the whole site
            /// </summary>
            public virtual void gotoSite(ISiteConfiguration siteConfig, IProgressMonitor monitor)
            {
                // The task length is unknown because site lookup and the optional jump to a
                // default library can take any number of steps.
                monitor.beginTask(JTextUtil.escapeFormat(SideBarMessages.RetrievingFromLocation, getSiteName(siteConfig)), IProgressMonitor.UNKNOWN);
                clearState();
                setSiteConfiguration(siteConfig);
                // The root item is built from a favorite made from the site URL, with cached
                // profile data refreshed only on error.
                ViewItem rootSite = createViewItemForSite(Favorite.createFromSiteUrl(siteConfig), siteConfig, UserProfileHelper.CacheRefreshLevel.RefreshOnError, monitor);
                if (rootSite == null)
                {
                    siteNavigationFailed(siteConfig.getSiteUrl());
                }
                // When a default library is found, navigation goes straight into that folder;
                // otherwise the root site itself is shown with a full item refresh.
                ViewItem defaultLibrary = getDefaultLibrary(rootSite);
                // check if the user has configured a default library
                if (defaultLibrary != null)
                {
                    gotoFolder(defaultLibrary, monitor);
                }
                else
                {
                    gotoSite(rootSite, RefreshLevel.ItemsFullRefresh, monitor);
                }
            }

            public virtual void useDefaultView()
            {
                _navigationView.useDefaultView();
                // Clearing the document after switching to the default view keeps a stale document
                // from staying selected under the new view.
                setDocument(null);
            }

            public virtual void setTagsFilter(ITerm[] tags)
            {
                _navigationView.setTags(tags);
            }

            public virtual bool isNavigationFailed()
            {
                return _navigationFailed;
            }

            public virtual void gotoAllSites(IProgressMonitor monitor)
            {
                // The location is cleared before the site list is reloaded, so no old site stays
                // current while the list changes.
                setNoLocation();
                _children = ViewItemsList.Empty;
                _navigationView.useDefaultView();
                ExtensionsHelper.getConfigurationProvider().reloadSitesList();
                // Navigation ends on the shared all-favorites virtual item, which does the
                // remaining state reset and adds the history entry.
                gotoVirtualItem(AllFavoritesViewItem.instance, monitor);
            }

            /// <summary>
            /// Navigates to the view item that was clicked in the breadcrumbs
            /// </summary>
            public virtual void gotoVirtualItem(BaseViewItem.VirtualBaseViewItem virtualLoc, IProgressMonitor monitor)
            {
                // State is cleared before the virtual location is assigned; assigning first would
                // let clearState wipe the new value.
                clearState();
                _curVirtualLoc = virtualLoc;
                _children = ViewItemsList.Empty;
                _navigationView.useDefaultView();
                // Children are loaded by the virtual item itself; the list here stays empty.
                virtualLoc.loadChildren(monitor);
                _navigationFailed = false;
                if (virtualLoc is AllFavoritesViewItem)
                {
                    // Favorites are ordered by their stored position, ascending, instead of by a
                    // column chosen by the user.
                    _navigationView.setOrderBy("--Favorite-Index--", true);
                }
                initVisibleColumns();
                // The history entry carries only the virtual item, with no real location or extra
                // context.
                addToNavigationHistory(null, virtualLoc, null);
            }

            public virtual void setView(LibraryView view)
            {
                // A new base view also resets the tag filter and the items added by hand, so
                // nothing from the previous view carries over.
                _navigationView.setBaseView(view);
                _navigationView.setTags(null);
                _navigationView.clearItemsAddedToView();
                setDocument(null);
            }

            public virtual ViewItem getLocation(bool ignoreNavigationFailed)
            {
                // After a failed navigation this returns null unless the caller asks to ignore the
                // failure, in which case the last real location is returned.
                return (_navigationFailed && !ignoreNavigationFailed) ? null : _curLoc;
            }

            public virtual void addItemsToView(ContentNode[] items, ViewItem targetItem)
            {
                _navigationView.addItemsToView(items, targetItem);
            }

            public virtual ITerm[] getTagsFilter()
            {
                return _navigationView.getTags();
            }

            public virtual string getQueryContext()
            {
                // Only query locations have context; any other location, or none, gives an empty
                // string.
                return (_curLoc is IQueryItem) ? ((IQueryItem)_curLoc).getQueryText() : "";
            }

            public virtual bool getForceUIRefresh()
            {
                return _forceUIRefresh;
            }

            public virtual bool IsSearchEnabled()
            {
                return _isSearchEnabled;
            }

            public virtual LibraryView getBaseView()
            {
                // The library's NoView is reported as no view at all (null), matched by id, so
                // callers never keep that view's id.
                LibraryView libView = _navigationView.getBaseView();
                // DL- bug fix for black page issue after close tab
                if (libView != null && getLibrary() != null && getLibrary().getViewFactory() != null && getLibrary().getViewFactory().getNoView() != null && libView.getId().Equals(getLibrary().getViewFactory().getNoView().getId()))
                {
                    //don't save the id of NoView - it will keep the localized description in lang file and can change in upgrade
                    return null;
                }
                return libView;
            }

            /*Getters and setters*/
            // $ specific for public API
            public virtual LibraryView getView()
            {
                return _navigationView.getView();
            }

            public virtual bool hasModifiedViewQuery()
            {
                return _navigationView.hasModifiedViewQuery();
            }

            public virtual IFavorite getLocationFavorite(bool allowVirtualLoc)
            {
                if (_curVirtualLoc != null && allowVirtualLoc)
                {
                    // A virtual location gives a new favorite on every call and never touches the
                    // cached one.
                    return Favorite.create(_curVirtualLoc);
                }
                if (_favorite == null)
                {
                    // The favorite for the real location is created once and cached until
                    // removeFavorite clears it.
                    createFavorite();
                }
                return _favorite;
            }

            public virtual NavigationHistory getNavigationHistory()
            {
                return _navigationHistory;
            }

            public virtual bool resetPlaceChanged()
            {
                // Reads and clears the flag in one call, so only the first caller after a place
                // change sees true.
                bool placeChanged = _exitingCurrentFolder;
                _exitingCurrentFolder = false;
                return placeChanged;
            }

            public virtual SearchHistory getSearchHistory()
            {
                return _searchHistory;
            }

            public virtual IFavorite getFavorite()
            {
                return _favorite;
            }

            public virtual void removeFavorite()
            {
                _favorite = null;
            }

            public virtual void setSiteConfiguration(ISiteConfiguration siteConfig)
            {
                // A null configuration first resets to the no-location state, then the null is
                // stored as well.
                if (siteConfig == null)
                {
                    //reset to "no navigation" state
                    setNoLocation();
                }
                _siteConfiguration = siteConfig;
            }

            public virtual void setCurrentCursorSelection(object[] selectedItems)
            {
                // A null or empty selection is ignored, so the earlier selection stored for this
                // history entry is kept.
                if (JColl.isNullOrEmpty(selectedItems))
                {
                    return;
                }
                // The selection is stored on the current history entry under a fixed key, so going
                // back to this place can restore it.
                _navigationHistory.addHistoryContext("document_selection", selectedItems);
            }

            public virtual object[] getCurrentCursorSelection()
            {
                return (object[])_navigationHistory.getCurrentHistoryContext("document_selection");
            }

            public virtual void setCurrentCursorExpanded(object[] expandedPaths)
            {
                _navigationHistory.addHistoryContext("tree_expanded_state", expandedPaths);
            }

            public virtual object[] getCurrentCursorExpanded()
            {
                object[] r = (object[])_navigationHistory.getCurrentHistoryContext("tree_expanded_state");
                // When nothing was saved for the home location, the configured home tree state is
                // used; elsewhere a missing value stays null.
                return (isHomeLocation() && r == null) ? ExtensionsHelper.getConfigurationProvider().getHomeState() : r;
            }

            public virtual ContentNode getSiteLocation(ISiteConfiguration config)
            {
                return _navigationHistory.getSiteLocation(config);
            }

            public virtual bool hasHistoryForward()
            {
                return _navigationHistory.hasForward();
            }

            public virtual bool hasHistoryBack()
            {
                return _navigationHistory.hasBack();
            }

            ///
            /// <returns> return the index where there is a previous item, -1 otherwise </returns>
            ///
            public virtual int getPrevNonSearchItem()
            {
                // in case of pure SP2013 storage - do not jump up to scope selection
                bool scopeSearchEnabled = (SiteHelper.getDefaultSearchScopeSiteConfiguration() == null) ? false : true;

                // Walks back from the history cursor toward the oldest entry and returns the first
                // match, so the nearest earlier place wins.
                for (int i = _navigationHistory.getCursor(); i >= 0; i--)
                {
                    IHistoryItem hi = _navigationHistory.get(i);
                    if (hi is DocumentsHistoryItem)
                    {
                        DocumentsHistoryItem documentHistoryItem = (DocumentsHistoryItem)hi;

                        // Search tab item, we went out from scope btw
                        BaseViewItem item = ((DocumentsHistoryItem)hi).viewItem;

                        // A search-scope entry counts only when a default search scope site
                        // exists; otherwise search scope entries are skipped and the walk
                        // continues.
                        bool isSearchScope = scopeSearchEnabled && (item is BaseViewItem.VirtualBaseViewItem || documentHistoryItem.isSearchScope);
                        if (isSearchScope)
                        {
                            return i;
                        }

                        // a documents tab or files list item
                        if (item is ViewItem && ((ViewItem)item).getContentNode() is ContentQueryNode == false)
                        {
                            // Plain location entries count unless their content node is a query
                            // node, so earlier search results are passed over.
                            return i;
                        }
                    }
                }
                // No suitable entry down to index 0 gives -1.
                return -1;
            }

            public virtual ViewItem[] getBreadCrumbs()
            {
                if (JColl.hasElements(_breadCrumbs))
                {
                    // Explicit breadcrumbs win; otherwise the crumbs come from the current
                    // location itself, or an empty array when there is none.
                    return NavigationContent.toArray(_breadCrumbs);
                }
                else
                {
                    return _curLoc == null ? new ViewItem[] { } : _curLoc.asArray();
                }
            }

            public virtual ViewItemsList getViewItems()
            {
                return _children;
            }

            public virtual bool isVirtualLocation()
            {
                // Equivalent to: home location, or a virtual location is set, or the current
                // location has the all-teams query site flag set.
                return !(!isHomeLocation() && _curVirtualLoc == null && !JTextUtil.isTrue(getLocation(), "site.IsAllTeamsQuerySite")); // the current site is no site at all
            }

            public virtual bool isAllFavoritesLocation()
            {
                // The home location counts as the all-favorites location even when no virtual item
                // is set.
                return _curVirtualLoc is AllFavoritesViewItem || isHomeLocation();
            }

            public virtual bool isAllOffice365GroupsLocation()
            {
                return _curVirtualLoc is AllOffice365GroupsViewItem;
            }

            public virtual ViewItem getViewItemById(string id)
            {
                return _children.getViewItemById(id);
            }

            public virtual BrowseUpItem getBackLink()
            {
                return _backLink;
            }

            public virtual TableVisibleColumn[] getVisibleColumns()
            {
                return _relatedVisibleColums;
            }

            public virtual void siteConfigurationChanged(List siteConfigurations)
            {
                /*
                 *  Session clean up, called:
                 *  1. on configuration changes
                 *  2. after login
                 */
                bool hadUpdated = false;

                // remove un-related
                lock (_navigationHistory)
                {
                    for (int i = 0; i < _navigationHistory.size(); i++)
                    {
                        IHistoryItem hi = _navigationHistory.get(i);

                        if (hi is DocumentsHistoryItem)
                        {
                            BaseViewItem vi = ((DocumentsHistoryItem)hi).viewItem;

                            // Entries without a real view item, null included, are always kept.
                            if (!(vi is ViewItem))
                            {
                                continue;
                            }

                            // A real location is kept only when its base configuration is still in
                            // the new list.
                            if (vi != null && siteConfigurations.contains(((ViewItem)vi).getConfiguration().getBaseConfiguration()))
                            {
                                continue;
                            }
                        }
                        else if (JTextUtil.notEmpty(hi.getSocialServer()))
                        {
                            // Social entries are kept while their server still matches a known
                            // site configuration.
                            if (SiteHelper.findSiteConfiguration(hi.getSocialServer()) != null)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Entries of any other kind are logged and then removed like the rest.
                            NavigationContent.getLogger().severe(new StringBuilder("Cannot try to delete unknown History Item:").append(_navigationHistory.get(i).getCrumbTitle()).toString());
                        }

                        hadUpdated = true;
                        // Decrementing after removal keeps the index on the entry that moved into
                        // this slot; for example, removing at i=2 leaves i=2 after the loop's
                        // increment.
                        _navigationHistory.remove(i--, false);
                    }
                }

                if (hadUpdated)
                {
                    _navigationHistory.invokeListeners();
                }

                // With no virtual location, the stored configuration is replaced from the new
                // list, so a removed site's configuration is not kept.
                if (_curVirtualLoc == null)
                {
                    // on last delete don't keep old config
                    setSiteConfiguration(getNewConfiguration(siteConfigurations));
                }
            }

            public virtual void visibleColumnsConfigurationChanged()
            {
                // The view is rebuilt with false here, unlike sort, and the columns are recomputed
                // before the UI is told to redraw.
                _navigationView.initViewAndTags(this, false);
                initVisibleColumns();

                // The flag is set here; getForceUIRefresh reads it without clearing it.
                _forceUIRefresh = true;
            }

            public virtual ISiteConfiguration getSiteConfiguration()
            {
                return _siteConfiguration;
            }
        }
    }
}
