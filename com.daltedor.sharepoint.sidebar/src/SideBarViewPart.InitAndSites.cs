#pragma warning disable 109
namespace com.daltedor.sharepoint.sidebar {
	public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, ILicenseChanged, org.eclipse.ui.ISizeProvider, IUIWidgetsHandler, FocusHandler {
		private static bool addSharepointOnline(com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.SharePointSiteData sp365, bool setSocial, bool isMyDrive) {
			var doSetSocial365 = true == setSocial;
			var siteIsMyDrive = true == isMyDrive;
			// The sign-in token is set for the site URL before the site is registered, so the
			// registration below can authenticate against it.
			com.daltedor.sharepoint.services.microsoftgraph.MicrosoftGraphAuthentication.setSsoRefreshToken(com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.getGraphResource(), sp365.WebUrl);
			var cfg = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().createSiteConfiguration().setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbo, "true").setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.SiteSource, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.fbv.ToString());
			cfg.setUrl(sp365.WebUrl);
			// The friendly name falls back from DisplayName to Name to WebUrl, skipping empty
			// values.
			var fn = !com.daltedor.common.JTextUtil.notEmpty(sp365.DisplayName) ? (!com.daltedor.common.JTextUtil.notEmpty(sp365.Name) ? sp365.WebUrl : sp365.Name) : sp365.DisplayName;
			cfg.setFriendlyName(fn);
			cfg.setBrowserAuthentication(true);
			var serverType = cfg.getServerType();
			SiteHelper.registerAuthentication(null, cfg.getSiteUrl(), cfg.getUniqueIdentifier(), cfg, com.daltedor.contentlibrary.AuthenticationType.BROWSER, serverType, false, false, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbj.isTrue(cfg));
			// If the social server cannot be updated, the site is not added at all and the next
			// candidate is tried.
			if (!SiteHelper.updateSocialServer(cfg, siteIsMyDrive)) {
				return false;
			}

			if (siteIsMyDrive) {
				com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbc.setProperty(cfg, "true");
			}

			// The source property is set again here, after registration and the social update.
			com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(cfg.setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.SiteSource, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.fbv.ToString()));
			if (doSetSocial365) {
				com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().setSocialServer(cfg.getSocialNetworkingServer(), true, null);
			}

			return true;
		}

		public static bool addSharepointOnline(string loginHint, bool setSocial, com.daltedor.common.ExtLONG parent) {
			var doSetSocial = true == setSocial;
			com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.SharePointSiteData spSite = null;
			// The root site is asked for only when the configuration enables it; otherwise the
			// lookup starts at the first site.
			if (((com.daltedor.configurations.BaseConfigurationElement) com.daltedor.configurations.Office365Configuration.Office365GraphUseRootSite).isTrue()) {
				spSite = com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.getSharePointRootSite(true, loginHint, parent);
			}

			// Each candidate site is tried in order (root site, first site, OneDrive) and the
			// first one that is added wins; a candidate that fails to add falls through to the
			// next.
			if (spSite != null && addSharepointOnline(spSite, doSetSocial, false)) {
				return true;
			}

			spSite = com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.getFirstSharePointSite(true, loginHint, parent);
			if (spSite != null && addSharepointOnline(spSite, doSetSocial, false)) {
				return true;
			}

			// Only the OneDrive lookup passes false as its first argument and marks the site as a
			// personal drive.
			spSite = com.daltedor.sharepoint.sidebar.services.MicrosoftGraphServicesHelper.getSharePointOneDriveSite(false, loginHint, parent);
			if (spSite != null && addSharepointOnline(spSite, doSetSocial, true)) {
				return true;
			}

			return false;
		}

		public static bool isParent(org.eclipse.swt.widgets.Shell parent, org.eclipse.swt.widgets.Shell child) {
			while (child != null && parent != child) {
				child = (org.eclipse.swt.widgets.Shell) child.getParent();
			}

			return child == parent;
		}

		public static SideBarViewPart getActiveSideBarViewPart() {
			// While a part is still initializing, that instance is returned even if another part
			// is already registered; with no registered part the result is the initializing one,
			// which may be null.
			if (_initializingSideBarViewPart != null || _sideBarViewPart == null) {
				return _initializingSideBarViewPart;
			}

			var workbench = org.eclipse.ui.PlatformUI.getWorkbench();
			if (workbench != null) {
				var window = workbench.getActiveWorkbenchWindow();
				if (window != null) {
					var page = window.getActivePage();
					if (page != null) {
						var active = page.getActivePart();
						if (active is SideBarViewPart) {
							return (SideBarViewPart) active;
						} else {
							// The cast fails at run time if the view found under VIEW_ID is not a
							// SideBarViewPart; a missing view gives null.
							return (SideBarViewPart) page.findView(VIEW_ID);
						}
					}
				}
			}

			return null;
		}

		private static SideBarViewPart getFirstPart() {
			var workbench = org.eclipse.ui.PlatformUI.getWorkbench();
			if (workbench != null) {
				foreach (var window in workbench.getWorkbenchWindows()) {
					foreach (var page in window.getPages()) {
						foreach (var part in page.getViews()) {
							if (part is SideBarViewPart) {
								return (SideBarViewPart) part;
							}
						}
					}
				}
			}

			return null;
		}

		public virtual void initContentTypes() {
			_newItemContentTypes = new com.daltedor.contentlibrary.ContentType[] { };
			_folderContentTypes = new com.daltedor.contentlibrary.ContentType[] { };
			_contentTypeIdentifier = null;
		}

		protected internal virtual void init(SideBarViewPart.SidebarArguments args) {
			_listener = new com.daltedor.sharepoint.sidebar.messaging.WindowsMessageListener();
			Log.fine("Creating message listener " + ikvm.runtime.Util.getClassFromObject(_listener).getName());
			Log.fine("Start listening...");
			_listener.setSidebar(this);

			_listener.registerMessageHandler("HIDEWINDOW", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.HideWindowMessageOperation>.Value);
			_listener.registerDirectHandler("ATTACHTAXONOMY", ikvm.@internal.ClassLiteral<AttachTaxonomyOperation>.Value);
			_listener.registerDirectHandler("SHOWTIPDIALOG", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.MiscOperations.ShowTipDialogOperation>.Value);
			_listener.registerDirectHandler("HASREQUIREDFIELDS", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.MiscOperations.HasRequiredFieldsMessageOperation>.Value);
			_listener.registerMessageHandler("HOSTWINDOW", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.HostWindowOperation>.Value);
			_listener.registerDirectHandler("OUTLOOKITEMSELECTED", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.OutlookItemSelectionOperation>.Value);
			_listener.registerDirectHandler("NAVIGATETOURL", ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.messaging.MiscOperations.NavigateToUrlWrapper>.Value);

			// A zero handle means no host window; the model is then neither looked up nor stored
			// under a key, so each such part gets its own unshared model.
			_sidebarParentHandle = new com.daltedor.common.ExtLONG(0);
			if (args != null && args.getArgument(PARENT_ARG) != null) {
				_sidebarParentHandle = (com.daltedor.common.ExtLONG) args.getArgument(PARENT_ARG);
			}
			if (_sidebarParentHandle.value != 0) {
				_model = com.daltedor.sharepoint.sidebar.model.SidebarModel.getModel(_sidebarParentHandle);
			}

			// A part for a host window with no model yet creates one and stores it under that
			// handle, so later parts for the same window share it.
			if (_model == null) {
				_model = new com.daltedor.sharepoint.sidebar.model.SidebarModel(null);
				if (_sidebarParentHandle.value != 0) {
					com.daltedor.sharepoint.sidebar.model.SidebarModel.setModelKey(_sidebarParentHandle, _model);
				}
			}

			// Plugins see the part before the listener starts, so message handlers cannot run
			// before plugin setup.
			com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getSidebarPluginsChain().onSidebarInit(this);

			_listener.startListening();

			_model.addListener(this);

			// The first live part becomes the shared static instance; it is cleared again when
			// that part is disposed.
			if (com.daltedor.common.JUIUtil.isDisposedOrNull((com.daltedor.common.Disposable) _sideBarViewPart)) {
				_sideBarViewPart = this;
			}

			registerExitHandler();

			// These flags keep their default when the argument is missing; a present argument must
			// be a java.lang.Boolean or the cast throws.
			if (args != null && args.getArgument(IS_EXPLORER_ARG) != null) {
				_isExplorer = ((java.lang.Boolean) args.getArgument(IS_EXPLORER_ARG)).booleanValue();
			}

			if (args != null && args.getArgument(IS_INSPECTOR_COMPSE_ARG) != null) {
				_isInspectorCompose = ((java.lang.Boolean) args.getArgument(IS_INSPECTOR_COMPSE_ARG)).booleanValue();
			}

			Log.exiting(ikvm.@internal.ClassLiteral<SideBarViewPart>.Value.getName(), "init");

			_actionsManager = new ActionsManager(this);
			_searchUI = new com.daltedor.sharepoint.sidebar.search.SidebarSearch(this);

			_tagsFilter = new SidebarTagsFilter(this, _actionsManager);

			com.daltedor.sharepoint.sidebar.logging.UsageLogManager.init();

			var obvaroIcon16x16 = _configProvider.getBrandingConfiguration().getObvaroIcon16x16();

			if (obvaroIcon16x16 != null) {
				this.setTitleImage(obvaroIcon16x16);
			}
		}

		public virtual com.daltedor.common.patterns.ListenerContainer.ListenerHandle addDisposeListener(org.eclipse.swt.events.DisposeListener l) {
			return _disposedListeners.addListener(l);
		}

		/// <summary>
		/// The part and workbench listeners are removed again by the dispose listener, so they do
		/// not outlive this part.
		/// </summary>
		private void registerExitHandler() {
			var workbench = this.getSite().getWorkbenchWindow().getWorkbench();
			var pl = new KeyFilterPartListener(this, workbench);
			var wl = new ShutdownListener(this);
			this.getSite().getPage().addPartListener(pl);
			workbench.addWorkbenchListener(wl);
			addDisposeListener(new ExitDisposeListener(this, pl, workbench, wl));
		}

		public virtual void selectTab(com.daltedor.sharepoint.sidebar.tabs.ISidebarTab tab, bool callOnSelect) {
			// Tab selection runs synchronously on the UI thread, so callers on other threads block
			// until it is done.
			com.daltedor.common.JUIUtil.syncExec(new SelectTabRunnable(this, tab, callOnSelect));
		}

		public virtual com.daltedor.sharepoint.sidebar.tabs.ISidebarTab getSelectedTab() {
			// A disposed or missing tab control gives null instead of throwing.
			return !com.daltedor.common.JUIUtil.notDisposed(_tabControl) ? null : (com.daltedor.sharepoint.sidebar.tabs.ISidebarTab) _tabControl.getSelectedTab();
		}

		public virtual int getCollageApiVersion() {
			// Without a collage tab, the built-in API version is reported.
			return _collageTab == null ? COLLAGE_API_VERSION : _collageTab.getCollageApiVersion();
		}

		public const int COLLAGE_API_VERSION = 3;

		public virtual void selectTab(com.daltedor.sharepoint.sidebar.tabs.ISidebarTab tab) {
			selectTab(tab, true);
		}

		public virtual com.daltedor.sharepoint.sidebar.tabs.ISidebarTab getTab(string tabName, bool persisted) {
			return (com.daltedor.sharepoint.sidebar.tabs.ISidebarTab) _tabControl.getTab(tabName, persisted);
		}

		private static void cleanProvisioningList(string[] provisioningList) {
			var store = Activator.getDefault().getPreferenceStore();
			// Provisioned keys are cleared by setting them to an empty string rather than removing
			// them.
			foreach (var key in provisioningList) {
				store.setValue(key, "");
			}

			// Only persistent stores are saved; a failed save is logged and the cleared values
			// stay in memory.
			if (store.needsSaving() && store is org.eclipse.jface.preference.IPersistentPreferenceStore) {
				try {
					((org.eclipse.jface.preference.IPersistentPreferenceStore) store).save();
				} catch (java.io.IOException e) {
					Log.log(java.util.logging.Level.SEVERE, "Cannot save IPersistentPreferenceStore after cleaning provisioned keys.", e);
				}
			}
		}

		public static com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration createDefaultConfig() {
			var result = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().createSiteConfiguration();
			if (result != null && com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.ewe.isTrue()) {
				result.setIntegratedSecurity(true);
			}

			return result;
		}

		public virtual bool addNewSite(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config) {
			return addNewSite(config, null);
		}

		public virtual bool addNewSite(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, string url) {
			// Only http or https URLs are kept and normalized; anything else, including an empty
			// string, becomes null so the dialog starts without a URL.
			if (com.daltedor.common.JTextUtil.notEmpty(url) && (com.daltedor.common.JTextUtil.startsWithIgnoreCase(url, "http://") || com.daltedor.common.JTextUtil.startsWithIgnoreCase(url, "https://"))) {
				url = com.daltedor.common.JFileUtil.normalizeUrl(url, false);
			} else {
				url = null;
			}

			return addNewSite(config, url, getDialogsShell());
		}

		public static bool addNewSite(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, string url, org.eclipse.swt.widgets.Shell shell) {
			com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog.ClassInit();
			var dialog = new com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog(shell, config, com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog.Mode.dts, url, SiteHelper.getSitesConfigurationList());
			int result = dialog.open();
			Log.finest("closed addSiteDialog, result: " + result);
			if (result == com.daltedor.sharepoint.sidebar.dialogs.AddSiteDialog.OK) {
				try {
					Log.finest("adding site to configuration");
					var siteExists = SiteHelper.siteExists(config);
					var siteAdded = false;
					// An existing site is not added again; the user then gets the "already exists"
					// warning instead.
					if (false == siteExists) {
						siteAdded = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(config.setProperty(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.SiteSource, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Source.fbw.ToString()));
					}

					Log.finest("done adding site to configuration, success: " + (siteAdded ? "true" : "false"));
					var siteAddedMessage = siteAdded ? SideBarMessages.SiteSuccessfullyAdded : SideBarMessages.SiteNotSuccessfullyAdded;

					var siteAddedMsgFormat = com.daltedor.common.JTextUtil.format(siteAddedMessage, (object[]) new string[] {config.getFriendlyName()});
					var siteAddedTitle = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.fcw.getStringFor(config);

					// Stored browser sign-in details are applied whether or not the site was
					// added.
					if (config.isBrowserAuthentication()) {
						setBrowserAuthenticationCredentials(config);
					}

					if (siteAdded) {
						com.daltedor.common.JUIUtil.openInformationMessageBox(siteAddedTitle, com.daltedor.common.JTextUtil.format(SideBarMessages.SiteSuccessfullyAdded, config.getFriendlyName()), shell);
					} else {
						com.daltedor.common.JUIUtil.openWarningMessageBox(siteAddedTitle, (!siteExists) ? com.daltedor.common.JTextUtil.format(SideBarMessages.SiteNotSuccessfullyAdded, config.getFriendlyName()) : com.daltedor.common.JTextUtil.format(SideBarMessages.SiteAlreadyExists, config.getFriendlyName()), shell);
					}

					return siteAdded;
				} catch (System.Exception e) {
					Log.log(java.util.logging.Level.SEVERE, "addSiteConfiguration failed", e);
				}
			}

			return false;
		}

		public static void setBrowserAuthenticationCredentials(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration cfg) {
			var siteId = cfg.getUniqueIdentifier();
			string[] newLoginDetails = null;
			// The pending details are taken and removed under the lock, so each set is applied at
			// most once even with concurrent callers.
			lock (BrowserAuthCredentialsLock) {
				var credentialsArray = BrowserAuthCredentials;
				if (credentialsArray.containsKey(siteId)) {
					newLoginDetails = (string[]) credentialsArray.get(siteId);
					credentialsArray.remove(siteId);
				}
			}

			if (newLoginDetails != null) {
				// The stored array holds the user name at index 0 and the password at index 1.
				setSiteCredentials(cfg, newLoginDetails[0], newLoginDetails[1]);
			}
		}

		private static void setSiteCredentials(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration cfg, string uname, string pwd) {
			try {
				// Unchanged credentials are skipped; a null user name or password throws here and
				// is only logged.
				if (cfg.getUsername().Equals(uname) && cfg.getPassword().Equals(pwd)) {
					return;
				}

				// A clone is saved first and the live configuration is changed only after the
				// update returns, so a failed update leaves cfg as it was.
				var newConfig = (com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration) cfg.clone();
				newConfig.setUsername(uname);
				newConfig.setPassword(pwd);
				com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(newConfig, true);
				cfg.setUsername(uname);
				cfg.setPassword(pwd);
			} catch (System.Exception e) {
				Log.log(java.util.logging.Level.SEVERE, "setSiteCredentials: failed setting user credentials", e);
			}
		}

		public virtual void renderToggleFavoriteLink() {
			_statusPanel.renderToggleFavoriteLink(getNavigationContent().getNavigationData());
		}

		public virtual com.daltedor.common.DnDFileProvider[] getClipboardContent() {
			var internalData = getInternalDataFromClipboard();
			// File descriptors are preferred over plain file paths; the internal data is paired
			// with them by index, up to the shorter length.
			var contents = (com.daltedor.common.DnDFileProvider[]) getClipboard().getContents(com.daltedor.common.win32.FileDescriptorTransfer.getInstance());
			if (contents != null) {
				if (internalData != null) {
					for (var i = 0; i < contents.Length && i < internalData.Length; i++) {
						contents[i].internalData = internalData[i];
					}
				}

				return contents;
			}

			// Falls back to plain file paths when no file descriptors are on the clipboard.
			var paths = (string[]) getClipboard().getContents(org.eclipse.swt.dnd.FileTransfer.getInstance());
			return com.daltedor.common.DnDFileProvider.fileListToDnDFileList(paths);
		}

		private sealed class SelectTabRunnable : java.lang.Runnable {
			private readonly SideBarViewPart _part;
			private readonly com.daltedor.sharepoint.sidebar.tabs.ISidebarTab _tab;
			private readonly bool _callOnSelect;

			public SelectTabRunnable(SideBarViewPart part, com.daltedor.sharepoint.sidebar.tabs.ISidebarTab tab, bool callOnSelect) {
				_part = part;
				_tab = tab;
				_callOnSelect = callOnSelect;
			}

			public void run() {
				_part._tabControl.selectTab(_tab, _callOnSelect);
			}
		}

		private sealed class ExitDisposeListener : org.eclipse.swt.events.DisposeListener {
			private readonly SideBarViewPart _part;
			private readonly KeyFilterPartListener _partListener;
			private readonly org.eclipse.ui.IWorkbench _workbench;
			private readonly ShutdownListener _workbenchListener;

			public ExitDisposeListener(SideBarViewPart part, KeyFilterPartListener partListener, org.eclipse.ui.IWorkbench workbench, ShutdownListener workbenchListener) {
				_part = part;
				_partListener = partListener;
				_workbench = workbench;
				_workbenchListener = workbenchListener;
			}

			public void widgetDisposed(org.eclipse.swt.events.DisposeEvent dispeve) {
				_part.getSite().getPage().removePartListener(_partListener);
				_workbench.removeWorkbenchListener(_workbenchListener);
				// The shared instance is cleared only if it still points to this part, so another
				// live part stays registered.
				if (_part == _sideBarViewPart) {
					_sideBarViewPart = null;
				}
			}
		}
	}
}
