using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.util.concurrent.atomic;
using org.eclipse.jface.action;
using com.daltedor.sharepoint.sidebar.actions;
using org.eclipse.jface.viewers;
using org.eclipse.swt.dnd;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;

namespace com.daltedor.sharepoint.sidebar
{
	/// <summary>
	/// State of the sidebar view part and the members the other halves call: its controls and
	/// helpers, the accessors the nested classes use, the model listener and the plug-in context.
	/// </summary>
	public partial class SideBarViewPart
	{
		/// <summary>
		/// Id of the sidebar view in the workbench.
		/// </summary>
		public const string VIEW_ID = "com.daltedor.sharepoint.sidebar.SideBarViewPart";

		/// <summary>
		/// Key-binding contexts activated while the sidebar is shown (the Notes one for Notes hosts).
		/// </summary>
		public const string SIDEBAR_CONTEXT = "com.daltedor.sharepoint.sidebar.context";

		public const string NOTES_SIDEBAR_CONTEXT = "com.daltedor.sharepoint.sidebar.notes.context";

		/// <summary>
		/// Names of the SidebarArguments a window is opened with.
		/// </summary>
		public const string PARENT_ARG = "Parent";

		public const string IS_EXPLORER_ARG = "IsExplorer";

		public const string IS_INSPECTOR_COMPSE_ARG = "IsCompose";

		/// <summary>
		/// Configuration property holding the tab selected when the sidebar last closed.
		/// </summary>
		public const string SELECTED_TAB_NAME_PROPERTY = "SideBar.SelectedTab";

		/// <summary>
		/// Keys of the id and url of a dragged item in the drag data.
		/// </summary>
		public const string ITEM_ID = "ItemId";

		public const string ITEM_URL = "ItemUrl";

		/// <summary>
		/// Shell data set on the host window once the embedded window is open.
		/// </summary>
		public const string WINDOW_OPENED = "WINDOW_OPENED";

		private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SideBarViewPart>.Value.getName());

		internal static java.util.logging.Logger logger => Log;

		/// <summary>
		/// Credentials posted by the browser login per site id: {user, password}.
		/// </summary>
		private static readonly object BrowserAuthCredentialsLock = new object();

		private static readonly java.util.Map BrowserAuthCredentials = new java.util.HashMap();

		private static SideBarViewPart _sideBarViewPart;

		private static SideBarViewPart _initializingSideBarViewPart;

		private static MessageListener _applicationListener;

		private static bool _firstInitialized;

		private static readonly ListenerContainer _onBoardingDisposeListeners = new ListenerContainer(ikvm.@internal.ClassLiteral<org.eclipse.ui.services.IDisposable>.Value);

		private SidebarModel _model;

		private WindowsMessageListener _listener;

		private IConfigurationProvider _configProvider;

		private ProvisionedFavoriteList _favoriteList;

		private ProvisionedFavoriteFolder _favoriteRoot;

		private ISuggestionManager _suggestionManager;

		private SidebarUserOperations _userOperations;

		private ActionsManager _actionsManager;

		private SidebarToolbar _sidebarToolbar;

		private SidebarTagsFilter _tagsFilter;

		private search.SidebarSearch _searchUI;

		private SidebarStatusPanel _statusPanel;

		private JobProgressUI _progressUIHost;

		private TeamsHelper _teamsHelper;

		private services.ServiceRegistrationHelper _servicesHelper;

		private SidebarAPI _uiOperationCtx;

		private SidebarAPI _isidebarImpl;

		private AuthenticationDialogHandler _aUthDlgHandler;

		private DocumentPreviewHandler _docPreviewHandler;

		private SidebarNotificationsManager _notificationsManager;

		private toolkit.MenuExtender _menuExtender;

		private SidebarIntegratedPartManager _intManager;

		private IPeopleSelectionProvider _peopleSelectionProvider;

		private IPeopleSelectionListener _peopleSelectionListener;

		private IExternalTabsProvider _externalTabsProvider;

		private PropertiesChangeHandler _propChangeHandler;

		private ListenerContainer _disposedListeners;

		private ListenerContainer _errorHandlers;

		private ListenerContainer _propsTabListener;

		private ListenerContainer _uploadFinishListener;

		private com.daltedor.settings.SettingChangeListener _viewConfigurationSettingsChangedListener;

		private org.eclipse.swt.widgets.Listener _displaySettingsListener;

		private ContentType[] _newItemContentTypes;

		private ContentType[] _folderContentTypes;

		private object _contentTypeIdentifier;

		private AtomicLong _outlookContext;

		private ExtLONG _sidebarParentHandle;

		private bool _isExplorer;

		private bool _isInspectorCompose;

		private bool _inNavigationHistory;

		private bool _initialized;

		private bool _partCreated;

		private bool _partOpened;

		private bool _disposed;

		private bool _welcomeScreenClosed;

		private bool _uiEnabled = true;

		private int _uiDisableCount;

		private Control _savedFocus;

		private Control _disabledFocus;

		private Clipboard _clipboard;

		private EmbeddedShell _embeddedShell;

		private com.daltedor.common.controls.StackLayoutContainer _topmostContainer;

		private com.daltedor.common.controls.RedrawComposite _wrap;

		private com.daltedor.common.controls.StackLayoutContainer _tabContainer;

		private com.daltedor.common.controls.StackLayoutContainer _documentsListPlaceHolder;

		private com.daltedor.common.controls.TightContainer _toolBarPanel;

		private com.daltedor.common.controls.TightContainer _bannerPanel;

		private com.daltedor.common.controls.TightContainer _onBoardContainer;

		private com.daltedor.common.controls.TightContainer _progressUIPanel;

		private Control _people;

		private Sash _sash;

		private FormData _sashData;

		private CursorSuspender _cursor;

		private NavigationPanel _searchControl;

		private SideBarBreadcrumbs _breadcrumbsBar;

		private SidebarSharepointExplorer _sharepointTableExplorer;

		private InteractiveErrorPanel _interactiveErrorPanel;

		private tabs.TabControl _tabControl;

		private TabListener _tabListener;

		private tabs.DocumentsTab _documentsTab;

		private IPeopleTab _peopleTab;

		private tabs.CollageTab _collageTab;

		private yammer.YammerTab _yammerTab;

		private tabs.K2Tab _k2Tab;

		private tabs.DrillDownTab _drillDownTab;

		private tabs.ISidebarTab _lastSelectedTab;

		private tabs.ISidebarTab _tabWithRefreshRequest;

		private VersionHistoryDialog _versionHistoryDialog;

		public virtual SideBarViewPart getSideBarViewPart()
		{
			return this;
		}

		public virtual SidebarModel getModel()
		{
			return _model;
		}

		public virtual NavigationContent getNavigationContent()
		{
			return _model == null ? null : _model.getNavigationContent();
		}

		public virtual SidebarUserOperations getUserOperations()
		{
			return _userOperations;
		}

		public virtual SidebarSharepointExplorer getSharepointExplorer()
		{
			return _sharepointTableExplorer;
		}

		public virtual ViewItem getCurrentLocation()
		{
			NavigationContent content = getNavigationContent();
			return content == null ? null : content.getCurrentLocation();
		}

		public virtual ISiteConfiguration getCurrentSiteConfiguration()
		{
			NavigationContent content = getNavigationContent();
			return content == null ? null : content.getSiteConfiguration();
		}

		public virtual ContentLibrary getCurrentDocumentLibrary()
		{
			NavigationContent content = getNavigationContent();
			return content == null ? null : content.getCurrentDocumentLibrary();
		}

		/// <summary>
		/// Title of the sidebar's message boxes: the product name.
		/// </summary>
		public virtual string getDocumentsDialogTitle()
		{
			return _configProvider.getBrandingConfiguration().getShortProductName();
		}

		/// <summary>
		/// Parent of the dialogs the sidebar opens: the embedded shell while it lives, else the
		/// view's shell, else the active shell.
		/// </summary>
		public virtual Shell getDialogsShell()
		{
			Shell[] holder = new Shell[1];
			JUIUtil.syncExec(new DialogsShellRunnable(this, holder));
			return holder[0];
		}

		/// <summary>
		/// The listener of the application (the main embedded listener; an empty one when the
		/// sidebar runs standalone).
		/// </summary>
		public static MessageListener getApplicationListener()
		{
			lock (ikvm.@internal.ClassLiteral<SideBarViewPart>.Value)
			{
				if (_applicationListener == null)
				{
					_applicationListener = JUIUtil.EMBEDDED_WINDOW ? new WindowsMessageListener() : (MessageListener)new EmptyWindowsMessageListener();
					// Direct commands (JDirectMessage.handleCommand) find their listeners in its properties.
					com.daltedor.common.messages.JDirectMessage.setGlobalApplicationMessageListener(_applicationListener);
					// The cookie handlers the bundles declare (006 BrowserCookies) serve every site connection (their StoreCookie
					// handler listens here).
					foreach (org.eclipse.core.runtime.IConfigurationElement element in org.eclipse.core.runtime.Platform.getExtensionRegistry().getConfigurationElementsFor("com.daltedor.sharepoint.cookieshelper.cookieHandlers"))
						com.daltedor.contentlibrary.ContentSiteConnection.addHandler((com.daltedor.contentlibrary.ContentSiteCookieHandler)element.createExecutableExtension("class"));
				}
				return _applicationListener;
			}
		}

		public virtual MessageListener getMessageListener()
		{
			return _listener;
		}

		/// <summary>
		/// Properties of this sidebar window, shared with its message handlers.
		/// </summary>
		public virtual IProperties getProperties()
		{
			return _listener.getProperties();
		}

		public virtual UIOperationContext getUIOperationCtx()
		{
			return _uiOperationCtx;
		}


		public virtual ISelectionProvider getSelectionProvider()
		{
			return _sharepointTableExplorer;
		}

		public virtual IPeopleSelectionProvider getPeopleSelectionProvider()
		{
			return _peopleSelectionProvider;
		}

		/// <summary>
		/// Listener of the integrated people part, told of people selections.
		/// </summary>
		public virtual void setPeopleSelectionListener(IPeopleSelectionListener listener)
		{
			_peopleSelectionListener = listener;
		}

		public virtual NavigationPanel getNavigationPanel()
		{
			return _searchControl;
		}

		public virtual NavigationSearchControl getNavigationControl()
		{
			return _searchControl.getNavigationControl();
		}

		public virtual Control getTopLevelControl()
		{
			return _topmostContainer;
		}

		public virtual com.daltedor.common.controls.StackLayoutContainer getTabsContainer()
		{
			return _tabContainer;
		}

		public virtual ISuggestionManager getSuggestionManager()
		{
			return _suggestionManager;
		}

		public virtual ProvisionedFavoriteFolder getFavoritesRoot()
		{
			return _favoriteRoot;
		}

		public virtual ListenerContainer getUploadListener()
		{
			return _uploadFinishListener;
		}

		public virtual ListenerContainer getPropertiesTabListener()
		{
			return _propsTabListener;
		}

		public virtual DocumentPreviewHandler getDocumentPreviewHandler()
		{
			return _docPreviewHandler;
		}

		public virtual PropertiesChangeHandler getPropChangeHandler()
		{
			return _propChangeHandler;
		}

		/// <summary>
		/// Sets the handler of unsaved property changes; clearing passes the handler that ends.
		/// </summary>
		public virtual void setPropChangeHandler(PropertiesChangeHandler current, PropertiesChangeHandler next)
		{
			if (_propChangeHandler == null || _propChangeHandler == current)
			{
				_propChangeHandler = next;
			}
		}

		public virtual tabs.ISidebarTab getLastSelectedTab()
		{
			return _lastSelectedTab;
		}

		public virtual tabs.ISidebarTab getTabWithRefreshRequest()
		{
			return _tabWithRefreshRequest;
		}

		public virtual ActionsManager.RefreshAction getRefreshAction()
		{
			return (ActionsManager.RefreshAction)_actionsManager.getActionRefresh();
		}

		/// <summary>
		/// Copies the items selected in the documents table.
		/// </summary>
		public virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction getCopyAction()
		{
			return new @internal.actions.CopyDocumentsAction(this, getSharepointExplorer().getSelectedItems());
		}

		public virtual void selectDocumentTab(bool callOnSelect)
		{
			selectTab(_documentsTab, callOnSelect);
		}

		public virtual void showBalloonTip(string caption, string message, int swtIcon)
		{
			showBalloonTip(caption, message, swtIcon, 0);
		}

		public virtual DropMenuSingleButtonActionBase.IActionsProvider getFavoritesMenuActionsProvider()
		{
			return new FavoritesMenuActionsProvider(this, _favoriteRoot);
		}

		public virtual bool isUIEnabled()
		{
			return _uiEnabled;
		}

		public virtual bool ifPartCreated()
		{
			return _partCreated;
		}

		/// <summary>
		/// Whether the first sidebar of the process has finished its first navigation.
		/// </summary>
		public static bool isFirstInitialized()
		{
			return _firstInitialized;
		}

		/// <summary>
		/// Waits (pumping the UI) until this sidebar has finished its first navigation or is gone.
		/// </summary>
		public virtual void waitForSidebarInit()
		{
			while (!_initialized && !isDisposed())
			{
				Display display = Display.getCurrent();
				if (display != null)
				{
					if (!display.readAndDispatch())
					{
						display.sleep();
					}
				}
				else
				{
					java.lang.Thread.sleep(100);
				}
			}
		}

		public virtual bool isActivePart()
		{
			IWorkbenchPage page = getSite() == null ? null : getSite().getPage();
			return page != null && page.getActivePart() == this;
		}

		public virtual void activate()
		{
			IWorkbenchPage page = getSite().getPage();
			if (page != null)
			{
				page.activate(this);
			}
		}

		public virtual void openInformationMessageBox(string title, string message, Shell shell)
		{
			JUIUtil.openInformationMessageBox(title, message, shell);
		}

		public virtual void openSearch()
		{
			getNavigationControl().focusOnSearch(true);
		}

		public virtual void toggleTagsFilter()
		{
			_tagsFilter.toggle();
		}

		public virtual bool paste(ViewItem target, java.util.List list, bool waitAll, java.util.List folders)
		{
			return paste(target, list, waitAll, folders, false, target);
		}

		public virtual void delete(ViewItem[] items)
		{
			delete(items, true);
		}

		public static SideBarViewPart getMainSidebarView()
		{
			return getMainSidebarView(false);
		}

		public virtual bool saveAs(ViewItem[] items)
		{
			return getUserOperations().saveAs(items);
		}

		public virtual bool syncToOffline(ViewItem location)
		{
			return getUserOperations().offlineSync(location);
		}

		/// <summary>
		/// Puts links to the items on the clipboard, as HTML and as text.
		/// </summary>
		public virtual void copyAsLink(params IAccessibleItem[] items)
		{
			LogUtils.LogMethodInfo(Log, "copyAsLink", getItems4CopyPresentation(items));
			string html = formatItemURLs(items, true);
			string text = formatItemURLs(items, false);
			if (html == null || text == null)
			{
				return;
			}
			getClipboard().setContents(new object[] { html, text }, new Transfer[] { HTMLTransfer.getInstance(), TextTransfer.getInstance() });
			foreach (IAccessibleItem item in items)
			{
				usageLogActivity(com.daltedor.configurations.UsageInfo.CopyLink, item.getName(), null);
			}
		}

		public virtual bool canOpenApplicationPage(ViewItem[] items)
		{
			return getActionCapability(items).canOpenApplicationPage();
		}

		public virtual bool canSaveAs(ViewItem[] items)
		{
			return getActionCapability(items).canSaveAs();
		}

		public virtual bool canOpenProperties(ViewItem[] items)
		{
			return getActionCapability(items).canOpenProperties();
		}

		public virtual bool canCheckIn(ViewItem item)
		{
			return getActionCapability(new ViewItem[] { item }).canCheckIn();
		}

		/// <summary>
		/// Items can be deleted when there are some and each allows it.
		/// </summary>
		public virtual bool canDelete(ViewItem[] items)
		{
			return JColl.hasElements((object[])items) && JColl.areAll((object[])items, new ViewItem.PredCanDelete());
		}

		public virtual bool canCopy(BaseViewItem[] items)
		{
			return ViewItem.canDragDropItems(items);
		}

		/// <summary>
		/// A new version can be uploaded over a single document the user may edit.
		/// </summary>
		public virtual bool canUploadNewVersion(ViewItem[] items)
		{
			return items != null && items.Length == 1 && items[0] is DocumentItem && items[0].canEdit() && !items[0].isOfflineItem();
		}

		/// <summary>
		/// Handler of the file extension's shell action of the given kind ("previewtype_word" for
		/// the preview of docx ...); null when the extension has none. With prefix set, an action
		/// whose name starts with the kind's name matches.
		/// </summary>
		public static string getExecuterForExtension(string fileExtension, ShellExecuter executer, bool prefix)
		{
			string executers = DocumentType.fromExtension(JTextUtil.toLower(fileExtension)).ShellExecuters;
			if (JTextUtil.IsNullOrEmpty(executers))
			{
				return null;
			}
			string name = executer.ToString();
			foreach (string entry in executers.Split(':'))
			{
				if (entry.Equals(name) || (prefix && entry.StartsWith(name + "_", System.StringComparison.Ordinal)))
				{
					return entry;
				}
			}
			return null;
		}

		/// <summary>
		/// Follows the uploaded items whose required properties are still empty, so the user is
		/// asked for them before leaving the location.
		/// </summary>
		public virtual void startUploadContext(ContentNode[] uploadedNodes)
		{
			new MultipleUploadHandler(getUIOperationCtx(), uploadedNodes, getCurrentLocation(), _model);
		}

		public virtual void logUploadNavigationFinished(ViewItem[] uploadedItems, ViewItem[] editedItems, UploadMode uploadMode, bool navigated)
		{
			Log.fine(JTextUtil.format("Upload navigation finished: {0} uploaded, {1} edited, mode {2}, navigated {3}", new object[] { java.lang.Integer.valueOf(uploadedItems == null ? 0 : uploadedItems.Length), java.lang.Integer.valueOf(editedItems == null ? 0 : editedItems.Length), uploadMode, java.lang.Boolean.valueOf(navigated) }));
		}

		public virtual void onNavigationHistoryItemSelected(int index)
		{
			getUserOperations().navigateHistory(index, true);
		}

		public virtual void onCollageEnable()
		{
			onDrilldownTabChange(true);
		}

		public virtual void onSocialDataChange()
		{
			_statusPanel.renderToggleFavoriteLink(getNavigationContent().getNavigationData());
		}

		public virtual void onSocialServerChanged()
		{
			JUIUtil.asyncExec(new ReorganizeTabsRunnable(this));
		}

		public virtual void browseTo(string url, string title)
		{
			WebUtils.browseTo(url, title);
		}

		/// <summary>
		/// Opens the properties form of the items over the document list; false when there are no
		/// items.
		/// </summary>
		public virtual bool openPropertiesForm(PropertiesTabContainer.PropertiesMode mode, ViewItem[] items, params object[] args)
		{
			if (!JColl.hasElements((object[])items))
			{
				return false;
			}
			PropertiesTabContainer container = new PropertiesTabContainer(_topmostContainer, org.eclipse.swt.SWT.NONE, getUIOperationCtx());
			container.addPropertiesTabListener(this);
			container.createTabs(mode, items, getNavigationContent().getNavigationData().getBreadCrumbs(), args);
			return true;
		}

		// SidebarModelChangedListener

		public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
		{
			JUIUtil.syncExec(new NavigationContextChangedRunnable(this, Log, newCtx, reason));
		}

		public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
		{
			if (_sidebarToolbar != null)
			{
				_sidebarToolbar.update(newSite);
			}
		}

		public virtual void visibleColumnsConfigurationChanged()
		{
		}

		// PropertyChangedListener

		public virtual void propertyChanged(PropertyChangedEvent e)
		{
		}

		/// <summary>
		/// Shows the item again once its properties were saved.
		/// </summary>
		public virtual void propertiesModified(ViewItem item, ViewItemProperties props)
		{
			if (JUIUtil.notDisposed(_sharepointTableExplorer))
			{
				_sharepointTableExplorer.getViewer().refresh(item);
			}
		}

		// PropertiesHolderViewPart

		public virtual bool allowPropertiesSheetFloat()
		{
			return false;
		}

		// ISizeProvider

		public virtual int getSizeFlags(bool width)
		{
			return 0;
		}

		public virtual int computePreferredSize(bool width, int availableParallel, int availablePerpendicular, int preferredResult)
		{
			return preferredResult;
		}

		// SidebarPluginContext

		public virtual void informOnFailure(System.Exception ex, string msg, ViewItem item)
		{
			informOnItemFailure(ex, msg, item == null ? "" : item.getName());
		}

		// Accessors used by the nested classes.

		internal static java.util.logging.Logger accessLog()
		{
			return Log;
		}

		internal static ProvisionedFavoriteFolder accessFavoriteRoot(SideBarViewPart sb)
		{
			return sb._favoriteRoot;
		}

		internal static ProvisionedFavoriteList accessFavoriteList(SideBarViewPart sb)
		{
			return sb._favoriteList;
		}

		internal static SidebarModel accessModel(SideBarViewPart sb)
		{
			return sb._model;
		}

		internal static NavigationPanel accessSearchControl(SideBarViewPart sb)
		{
			return sb._searchControl;
		}

		internal static tabs.TabControl accessTabControl(SideBarViewPart sb)
		{
			return sb._tabControl;
		}

		internal static void accessSetSiteCredentials(ISiteConfiguration config, string userName, string password)
		{
			setSiteCredentials(config, userName, password);
		}

		internal static object accessBrowserAuthCredentialsLock()
		{
			return BrowserAuthCredentialsLock;
		}

		internal static java.util.Map accessBrowserAuthCredentials()
		{
			return BrowserAuthCredentials;
		}

		internal static tabs.CollageTab accessCollageTab(SideBarViewPart sb)
		{
			return sb._collageTab;
		}

		internal static Control accessWrap(SideBarViewPart sb)
		{
			return sb._wrap;
		}

		internal static tabs.ISidebarTab accessDocumentsSidebarTab(SideBarViewPart sb)
		{
			return sb._documentsTab;
		}

		internal static SidebarSharepointExplorer accessSharepointTableExplorer(SideBarViewPart sb)
		{
			return sb._sharepointTableExplorer;
		}

		internal static com.daltedor.settings.SettingChangeListener accessViewConfigurationSettingsChangedListener(SideBarViewPart sb)
		{
			return sb._viewConfigurationSettingsChangedListener;
		}

		/// <summary>
		/// Runs once the workbench is going to shut down: the sidebar's saved state is written.
		/// </summary>
		internal static void savePreferenceStore()
		{
			Activator activator = Activator.getDefault();
			if (activator != null && activator.getPreferenceStore().needsSaving() && activator.getPreferenceStore() is org.eclipse.jface.preference.IPersistentPreferenceStore)
			{
				((org.eclipse.jface.preference.IPersistentPreferenceStore)activator.getPreferenceStore()).save();
			}
		}

		internal static Shell accessEmbeddedShell(SideBarViewPart sb)
		{
			return sb._embeddedShell;
		}

		internal static com.daltedor.common.controls.StackLayoutContainer accessTopmostContainer(SideBarViewPart sb)
		{
			return sb._topmostContainer;
		}

		internal static bool accessShouldShowOnBoarding(SideBarViewPart sb)
		{
			return sb.shouldShowOnBoarding();
		}

		internal static ListenerContainer accessOnBoardingDisposeListeners()
		{
			return _onBoardingDisposeListeners;
		}

		internal static com.daltedor.common.controls.TightContainer accessOnBoardContainer(SideBarViewPart sb)
		{
			return sb._onBoardContainer;
		}

		internal static void accessSetOnBoardContainer(SideBarViewPart sb, com.daltedor.common.controls.TightContainer value)
		{
			sb._onBoardContainer = value;
		}

		/// <summary>
		/// While the UI is disabled, the control that holds the focus is remembered.
		/// </summary>
		internal static void rememberDisabledFocus(SideBarViewPart sb)
		{
			sb._disabledFocus = getDisplay().getFocusControl();
		}

		internal static void accessSetPeopleTabMode(SideBarViewPart sb)
		{
			sb.setPeopleTabMode();
		}

		internal static void accessSetInitialized(SideBarViewPart sb)
		{
			sb.setInitialized();
		}

		internal static void setModelSiteConfiguration(SideBarViewPart sb, ISiteConfiguration config)
		{
			if (config != null)
			{
				sb._model.setSiteConfiguration(config);
			}
		}

		/// <summary>
		/// Before the UI is disabled, the control that has the focus is remembered.
		/// </summary>
		internal static void rememberSavedFocus(SideBarViewPart sb)
		{
			sb._savedFocus = getDisplay().getFocusControl();
		}

		/// <summary>
		/// Enables or disables the sidebar's controls, then sets the toolbar actions for the
		/// current location (a folder, a query, a site). Counted requests nest: the UI comes back
		/// only when every counted disable was matched by an enable.
		/// </summary>
		internal static void setUIEnabled(SideBarViewPart sb, bool enable, bool refCount, SidebarOperation op)
		{
			if (refCount)
			{
				sb._uiDisableCount = System.Math.Max(0, sb._uiDisableCount + (enable ? -1 : 1));
				enable = sb._uiDisableCount == 0;
			}
			sb._uiEnabled = enable;
			if (JUIUtil.notDisposed(sb._sharepointTableExplorer))
			{
				sb._sharepointTableExplorer.setEnabled(enable);
			}
			if (JUIUtil.notDisposed(sb._searchControl))
			{
				sb._searchControl.setEnabled(enable);
			}
			ContentNode node = sb.getCurrentNode();
			if (node == null)
			{
				sb.enableSiteUIWidgets(enable && !sb.siteIsNotConfigured());
				return;
			}
			ViewItem location = sb.getCurrentLocation();
			bool restricted = location != null && location.isOfflineItem();
			bool deleteEnabled = enable && location != null && location.isFalse("node.NoDelete");
			bool contentEnabled = enable && !sb.getNavigationContent().isQueryCurrent();
			node.accept(new ToolbarActionsVisitor(sb, enable, deleteEnabled, contentEnabled, enable, restricted));
		}

		/// <summary>
		/// After the UI is enabled again, the focus goes back where it was.
		/// </summary>
		internal static void restoreFocus(SideBarViewPart sb)
		{
			Control focus = sb._disabledFocus ?? sb._savedFocus;
			sb._disabledFocus = null;
			sb._savedFocus = null;
			if (JUIUtil.notDisposed(focus))
			{
				focus.setFocus();
			}
		}

		internal static void setRefreshEnabled(SideBarViewPart sb, bool refreshEnabled)
		{
			sb._actionsManager.getActionRefresh().setEnabled(refreshEnabled);
		}

		internal static ActionsManager accessActionsManager(SideBarViewPart sb)
		{
			return sb._actionsManager;
		}

		internal static Control accessToolBarPanel(SideBarViewPart sb)
		{
			return sb._toolBarPanel;
		}

		internal static search.SidebarSearch accessSearchUI(SideBarViewPart sb)
		{
			return sb._searchUI;
		}

		internal static void accessInitContentTypesCache(SideBarViewPart sb, INavigationData data)
		{
			sb.initContentTypesCache(data);
		}

		internal static ISuggestionManager accessSuggestionManager(SideBarViewPart sb)
		{
			return sb._suggestionManager;
		}

		internal static bool accessIsUIEnabled(SideBarViewPart sb)
		{
			return sb.isUIEnabled();
		}

		internal static void accessEnableUIWidgets(SideBarViewPart sb, bool enable)
		{
			sb.enableUIWidgets(enable);
		}

		internal static void accessEnableSiteUIWidgets(SideBarViewPart sb, bool hasConfiguration)
		{
			sb.enableSiteUIWidgets(hasConfiguration);
		}

		internal static SidebarToolbar accessSidebarToolbar(SideBarViewPart sb)
		{
			return sb._sidebarToolbar;
		}

		internal static tabs.DocumentsTab accessDocumentsTab(SideBarViewPart sb)
		{
			return sb._documentsTab;
		}

		/// <summary>
		/// The site actions follow whether any site is configured.
		/// </summary>
		internal static void updateSiteUIWidgets(SideBarViewPart sb)
		{
			sb.enableSiteUIWidgets(!sb.siteIsNotConfigured());
		}

		internal static tabs.DrillDownTab accessDrillDownTab(SideBarViewPart sb)
		{
			return sb._drillDownTab;
		}

		internal static void accessSetDrillDownTab(SideBarViewPart sb, tabs.DrillDownTab tab)
		{
			sb._drillDownTab = tab;
		}

		/// <summary>
		/// Stops the collector thread when the display goes away.
		/// </summary>
		internal class DisplayDisposeHandler : java.lang.Object, org.eclipse.swt.widgets.Listener
		{
			private readonly CollectorRunnable _collector;

			internal DisplayDisposeHandler(CollectorRunnable collector)
			{
				_collector = collector;
			}

			public virtual void handleEvent(Event e)
			{
				_collector.dispose();
			}
		}

		public partial class FavoritesMenuListener
		{
			public FavoritesMenuListener(SideBarViewPart owner)
				: base(owner)
			{
				_owner = owner;
			}

			protected internal override DropMenuSingleButtonActionBase.IActionsProvider createActionsProvider()
			{
				return new FavoritesMenuActionsProvider(_owner);
			}
		}

		/// <summary>
		/// What the documents table asks of the sidebar: opening an item (double-click), sorting
		/// by a clicked column, the keys of the embedded window and the rows' context menu, in
		/// its groups, from the contributed menu handlers and the item commands.
		/// </summary>
		internal class ExplorerListener : SharepointExplorerListener.Adapter
		{
			private static readonly string[] ContextMenuGroups = { "top", "new", "open", "edit", "checkIn", "versionhistory", "share", "social", "copy", "connect", "favorites", "view", "delete", "properties" };

			private readonly SideBarViewPart _sidebar;

			internal ExplorerListener(SideBarViewPart sidebar)
			{
				_sidebar = sidebar;
			}

			public override void itemOpenRequested(BaseViewItem item)
			{
				_sidebar.getUserOperations().open(item);
			}

			public override void columnSelected(TableVisibleColumn col)
			{
				_sidebar.performSort(col);
			}

			public override void keyPressed(BaseViewItem[] items, org.eclipse.swt.events.KeyEvent e)
			{
				int key = e.keyCode >= 'a' && e.keyCode <= 'z' ? e.keyCode - 'a' + 'A' : e.keyCode;
				if (SharepointTableExplorer.getFullKeyPressHandling() && _sidebar.getActionManager().runAccelerator(e.stateMask | key))
				{
					e.doit = false;
				}
			}

			public override void menuAboutToShow(IMenuManager manager, ViewItem[] items)
			{
				foreach (string group in ContextMenuGroups)
				{
					manager.add(new Separator(group));
				}
				_sidebar.getActionManager().ctxMenuAboutToShow(manager);
				for (java.util.Iterator it = _sidebar.getCommands(items, (IStructuredSelection)_sidebar.getSharepointExplorer().getSelection()).iterator(); it.hasNext();)
				{
					ICommand command = (ICommand)it.next();
					manager.appendToGroup(command.getGroup(), new CommandAction(command));
				}
			}
		}

		/// <summary>An item command in the context menu.</summary>
		internal class CommandAction : Action
		{
			private readonly ICommand _command;

			internal CommandAction(ICommand command) : base(command.getDisplayName(), command.getImageDescriptor())
			{
				_command = command;
				setId(command.getId());
				setAccelerator(command.getAccelerator());
			}

			public override void run()
			{
				_command.execute();
			}
		}

		/// <summary>
		/// Passes the documents table's selection to the people selection provider, which shows
		/// the people of the selected items.
		/// </summary>
		internal class TableSelectionListener : java.lang.Object, ISelectionChangedListener
		{
			private readonly SideBarViewPart _sidebar;

			internal TableSelectionListener(SideBarViewPart sidebar)
			{
				_sidebar = sidebar;
			}

			public virtual void selectionChanged(SelectionChangedEvent e)
			{
				if (_sidebar._peopleSelectionProvider != null)
				{
					_sidebar._peopleSelectionProvider.selectionChanged(_sidebar, e.getSelection());
				}
			}
		}

		/// <summary>
		/// Lays the window out with the documents above a sash and the integrated people part
		/// below it, then shows the documents and fetches the sites.
		/// </summary>
		internal class IntegratedComposite : java.lang.Object
		{
			internal IntegratedComposite(SideBarViewPart sidebar, Composite parent, ISelectionUIProvider selectionUIProvider)
			{
				parent.setLayout(new FormLayout());
				sidebar._sash = new Sash(parent, org.eclipse.swt.SWT.HORIZONTAL);
				sidebar._sashData = new FormData();
				sidebar._sashData.left = new FormAttachment(0, 0);
				sidebar._sashData.right = new FormAttachment(100, 0);
				sidebar._sashData.bottom = new FormAttachment(100, 100, 0);
				sidebar._sash.setLayoutData(sidebar._sashData);
				sidebar._sash.setEnabled(false);
				FormData documentsData = new FormData();
				documentsData.top = new FormAttachment(0, 0);
				documentsData.left = new FormAttachment(0, 0);
				documentsData.right = new FormAttachment(100, 0);
				documentsData.bottom = new FormAttachment(sidebar._sash, 0);
				sidebar._tabControl.setLayoutData(documentsData);
				Composite people = new Composite(parent, org.eclipse.swt.SWT.NONE);
				people.setLayout(new GridLayout(1, false));
				FormData peopleData = new FormData();
				peopleData.top = new FormAttachment(sidebar._sash, 0);
				peopleData.left = new FormAttachment(0, 0);
				peopleData.right = new FormAttachment(100, 0);
				peopleData.bottom = new FormAttachment(100, 0);
				people.setLayoutData(peopleData);
				sidebar._people = people;
				sidebar._intManager = new SidebarIntegratedPartManager(people, parent, sidebar._sash, sidebar._sashData, people, peopleData, sidebar);
				sidebar.createPartControl1((Composite)sidebar._documentsTab.getControl());
				sidebar.fetchSites();
			}
		}

		/// <summary>
		/// Entries of the "new" drop-down: a folder of each folder content type (not in the
		/// toolbar-only list), then a document of each document content type of the location.
		/// </summary>
		public class NewItemsActionsProvider : java.lang.Object, DropMenuSingleButtonActionBase.IActionsProvider
		{
			private readonly SideBarViewPart _sidebar;

			private readonly bool _forToolBarOnly;

			private java.util.List _separatorIndexes = new java.util.ArrayList();

			public NewItemsActionsProvider(SideBarViewPart outer, SideBarViewPart sidebar, bool forToolBarOnly)
			{
				_sidebar = sidebar;
				_forToolBarOnly = forToolBarOnly;
			}

			public virtual IAction[] provideActions()
			{
				_separatorIndexes = new java.util.ArrayList();
				java.util.ArrayList actions = new java.util.ArrayList();
				ViewItem location = _sidebar.getCurrentLocation();
				if (location == null)
				{
					return new IAction[0];
				}
				if (!_forToolBarOnly && _sidebar.hasNewFolderContentTypes())
				{
					foreach (ContentType contentType in _sidebar._folderContentTypes)
					{
						actions.add(new NewItemAction(_sidebar, location, contentType, true));
					}
					if (_sidebar.hasNewDocumentContentTypes())
					{
						_separatorIndexes.add(java.lang.Integer.valueOf(actions.size()));
					}
				}
				foreach (ContentType contentType in _sidebar.getContentTypesForNewItemAction())
				{
					actions.add(new NewItemAction(_sidebar, location, contentType, false));
				}
				return (IAction[])actions.toArray(new IAction[actions.size()]);
			}

			public virtual java.lang.Integer[] getSeparatorIndexes()
			{
				return (java.lang.Integer[])_separatorIndexes.toArray(new java.lang.Integer[_separatorIndexes.size()]);
			}
		}

		/// <summary>
		/// Creates a folder or a document of one content type in the location.
		/// </summary>
		internal class NewItemAction : Action
		{
			private readonly SideBarViewPart _sidebar;

			private readonly ViewItem _location;

			private readonly ContentType _contentType;

			private readonly bool _folder;

			internal NewItemAction(SideBarViewPart sidebar, ViewItem location, ContentType contentType, bool folder)
				: base(contentType.getName())
			{
				_sidebar = sidebar;
				_location = location;
				_contentType = contentType;
				_folder = folder;
				setImageDescriptor(sidebar.getContentTypeImage(contentType).getDescriptor());
			}

			public override void run()
			{
				if (_folder)
				{
					_sidebar.getUserOperations().createFolder(_location, _contentType, null);
				}
				else
				{
					_sidebar.getUserOperations().createDocument(_location, _contentType);
				}
			}
		}

		internal partial class NoItemSelectionEvent
		{
			/// <summary>
			/// A selection with no Outlook item behind it.
			/// </summary>
			internal NoItemSelectionEvent(SideBarViewPart sidebar) : base(null, null, null, false, 0, null)
			{
				_sidebar = sidebar;
			}
		}

		public virtual org.eclipse.jface.dialogs.InputDialog getInputNameDialog(string title, org.eclipse.jface.dialogs.IInputValidator validator)
		{
			return getInputNameDialog(title, "", validator);
		}

		/// <summary>
		/// Asks for a name, showing the given extension after the edit box.
		/// </summary>
		public virtual com.daltedor.common.ui.widgets.InputDialogEx getInputNameDialog(string title, string editBoxExtension)
		{
			return new com.daltedor.common.ui.widgets.InputDialogEx(getDialogsShell(), title, SideBarMessages.EnterName, "", editBoxExtension, null, null, null, null);
		}

		/// <summary>
		/// The main sidebar view (see getMainSidebarView()).
		/// </summary>
		public static SideBarViewPart MainSidebarView
		{
			get { return getMainSidebarView(); }
		}

		/// <summary>
		/// After a location was taken offline, offers (on the UI thread) to add it to the favorites.
		/// </summary>
		public virtual void suggestOfflineFavorite(ViewItem item)
		{
			if (item == null)
			{
				return;
			}
			IFavorite favorite = Favorite.create(item, (com.daltedor.contentlibrary.LibraryView)null, true, null, false);
			JUIUtil.asyncExec(new OfflineSuggestionRunnable(this, item, favorite));
		}

		/// <summary>
		/// A favorite marked to be kept offline gets its location synced offline when it is opened
		/// and is not synced yet. With findByLocation the stored favorite at the same location is used.
		/// </summary>
		public virtual void checkFavoriteAndSyncToOffline(IFavorite fav, bool findByLocation)
		{
			IFavorite stored = findByLocation && fav != null ? _favoriteList.findByLocation(fav.getFullUrl()) : fav;
			ViewItem location = getCurrentLocation();
			if (stored != null && stored.getOffline() && location != null && !com.daltedor.contentlibrary.syncoffline.OfflineSyncHelper.isSyncedOffline(stored.getFullUrl()))
			{
				syncToOffline(location);
			}
		}

		/// <summary>
		/// Opens the application page of the document item (callers only pass document items).
		/// </summary>
		public virtual void openApplicationPage(ViewItem item)
		{
			openApplicationPage(((DocumentItem)item).getDocument());
		}

		/// <summary>
		/// Text naming the library view and the tags a location is filtered by.
		/// </summary>
		public class FormatUtils
		{
			public static string formatViewAndTags(INavigationData data)
			{
				return formatViewAndTags(data.getBaseView(), data.getTagsFilter(), false, false);
			}

			/// <summary>
			/// "View: tag1, tag2"; with tagsOnly the view name is left out; asSuffix wraps non-empty
			/// text as " (text)" for appending to a title.
			/// </summary>
			public static string formatViewAndTags(LibraryView view, com.daltedor.contentlibrary.metadata.ITerm[] tags, bool tagsOnly, bool asSuffix)
			{
				java.util.ArrayList labels = new java.util.ArrayList();
				for (int i = 0; tags != null && i < tags.Length; i++)
				{
					labels.add(tags[i].getLabel());
				}
				string viewName = tagsOnly || view == null ? "" : JTextUtil.nullToEmpty(view.getDisplayName());
				string tagsText = JTextUtil.join(", ", labels);
				string text = JTextUtil.notEmpty(viewName) && JTextUtil.notEmpty(tagsText) ? viewName + ": " + tagsText : viewName + tagsText;
				return asSuffix && JTextUtil.notEmpty(text) ? " (" + text + ")" : text;
			}
		}
	}
}
