/*
 * Provides the sidebar's documents tab, which keeps the search panel in step with navigation. When
 * the model reports a navigation change and this tab is the selected one, the tab rebuilds the
 * ordered list of search scopes for the current location, chooses one to preselect, and passes
 * both to the search service adapter. Each scope is a nested class that sends clear, enter and
 * text edits back to the tab, which then hides the search panel, starts a search through the
 * sidebar, or schedules a delayed filter of the explorer. The scopes from one rebuild share a
 * CustomScopesManager, so they all report the same custom scope name. The tab and its scopes share
 * _lastSiteScope and _enterpriseScopesChoice, and these decide which scope is preselected on the
 * next rebuild.
 */
namespace com.daltedor.sharepoint.sidebar.tabs
{
	public partial class DocumentsTab : SidebarTab, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, IDocumentTab, ISidebarTab, ITab, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable
	{
		/// <summary>
		/// Class-wide logger, created in the static constructor from this type's name.
		/// </summary>
		private static readonly java.util.logging.Logger Log;
		
		private readonly SideBarViewPart _sidebar;
		
		/// <summary>
		/// Key passed to the service registry so that this tab's search and navigation adapters are
		/// looked up once, in the constructor.
		/// </summary>
		private readonly object _servicesKey;
		
		/// <summary>
		/// Static, so every DocumentsTab instance shares it. It stays true until the first
		/// ActivateRunnable that finds an explorer; that run skips reselect and clears the flag.
		/// </summary>
		private static bool _firstTime;
		
		/// <summary>
		/// Replaced as a whole by each updateSearchPanel call; the index of _currentScope in it is
		/// sent to the adapter.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope[] _scopes;
		
		/// <summary>
		/// Set by createSearchScopes to the scope to preselect. It is null only when that method
		/// built an empty list.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope _currentScope;
		
		/// <summary>
		/// The site scope that last ran a search through onEnter. It is cleared when a folder or
		/// library scope is activated and on any non-query navigation. During a query it decides
		/// whether the enterprise scope is preselected.
		/// </summary>
		private DocumentsTab.SidebarSiteSearchScope _lastSiteScope;
		
		private readonly com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter _searchServiceAdapter;
		
		private com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter _navAdapter;
		
		/// <summary>
		/// Maps a site URL string to a java Boolean that records whether the scope last activated
		/// for that site was an enterprise one. Later rebuilds for the same site read it to choose
		/// the preselection.
		/// </summary>
		private java.util.Map _enterpriseScopesChoice;
		
		/// <summary>
		/// Trimmed filter text. It starts empty, so an empty first edit is not treated as a change.
		/// </summary>
		private string _currentFilter;
		
		/// <summary>
		/// Delays filtering: after the scheduled delay it calls FilterTarget.onFilterApplied, which
		/// reads _currentFilter as it stands at that moment.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.FilterRefreshHelper _filterHelper;
		
		public DocumentsTab(SideBarViewPart sideBarViewPart, object servicesKey, org.eclipse.swt.widgets.Composite parent, int style)
			: base(parent, style)
		{
			this._currentFilter = "";
			this._filterHelper = new com.daltedor.sharepoint.sidebar.toolkit.FilterRefreshHelper(new DocumentsTab.FilterTarget(this));
			this._sidebar = sideBarViewPart;
			this._servicesKey = servicesKey;
			// Registers the tab as a model listener through the UISyncInvoke invoker. This
			// registration is how navigationContextChanged and the other listener callbacks below
			// reach the tab.
			this._sidebar.getModel().addListener(com.daltedor.common.patterns.ListenerInvoker.UISyncInvoke, (com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener)this);
			// The search adapter is read-only for the tab's life, while _navAdapter is set to null
			// in disposeInternal.
			this._searchServiceAdapter = (com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter)com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getService(this._servicesKey, ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter>.Value);
			this._navAdapter = (com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter)com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getService(this._servicesKey, ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.adapters.INavigationAdapter>.Value);
			this._enterpriseScopesChoice = new java.util.HashMap();
		}
		
		static DocumentsTab()
		{
			DocumentsTab.Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<DocumentsTab>.Value.getName());
			DocumentsTab._firstTime = true;
		}
		
		/// <summary>
		/// Queues ActivateRunnable through JUIUtil.asyncExec instead of running it inline. Because
		/// the runnable runs later, it checks again that the tab is still open, undisposed and
		/// selected.
		/// </summary>
		private void onActivateInternal()
		{
			com.daltedor.common.JUIUtil.asyncExec(new DocumentsTab.ActivateRunnable(this));
		}
		
		/// <summary>
		/// Returns the scopes in display order and sets _currentScope as a side effect. Example for
		/// a real location whose provider returns a folder, its library and its site: the list
		/// becomes a folder scope, a library scope and a site scope. It may then gain all-teams,
		/// enterprise and default-site scopes, and provisioned custom scopes come last. The folder
		/// scope is preselected unless the enterprise scope is chosen.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope[] createSearchScopes(com.daltedor.sharepoint.sidebar.model.INavigationData ctx)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration defaultSearchScopeSiteConfiguration = SiteHelper.getDefaultSearchScopeSiteConfiguration();
			com.daltedor.sharepoint.view.ViewItem location = ctx.getLocation();
			// One manager for each rebuild, shared by every scope created below, so that
			// getCustomScope returns the same active custom scope for all of them.
			DocumentsTab.CustomScopesManager customManager = new DocumentsTab.CustomScopesManager();
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = ctx.getSiteConfiguration();
			com.daltedor.sharepoint.sidebar.toolkit.SearchScope o = null;
			// The virtual-location branch runs only when persistent site configurations exist.
			// Otherwise the else branch adds scopes only for a non-null location whose library
			// property IsVirtualLibrary tests false, and any other case leaves the list empty.
			if (ctx.isTrue("IsVirtualLocation") && com.daltedor.common.collections.JColl.hasElements((java.util.Collection)com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.PersistentSites)))
			{
				// The Office 365 groups location, or the all-favorites groups location when
				// channels can be shown, gets the all-teams scope. Only the groups location
				// preselects it; for all-favorites the preselection is chosen at the fallback
				// below.
				if (ctx.isTrue("IsOffice365GroupsLocation") || (com.daltedor.sharepoint.view.Office365TeamChannelViewItem.canShowChannels() && ctx.isTrue("IsAllFavoritesGroupsLocation")))
				{
					arrayList.add(this.createAllTeamsSearch(customManager));
					if (ctx.isTrue("IsOffice365GroupsLocation"))
					{
						o = (com.daltedor.sharepoint.sidebar.toolkit.SearchScope)arrayList.get(arrayList.size() - 1);
					}
				}
				else
				{
					// Without a default search scope configuration the home scope is used. With
					// one, the default-site scope added next is used instead, so outside the
					// groups case the list never holds both.
					if (defaultSearchScopeSiteConfiguration == null)
					{
						arrayList.add(new com.daltedor.sharepoint.sidebar.search.HomeSearchScope(this._sidebar));
					}
				}
				if (defaultSearchScopeSiteConfiguration != null)
				{
					arrayList.add(this.createDefaultSiteSearchScope(ctx, defaultSearchScopeSiteConfiguration, customManager));
				}
				// Every path in this branch adds at least one scope, so size()-1 is a valid index.
				// The last scope added is the default-site scope if one exists, otherwise the home
				// or all-teams scope.
				if (o == null)
				{
					o = (com.daltedor.sharepoint.sidebar.toolkit.SearchScope)arrayList.get(arrayList.size() - 1);
				}
			}
			else
			{
				if ((object)location != null && com.daltedor.common.JTextUtil.isFalse((com.daltedor.utils.IPropertiesBase)location.getLibrary(), "library.IsVirtualLibrary"))
				{
					// Each content node from the resource provider becomes one scope, in the order
					// the provider returns them.
					com.daltedor.contentlibrary.ContentNode[] locations = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.searchInstance(location).getLocations(ctx);
					int count = locations.Length;
					for (int i = 0; i < count; i++)
					{
						com.daltedor.contentlibrary.ContentNode contentNode = locations[i];
						// Libraries are excluded from the folder case, so a node that is both a
						// Folder and a ContentLibrary gets a library scope.
						if ((object)contentNode is com.daltedor.contentlibrary.Folder && !((object)contentNode is com.daltedor.contentlibrary.ContentLibrary))
						{
							arrayList.add(this.createFolderSearchScope((com.daltedor.contentlibrary.Folder)(object)contentNode, ctx, customManager));
						}
						else
						{
							if ((object)contentNode is com.daltedor.contentlibrary.ContentLibrary)
							{
								arrayList.add(this.createLibrarySearchScope((com.daltedor.contentlibrary.ContentLibrary)(object)contentNode, ctx, customManager));
							}
							else
							{
								if ((object)contentNode is com.daltedor.contentlibrary.ContentSite)
								{
									arrayList.add(this.createSiteSearchScope((com.daltedor.contentlibrary.ContentSite)(object)contentNode, ctx, customManager));
								}
								else
								{
									// Any other node type ends the whole rebuild with
									// UnsupportedOperationException; the message names the node's
									// URL and class.
									string message = com.daltedor.common.JTextUtil.format("Type of search node is not supported: {0}, {1}", contentNode.getUrl(), java.lang.Object.instancehelper_getClass(contentNode).getName());
									throw new java.lang.UnsupportedOperationException(message);
								}
							}
						}
						// Only the first location's scope becomes the preselection; scopes for
						// later nodes do not replace it.
						if (o == null)
						{
							o = (com.daltedor.sharepoint.sidebar.toolkit.SearchScope)arrayList.get(arrayList.size() - 1);
						}
					}
					// Added for any context that has an Office 365 group, but never preselected
					// here.
					if ((object)ctx.getOffice365Group() != null)
					{
						arrayList.add(this.createAllTeamsSearch(customManager));
					}
					if (this.addEnterpriseScope(location, siteConfiguration))
					{
						// Scope over the root site of the location's site, typed
						// AllLocationsSearch.
						arrayList.add(this.createSiteEnterpriseSearch(location.getSite(), siteConfiguration, customManager));
						// Starts at 1 only for a SiteItem whose full URL is a top-level site, so a
						// top-level site preselects enterprise search while a subsite or library
						// does not. Two later rules can override this value, and the later rule
						// wins: the choice remembered for this site URL, then, during a query, the
						// kind of the site scope that ran the last search.
						int preselectEnterprise = ((!((object)location is com.daltedor.sharepoint.view.SiteItem) || !com.daltedor.common.JWebUtil.isTopLevelSiteURL(location.getFullUrl())) ? 0 : 1);
						if (siteConfiguration != null && this._enterpriseScopesChoice.containsKey(siteConfiguration.getSiteUrl()))
						{
							preselectEnterprise = (((java.lang.Boolean)this._enterpriseScopesChoice.get(siteConfiguration.getSiteUrl())).booleanValue() ? 1 : 0);
						}
						if (ctx.isQuery() && this._lastSiteScope != null)
						{
							preselectEnterprise = (this._lastSiteScope.isEnterprise() ? 1 : 0);
						}
						if (preselectEnterprise != 0)
						{
							// The last scope added is the enterprise scope, and it replaces the
							// first location scope as the preselection.
							o = (com.daltedor.sharepoint.sidebar.toolkit.SearchScope)arrayList.get(arrayList.size() - 1);
						}
					}
					// The default-site scope is appended only when its configuration differs from
					// the current one; a null current configuration counts as different.
					if (defaultSearchScopeSiteConfiguration != null && !defaultSearchScopeSiteConfiguration.Equals(siteConfiguration))
					{
						arrayList.add(this.createDefaultSiteSearchScope(ctx, defaultSearchScopeSiteConfiguration, customManager));
					}
				}
			}
			this._currentScope = o;
			if (this._currentScope == null)
			{
				// Falls back to the first scope, or null when the list is empty.
				this._currentScope = (com.daltedor.sharepoint.sidebar.toolkit.SearchScope)com.daltedor.common.collections.JColl.firstOrDefault((java.util.Collection)arrayList);
			}
			// Custom scopes always follow the location scopes and are never added to an empty
			// list.
			if (com.daltedor.common.collections.JColl.hasElements((java.util.Collection)arrayList))
			{
				com.daltedor.common.collections.JColl.addAll((java.util.Collection)arrayList, (object[])customManager.createCustomSearchScopes());
			}
			return (com.daltedor.sharepoint.sidebar.toolkit.SearchScope[])arrayList.toArray(new com.daltedor.sharepoint.sidebar.toolkit.SearchScope[0]);
		}
		
		/// <summary>
		/// Rebuilds the scopes and sends them to the adapter with the preselected index. Search
		/// mode is turned on only when the context is a query and branding does not keep the panel
		/// closed. An empty scope list always turns search mode off.
		/// </summary>
		private void updateSearchPanel(com.daltedor.sharepoint.sidebar.model.INavigationData newCtx)
		{
			this._scopes = this.createSearchScopes(newCtx);
			int isQuery = ((!newCtx.isQuery()) ? 0 : 1);
			if ((object)newCtx.getQuery() != null)
			{
				newCtx.getQuery().getQueryContext();
			}
			this._searchServiceAdapter.setSearchScopes(this._scopes, com.daltedor.common.collections.JColl.indexOf((object[])this._scopes, this._currentScope));
			if (com.daltedor.common.collections.JColl.hasElements((object[])this._scopes))
			{
				// Example: a query navigation with keepSearchPanelClosed true sets search mode to
				// false, but the query text is still restored on the next step.
				this._searchServiceAdapter.setSearchMode(isQuery != 0 && com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.keepSearchPanelClosed.isFalse(new object[0]));
				if (isQuery != 0)
				{
					this._searchServiceAdapter.setQueryText(newCtx.getQuery().getQueryContext());
				}
			}
			else
			{
				this._searchServiceAdapter.setSearchMode(false);
			}
		}
		
		/// <summary>
		/// The type is ChannelSearch whenever the context has a team channel, otherwise
		/// FolderSearch. The folder is both the base scope's target and the node that onEnter
		/// searches.
		/// </summary>
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createFolderSearchScope(com.daltedor.contentlibrary.Folder folder, com.daltedor.sharepoint.sidebar.model.INavigationData ctx, DocumentsTab.CustomScopesManager customManager)
		{
			bool hasChannel = (object)ctx.getTeamChannel() != null;
			return new DocumentsTab.TabFolderSearchScope(this, folder, ctx.getSiteConfiguration(), (!hasChannel) ? com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.FolderSearch : com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.ChannelSearch, customManager, folder);
		}
		
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createSiteEnterpriseSearch(com.daltedor.contentlibrary.ContentSite site, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, DocumentsTab.CustomScopesManager customManager)
		{
			// A null site (as passed by createDefaultSiteSearchScope) gives an enterprise scope
			// with no site.
			return new DocumentsTab.EnterpriseSearchScope(this, config, ((object)site != null) ? site.getRootSite() : null, customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.AllLocationsSearch);
		}
		
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createAllTeamsSearch(DocumentsTab.CustomScopesManager customManager)
		{
			// Built from the social server configuration and the social site.
			return new DocumentsTab.AllTeamsSearchScope(this, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration(), com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialSite(), customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.AllTeamsSearch);
		}
		
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createDefaultSiteSearchScope(com.daltedor.sharepoint.sidebar.model.INavigationData ctx, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration defaultCfg, DocumentsTab.CustomScopesManager customManager)
		{
			// When the default configuration is the social server's, and the current configuration
			// is null, a OneDrive site, or uses the same social server URL (ignoring case), an
			// enterprise scope with no site takes the place of the default-site scope.
			if (defaultCfg.Equals(com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration()))
			{
				com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfiguration = ctx.getSiteConfiguration();
				if (siteConfiguration == null || siteConfiguration.isAnyOneDriveSite() || java.lang.String.instancehelper_equalsIgnoreCase(SiteHelper.getSocialServerUrl(), siteConfiguration.getSocialNetworkingServer()))
				{
					return this.createSiteEnterpriseSearch(null, defaultCfg, customManager);
				}
			}
			// Otherwise the result is a GlobalSiteSearch scope with no site, whose enterprise flag
			// comes from defaultCfg.
			return new DocumentsTab.DefaultSiteSearchScope(this, defaultCfg, null, customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.GlobalSiteSearch, defaultCfg);
		}
		
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createLibrarySearchScope(com.daltedor.contentlibrary.ContentLibrary library, com.daltedor.sharepoint.sidebar.model.INavigationData ctx, DocumentsTab.CustomScopesManager customManager)
		{
			bool isTeam = (object)ctx.getOffice365Group() != null && ctx.getOffice365Group().isTeam();
			// In a team whose current channel has Shared membership, the search is narrowed to the
			// channel folder when there is one. That folder scope gets type ChannelSearch because
			// the context has a team channel.
			if (isTeam && (object)ctx.getTeamChannel() != null && (object)ctx.getTeamChannel().getMembershipType() == (object)com.daltedor.configurations.MembershipType.Shared)
			{
				com.daltedor.contentlibrary.Folder channelFolder = ctx.getChannelFolder();
				if ((object)channelFolder != null)
				{
					return this.createFolderSearchScope(channelFolder, ctx, customManager);
				}
			}
			// The TeamSearch type is given only for team groups; otherwise the type is null.
			return new DocumentsTab.TabLibrarySearchScope(this, library, ctx.getSiteConfiguration(), (!isTeam) ? null : com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type.TeamSearch, customManager, library);
		}
		
		private com.daltedor.sharepoint.sidebar.toolkit.SearchScope createSiteSearchScope(com.daltedor.contentlibrary.ContentSite site, com.daltedor.sharepoint.sidebar.model.INavigationData ctx, DocumentsTab.CustomScopesManager customManager)
		{
			// Site scopes for plain content sites carry a null type.
			return new DocumentsTab.SidebarSiteSearchScope(this, ctx.getSiteConfiguration(), site, customManager, null);
		}
		
		/// <summary>
		/// Decides whether an enterprise scope is added. False when the location is not enterprise.
		/// True when there is no default configuration. False for OneDrive sites. When the location
		/// and the default configuration are on the same top-level site (compared ignoring case),
		/// true only if the current configuration equals the default. True otherwise.
		/// </summary>
		private bool addEnterpriseScope(com.daltedor.sharepoint.view.ViewItem curLoc, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration curConfig)
		{
			if (!com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.isEnterprise.isTrueFor(curLoc))
			{
				return false;
			}
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration defaultSearchScopeSiteConfiguration = SiteHelper.getDefaultSearchScopeSiteConfiguration();
			if (defaultSearchScopeSiteConfiguration == null)
			{
				return true;
			}
			if (curConfig.isAnyOneDriveSite())
			{
				return false;
			}
			if (com.daltedor.common.JTextUtil.nullEqualsIgnoreCase(com.daltedor.common.JWebUtil.getTopLevelSiteURL(curLoc.getFullUrl()), com.daltedor.common.JWebUtil.getTopLevelSiteURL(defaultSearchScopeSiteConfiguration.getSiteUrl())))
			{
				return curConfig.Equals(defaultSearchScopeSiteConfiguration);
			}
			return true;
		}
		
		protected internal void onSocialDataChange()
		{
			this._sidebar.onSocialDataChange();
		}
		
		/// <summary>
		/// Hidden only in social-only branding mode with a social server configured;
		/// selectOnStartup returns the opposite.
		/// </summary>
		public override bool shouldHide()
		{
			return com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.socialOnlyMode.isTrue(new object[0]) && com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration() != null;
		}
		
		/// <summary>
		/// Called from every scope's onClear. If a query is the current navigation, it goes back to
		/// the previous non-search history item, or, when the index is negative, to the current
		/// site configuration if there is one. It then focuses the sidebar and leaves search mode.
		/// </summary>
		private void hideSearchPanel()
		{
			if (this._sidebar.getNavigationContent().isQueryCurrent())
			{
				int prevNonSearchItem = this._sidebar.getNavigationContent().getPrevNonSearchItem();
				if (prevNonSearchItem >= 0)
				{
					this._sidebar.getUserOperations().navigateHistory(this._sidebar.getNavigationContent().getPrevNonSearchItem(), true);
				}
				else
				{
					com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration currentSiteConfiguration = this._sidebar.getCurrentSiteConfiguration();
					if (currentSiteConfiguration != null)
					{
						this._sidebar.getUserOperations().navigateTo(currentSiteConfiguration);
					}
				}
			}
			this._sidebar.setFocus();
			this._searchServiceAdapter.setSearchMode(false);
		}
		
		public override void onKeyEvent(org.eclipse.swt.widgets.Event e)
		{
		}
		
		protected internal override org.eclipse.swt.widgets.Composite createContainer(org.eclipse.swt.widgets.Composite parent, int style)
		{
			org.eclipse.swt.widgets.Composite composite = new org.eclipse.swt.widgets.Composite(parent, style);
			org.eclipse.swt.layout.FillLayout fillLayout = new org.eclipse.swt.layout.FillLayout();
			// Margins of 3 and 5 units, scaled through JUIUtil.scale.
			fillLayout.marginHeight = com.daltedor.common.JUIUtil.scale(3);
			fillLayout.marginWidth = com.daltedor.common.JUIUtil.scale(5);
			composite.setLayout(fillLayout);
			composite.setBackground(Constants.getTabBackground());
			return composite;
		}
		
		public override string getTabName()
		{
			// In social-only mode the tab has an empty title.
			return com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.socialOnlyMode.isFalse(new object[0]) ? SideBarMessages.DocumentsTabTitle : "";
		}
		
		public override void onSelect()
		{
			com.daltedor.sharepoint.sidebar.model.NavigationContent navigationContent = this._sidebar.getNavigationContent();
			// Skipped while the sidebar is navigating history, so that replaying history pushes no
			// new entry, and after a failed navigation.
			if (!this._sidebar.isNavigatingHistory() && (object)navigationContent != null && !navigationContent.isNavigationFailed())
			{
				DocumentsHistoryItem historyItem = new DocumentsHistoryItem(navigationContent.getBaseLocation(), navigationContent.getNavigationData());
				this._navAdapter.getNavigationHistory().add(historyItem);
			}
		}
		
		public override void onActivate()
		{
			// The Selected event is fired before any activation work, whichever path follows.
			this.fireEvent(new TabEvent(TabEventType.Selected));
			if (com.daltedor.sharepoint.sidebar.social.UserProfileHelper.isSocialServerCached())
			{
				this.onActivateInternal();
			}
			else
			{
				// Without a cached social server, a background job first loads the social sites
				// and only then queues the UI activation.
				new DocumentsTab.ActivateJob(this, true).schedule();
			}
		}
		
		public override bool onDeselect()
		{
			// The model may refuse to start operation 512; returning false then keeps this tab
			// selected.
			if (!this._sidebar.getModel().onOperationStart(512))
			{
				return false;
			}
			this._sidebar.noPeopleSelect();
			return true;
		}
		
		public override void refresh()
		{
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration currentSiteConfiguration = this._sidebar.getCurrentSiteConfiguration();
			if (currentSiteConfiguration != null)
			{
				// The current site's host is unblocked before the item refresh, so the refresh can
				// reach it.
				SiteHelper.unblockHost(currentSiteConfiguration);
			}
			this._sidebar.getUserOperations().refresh(RefreshLevel.ItemsRefresh);
		}
		
		public virtual void navigationContextChanged(com.daltedor.sharepoint.sidebar.model.INavigationData newCtx, com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason reason)
		{
			// Cleared even when the tab is hidden or disposed, so a stale site scope cannot steer
			// the preselection of a later query.
			if (!newCtx.isQuery())
			{
				this._lastSiteScope = null;
			}
			// Only the selected, undisposed tab updates the adapter; ActivateRunnable rebuilds the
			// panel when the tab is selected later.
			if (this.isDisposed() || (object)this._sidebar.getSelectedTab() != (object)this)
			{
				return;
			}
			if (!newCtx.isQuery())
			{
				this._searchServiceAdapter.setSearchMode(false);
			}
			this.updateSearchPanel(newCtx);
		}
		
		public virtual void siteConfigurationSelectionChanged(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration newSite, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldSite)
		{
		}
		
		public virtual void visibleColumnsConfigurationChanged()
		{
		}
		
		protected internal virtual void onFilterModified(string newText)
		{
			// Only spaces are trimmed. Example: after "ab", the edit "ab  " trims to "ab", is
			// equal, and schedules nothing.
			newText = com.daltedor.common.JTextUtil.trim(newText, " ");
			if (!this.isDisposed() && com.daltedor.common.JTextUtil.notEquals(this._currentFilter, newText))
			{
				this._currentFilter = newText;
				// Each real change schedules the helper with a 700 ms delay, and the filter
				// applied is _currentFilter at that later time.
				this._filterHelper.schedule(700L);
			}
		}
		
		protected internal override void onBusinessCardChanged()
		{
			this.onSocialDataChange();
		}
		
		protected internal override void onSocialServerChangedStart()
		{
			// Home and virtual locations are rebuilt by navigating home when the social server
			// changes, but not over a navigation under way (the user's, to the site whose
			// credentials given as it opens made it the social server): the later to end would win.
			com.daltedor.sharepoint.sidebar.model.NavigationContent navigationContent = this._sidebar.getNavigationContent();
			// A non-null job tag from the model's job manager counts as a navigation in progress.
			if ((navigationContent.isTrue("IsHomeLocation") || (object)navigationContent.getBaseLocation() is com.daltedor.sharepoint.view.BaseViewItem.VirtualBaseViewItem)
				&& this._sidebar.getModel().getJobManager().getJobTag() == null)
			{
				this._sidebar.getUserOperations().navigateHome();
			}
		}
		
		protected internal sealed override void onSocialServerChanged(com.daltedor.utils.IProperties prms)
		{
			this._sidebar.onSocialServerChanged();
			// The sidebar is told about the server change before the social data refresh.
			this.onSocialDataChange();
		}
		
		protected internal override void onCollageEnable()
		{
			this._sidebar.onCollageEnable();
		}
		
		protected internal override org.eclipse.swt.widgets.Composite getPersonalControlParent()
		{
			return null;
		}
		
		public override bool hasUpdates()
		{
			return false;
		}
		
		protected internal override void disposeInternal()
		{
			this._navAdapter = null;
			// The filter helper is disposed before base disposal, and onFilterModified checks
			// isDisposed, so no filter is scheduled after that point.
			this._filterHelper.dispose();
			base.disposeInternal();
		}
		
		public override bool selectOnStartup()
		{
			return !this.shouldHide();
		}
		
		public override com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo getMicroBloggerInfo()
		{
			return null;
		}
		
		public override org.eclipse.swt.graphics.Image getBreadCrumbsImage()
		{
			return this._sidebar.getBreadCrumbsImage();
		}
		
		public override ISidebarTab.ShowIntegratedBizCardPolicy getShowIntegratedBizCardPolicy()
		{
			return ISidebarTab.ShowIntegratedBizCardPolicy.When_Not_Active;
		}
		
		/// <summary>
		/// Explicit interface members forward to the inherited isDisposed and dispose.
		/// </summary>
		bool com.daltedor.common.Disposable.isDisposed() => this.isDisposed();
		
		void org.eclipse.ui.services.IDisposable.dispose() => this.dispose();
		
		/// <summary>
		/// Filter helper target: it applies the tab's current filter text to the explorer, and
		/// abort always returns false.
		/// </summary>
		internal class FilterTarget : java.lang.Object, com.daltedor.sharepoint.sidebar.toolkit.FilterRefreshHelper.IFilterTarget
		{
			internal DocumentsTab _tab;
			
			internal FilterTarget(DocumentsTab dt)
			{
				this._tab = dt;
			}
			
			public virtual void onFilterApplied()
			{
				this._tab._sidebar.getSharepointExplorer().filter(this._tab._currentFilter);
			}
			
			public virtual bool abort()
			{
				return false;
			}
		}
		
		internal partial class ActivateJob : com.daltedor.common.SecondJob
		{
			internal DocumentsTab _tab;

			internal ActivateJob(DocumentsTab tab, bool noThrow)
				: base(noThrow)
			{
				this._tab = tab;
			}
			
			protected internal override void run()
			{
				// Runs on the job's thread; loads the social sites before the UI part of
				// activation is queued.
				com.daltedor.sharepoint.sidebar.social.UserProfileHelper.initSocialSites();
				this._tab.onActivateInternal();
			}
		}
		
		internal class ActivateRunnable : java.lang.Object, java.lang.Runnable
		{
			internal DocumentsTab _tab;
			
			internal ActivateRunnable(DocumentsTab dt)
			{
				this._tab = dt;
			}
			
			public virtual void run()
			{
				// Returns at once when the sidebar part is closed, the tab is disposed, or another
				// tab was selected after this runnable was queued.
				if (!this._tab._sidebar.ifPartOpened() || this._tab.isDisposed() || (object)this._tab._sidebar.getSelectedTab() != (object)this._tab)
				{
					return;
				}
				com.daltedor.sharepoint.sidebar.controls.SidebarIntegratedPartManager sidebarIntegratedPartManager = this._tab._sidebar.getIntegratedManager();
				if ((object)sidebarIntegratedPartManager != null)
				{
					sidebarIntegratedPartManager.restoreIntegratedPartIfExists();
				}
				// Rebuilds the search panel from the current navigation data, because
				// navigationContextChanged ignores changes while the tab is not selected.
				this._tab.updateSearchPanel(this._tab._sidebar.getNavigationContent().getNavigationData());
				if ((object)this._tab._sidebar.getSharepointExplorer() != null)
				{
					((org.eclipse.ui.part.WorkbenchPart)this._tab._sidebar).getSite().getPage().activate((org.eclipse.ui.IWorkbenchPart)this._tab._sidebar);
					this._tab._sidebar.getSharepointExplorer().focusControl();
					// The first activation after the type is loaded only clears the shared flag;
					// later activations reselect in the explorer.
					if (!DocumentsTab._firstTime)
					{
						((com.daltedor.sharepoint.sidebar.controls.SharepointTableExplorer)this._tab._sidebar.getSharepointExplorer()).reselect();
					}
					else
					{
						DocumentsTab._firstTime = false;
					}
				}
			}
		}
		
		/// <summary>
		/// Folder scope that searches its folder with the manager's active custom scope name and
		/// closes the panel through the tab on clear.
		/// </summary>
		internal class TabFolderSearchScope : com.daltedor.sharepoint.sidebar.search.FolderSearchScope
		{
			internal DocumentsTab _tab;
			
			private readonly DocumentsTab.CustomScopesManager _customManager;
			
			private readonly com.daltedor.contentlibrary.Folder _folder;
			
			internal TabFolderSearchScope(DocumentsTab dt, com.daltedor.contentlibrary.Folder a, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration b, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type c, DocumentsTab.CustomScopesManager dtcsm, com.daltedor.contentlibrary.Folder f)
				: base(a, b, c)
			{
				this._tab = dt;
				this._customManager = dtcsm;
				this._folder = f;
			}
			
			public override string getCustomScope()
			{
				return this._customManager.getCustomScopeName();
			}
			
			public override void onClear()
			{
				this._tab.hideSearchPanel();
			}
			
			public override bool onActivated()
			{
				// Clears the last site scope, so a later query-time rebuild does not preselect
				// according to an earlier site search.
				this._tab._lastSiteScope = null;
				return base.onActivated();
			}
			
			public override void onEnter(string query)
			{
				this._tab._sidebar.search(this._folder, query, this.getCustomScope());
			}
		}
		
		/// <summary>
		/// Library counterpart of TabFolderSearchScope, with the same clear, activate and enter
		/// behavior applied to its library.
		/// </summary>
		internal class TabLibrarySearchScope : com.daltedor.sharepoint.sidebar.search.LibrarySearchScope
		{
			internal DocumentsTab _tab;
			
			private readonly DocumentsTab.CustomScopesManager _customManager;
			
			private readonly com.daltedor.contentlibrary.ContentLibrary _library;
			
			internal TabLibrarySearchScope(DocumentsTab dt, com.daltedor.contentlibrary.ContentLibrary a, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration b, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type c, DocumentsTab.CustomScopesManager dtcsm, com.daltedor.contentlibrary.ContentLibrary cl)
				: base(a, b, c)
			{
				this._tab = dt;
				this._customManager = dtcsm;
				this._library = cl;
			}
			
			public override string getCustomScope()
			{
				return this._customManager.getCustomScopeName();
			}
			
			public override void onClear()
			{
				this._tab.hideSearchPanel();
			}
			
			public override bool onActivated()
			{
				this._tab._lastSiteScope = null;
				return base.onActivated();
			}
			
			public override void onEnter(string query)
			{
				this._tab._sidebar.search(this._library, query, this.getCustomScope());
			}
		}
		
		/// <summary>
		/// Reports itself as enterprise, so activating it records true for its site URL and the
		/// preselection after a query counts it as enterprise.
		/// </summary>
		internal class AllTeamsSearchScope : DocumentsTab.SidebarSiteSearchScope
		{
			internal AllTeamsSearchScope(DocumentsTab dt, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.contentlibrary.ContentSite site, DocumentsTab.CustomScopesManager customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type type)
				: base(dt, config, site, customManager, type)
			{
			}
			
			public override bool isEnterprise()
			{
				return true;
			}
			
			public override string getTooltip()
			{
				return com.daltedor.common.JTextUtil.format(SideBarMessages.AllTeamsSearchTooltip, this.getTargetLocationName());
			}
			
			protected internal override com.daltedor.utils.IProperties getScopeProperties()
			{
				// Adds the GROUP site template and the all-teams flag on top of the properties
				// built from the custom scope name.
				return base.getScopeProperties().setProperty("SiteTemplate", "GROUP").setProperty("site.IsAllTeamsQuerySite", "true");
			}
		}
		
		internal class EnterpriseSearchScope : DocumentsTab.SidebarSiteSearchScope
		{
			internal EnterpriseSearchScope(DocumentsTab dt, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.contentlibrary.ContentSite site, DocumentsTab.CustomScopesManager customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type type)
				: base(dt, config, site, customManager, type)
			{
			}
			
			protected internal override com.daltedor.utils.IProperties getScopeProperties()
			{
				// Marks the search as an all-locations query on top of the base properties.
				return base.getScopeProperties().setProperty("site.IsAllLocationsQuerySite", "true");
			}
			
			public override bool isEnterprise()
			{
				return true;
			}
		}
		
		/// <summary>
		/// Scope over the default search configuration; whether it is enterprise depends on that
		/// configuration.
		/// </summary>
		internal class DefaultSiteSearchScope : DocumentsTab.SidebarSiteSearchScope
		{
			private readonly com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _configuration;
			
			internal DefaultSiteSearchScope(DocumentsTab dt, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.contentlibrary.ContentSite site, DocumentsTab.CustomScopesManager customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type type, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration isc)
				: base(dt, config, site, customManager, type)
			{
				this._configuration = isc;
			}
			
			public override bool isEnterprise()
			{
				return com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.isEnterprise.isTrueFor(this._configuration);
			}
			
			protected internal override com.daltedor.utils.IProperties getScopeProperties()
			{
				// The flag is written as the string form of isEnterprise, "true" or "false".
				return base.getScopeProperties().setProperty("site.IsAllLocationsQuerySite", java.lang.Boolean.toString(this.isEnterprise()));
			}
		}
		
		/// <summary>
		/// Loads the provisioned scopes from the configuration provider when constructed and tracks
		/// which one is active in _customScope; it is shared by all scopes of one rebuild.
		/// </summary>
		public class CustomScopesManager : java.lang.Object
		{
			private readonly com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope[] _customSearchScopes;
			
			private com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope _customScope;
			
			public CustomScopesManager()
			{
				this._customSearchScopes = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSearchScopeList().getSearchScopes();
			}
			
			/// <summary>
			/// Returns null when no scopes are provisioned. Otherwise it wraps each one and appends
			/// an all-items entry. Example: with A inactive and B active, the transform sets
			/// _customScope to B and the result is A, B, all-items. With none active, all-items
			/// reports active while _customScope is null and becomes the current scope, whose name
			/// is empty.
			/// </summary>
			public virtual com.daltedor.sharepoint.sidebar.search.CustomizedSearchScope[] createCustomSearchScopes()
			{
				if (com.daltedor.common.collections.JColl.isNullOrEmpty((object[])this._customSearchScopes))
				{
					return null;
				}
				DocumentsTab.CustomScopesManager.ScopeTransformer transformer = new DocumentsTab.CustomScopesManager.ScopeTransformer(this);
				java.util.List list = com.daltedor.common.collections.JColl.collect((object[])this._customSearchScopes, transformer);
				list.add(transformer.transform(new DocumentsTab.CustomScopesManager.AllItemsScope(this, null, "")));
				return (com.daltedor.sharepoint.sidebar.search.CustomizedSearchScope[])list.toArray(new com.daltedor.sharepoint.sidebar.search.CustomizedSearchScope[0]);
			}
			
			/// <summary>
			/// Empty when no scope is active; the all-items scope also gives an empty name.
			/// </summary>
			internal string getCustomScopeName()
			{
				return ((object)this._customScope == null) ? "" : this._customScope.getScopeName();
			}
			
			internal class ScopeTransformer : java.lang.Object, com.daltedor.common.collections.Transformer
			{
				internal DocumentsTab.CustomScopesManager _manager;
				
				internal ScopeTransformer(DocumentsTab.CustomScopesManager dtcsm)
				{
					this._manager = dtcsm;
				}
				
				/// <summary>
				/// Besides wrapping, this makes an active scope the manager's current scope, so the
				/// last active one transformed wins.
				/// </summary>
				public virtual com.daltedor.sharepoint.sidebar.search.CustomizedSearchScope transform(com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope scope)
				{
					if (scope.getActive())
					{
						this._manager._customScope = scope;
					}
					return new DocumentsTab.CustomScopesManager.ScopeTransformer.ProvisionedCustomizedScope(this, scope, scope);
				}
				
				/// <summary>
				/// The untyped overload the Transformer interface declares; it casts each element
				/// and forwards to the typed overload.
				/// </summary>
				public virtual object transform(object obj)
				{
					return this.transform((com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope)obj);
				}
				
				internal class ProvisionedCustomizedScope : com.daltedor.sharepoint.sidebar.search.CustomizedSearchScope
				{
					internal DocumentsTab.CustomScopesManager.ScopeTransformer _transformer;
					
					private readonly com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope _scope;
					
					internal ProvisionedCustomizedScope(DocumentsTab.CustomScopesManager.ScopeTransformer dtcsm, com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope a, com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope pss)
						: base(a)
					{
						this._transformer = dtcsm;
						this._scope = pss;
					}
					
					/// <summary>
					/// Returns false when this scope is already current. Otherwise it deactivates
					/// the previous scope, makes this one current and active, and returns true.
					/// </summary>
					public override bool onActivated()
					{
						if ((object)this._transformer._manager._customScope == (object)this._scope)
						{
							return false;
						}
						if ((object)this._transformer._manager._customScope != null)
						{
							this._transformer._manager._customScope.setActive(false);
						}
						this._transformer._manager._customScope = this._scope;
						this._transformer._manager._customScope.setActive(true);
						return true;
					}
				}
			}
			
			/// <summary>
			/// Scope with an empty name and a fixed display name that ignores setters; it is active
			/// exactly when no other scope is current.
			/// </summary>
			internal class AllItemsScope : com.daltedor.sharepoint.sidebar.search.ProvisionedSearchScope
			{
				internal DocumentsTab.CustomScopesManager _manager;
				
				internal AllItemsScope(DocumentsTab.CustomScopesManager dtcsm, com.daltedor.settings.ISettingsProvider a, string b)
					: base(a, b)
				{
					this._manager = dtcsm;
				}
				
				public override string getScopeName()
				{
					return "";
				}
				
				public override void setDisplayName(string displayName)
				{
				}
				
				public override string getDisplayName()
				{
					return SideBarMessages.SearchAllItemsMenuEntry;
				}
				
				public override void setActive(bool isActive)
				{
				}
				
				public override bool getActive()
				{
					if ((object)this._manager._customScope != null && (object)this._manager._customScope != (object)this)
					{
						return false;
					}
					return true;
				}
			}
		}
		
		/// <summary>
		/// Base of the site-level scopes. Activating it records the enterprise choice for its site,
		/// typing feeds the tab's delayed filter, and pressing enter connects and searches.
		/// </summary>
		internal class SidebarSiteSearchScope : com.daltedor.sharepoint.sidebar.search.SiteSearchScope
		{
			private readonly DocumentsTab.CustomScopesManager _customManager;
			
			internal DocumentsTab _tab;
			
			public SidebarSiteSearchScope(DocumentsTab dt, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, com.daltedor.contentlibrary.ContentSite site, DocumentsTab.CustomScopesManager customManager, com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type type)
				: base(config, site, type)
			{
				this._tab = dt;
				this._customManager = customManager;
			}
			
			public override string getCustomScope()
			{
				return this._customManager.getCustomScopeName();
			}
			
			protected internal virtual com.daltedor.utils.IProperties getScopeProperties()
			{
				// Built from the custom scope name only; subclasses add their own keys on top.
				return com.daltedor.sharepoint.sidebar.search.SearchNavigateOperation.createFromSearchScope(this.getCustomScope());
			}
			
			public override void onClear()
			{
				this._tab.hideSearchPanel();
			}
			
			public override void onTextModify(string newText)
			{
				this._tab.onFilterModified(newText);
			}
			
			public override bool onActivated()
			{
				// The key is the configuration's site URL, the same key createSearchScopes reads
				// to choose the enterprise preselection.
				this._tab._enterpriseScopesChoice.put(this.getConfiguration().getSiteUrl(), java.lang.Boolean.valueOf(this.isEnterprise()));
				return true;
			}
			
			public override void onEnter(string query)
			{
				// Recorded before searching, so the rebuild that follows the query keeps the same
				// enterprise or site preselection.
				this._tab._lastSiteScope = this;
				com.daltedor.contentlibrary.ContentSite site = ((object)this._site == null) ? null : this._site.getSite();
				this._tab._sidebar.connectAndSearch(site, this.getConfiguration(), query, this.getScopeProperties(), this.isEnterprise());
			}
		}
	}
}
