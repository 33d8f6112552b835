#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar{
	using System.Linq;
	using global::org.eclipse.swt;
	using global::org.eclipse.swt.layout;
	using global::org.eclipse.swt.widgets;
	using global::com.daltedor.common.controls;
	using global::com.daltedor.sharepoint.sidebar.controls;
	using global::com.daltedor.sharepoint.sidebar.dialogs;
	using global::com.daltedor.sharepoint.sidebar.extensions;
	using static global::com.daltedor.common.JUIUtil;
	using static global::com.daltedor.common.JTextUtil;
	using static global::com.daltedor.common.JFileUtil;
	///Represents the Sidebar's view within Eclipse.
	public partial class SideBarViewPart : global::org.eclipse.ui.part.ViewPart, 
		com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, 
		com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, 
		com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, 
		com.daltedor.common.Disposable, 
		com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, 
		com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, 
		com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, 
		com.daltedor.sharepoint.sidebar.ILicenseChanged, 
		global::org.eclipse.ui.ISizeProvider, 
		global::com.daltedor.sharepoint.sidebar.IUIWidgetsHandler, 
		global::com.daltedor.sharepoint.sidebar.FocusHandler
	{
		public virtual void createPartControl1(global::org.eclipse.swt.widgets.Composite c){
			try
			{
				var controlProvider = ExtensionsHelper.getSWTControlProvider();
				var mainArea = controlProvider.getComposite(c, SWT.NONE);
				mainArea.setLayout(new FormLayout());
				global::org.eclipse.ui.PlatformUI.getWorkbench().getHelpSystem().setHelp(mainArea, Activator.SIDEBAR_HELP_CONTEXT);
				var contentArea = new TightContainer(mainArea, SWT.NONE);
				// The tab background is forced onto children only outside the embedded window.
				if(!EMBEDDED_WINDOW)
				{
					contentArea.setBackground(Constants.getTabBackground());
					contentArea.setBackgroundMode(SWT.INHERIT_FORCE);
				}
				_toolBarPanel = new TightContainer(contentArea, SWT.NONE, 3, false, 0, 0);
				_toolBarPanel.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
				setVisibleAndExclude(_toolBarPanel, false);
				_bannerPanel = new TightContainer(contentArea, SWT.NONE, 1, false, 0, 0);
				_bannerPanel.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
				setVisibleAndExclude(_bannerPanel, false);
				var filterArea = controlProvider.getComposite(contentArea, SWT.NONE);
				var filterLayout = new GridLayout(1, false);
				filterLayout.marginHeight = 0;
				filterLayout.marginTop = 0;
				filterLayout.marginBottom = scale(5);
				filterLayout.verticalSpacing = scale(5);
				filterArea.setLayout(filterLayout);
				filterArea.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
				_tagsFilter.createPanelPart(filterArea, _cursor);
				_documentsListPlaceHolder = new com.daltedor.common.controls.StackLayoutContainer(contentArea, SWT.NONE);
				_documentsListPlaceHolder.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				_documentsListPlaceHolder.getAccessible().addAccessibleListener(new PlaceHolderAccessibleAdapter(this));
				createTableAndViewer(_documentsListPlaceHolder);
				registerErroHandlers();
				initOnBoardingIfEnabled();
				// The explorer becomes the top control of the documents stack after the error
				// panels are created in the same stack, so the list shows first.
				_documentsListPlaceHolder.setTopControl(_sharepointTableExplorer);
				makeActions();
				_sidebarToolbar = new SidebarToolbar(_actionsManager, _toolBarPanel, this);
				_sidebarToolbar.update(null);
				var statusArea = controlProvider.getComposite(mainArea, SWT.NONE);
				var statusLayout = new GridLayout();
				statusLayout.marginWidth = statusLayout.marginHeight = 0;
				statusArea.setLayout(statusLayout);
				_searchUI.createSnippetPart(contentArea, _cursor);
				_progressUIPanel = createPanelHolder(contentArea);
				var contentData = new FormData();
				contentData.left = new FormAttachment(0, 0);
				contentData.right = new FormAttachment(100, 0);
				contentData.top = new FormAttachment(0, 0);
				contentData.bottom = new FormAttachment(statusArea, 0);
				var statusData = new FormData();
				statusData.left = new FormAttachment(0, 0);
				statusData.right = new FormAttachment(100, 0);
				// Reserves one text line plus six scaled pixels at the bottom of the form for the
				// status panel; contentArea is attached to statusArea's top, so the status row
				// sets how much room the content gets.
				statusData.top = new FormAttachment(100, 100, -(getTextHeight(contentArea) + scale(6)));
				statusData.bottom = new FormAttachment(100, 0);
				contentArea.setLayoutData(contentData);
				statusArea.setLayoutData(statusData);
				_statusPanel.createStatusPanel(statusArea, statusData, null);
				_cursor.add(statusArea);
			}
			catch(global::System.Exception e)
			{
				// Any failure while building the controls is only logged; the license listener,
				// display-settings listener, contexts and Teams hook below still get registered.
				Log.log(java.util.logging.Level.SEVERE, "", e);
			}
			LicenseVerification.registerLicenseChangedListener(this);
			registerForDsiplaySettingsChange();
			if(_configProvider.hasStandaloneWindow())
			{
				activateContext(SIDEBAR_CONTEXT);
				if(!EMBEDDED_WINDOW)
					activateContext(NOTES_SIDEBAR_CONTEXT);
			}
			_teamsHelper.onSideBarInit();
		}

		//***************************************************
		//* Private methods
		//***************************************************
		private void fetchSites()
		{
			var loc = _configProvider.getStoredLocation();
			// With stored breadcrumbs, a simple "all sites" crumb is shown while site
			// configurations load; the crumbs are rebuilt once init finishes.
			if(loc != null && com.daltedor.common.JTextUtil.notEmpty(loc.getBreadCrumbs()))
				_breadcrumbsBar.setSimpleCrumbsModel(SideBarMessages.AllSitesHome);
			else
				_breadcrumbsBar.updateBreadCrumbs(false);
			_configProvider.init();
			SiteHelper.initSiteConfigurations(_configProvider, null);
			_breadcrumbsBar.updateBreadCrumbs(false);
			// Navigation runs only when the license check passes; initialNavigate may return null,
			// hence the null-conditional start.
			if(checkLicense())
			{
				var navigateOper = initialNavigate(false);
				navigateOper?.start();
			}
		}

		private void createExpandableControl(global::org.eclipse.swt.widgets.Composite parent, com.daltedor.sharepoint.sidebar.extensions.ISelectionUIProvider peopleSelectionUIProvider)
		{
			new IntegratedComposite(this, parent, peopleSelectionUIProvider);
		}

		///Used by Obvaro.SP.Sidebar.SPSidebarPlugin to switch to the 'People' tab in the
		/// menu button. Be careful not using any name which contradicts "TabFolder" or any otherinternal nuance.
		///@since 2.2.0
		public virtual void selectPeopleTab(){
			selectTab(_peopleTab);
		}

		///Used by Obvaro.SP.Sidebar.SPSidebarPlugin to switch to the 'Collage' tab in the
		/// menu button. Be careful not using any name which contradicts "TabFolder" or any otherinternal nuance.
		///@since 2.2.0
		public virtual void selectCollageTab(){
			selectTab(_collageTab);
		}

		private void createTableAndViewer(com.daltedor.common.controls.StackLayoutContainer parent){
			_sharepointTableExplorer = new SidebarSharepointExplorer(parent, _model, this);
			_sharepointTableExplorer.addListener(new ExplorerListener(this));
			getSite().setSelectionProvider(getSelectionProvider());
			getSelectionProvider().addSelectionChangedListener(com.daltedor.sharepoint.sidebar.@internal.actions.DocumentPreview.getSidebarListener(this));
			getSelectionProvider().addSelectionChangedListener(_breadcrumbsBar);
			getSelectionProvider().addSelectionChangedListener(new TableSelectionListener(this));
		}
		
		private void registerErroHandlers(){
			addErroHandler(new ExplorerErrorHandler(this));
			new ThresholdErrorPanel(_documentsListPlaceHolder, this);
			_interactiveErrorPanel = new InteractiveErrorPanel(_documentsListPlaceHolder, this);
			addErroHandler(_statusPanel);
			addErroHandler(new SidebarMsgBoxErroHandler(this));
		}

		private void initOnBoardingIfEnabled(){
			// Returns early when the onboarding container already exists and is not disposed, so
			// calling this again never stacks a second onboarding page.
			if(notDisposed(_onBoardContainer) || !shouldShowOnBoarding())
				return;
			_onBoardContainer = new TightContainer(_topmostContainer, SWT.NONE);
			_onBoardContainer.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// Clears navigation history before onboarding so Back cannot return to locations from
			// before the first-run page.
			if(getModel().getNavigationHistory() != null)
				getModel().getNavigationHistory().clearHistory();
			new OnBoardingPage(this, _onBoardContainer);
			_topmostContainer.setTopControl(_onBoardContainer);
			// Both listener handles are tied to the onboarding container, so they are released
			// when that container is disposed.
			ensureDisposed(_onBoardContainer, _model.addListener(new OnBoardingNavigationListener(this)));
			ensureDisposed(_onBoardContainer, (com.daltedor.common.Disposable)_onBoardingDisposeListeners.addListener(new OnBoardingDisposer(this)));
		}
		
		private void makeActions(){
			_actionsManager.makeActions();
			// In the embedded window keys are handled by the explorer itself instead of global
			// actions.
			if(EMBEDDED_WINDOW)
				SharepointTableExplorer.setFullKeyPressHandling(true);
			else
				_actionsManager.registerGlobalActions();
		}
		
		///@since 2.1.0
		public static TightContainer createPanelHolder(global::org.eclipse.swt.widgets.Composite panel){
			var panelHolder = new TightContainer(panel, SWT.NONE, 1, false, 5, 0, 0, 0);
			panelHolder.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, false));
			setVisibleAndExclude(panelHolder, false);
			return panelHolder;
		}

		private void registerForDsiplaySettingsChange(){
			_displaySettingsListener = new DisplaySettingsListener(this);
			getDisplay().addListener(SWT.Settings, _displaySettingsListener);
		}

		///@since 5.0.0
		///@see com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler
		///@see com.daltedor.common.patterns.ListenerContainer com.daltedor.common.patterns.ListenerContainer
		public virtual global::com.daltedor.common.patterns.ListenerContainer.ListenerHandle addErroHandler(global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler l){
			return _errorHandlers.addListener(l);
		}

		private bool shouldShowOnBoarding(){
			// Only the first site configuration is requested; onboarding needs that list empty and
			// OnBoardingPage to allow it.
			return OnBoardingPage.canShowOnBoarding() && _configProvider.getSiteConfigurations(IConfigurationProvider.PersistentSites).isEmpty();
		}

		/// <remarks>Should be always call by UI thread.</remarks>
		///@since 4.0.0
		///@since 5.0.0 visibility changed from public to protected
		public virtual void hideIntegratedBusinessCard(){
			// Acts only while the sash is alive and _wrap is on top; pinning the bottom to 100%
			// collapses the business card area.
			if(notDisposed(_sash)&&_topmostContainer.getTopControl() == _wrap)
			{
				_sash.setEnabled(false);
				_sashData.bottom = new FormAttachment(100, 100, 0);
				_wrap.layout();
			}
		}

		///Perform initial navigation to display sites. This method activates io-bound operations hence shall not becalled from UI thread.
		///@since 2.1.0
		///@since 5.0.0 visibility changed from public to protected
		///@param resetAuthentication - indicates if logged in sites shall be logged off.
		public virtual com.daltedor.sharepoint.sidebar.operations.SidebarOperation initialNavigate(bool resetAuthentication){
			// A model with a parent model always opens the documents view and skips site checks.
			if(getModel().hasParentModel())
				return new InitialOfflineRefreshOperation(this, this);
			// Shows the not-configured page and returns null when onboarding applies or no site is
			// configured at all, so callers must allow a null operation.
			if(shouldShowOnBoarding() || _configProvider.getSiteConfigurations(IConfigurationProvider.PersistentSites).isEmpty())
			{
				showSiteIsNotConfiguredPage(resetAuthentication);
				setInitialized();
				return null;
			}
			var favorite = (_configProvider.getStoredLocation());
			Log.fine(com.daltedor.common.JTextUtil.format("Initial navigation to <{0}>", favorite == null ? "" : favorite.getFullUrl()));
			// A favorite pointing to the personal site gets its name from the branding
			// configuration before navigation.
			if(favorite is com.daltedor.sharepoint.sidebar.favorites.Favorite && favorite.referToMySite())
				(((com.daltedor.sharepoint.sidebar.favorites.Favorite)(object)favorite)).initMySiteName(_configProvider.getBrandingConfiguration().getPersonalSite());
			var siteConfig = setInitialSiteConfig(favorite);
			var notCarriedConfig = _model.getSiteConfiguration();
			// The same configuration object is passed twice to the navigate operation.
			var mmsTempConfig = (notCarriedConfig);
			var socialConfig = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration();
			return new InitialNavigateToSiteOperation(this, this, notCarriedConfig, mmsTempConfig, socialConfig, siteConfig, favorite);
		}
		///@since 3.0.0
		///@since 5.0.0 visibility changed from public to protected
		public virtual void enableUIWidgets(bool isEnabled){
			this.enableUIWidgets(isEnabled,false);
		}

		private void showSiteIsNotConfiguredPage(bool resetAuthentication){
			// Runs synchronously on the UI thread, since initialNavigate is called off it.
			syncExec(new SiteNotConfiguredRunnable(this, resetAuthentication));
		}

		private void setInitialized(){
			ExtensionsHelper.getSidebarInitializers().onSidebarStart(this);
			_initialized = true;
			_firstInitialized = true;
			// Runs after both flags are set, so another thread reading them after the barrier sees
			// the sidebar as initialized.
			global::System.Threading.Thread.MemoryBarrier();
		}

		///@since 2.2.0
		///@param f
		private com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration setInitialSiteConfig(com.daltedor.sharepoint.sidebar.favorites.IFavorite f){
			if (f == null || IsNullOrEmpty(f.getSiteUrl()))
				return null;
			var sconfig = SiteHelper.resolveFullUrlConfiguration(f.getSiteUrl(), true);
			// Sets the model's site configuration only when none is set, so an existing one is not
			// replaced.
			if (sconfig != null && _model.getSiteConfiguration() == null)
				_model.setSiteConfiguration(sconfig);
			return (sconfig);
		}
		///@since 1.7
		///@since 5.0.0 visibility changed from public to protected
		public virtual void showError(global::System.Exception ex, string msg){
			showError(ex, msg, com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle.NOT_FATAL);
		}

		public virtual bool addSiteIfNeeded(string url, com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType fType){
			if(IsNullOrEmpty(url)){
				return false;
			}
			// Person and my-site favorites resolve to the social server configuration; every other
			// type is looked up among the registered sites by URL.
			var config2 = ((fType == global::com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.PERSON) || (fType == global::com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.MY_SITE)) ? com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerConfiguration() : SiteHelper.findSiteConfiguration(url, IConfigurationProvider.VisibleSites | IConfigurationProvider.DefaultToSocialServer);
			// An unknown URL is added as a new site only when adding sites is allowed; otherwise a
			// known site with missing credentials gets the host unblocked and a chance to edit its
			// settings.
			if(SiteHelper.canAddSite() && config2 == null){
				openInformationMessageBox(SideBarMessages.GotoLocationMenuEntry, SideBarMessages.URLPointsToUnregisteredSite, getDialogsShell());
				config2 = this.addNewSite(url);
			}else{
				if(SiteHelper.credentialsMissed(config2)){
					openInformationMessageBox(getDocumentsDialogTitle(), SideBarMessages.CannotLoginWithoutPassword, getDialogsShell());
					SiteHelper.unblockHost(config2);
					config2 = SiteHelper.editProvisionedSiteIfNeeded(config2, getDialogsShell());
				}
			}
			// True only when a configuration exists at the end, whether it was found, added or
			// edited.
			return (config2 != null);
		}

		/// <param name="url">URL of new site to be added</param>
		///@return null if the site was not added
		///@since 4.6.0 made sourceSiteUrl @param required
		///@since 5.0.0 visibility changed from public to protected
		public virtual com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration addNewSite(string url){
			var newConfig = createDefaultConfig();
			// The search control is enabled only after a site was added.
			if(newConfig != null && addNewSite(newConfig, url)){
				_searchControl.setEnabled(true);
				return newConfig;
			}
			return null;
		}
		///@since 1.7
		///@since 5.0.0 visibility changed from public to protected
		public virtual bool addSiteIfNeeded(string url)
		{
			return addSiteIfNeeded(url,com.daltedor.sharepoint.sidebar.favorites.IFavorite.FavoriteType.SITE);
		}

		///@since 1.7
		///@since 5.0.0 visibility changed from public to protected
		public virtual com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getOrCreateConfigurationFromUrl(string nodeSiteUrl){
			string url = nodeSiteUrl;//no normalization here
			// Keeps only what follows the last "//" for the display name, taken before
			// normalization so the raw form is used. A URL with no "//" gives LastIndexOf -1, and
			// the whole string is kept.
			int slashIdx = url.LastIndexOf("//");
			url = slashIdx < 0 ? url : url.Substring(slashIdx + 2);
			nodeSiteUrl = normalizeUrl(nodeSiteUrl, true);
			var siteConfig = SiteHelper.resolveFullUrlConfiguration(nodeSiteUrl, true);
			// A new configuration is built from the current site when none resolves or its
			// credentials are missing.
			if (siteConfig == null || SiteHelper.credentialsMissed(siteConfig)){
				siteConfig = com.daltedor.sharepoint.sidebar.extensions.SiteConfiguration.createSiteConfiguration(getCurrentSiteConfiguration(), nodeSiteUrl, url);
			}
			return siteConfig;
		}
		///@since 1.8
		///@since 5.0.0 visibility changed from public to protected
		public virtual com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getOrCreateConfigurationFromContentNode(global::com.daltedor.contentlibrary.ContentNode node){
			string siteUrl = (node.getString("searchnode.SiteCollectionUrl"));
			// Falls back to the URL derived from the item when the search node has no site
			// collection URL.
			if(IsNullOrEmpty(siteUrl))
				siteUrl = (global::com.daltedor.sharepoint.view.ViewItem.getSiteUrlFromSP(node));
			return (getOrCreateConfigurationFromUrl(siteUrl));
		}
		///@since 1.9
		///@param url
		///@param item
		///@since 5.0.0 visibility changed from public to protected
		public virtual bool addConfigIfNeededAndGotoLocation(global::com.daltedor.sharepoint.view.BaseViewItem item , string url){
			return addConfigIfNeededAndGotoLocation(item, url, false);
		}
	}
}
