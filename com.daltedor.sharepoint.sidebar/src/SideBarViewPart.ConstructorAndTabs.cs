namespace com.daltedor.sharepoint.sidebar
{
	using System;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.util.concurrent.atomic;
	using com.daltedor.common;
	using com.daltedor.common.controls;
	using com.daltedor.common.patterns;
	using com.daltedor.configurations;
	using com.daltedor.contentlibrary;
	using com.daltedor.obvaro.bridge;
	using com.daltedor.obvaro.bridge.outlook;
	using com.daltedor.license;
	using com.daltedor.settings;
	using com.daltedor.sharepoint;
	using com.daltedor.sharepoint.services;
	using com.daltedor.sharepoint.sidebar.controls;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.favorites;
	using com.daltedor.sharepoint.sidebar.hooks;
	using com.daltedor.sharepoint.sidebar.model;
	using com.daltedor.sharepoint.sidebar.operations;
	using com.daltedor.sharepoint.sidebar.plugins;
	using com.daltedor.sharepoint.sidebar.properties;
	using com.daltedor.sharepoint.sidebar.properties.form;
	using com.daltedor.sharepoint.sidebar.search;
	using com.daltedor.sharepoint.sidebar.services;
	using com.daltedor.sharepoint.sidebar.social;
	using com.daltedor.sharepoint.sidebar.tabs;
	using com.daltedor.sharepoint.sidebar.toolkit;
	using com.daltedor.sharepoint.view;
	using com.daltedor.utils;
	using org.eclipse.swt;
	using org.eclipse.swt.@internal.win32;
	using org.eclipse.swt.custom;
	using org.eclipse.swt.events;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.layout;
	using org.eclipse.swt.widgets;
	using org.eclipse.ui;
	using org.eclipse.ui.forms;
	using org.eclipse.ui.@internal;
	using org.eclipse.ui.part;
	using org.eclipse.ui.services;
	using org.eclipse.ui.views;
	
	public partial class SideBarViewPart : ViewPart, SidebarPluginContext, SidebarModelChangedListener, JobProgressUI.ProgressUIProvider, Disposable, org.eclipse.ui.services.IDisposable, PropertiesTabContainer.PropertiesTabListener, PropertyChangedListener, PropertiesHolderViewPart, ILicenseChanged, ISizeProvider, IUIWidgetsHandler, FocusHandler
	{
		[LineNumberTable(743)]
		public static bool addSharepointOnline(String loginHint, ExtLONG parent)
		{
			return addSharepointOnline(loginHint, false, parent);
		}
		
		[LineNumberTable(new byte[]{158, 202, 98, 105, 111})]
		public virtual String getServerTypeDisplayName()
		{
			// Without a current site, the social server's display name is used.
			return getCurrentSiteConfiguration() != null ? getCurrentSiteConfiguration().getServerTypeDisplayName() : UserProfileHelper.getSocialServerTypeDisplayName();
		}
		
		[LineNumberTable(802)]
		public virtual bool isCompose()
		{
			// Outside an embedded window the panel always counts as compose; inside one, it
			// follows the inspector flag.
			return !JUIUtil.EMBEDDED_WINDOW || _isInspectorCompose;
		}
		
		[LineNumberTable(new byte[]{158, 197, 161, 67, 104})]
		public virtual void setNavigatingHistory(bool inHistory)
		{
			int _inHistory;
			_inNavigationHistory = ((_inHistory = inHistory?1:0) != 0);
		}
		
		[LineNumberTable(812)]
		public virtual bool isNavigatingHistory()
		{
			return _inNavigationHistory;
		}

		[LineNumberTable(new byte[]{158, 187, 66, 233, 158, 250, 109, 109, 232, 102, 118, 127, 1, 118, 241, 108, 237, 72, 236, 166, 104, 232, 161, 126, 104, 232, 152, 194, 111, 108, 114, 114, 109, 107, 104, 134, 103, 113, 244, 69, 118, 114, 105, 109, 127, 16, 104, 114, 103, 120, 120, 109})]
		public SideBarViewPart()
		{
			// Empty arrays rather than null, so callers can iterate before initContentTypes fills
			// them.
			_newItemContentTypes = new ContentType[0];
			_folderContentTypes = new ContentType[0];
			_contentTypeIdentifier = null;
			_disposedListeners = new ListenerContainer(typeof(DisposeListener));
			_errorHandlers = new ListenerContainer(typeof(SidebarErrorHandler), ListenerInvoker.UISyncInvoke, Log);
			_propsTabListener = new ListenerContainer(typeof(PropertiesTabContainer.PropertiesTabListener));
			_uploadFinishListener = ExtensionPointInstantiator.createContainerForInstancesOf(typeof(SidebarUploadListener));
			_uiOperationCtx = new SidebarAPI(this);
			_outlookContext = new AtomicLong();
			_welcomeScreenClosed = false;
			_savedFocus = null;
			_disabledFocus = null;
			_isidebarImpl = new SidebarScrollerAPI(this, this);
			_configProvider = ExtensionsHelper.getConfigurationProvider();
			// Favorites are taken from the configuration provider before the status panel is
			// created, because the panel is built with this list.
			_favoriteList = _configProvider.getFavoriteList();
			_favoriteRoot = _configProvider.getFavoritesRoot();
			_userOperations = new SidebarUserOperations(this);
			SyncWithSocialServerOperation.SocialSyncManager._instance.forInit();
			// Only the first instance starts authentication and the collector thread. When the
			// default display is disposed, the handler is given the runnable so the thread can be
			// stopped.
			if (_sideBarViewPart == null)
			{
				MicrosoftGraphServicesHelper.initAuthentication();
				CollectorRunnable runnable = new CollectorRunnable();
				(new java.lang.Thread(runnable, "Collector thread")).start();
				Display.getDefault().addListener(SWT.Dispose, new DisplayDisposeHandler(runnable));
			}
			IViewDescriptor desc = WorkbenchPlugin.getDefault().getViewRegistry().find(VIEW_ID);
			String sidebarName = _configProvider.getBrandingConfiguration().getShortProductName();
			JReflectUtil.setConfigurationName(desc, sidebarName);
			// A user agent set earlier is kept; this one is only a fallback built from the
			// branding name and product version.
			if (JTextUtil.IsNullOrEmpty(Utils.getUserAgent()))
			{
				Utils.setUserAgent("Mozilla/5.0 " + sidebarName + " " + Utils.getProductVersion());
			}
			setTitleToolTip(sidebarName);
			_suggestionManager = _configProvider.getSuggestionManager();
			initContentTypes();
			_statusPanel = new SidebarStatusPanel(this, _favoriteList);
			_progressUIHost = new SidebarProgressUIHost(this, new SideBarViewPart.SidebarJobValidator(this));
			_teamsHelper = new TeamsHelper(this);
		}

		[ThrowsAttribute(new string[]{"org.eclipse.ui.PartInitException"})]
		[LineNumberTable(new byte[]{158, 178, 162, 109, 122, 104, 99, 121, 124, 136, 237, 80, 140, 142, 243, 72, 109, 109, 109})]
		public override void init(IViewSite ownerSite)
		{
			// Created before base.init so it exists for anything the base site setup triggers.
			_servicesHelper = new ServiceRegistrationHelper(this);
			Log.entering(((java.lang.Class)typeof(SideBarViewPart)).getName(), "init");
			base.init(ownerSite);
			SidebarArguments details = null;
			// Page and input may be absent, as in a plain view with no arguments, and then init
			// continues with null details.
			if (ownerSite != null && ownerSite.getPage() != null && ownerSite.getPage().getInput() != null)
			{
				details = (SidebarArguments) ownerSite.getPage().getInput().getAdapter(typeof(SidebarArguments));
			}
			init(details);
			_viewConfigurationSettingsChangedListener = new SideBarViewPart.ViewConfigurationChangeListener(this);
			ViewConfiguration.addHandler(_viewConfigurationSettingsChangedListener);
			ExtensionsHelper.getConfigurationProvider().addChangeListener((java.beans.PropertyChangeListener)_viewConfigurationSettingsChangedListener);
			// This listener and the sites-configuration listener are disposed together with the
			// part, so they do not outlive it.
			addDisposeListener(new SideBarViewPart.SettingsListenersDisposeListener(this));
			addDisposeListener(ContentLinksConfiguration.addListener(new SideBarViewPart.ContentLinksChangeListener(this)));
			_aUthDlgHandler = new AuthenticationDialogHandler(this);
			_docPreviewHandler = new DocumentPreviewHandler(this);
			_notificationsManager = new SidebarNotificationsManager(this);
		}
		
		[LineNumberTable(1009)]
		public virtual bool isCollageTabSelected()
		{
			return _collageTab != null && getSelectedTab() == _collageTab;
		}
		
		[LineNumberTable(1014)]
		public virtual void repaintTab(ISidebarTab tab)
		{
		}
		
		[LineNumberTable(new byte[]{158, 144, 130, 115, 110})]
		public virtual Image getBreadCrumbsImage()
		{
			return BrandingProvider.FABRIC_ICONS.isTrue() ? FabricImages.breadCrumbsFiles.getImage() : SocialProvider.instance().getBreadcrumbsFilesImage();
		}

		[LineNumberTable(1025)]
		public virtual Composite getToolbarPanel()
		{
			return _toolBarPanel;
		}

		[LineNumberTable(1030)]
		public virtual SidebarToolbar getSidebarToolbar()
		{
			return _sidebarToolbar;
		}

		[LineNumberTable(1050)]
		public virtual ISidebarTab getYammerTab()
		{
			return _yammerTab;
		}
		
		[LineNumberTable(1055)]
		public virtual CollageTab getCollageTab()
		{
			return _collageTab;
		}
		
		[LineNumberTable(1060)]
		public virtual bool isDrillDownEnabled(BaseViewItem item)
		{
			// Drill-down applies only to teams and channels, and only when channels can be shown
			// and a drill-down tab exists.
			if (Office365TeamChannelViewItem.canShowChannels() && getDrillDownTab() != null)
				if (item is Office365TeamViewItem || item is Office365TeamChannelViewItem)
					return true;
			return false;
		}
		
		[LineNumberTable(1065)]
		public virtual K2Tab getK2Tab()
		{
			return (K2Tab) _k2Tab;
		}
		
		[LineNumberTable(1070)]
		public virtual bool isCollageReady()
		{
			return _collageTab != null && _collageTab.isCollageReady();
		}
		
		[LineNumberTable(1080)]
		public virtual bool isValidCollageApiVersion(int version)
		{
			// A higher version reports every lower one as valid.
			return getCollageApiVersion() >= version;
		}
		
		[LineNumberTable(1085)]
		public virtual SidebarIntegratedPartManager getIntegratedManager()
		{
			return _intManager;
		}

		[LineNumberTable(1090)]
		public virtual IPeopleTab getPeopleTab()
		{
			return _peopleTab;
		}
		
		[LineNumberTable(new byte[]{158, 122, 98, 111})]
		public virtual void selectDrilldownTab()
		{
			selectTab(_drillDownTab);
			return;
		}

		[LineNumberTable(new byte[]{158, 118, 66, 105, 111})]
		public virtual void selectYammerTab()
		{
			if (_yammerTab != null)
			{
				selectTab(_yammerTab);
			}
			return;
		}
		
		[LineNumberTable(1185)]
		public virtual StackLayoutContainer getTopmostContainer()
		{
			return _topmostContainer;
		}

		[LineNumberTable(new byte[]{158, 98, 130, 118, 121})]
		public virtual String getCurrentUserName()
		{
			// With no current site, the result is an empty string, not null.
			return getNavigationContent() != null && getNavigationContent().getCurrentSite() != null ? getNavigationContent().getCurrentSite().getConnectionInfo().getUser() : "";
		}

		[LineNumberTable(new byte[]{158, 73, 66, 103, 100, 105, 109})]
		public virtual ISiteConfiguration addNewSite()
		{
			ISiteConfiguration site = createDefaultConfig();
			if (site != null)
			{
				addNewSite(site);
			}
			// Search is enabled again even when no default configuration could be created.
			_searchControl.setEnabled(true); //unlock search boxes
			return site;
		}

		[LineNumberTable(new byte[]{158, 71, 98, 103, 104})]
		public static void addSharepointOnlineSite()
		{
			new SideBarViewPart.AddSharepointOnlineJob().schedule();
		}
		
		[LineNumberTable(new byte[]{158, 36, 162, 127, 0, 109, 103, 127, 5})]
		protected internal virtual void changeFollowFavorite(IFavorite fav)
		{
			LogUtils.LogMethodInfo(Log, "changeFollowFavorite", fav.getFullUrl());
			// Read before follow() is called, so the decision uses the folder path as it was
			// beforehand.
			bool hasFolderPath = JTextUtil.notEmpty(fav.getFolderPath());
			// Marked resolved before toggling, so following does not wait on a pending resolve.
			fav.setResolved();
			// The first argument flips the follow state. The second is true only when the favorite
			// was not followed and has no folder path. For example, an unfollowed site favorite
			// gives (true, true), while an unfollowed folder favorite gives (true, false).
			fav.follow(!fav.isFollow(), !(fav.isFollow() || hasFolderPath));
		}
		
		[LineNumberTable(new byte[]{158, 32, 66, 110, 111})]
		public virtual void setStatusMessage(String message)
		{
			if (JUIUtil.notDisposed(_sharepointTableExplorer))
			{
				_sharepointTableExplorer.setStatusMessage(message);
			}
		}
		
		[LineNumberTable(new byte[]{158, 27, 162, 122})]
		public virtual void showSnippet(String snippet)
		{
			_searchUI.showSnippet(snippet, getNavigationContent().getNavigationData());
		}
		
		[LineNumberTable(1616)]
		public virtual bool pasteFolder(ViewItem target, String folder)
		{
			return pasteFolder(target, folder, false);
		}

		[LineNumberTable(new byte[]{157, 244, 98, 119, 109, 109, 116, 104, 127, 49})]
		public virtual org.eclipse.swt.@internal.LONG setParentHandle(org.eclipse.swt.@internal.LONG topParent, org.eclipse.swt.@internal.LONG directParent)
		{
			// The embedded shell is rebuilt around the top-level host window on each call, and
			// this part receives its focus notifications.
			_embeddedShell = new EmbeddedShell(getDisplay(), topParent);
			_embeddedShell.setFocusHandler(this);
			Shell shell = _wrap.getShell();
			// Turns the window into a visible child with no caption or frame, so it can be
			// reparented and drawn inside the host's client area.
			OS.SetWindowLong(shell.handle, OS.GWL_STYLE, OS.WS_CHILD | OS.WS_VISIBLE | OS.WS_CLIPSIBLINGS);
			shell.setVisible(true);
			// SetParent runs inside the log call, so the reparenting happens whether or not fine
			// logging is enabled; its result is only logged, not checked.
			Log.fine(JTextUtil.format("OS.SetParent ({0}, {1}) = {2}", shell.handle, directParent.value, OS.SetParent(shell.handle, directParent.value)));
			// The host receives the handle of the panel's own shell, not the parent it passed in,
			// so it can size and position that window.
			return new ExtLONG(shell.handle);
		}

		[LineNumberTable(new byte[]{157, 236, 65, 67, 104})]
		public static ExtLONG getParentHandle(bool active)
		{
			SideBarViewPart part = getMainSidebarView(active ? true : false);
			// -1 means no main sidebar is available; callers must check for it before using the
			// handle.
			return part == null ? new ExtLONG(-1) : part.getParentHandle();
		}
		
		[LineNumberTable(new byte[]{157, 231, 130, 114})]
		public virtual void moveToForeground()
		{
			OS.SetForegroundWindow(getDialogsShell().handle);
		}
		
		[LineNumberTable(new byte[]{157, 211, 98, 108, 109, 100, 115, 179, 143, 118, 108, 142})]
		public virtual void showIntegratedBusinessCard(IntegratedExpandableComponent peopleUI, FormData peopleData)
		{
			// The business card is only docked under the sash in the documents tab; in other tabs
			// nothing changes.
			if (inDocumentsTab())
			{
				_sash.setEnabled(true);
				if (peopleData == null)
				{
					// Without explicit layout data, the people panel's current layout data is
					// edited in place.
					peopleData = (FormData) _people.getLayoutData();
				}
				peopleData.top = new FormAttachment(_sash, 0);
				// Negative because the sash is anchored that many pixels above the bottom edge,
				// leaving room for the card's current height. For example, a 120 pixel card gives
				// an offset of -120.
				int delta = - peopleUI.getViewHeight(peopleUI.getState());
				_sashData.bottom = new FormAttachment(100, 100, delta);
				_wrap.layout();
				// After the explorer shrinks, it scrolls again so the selected item stays visible.
				getSharepointExplorer().showSelection();
			}
		}

		[LineNumberTable(1811)]
		public static SideBarViewPart getSidebarViewPart(IWorkbenchPage page)
		{
			// The part is found through data stored on the window shell under this class name. The
			// result is null if nothing was stored there.
			return (SideBarViewPart) page.getWorkbenchWindow().getShell().getData(((java.lang.Class)typeof(SideBarViewPart)).getName());
		}
		
		[LineNumberTable(new byte[]{157, 195, 162, 100, 103, 109, 137})]
		public virtual void removeTab(ISidebarTab tab)
		{
			if (tab != null)
			{
				// The documents tab is selected first, so the tab being removed is no longer
				// selected when it is disposed.
				selectDocumentTab();
				_tabControl.removeTab(tab);
				JUIUtil.safeDispose(tab);
			}
		}
	}
    
}
