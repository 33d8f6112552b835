/*
 * Part of a nested navigation data class that works out which table columns to show for the
 * current location, fetches and merges the children of a content node through a shared content
 * cache, and replays navigation when a refresh is requested. fetchChildren picks a starting list,
 * asks getChildren for the changes since that list's token, and merges them through mergeChildren.
 * When shouldRetry rejects the result, fetchChildren runs again with a full items refresh. refresh
 * handles schema, configuration and temp-view resets first, then hands off to gotoItem,
 * gotoFavorite, gotoAllSites or gotoVirtualItem, while setInitialState resets the per-location
 * fields for a new location. Fields such as _children, _curLoc, _navigationView and
 * _siteConfiguration are shared state that these methods read and overwrite.
 */
namespace com.daltedor.sharepoint.sidebar.model
{
	using System.Runtime.CompilerServices;
	
	using IKVM.Attributes;
	
	using IKVM.Runtime;
	
	using java.lang;
	using java.util;
	using java.util.logging;
	
	using org.eclipse.core.runtime;
	
	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.configurations;
	using com.daltedor.contentlibrary;
	using com.daltedor.contentlibrary.metadata;
	using com.daltedor.contentlibrary.search;
	using com.daltedor.settings;
	using com.daltedor.sharepoint.services;
	using com.daltedor.sharepoint.services.microsoftgraph;
	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.favorites;
	using com.daltedor.sharepoint.sidebar.model;
	using com.daltedor.sharepoint.sidebar.model.content;
	using com.daltedor.sharepoint.sidebar.preferences;
        using com.daltedor.sharepoint.sidebar.services;
	using com.daltedor.sharepoint.sidebar.social;
	using com.daltedor.sharepoint.view;
	using com.daltedor.utils;

	public partial class NavigationContent : Object, SidebarModelChangedListener, IPropertiesBase
	{
		public partial class NavigationContentData : Object, INavigationData, IPropertiesBase
		{
			/// <summary>
			/// Fills _relatedVisibleColums in one of three ways: from the view's visible fields
			/// when it has any, as a single "Name" column for the all-favorites or all-groups
			/// locations, or otherwise from the configured list columns, filtered against the
			/// library through ColumnsFilter.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				157, 124, 66, 104, 104, 108, 104, 100, 110, 168, 
				122, 104, 105, 157, 110, 108, 104, 122, 101, 124, 
				119, 110, 127, 9, 120, 106, 228, 59, 240, 72, 
				155, 113, 156, 126
			})]
			private void initVisibleColumns()
			{
				ContentLibrary library = this.getLibrary();
				LibraryView view = this.getView();
				// A search site may have no library yet, so a search library is resolved first.
				// Once it is set on the navigation view, the view is read again so that columns
				// and ordering come from that library.
				if (library == null && this.getQuerySite() != null)
				{
					library = this.getLibraryForSearchSite();
					if (library != null)
					{
						this._navigationView.setSearchLibrary(library, this);
						view = this.getView();
					}
				}
				// A default sort is applied only for query sites that have no explicit ordering
				// yet. Only the view's first order-by field is used, so a view sorted by Modified
				// descending and then Title becomes Modified descending alone.
				if (this.getQuerySite() != null && view != null && this._navigationView.getOrderByFields(null) == null)
				{
					SortingField[] defaultOrder = view.getOrderByFields();
					if (JColl.hasElements((object[])defaultOrder))
						this._navigationView.setOrderBy(defaultOrder[0].fieldName, defaultOrder[0].ascending);
				}
				FieldDefinition[] visibleFields = view == null ? null : view.getVisibleFields();
				if (JColl.hasElements((object[])visibleFields))
				{
					ArrayList columns = new ArrayList();
					// For custom lists the title field is placed first, even when the view does
					// not list it.
					FieldDefinition titleField = library is CustomList ? library.getFieldDefinition(ListVisibleColumns.TitleFieldName, true) : null;
					if (titleField != null)
						columns.add(new TableVisibleColumn(titleField, library, view.getId()));
					foreach (FieldDefinition field in visibleFields)
					{
						// Null and hidden fields are skipped. The extra flag marks a column as
						// belonging to a query site.
						if (field != null && !field.isHidden())
						{
							columns.add(new TableVisibleColumn(field, library, view.getId(), this.getQuerySite() != null));
							// If the view also lists the title, the copy added up front at index 0
							// is dropped, so the title appears once, where the view puts it. For
							// example, [Title] followed by view fields Author and Title gives
							// [Title, Author, Title], which becomes [Author, Title]. Clearing
							// titleField stops a second removal.
							if (String.instancehelper_equals(field.getName(), ListVisibleColumns.TitleFieldName) && titleField != null)
							{
								columns.remove(0);
								titleField = null;
							}
						}
					}
					this._relatedVisibleColums = (TableVisibleColumn[])columns.toArray(new TableVisibleColumn[0]);
				}
				else if (this.isAllFavoritesLocation() || this.isAllOffice365GroupsLocation())
					this._relatedVisibleColums = new TableVisibleColumn[] { new TableVisibleColumn("Name") };
				else
					this._relatedVisibleColums = SidebarModel.ListTableVisibleColumns.filterVisibleColumns(ExtensionsHelper.getConfigurationProvider().getListVisibleColumns(), library, new NavigationContent.NavigationContentData.ColumnsFilter(this, (NavigationContent.NavigationContentData.ColumnsFilter)null));
			}

			/// <summary>
			/// True for the all-favorites virtual location. It is also true when there is no
			/// virtual location, the last navigation did not fail, no site configuration is set and
			/// the branding home flag is on.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1174)]
			internal bool isHomeLocation() => this._curVirtualLoc == AllFavoritesViewItem.instance || this._curVirtualLoc == null && !this._navigationFailed && (this._siteConfiguration == null && BrandingProvider.NavigationHomeLocation.isTrue());

			/// <summary>
			/// Returns the current site only when it is a ContentQueryNode, and null otherwise.
			/// Other methods here treat a non-null result as meaning "this is a search site".
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				157, 191, 98, 110, 109
			})]
			public virtual ContentQueryNode getQuerySite()
			{
				ContentSite contentSite = this.getSite();
				object obj = contentSite is ContentQueryNode ? (object)contentSite : (object)null;
				if (obj != null)
					return (ContentQueryNode)obj;
				return (ContentQueryNode)null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1911)]
			public virtual ViewItem getLocation() => this.getLocation(false);

			/// <summary>
			/// The upload content belongs to the navigation view and may be null, so callers check
			/// it before use.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(1179)]
			private NavigationContent.UploadNavigationContent getUploadContent() => this._navigationView.getUploadContent();

			[LineNumberTable(1416)]
			public virtual com.daltedor.contentlibrary.Document getDocument() => this._targetDoc;

			/// <summary>
			/// The target document is cleared by fetchChildren after a threshold error and by
			/// setInitialState when leaving the current folder.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				158, 43, 98, 104
			})]
			public virtual void setDocument(com.daltedor.contentlibrary.Document doc)
			{
				this._targetDoc = doc;
			}

			/// <summary>
			/// A full-content change set discards the source list, so the result is built from the
			/// changes alone. Recursive views get a RecursiveViewItemsList. The changes argument is
			/// dereferenced, so it must not be null.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 73, 98, 106, 100, 105, 109, 13
			})]
			private ViewItemsList mergeChildren(ViewItemsList sourceList, LibraryView view, ContentDataKey contentDataKey, ContentChanges changes)
			{
				if (changes.isFullContent())
					sourceList = (ViewItemsList)null;
				if (NavigationContent.isRecursiveView(view))
					return (ViewItemsList)new RecursiveViewItemsList(this, sourceList, changes, contentDataKey);
				return new ViewItemsList((INavigationData)this, sourceList, changes, contentDataKey);
			}

			/// <summary>
			/// Retry when the changes are invalid, when the base view's query differs from the one
			/// reloaded from the server, or when the refresh type is None and the folder item count
			/// lies in [0, size). For example, a count of 3 out of 10 items retries, while a count
			/// of 10 or -1 does not.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 77, 66, 99, 105, 113, 131, 100, 105, 114, 
				104, 104, 142
			})]
			private bool shouldRetry(ContentChanges changes, ContentNode node, ViewItemsList viewItems, RefreshLevel refreshLevel)
			{
				int num = 0;
				if (!changes.isValid())
				{
					// Evicts the library's cached lists so the retry cannot rebuild from the
					// invalid data.
					NavigationContent.getContentCache().removeMatches(this.getLibrary());
					num = 1;
				}
				if (num == 0)
					num = this.viewChanged(node) ? 1 : 0;
				if (num == 0 && refreshLevel.getChangeRefreshType() == ChangeRefreshType.None)
				{
					int count = viewItems.size();
					int indexOfFirstFile = viewItems.getFolderItemCount();
					num = indexOfFirstFile < 0 || indexOfFirstFile >= count ? 0 : 1;
				}
				return num != 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 102, 66, 99, 104, 104, 99, 108, 105, 111,
				110, 112, 149, 124, 121, 109, 100, 110, 101, 105,
				105, 178, 112, 210, 143, 132, 102, 159, 14, 163,
				122, 108, 104, 190, 232, 69, 110, 100, 105, 166,
				111, 110, 166, 105, 141, 105, 105, 123, 148, 105,
				159, 15, 99, 119, 136
			})]
			[Throws(new string[] {"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
			private void fetchChildren(ContentNode node, RefreshLevel refreshLevel, IProgressMonitor monitor)
			{
				// contentDataKey stays null for query nodes and for modified views without a base
				// upload view. Such results are published as they are: they are never cached or
				// retried.
				ViewItemsList sourceList = null;
				string[] invalidatedIds = null;
				LibraryView view = this.getView();
				ContentDataKey contentDataKey = null;
				if (!(node is ContentQueryNode))
				{
					// With an unmodified view, the shared cache is keyed by site configuration,
					// node and view. The cached list's token and invalidated ids are passed on so
					// that getChildren can work from that list.
					if (!this.hasModifiedViewQuery())
					{
						contentDataKey = new ContentDataKey(this._siteConfiguration, node, view);
						IContentCache.CacheItem cachedItemList = NavigationContent.getContentCache().getCachedItemList(contentDataKey);
						sourceList = cachedItemList == null ? null : cachedItemList.itemsList;
						invalidatedIds = cachedItemList == null ? null : cachedItemList.getInvalidatedIds();
					}
					else if (this.getUploadContent() != null && this.getUploadContent().getBaseUploadView() != null)
					{
						contentDataKey = new ContentDataKey(this._siteConfiguration, node, this.getUploadContent().getBaseUploadView());
						sourceList = this.getUploadContent()._cachedChildren;
						if (sourceList == null)
						{
							IContentCache.CacheItem cachedItemList = NavigationContent.getContentCache().getCachedItemList(contentDataKey);
							if (cachedItemList != null)
							{
								sourceList = cachedItemList.itemsList;
								invalidatedIds = cachedItemList.getInvalidatedIds();
								this.getUploadContent()._baseToken = sourceList.getToken();
							}
						}
						// With raw views configured and a starting list present, the library's
						// no-view is used for the fetch instead of the current view.
						if (ViewConfiguration.UseRawViews.isTrue() && sourceList != null)
							view = this.getLibrary().getViewFactory().getNoView();
					}
				}
				string token = sourceList == null ? (string)null : sourceList.getToken();
				ContentChanges changes = null;
				try
				{
					JContentLibraryUtils.throwsSharePointException();
					changes = NavigationContent.getChildren(this._siteConfiguration, node, 0, view, token, invalidatedIds, refreshLevel, null, monitor);
				}
				catch (SharePointException sharePointException)
				{
					// A threshold error while a target document is set or the view query is
					// modified is retried once with the base view, after the temporary view items
					// and the document are cleared. Any other SharePointException is rethrown. An
					// error from the second attempt is not caught here.
					if ((this.getDocument() != null || this.hasModifiedViewQuery()) && NavigationContent.isThresholdException(sharePointException))
					{
						this._navigationView.clearItemsAddedToView();
						this.setDocument((com.daltedor.contentlibrary.Document)null);
						changes = NavigationContent.getChildren(this._siteConfiguration, node, 0, this.getBaseView(), token, invalidatedIds, refreshLevel, null, monitor);
					}
					else
						Utils.rethrow(sharePointException);
				}
				try
				{
					ViewItemsList viewItemsList = this.mergeChildren(sourceList, view, contentDataKey, changes);
					// Without a key, the merged list is published directly, with no retry check
					// and no caching.
					if (contentDataKey == null)
					{
						this._children = viewItemsList;
						return;
					}
					// The retry is a full recursive fetch whose own result replaces this one, so
					// this merged list is dropped.
					if (this.shouldRetry(changes, node, viewItemsList, refreshLevel))
					{
						this.fetchChildren(node, RefreshLevel.ItemsFullRefresh, monitor);
						return;
					}
					// For folders, the field definitions and visible fields are resolved, and a
					// background resolving operation is started, before the children are
					// published.
					if (node is Folder)
						this.resolveDataFromServer((Folder)node);
					this._children = viewItemsList;
					// Unmodified views cache the list only if it has a non-empty token or the node
					// is a site. Modified views keep it only on the upload content.
					if (!this.hasModifiedViewQuery())
					{
						if (JTextUtil.notEmpty(this._children.getToken()) || node is ContentSite)
							NavigationContent.getContentCache().setCachedItemList(contentDataKey, this._children);
					}
					else if (this.getUploadContent() != null)
						this.getUploadContent()._cachedChildren = this._children;
				}
				catch (global::System.Exception exception)
				{
					// Every exception is logged before rethrowing, including a
					// NavigationFailedException raised by the recursive retry.
					NavigationContent.getLogger().log(Level.SEVERE, "Exception in fetchChildren", exception);
					Utils.rethrow(exception);
				}
			}

			/// <summary>
			/// Loads the field definitions and resolves the view's visible fields. It then cancels
			/// the owner job of any earlier resolving operation, so that only the newest one keeps
			/// running, before starting a new one.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 83, 130, 105, 110, 105, 135, 105, 109, 109,
				109
			})]
			private void resolveDataFromServer(Folder node)
			{
				if (this.getLibrary() != null)
					this.getLibrary().getFieldsDefinition(true);
				if (this.getView() != null)
					this.resolveVisibleFields();
				if (this._resolvingOperation != null)
					this._resolvingOperation.getOwnerJob().cancel();
				this._resolvingOperation = new ResolvingOperation(this);
				this._resolvingOperation.start();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 80, 162, 120, 103, 105, 236, 61, 233, 69
			})]
			private void resolveVisibleFields()
			{
				// Each visible field is resolved, and taxonomy fields also initialise their terms
				// provider. The caller checks only that getView is non-null, not that the array
				// is.
				foreach (FieldDefinition definition in this.getView().getVisibleFields())
				{
					definition.resolve();
					if (definition is TaxonomyFieldDefinition)
						((ITermsProvider)(TaxonomyFieldDefinition)definition).init();
				}
			}

			/// <summary>
			/// Returns false when there is no base view, when the node has no library, or when the
			/// base view carries the virtual-view property. Otherwise it reloads the view by id
			/// into the cached view, reinitialises view and tags, and compares queries. The cached
			/// view is replaced even when the query is unchanged.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 71, 130, 104, 104, 116, 131, 125, 110
			})]
			private bool viewChanged(ContentNode node)
			{
				LibraryView baseView = this.getBaseView();
				ContentLibrary lib = node.getLibrary();
				if (baseView == (LibraryView)null || lib == (ContentLibrary)null || JTextUtil.isTrue((IPropertiesBase)baseView, "library.view.IsVirtualView"))
					return false;
				this._navigationView.setCachedView(lib.getViewFactory().getView(baseView.getId()));
				this._navigationView.initViewAndTags(this, false);
				return !baseView.hasSameQuery(this._navigationView.getCachedView(), false);
			}

			/// <summary>
			/// Linear scan that compares unique identifiers. It returns the first matching index,
			/// or -1 when there is none.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				158, 51, 98, 104, 101, 115, 106, 227, 61, 238,
				70
			})]
			[Signature("(Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;)I")]
			private int indexOf(ISiteConfiguration site, List sites)
			{
				string uniqueIdentifier = site.getUniqueIdentifier();
				for (int index = 0; index < sites.size(); ++index)
				{
					if (String.instancehelper_equals(uniqueIdentifier, (object)((ISiteConfiguration)sites.get(index)).getUniqueIdentifier()))
						return index;
				}
				return -1;
			}

			/// <summary>
			/// Copies most fields by reference, so the children list, breadcrumbs list and
			/// resolving operation are shared with the source. The navigation view is cloned, so
			/// view state can diverge. Search history and navigation history come from the
			/// configuration provider and the model rather than from the source.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 68, 66, 137, 104, 109, 109, 109, 109, 109,
				109, 109, 109, 109, 109, 109, 119, 109, 109, 113,
				109, 109, 109
			})]
			private NavigationContentData(SidebarModel model, NavigationContent.NavigationContentData source)
			{
				this._model = model;
				this._backLink = source._backLink;
				this._breadCrumbs = source._breadCrumbs;
				this._children = source._children;
				this._curLoc = source._curLoc;
				this._curVirtualLoc = source._curVirtualLoc;
				this._curGroup = source._curGroup;
				this._curChannel = source._curChannel;
				this._curChannelFolder = source._curChannelFolder;
				this._targetDoc = source._targetDoc;
				this._favorite = source._favorite;
				this._siteConfiguration = source._siteConfiguration;
				this._navigationView = (NavigationContent.NavigationView)source._navigationView.clone();
				this._isSearchEnabled = source._isSearchEnabled;
				this._relatedVisibleColums = source._relatedVisibleColums;
				this._searchHistory = ExtensionsHelper.getConfigurationProvider().getSearchHistory();
				this._navigationHistory = model.getNavigationHistory();
				this._navigationFailed = source._navigationFailed;
				this._resolvingOperation = source._resolvingOperation;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 38, 162, 104, 104, 127, 1, 115, 108, 127,
				5, 105, 104, 117, 136, 104, 125, 126, 105, 104,
				127, 22, 3, 249, 69, 104, 103, 104, 140, 112
			})]
			private void setInitialState(ViewItem loc)
			{
				// _navigationFailed is set to true while the state for the new location is built,
				// which makes isHomeLocation return false for as long as it stays true.
				this._curVirtualLoc = (BaseViewItem.VirtualBaseViewItem)null;
				this._navigationFailed = true;
				Folder folder = loc != null && loc.getContentNode() is Folder
					? (Folder)loc.getContentNode()
					: (Folder)null;
				this._siteConfiguration = loc == null ? (ISiteConfiguration)null : loc.getConfiguration();
				this._children = ViewItemsList.Empty;
				// "Exiting" means a folder was current and the new location is not that same
				// folder. This check runs before _curLoc is overwritten below. When it holds, the
				// target document is dropped.
				this._exitingCurrentFolder = this.getFolder() != null && (folder == null || !Object.instancehelper_equals((object)this.getFolder(), (object)folder));
				if (this._exitingCurrentFolder)
					this.setDocument((com.daltedor.contentlibrary.Document)null);
				// The new top-level folder is kept only if the new location's folder equals it.
				if (folder == null || folder != null && !Object.instancehelper_equals((object)folder, (object)this.getNewTopLevelFolder()))
					this.setNewTopLevelFolder((Folder)null);
				this._curLoc = loc;
				// The Office 365 group is looked up by the library's access URL, and the channel
				// by the folder URL within that group.
				this._curGroup = folder == null ? null : Office365GroupsHelper.getOffice365Group(((ContentNode)((ContentNode)folder).getLibrary()).getAccessUrl());
				this._curChannel = folder == null ? null : Office365GroupsHelper.getContainingOffice365Channel(this._curGroup, ((ContentNode)folder).getUrl());
				if (this._curChannel != null)
				{
					this._curChannelFolder = folder;
					// Walks up while the parent is a Folder whose URL starts with the channel URL.
					// For example, with channel /Shared/General and folder /Shared/General/A/B,
					// the walk rises through A to General and stops before /Shared.
					while (JFileUtil.urlStartsWith(((ContentNode)this._curChannelFolder).getParent().getUrl(), ((IOData)this._curChannel).getUrl())
						&& ((ContentNode)this._curChannelFolder).getParent() is Folder)
						this._curChannelFolder = (Folder)((ContentNode)this._curChannelFolder).getParent();
				}
				else
					this._curChannelFolder = (Folder)null;
				// Favorite, back link and breadcrumbs are reset, and view and tags are
				// reinitialised for the new location.
				this.removeFavorite();
				this._backLink = (BrowseUpItem)null;
				this._breadCrumbs = new ArrayList();
				this._navigationView.initViewAndTags(this, false);
			}

			[LineNumberTable(new byte[]
			{
				158, 18, 66, 114
			})]
			private void fillChildrenFromModel(INavigationData sourceData)
			{
				// Shares the source's children list instead of copying it. The cast fails for any
				// other INavigationData implementation.
				this._children = ((NavigationContent.NavigationContentData)sourceData)._children;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 16, 162, 136, 105, 139, 113, 138, 162, 105,
				102, 103, 105, 124, 105, 121, 105, 172, 137, 127,
				0, 108, 200, 105, 106, 113, 114, 117, 2, 201,
				99, 103, 104, 106, 151, 159, 1, 98, 216, 105,
				113, 105, 106, 105, 110
			})]
			[Throws(new string[] {"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
			internal void refresh(RefreshLevel refreshLevel, ISettingsEnum configurationChange, IProgressMonitor monitor)
			{
				// Most configuration changes end the refresh here. For the content links flag at
				// the home location, it goes to all sites first and then carries on through the
				// remaining steps. UseDefaultView always carries on.
				this._configurationChange = configurationChange;
				if (refreshLevel == RefreshLevel.ConfigurationChange && configurationChange != ViewConfiguration.UseDefaultView)
				{
					if (this.isHomeLocation() && configurationChange == ContentLinksConfiguration.ContentLinksFlag)
						this.gotoAllSites(monitor);
					else
						return;
				}
				// A schema refresh reinitialises Graph authentication, clears affected cache
				// entries, refreshes the site with its proxy data, updates the friendly name and
				// refreshes the library.
				if (refreshLevel == RefreshLevel.SchemaRefresh)
				{
					MicrosoftGraphServicesHelper.initAuthentication();
					this.clearCacheUponRefresh();
					if (this.getSite() != null)
						this.getSite().refresh(WebProxySettings.getProxyData(((ContentNode)this.getSite()).getUrl()));
					if (this._siteConfiguration != null)
						ExtensionsHelper.getConfigurationProvider().autoUpdateFriendlyName(this._siteConfiguration, this.getSite(), false);
					if (this.getLibrary() != null)
						this.getLibrary().refresh();
				}
				if (refreshLevel.resetTempView())
				{
					// The force flag is OR-ed, so an earlier request to refresh the UI is never
					// cleared here.
					this._forceUIRefresh = this._forceUIRefresh | this._navigationView.getUploadContent() != null;
					this._navigationView.clearItemsAddedToView();
					this.setNewTopLevelFolder((Folder)null);
				}
				ViewItem viewLocation;
				// The target is the current location. If there is none and no favorite is set, a
				// site-level item is built from the site configuration. That build uses a
				// user-profile cache level of UserRefresh on schema refresh and RefreshOnError
				// otherwise.
				if (this._curLoc != null)
				    viewLocation = this._curLoc;
				else if (this._favorite == null && this.getSiteConfiguration() != null)
				{
					SiteConfigurationFavorite siteConfigurationFavorite = Favorite.createFromSiteUrl(this.getSiteConfiguration());
					ISiteConfiguration siteConfiguration = this.getSiteConfiguration();
					UserProfileHelper.CacheRefreshLevel refreshLevel1 = refreshLevel != RefreshLevel.SchemaRefresh ? UserProfileHelper.CacheRefreshLevel.RefreshOnError : UserProfileHelper.CacheRefreshLevel.UserRefresh;
					IProgressMonitor monitor1 = monitor;
					viewLocation = NavigationContent.createViewItemForSite((IFavorite)siteConfigurationFavorite, siteConfiguration, refreshLevel1, monitor1);
				}
				else
					viewLocation = (ViewItem)null;
				if (viewLocation != null)
				{
					// The favorite is cleared before navigating, so the next refresh starts from
					// the location rather than the favorite.
					this._favorite = (IFavorite)null;
					this.gotoItem(viewLocation, monitor, refreshLevel);
					if (refreshLevel == RefreshLevel.SchemaRefresh && viewLocation.getLibrary() != null)
					{
						// A failure to refresh lookup values is only logged, so it does not undo
						// the navigation that has already completed.
						try
						{
							viewLocation.getLibrary().refreshLookupValues();
						}
						catch (global::System.Exception exception)
						{
							NavigationContent.getLogger().log(Level.SEVERE, "Refresh lookup vaules failed.", exception);
						}
					}
				}
				else if (this._favorite != null)
					this.gotoFavorite(this._favorite, null, monitor);
				else if (this.isHomeLocation())
					this.gotoAllSites(monitor);
				else if (this._curVirtualLoc != null)
					this.gotoVirtualItem(this._curVirtualLoc, monitor);
			}

			/// <summary>
			/// Drops the current folder's cached list only when the view shows item counter fields
			/// (and the setting is on) or any visible field matches ComplianceTagPredicate. Other
			/// views keep their cache across refresh.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				157, 255, 66, 122, 159, 2, 127, 6
			})]
			internal virtual void clearCacheUponRefresh()
			{
				if (ViewConfiguration.ShowItemCounterFields.isTrue() && ViewHelper.ContainsItemCounterField(this.getView()) || this.getView() != null && JColl.isAny((object[])this.getView().getVisibleFields(), (Predicate)new NavigationContent.NavigationContentData.ComplianceTagPredicate(this)))
					NavigationContent.getContentCache().setCachedItemList(new ContentDataKey(this._siteConfiguration, this.getFolder(), this.getView()), (ViewItemsList)null);
			}

			/// <summary>
			/// After validating the node, navigates to folders or sites. Any other node type is
			/// ignored without error.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				157, 206, 130, 104, 104, 105, 108, 105, 108
			})]
			[Throws(new string[] {"com.daltedor.sharepoint.sidebar.model.NavigationFailedException"})]
			internal void gotoItem(ViewItem item, IProgressMonitor monitor, RefreshLevel refreshLevel)
			{
				ContentNode contentNode = item.getContentNode();
				this.testNavigationArgument(contentNode);
				if (contentNode is Folder)
					this.gotoFolder(item, refreshLevel, monitor);
				else
				{
					if (!(contentNode is ContentSite))
						return;
					this.gotoSite(item, refreshLevel, monitor);
				}
			}
		}
	}
}
