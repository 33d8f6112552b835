using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model.content;
using com.daltedor.sharepoint.view;
using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.model
{
	/// <summary>
	/// State of the navigation content and the members that read the current navigation data or
	/// navigate: each navigation works on a copy of the data, which replaces the current data and
	/// is announced to the model when the navigation ends, even when it failed.
	/// </summary>
	public partial class NavigationContent
	{
		private static readonly bool assertionsDisabled;

		private static readonly java.util.logging.Logger Log;

		private static readonly IContentCache _contentCache;

		private static ikvm.@internal.CallerID _callerId;

		private NavigationContentData _navigationData;

		private SidebarModel _model;

		private static ikvm.@internal.CallerID getCallerId()
		{
			return _callerId ?? (_callerId = new CallerIdImpl());
		}

		private sealed class CallerIdImpl : ikvm.@internal.CallerID
		{
		}

		public static java.util.logging.Logger getLogger()
		{
			return Log;
		}

		public virtual INavigationData getNavigationData()
		{
			return _navigationData;
		}

		internal NavigationContentData getNavigationDataCopy()
		{
			return _navigationData.cloneFor(_model);
		}

		/// <summary>
		/// Trail from the site root down to the node.
		/// </summary>
		public static java.util.ArrayList getBreadCrumbs(ContentNode node, ISiteConfiguration config)
		{
			return getBreadCrumbsInternal(node, config);
		}

		/// <summary>
		/// Trail from the site root down to the item, as view items.
		/// </summary>
		public static ViewItem[] getBreadCrumbs(IFavorite fav, ViewItem item)
		{
			return item == null ? new ViewItem[0] : toArray(getBreadCrumbs(item.getContentNode(), item.getConfiguration()));
		}

		public virtual bool isTrue(string prop)
		{
			return _navigationData.isTrue(prop);
		}

		public virtual ViewItemsList getViewItems()
		{
			return _navigationData.getViewItems();
		}

		public virtual ViewItem getViewItemById(string id)
		{
			return _navigationData.getViewItemById(id);
		}

		public virtual ViewItem getCurrentLocation()
		{
			return _navigationData.getLocation();
		}

		public virtual BaseViewItem getBaseLocation()
		{
			return _navigationData.getBaseLocation();
		}

		public virtual BrowseUpItem getBackLink()
		{
			return _navigationData.getBackLink();
		}

		public virtual IFavorite getCurrentLocationFavorite()
		{
			return _navigationData.getLocationFavorite(false);
		}

		public virtual ContentSite getCurrentSite()
		{
			return _navigationData.getSite();
		}

		public virtual ContentLibrary getCurrentDocumentLibrary()
		{
			return _navigationData.getLibrary();
		}

		public virtual Folder getCurrentDocumentsFolder()
		{
			return _navigationData.getFolder();
		}

		public virtual LibraryView getCurrentLibraryView()
		{
			return _navigationData.getView();
		}

		public virtual ISiteConfiguration getSiteConfiguration()
		{
			return _navigationData.getSiteConfiguration();
		}

		public virtual void setSiteConfiguration(ISiteConfiguration config)
		{
			_navigationData.setSiteConfiguration(config);
		}

		public virtual ContentNode getSiteLocation(ISiteConfiguration config)
		{
			return _navigationData.getSiteLocation(config);
		}

		public virtual TableVisibleColumn[] getVisibleColumns()
		{
			return _navigationData.getVisibleColumns();
		}

		public virtual bool isQueryCurrent()
		{
			return _navigationData.isQuery();
		}

		public virtual bool isNavigationFailed()
		{
			return _navigationData.isNavigationFailed();
		}

		public virtual void setNavigationFailed(ContentNode optionalLocation, ISiteConfiguration optionalConfig)
		{
			_navigationData.setNavigationFailed(optionalLocation, optionalConfig);
		}

		public virtual bool isEmpty()
		{
			return _navigationData.isEmpty();
		}

		public virtual bool isVirtualLocation()
		{
			return _navigationData.isVirtualLocation();
		}

		public virtual bool isAllFavoritesLocation()
		{
			return _navigationData.isAllFavoritesLocation();
		}

		public virtual bool isAllOffice365GroupsLocation()
		{
			return _navigationData.isAllOffice365GroupsLocation();
		}

		public virtual SortingField[] getOrderByFlds()
		{
			return getOrderByFlds(getBaseLocation());
		}

		public virtual com.daltedor.social.IOffice365Group getCurrentOffice365Group()
		{
			return _navigationData.getOffice365Group();
		}

		public virtual string getQueryContext()
		{
			return _navigationData.getQueryContext();
		}

		public virtual void removeFavorite()
		{
			_navigationData.removeFavorite();
		}

		/// <summary>
		/// Whether items are sorted by type first (folders before documents); not when the current
		/// view or location asks to compare children of all types alike.
		/// </summary>
		public virtual bool getCompareItemTypes()
		{
			return !JTextUtil.isTrue(getCurrentLibraryView(), "PROP_IGNORE_COMPARE_CHILDREN_TYPE") && !JTextUtil.isTrue(getCurrentLocation(), "PROP_IGNORE_COMPARE_CHILDREN_TYPE");
		}

		public virtual bool IsSearchEnabled()
		{
			return _navigationData.IsSearchEnabled();
		}

		public virtual bool getForceUIRefresh()
		{
			return _navigationData.getForceUIRefresh();
		}

		public virtual GroupByInfo getGroupBy()
		{
			return _navigationData.getNavigationView().getGroupBy();
		}

		/// <summary>
		/// Sort of the groups (folders, group-by values) when the items are sorted by the visible
		/// column at the index: that column's field, in the user's direction.
		/// </summary>
		public virtual SortingField getOrderByContainers(int columnIndex)
		{
			TableVisibleColumn[] columns = getVisibleColumns();
			SortingField[] orderBy = getOrderByFlds(getBaseLocation());
			if (columns == null || columnIndex < 0 || columnIndex >= columns.Length || orderBy == null || orderBy.Length == 0)
			{
				return null;
			}
			return new SortingField(columns[columnIndex].getName(), orderBy[0].ascending);
		}

		public virtual object[] getCurrentCursorExpanded()
		{
			return _navigationData.getCurrentCursorExpanded();
		}

		public virtual void setCurrentCursorExpanded(object[] expandedPaths)
		{
			_navigationData.setCurrentCursorExpanded(expandedPaths);
		}

		public virtual object[] getCurrentCursorSelection()
		{
			return _navigationData.getCurrentCursorSelection();
		}

		public virtual void setCurrentCursorSelection(object[] selectedItems)
		{
			_navigationData.setCurrentCursorSelection(selectedItems);
		}

		/// <summary>
		/// Sorts the current items by the column; sorting keeps the location.
		/// </summary>
		public virtual void sort(TableVisibleColumn col)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.sort(col);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.SortNavigationLocation, null);
			}
		}

		public virtual void refresh(RefreshLevel refreshLevel)
		{
			refresh(refreshLevel, null, true, new NullProgressMonitor());
		}

		public virtual void refresh(RefreshLevel refreshLevel, IProgressMonitor monitor)
		{
			refresh(refreshLevel, null, true, monitor);
		}

		/// <summary>
		/// Reads the location again at the level (a changed setting, new items, the schema ...).
		/// </summary>
		public virtual void refresh(RefreshLevel refreshLevel, com.daltedor.settings.ISettingsEnum configurationChange, bool userTrigger, IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.refresh(refreshLevel, configurationChange, monitor);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.RefreshNavigationLocation, userTrigger, monitor);
			}
		}

		public virtual void gotoHome(IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.gotoAllSites(monitor);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, monitor);
			}
		}

		public virtual void gotoSite(ISiteConfiguration siteConfig, bool userTrigger, IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.gotoSite(siteConfig, monitor);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, userTrigger, monitor);
			}
		}

		public virtual void gotoItem(ViewItem item, IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.gotoItem(item, monitor);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, monitor);
			}
		}

		/// <summary>
		/// Goes to the node of the current site; with refresh set its items are read again.
		/// </summary>
		public virtual void gotoItem(ContentNode node, bool refresh, bool userTrigger, IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				ViewItem item = ViewItem.createViewItem(node, data.getSiteConfiguration());
				if (refresh)
				{
					data.gotoItem(item, monitor, RefreshLevel.ItemsFullRefresh);
				}
				else
				{
					data.gotoItem(item, monitor);
				}
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, userTrigger, monitor);
			}
		}

		public virtual void gotoFavorite(IFavorite favorite, bool userTrigger, ISiteConfiguration conf, IProgressMonitor monitor)
		{
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				data.gotoFavorite(favorite, conf, monitor);
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, userTrigger, monitor);
			}
		}

		/// <summary>
		/// Goes back to a documents history entry: its location with the view and tags it had.
		/// </summary>
		public virtual void gotoHistory(IHistoryItem item, IProgressMonitor monitor)
		{
			DocumentsHistoryItem entry = (DocumentsHistoryItem)item;
			NavigationContentData data = getNavigationDataCopy();
			try
			{
				if (entry.isHomeLocation || entry.viewItem == null)
				{
					data.gotoAllSites(monitor);
				}
				else if (entry.viewItem is BaseViewItem.VirtualBaseViewItem)
				{
					data.gotoVirtualItem((BaseViewItem.VirtualBaseViewItem)entry.viewItem, monitor);
				}
				else
				{
					if (entry.isDefaultView || entry.libraryView == null)
					{
						data.useDefaultView();
					}
					else
					{
						data.setView(entry.libraryView);
					}
					data.setTagsFilter(entry.libraryTags);
					data.gotoItem((ViewItem)entry.viewItem, monitor);
				}
			}
			finally
			{
				raiseNavigationContextChangedEvent(data, NavigationContextChangeReason.NavigateToAnyLocation, monitor);
			}
		}

		public partial class NavigationContentData
		{
			internal bool isHistoryItemAdded()
			{
				return _historyItemAdded;
			}

			internal void gotoInstance(ViewItem item, IProgressMonitor monitor)
			{
				gotoItem(item, monitor);
			}

			internal void gotoSearch(ViewItem item, IProgressMonitor monitor)
			{
				gotoItem(item, monitor);
			}

			/// <summary>
			/// The library a search site's results are shown with (search sites have none of their own).
			/// </summary>
			private ContentLibrary _searchResultsLibrary;

			internal static ContentLibrary accessSearchResultsLibrary(NavigationContentData data)
			{
				return data == null ? null : data._searchResultsLibrary;
			}

			internal static void setSearchResultsLibrary(NavigationContentData data, ContentLibrary library)
			{
				data._searchResultsLibrary = library;
			}
		}

		internal partial class NavigationView
		{
			/// <summary>
			/// The base view as last read back from the server, to compare its query with.
			/// </summary>
			private LibraryView _cachedView;

			public virtual LibraryView getCachedView()
			{
				return _cachedView;
			}

			public virtual void setCachedView(LibraryView view)
			{
				_cachedView = view;
			}

			/// <summary>
			/// Sets the library search results are shown with and rebuilds the combined view from it.
			/// </summary>
			public virtual void setSearchLibrary(ContentLibrary library, NavigationContentData data)
			{
				NavigationContentData.setSearchResultsLibrary(data, library);
				object node = data.getDocument() != null ? (object)data.getDocument() : (data.getFolder() != null ? (object)data.getFolder() : (object)data.getSite());
				accessSetCombinedView(this, (ContentNode)node, data);
			}

			/// <summary>
			/// Replaces the user's sort; null clears it.
			/// </summary>
			public virtual SortingField setOrderBy(SortingField orderBy)
			{
				_userOrderBy = orderBy;
				return orderBy;
			}
		}
	}
}
