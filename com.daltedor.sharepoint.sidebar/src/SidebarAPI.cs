using System;
using System.Threading;

namespace com.daltedor.sharepoint.sidebar
{

	using SWT = org.eclipse.swt.SWT;
	using Event = org.eclipse.swt.widgets.Event;
	using Listener = org.eclipse.swt.widgets.Listener;
	using Menu = org.eclipse.swt.widgets.Menu;
	using MenuItem = org.eclipse.swt.widgets.MenuItem;
	using Shell = org.eclipse.swt.widgets.Shell;
	using ActionContributionItem = org.eclipse.jface.action.ActionContributionItem;
	using IContributionItem = org.eclipse.jface.action.IContributionItem;
	using MenuManager = org.eclipse.jface.action.MenuManager;
	using BlockingOperationsEventHandler = com.daltedor.common.BlockingOperationsEventHandler;
	using DnDFileProvider = com.daltedor.common.DnDFileProvider;
	using IPollFinish = com.daltedor.common.IPollFinish;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using OperationBase = com.daltedor.common.OperationBase;
	using PreviewWindowHandler = com.daltedor.common.PreviewWindowHandler;
	using RunnableWithResult = com.daltedor.common.RunnableWithResult;
	using SecondJob = com.daltedor.common.SecondJob;
	using SRunnable = com.daltedor.common.SRunnable;
	using RegistryPreferences = com.daltedor.common.win32.prefs.RegistryPreferences;
	using DNDConfiguration = com.daltedor.configurations.DNDConfiguration;
	using LibraryViewFactory = com.daltedor.contentlibrary.LibraryViewFactory;
	using ContentType = com.daltedor.contentlibrary.ContentType;
	using LibraryView = com.daltedor.contentlibrary.LibraryView;
	using Utils = com.daltedor.utils.Utils;
	using WebHelpers = com.daltedor.utils.WebHelpers;
	using PropertyBag = com.daltedor.utils.PropertyBag;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using ISidebarInternal = com.daltedor.sharepoint.sidebar.extensions.ISidebarInternal;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using SiteConfigType = com.daltedor.sharepoint.sidebar.extensions.SiteConfigType;
	using AddToFavoritesDialog = com.daltedor.sharepoint.sidebar.dialogs.AddToFavoritesDialog;
	using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
	using CheckInOperation = com.daltedor.sharepoint.sidebar.operations.CheckInOperation;
	using CheckOutOperation = com.daltedor.sharepoint.sidebar.operations.CheckOutOperation;
	using CreateFolderOperation = com.daltedor.sharepoint.sidebar.operations.CreateFolderOperation;
	using DeleteItemsOperation = com.daltedor.sharepoint.sidebar.operations.DeleteItemsOperation;
	using DiscardCheckoutOperation = com.daltedor.sharepoint.sidebar.operations.DiscardCheckoutOperation;
	using DocumentUploadOperation = com.daltedor.sharepoint.sidebar.operations.DocumentUploadOperation;
	using OpenItemFullPropertiesOperation = com.daltedor.sharepoint.sidebar.operations.OpenItemFullPropertiesOperation;
	using RefreshOperation = com.daltedor.sharepoint.sidebar.operations.RefreshOperation;
	using ShareOperation = com.daltedor.sharepoint.sidebar.operations.ShareOperation;
	using SidebarOperation = com.daltedor.sharepoint.sidebar.operations.SidebarOperation;
	using NavigateOperation = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateOperation;
	using NavigateToFavorite = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToFavorite;
	using NavigateToHistory = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToHistory;
	using NavigateToSiteOperation = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToSiteOperation;
	using NavigateToUrl = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToUrl;
	using NavigateToView = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToView;
	using NavigateToVirtualItem = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToVirtualItem;
	using UploadFileData = com.daltedor.sharepoint.sidebar.plugins.UploadFileData;
	using FileProviderFailedException = com.daltedor.sharepoint.sidebar.plugins.FileProviderFailedException;
	using PropertiesTabContainer = com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer;
	using OfflineSyncManager = com.daltedor.sharepoint.sidebar.providers.offline.OfflineSyncManager;
	using ChooseOverrideBehavior = com.daltedor.sharepoint.sidebar.services.ChooseOverrideBehavior;
	using ServiceOperationFailedException = com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException;
	using UploadFilesAdapter = com.daltedor.sharepoint.sidebar.services.UploadFilesAdapter;
	using SearchNavigateOperation = com.daltedor.sharepoint.sidebar.search.SearchNavigateOperation;
	using AllFavoritesViewItem = com.daltedor.sharepoint.view.AllFavoritesViewItem;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using FavoriteViewItem = com.daltedor.sharepoint.view.FavoriteViewItem;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using Level = java.util.logging.Level;
	using Logger = java.util.logging.Logger;
	using Runnable = java.lang.Runnable;
	using OverwriteAction = Obvaro.SDK.OverwriteAction;

	/// <summary>
	/// This class provides API for Sidebar users. View this as the ViewModel/Controller in the MVC model.
	/// 
	/// This class is a facade that wraps the business logic for the Sidebar. It is supposed to simulate user
	/// interaction, but with no actual UI.
	/// </summary>
	public class SidebarAPI : Obvaro.SDK.ISidebar, UIOperationContext, ISidebarInternal
	{
		/// <summary>
		/// This is the property key under which tryStartRunner passes the silent flag to the test
		/// runner.
		/// </summary>
		public const string SILENT_TEST_RUN = "SILENT_TEST_RUN";

		private static Logger Log = Logger.getLogger(typeof(SidebarAPI).FullName);

		private java.util.Random _rnd;

		private readonly SideBarViewPart _sidebar;

		private readonly java.util.Map _locationCache;

		private volatile bool _testMode;

		/// <summary>
		/// Constructor, should run ONLY from SideBarViewPart!
		/// </summary>
		internal SidebarAPI(SideBarViewPart sideBarViewPart)
		{
			_rnd = new java.util.Random();
			_locationCache = new java.util.HashMap();
			_sidebar = sideBarViewPart;
		}

		public static void tryStartRunner(SideBarViewPart sidebar, bool silent)
		{
			Runnable runner = ExtensionsHelper.getTestRunner();
			try
			{
				if (runner != null)
				{
					// Only runners that implement IProperties receive the sidebar context and the
					// SILENT_TEST_RUN flag. Other runners are scheduled without them.
					if (runner is com.daltedor.utils.IProperties)
					{
						((com.daltedor.utils.IProperties)runner).setProperty("com.daltedor.sharepoint.sidebar.rcphost.sidebarContext", sidebar.getISidebarImpl()).setProperty(SILENT_TEST_RUN, java.lang.Boolean.valueOf(silent));
					}
					// The runner is scheduled as a job, so exceptions thrown inside its run are
					// not caught by the handler below. That handler covers only lookup, property
					// setup and scheduling.
					new AnonymousSecondJob(true, runner).schedule();
				}
				else
				{
					Log.severe("No TestRunner found. Do you have the com.daltedor.test plugin?.");
					JUIUtil.openInformationMessageBox("Tests", "No TestRunner found. Do you have the com.daltedor.test plugin?.", sidebar.getDialogsShell());
				}
			}
			catch (Exception t)
			{
				Log.log(Level.SEVERE, "Failed to run tests.", t);
				JUIUtil.openErrorMessageBox("Tests", JTextUtil.getMoreDetails(t, "Failed to run tests."), sidebar.getDialogsShell());
			}
		}

		public virtual Shell getShell() => Shell;

		public virtual SideBarViewPart getViewPart() => ViewPart;

		public virtual string getCurrentLocationUrl() => CurrentLocationUrl;

		public virtual LibraryViewFactory getViewsFactory() => ViewsFactory;

		public virtual java.util.Collection getContextMenuIds() => ContextMenuIds;

		public virtual ViewItem[] getSelectedItems() => SelectedItems;

		public virtual ViewItem[] getViewItems() => ViewItems;

		public virtual Shell Shell
		{
			get
			{
				return _sidebar.getDialogsShell();
			}
		}

		public virtual void syncExec(SRunnable task)
		{
			JUIUtil.syncExec(task);
			// The task runs on the UI thread. checkException then rethrows, on this thread, any
			// failure the task recorded, so callers see UI-thread exceptions.
			task.checkException();
		}

		public virtual void syncExec(Runnable task)
		{
			// A plain Runnable is wrapped in an SRunnable so that its exceptions also reach the
			// caller through checkException.
			syncExec(new AnonymousRunnable(this, task));
		}

		/// <summary>
		/// Open a location with a url, use the cache, and resolve locations if needed.
		/// </summary>
		public virtual void gotoLocation(string url, bool useCache)
		{
			if (useCache)
			{
				ViewItem location;
				// The HashMap is not synchronized, so every get and put takes this lock. The
				// navigation itself runs outside the lock so that a slow resolve does not block
				// other callers.
				lock (_locationCache)
				{
					// The cache key is the URL passed through WebHelpers.normalizeUrl with the
					// same three flags used when storing. Changing the flags on only one side
					// means lookups never hit.
					location = (ViewItem)_locationCache.get(WebHelpers.normalizeUrl(url, false, true, true));
				}
				// A cached location whose configuration has since been removed is not used. The
				// code falls through to a full resolve, and the resolved location then overwrites
				// the stale entry.
				if (location!=null && configExists(location.getConfiguration()))
				{
					navigateTo(location);
					return;
				}
				if (location!=null)
				{
					Log.info(JTextUtil.format("Location '{0}' is cached but from a deleted configuration!", location));
				}
			}
			NavigateToUrl nodeToUrlOp = new NavigateToUrl(_sidebar, url);
			executeOperationSync(nodeToUrlOp);
			if (useCache && _sidebar.getCurrentLocation()!=null)
			{
				lock (_locationCache)
				{
					// The key stored is the resolved location's FullUrl, not the URL the caller
					// passed. A request URL that resolves to a different FullUrl will miss the
					// cache and resolve again on every call.
					_locationCache.put(WebHelpers.normalizeUrl(_sidebar.getCurrentLocation().getFullUrl(), false, true, true), _sidebar.getCurrentLocation());
				}
			}
		}

		private bool configExists(ISiteConfiguration conf)
		{
			// Offline, plain-site and include-rule configurations all count as existing.
			return ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(SiteConfigType.PlainSite | SiteConfigType.IncludeRule | SiteConfigType.Offline).contains(conf);
		}

		/// <summary>
		/// Navigate to a location, using the item given. </summary>
		public virtual void navigateTo(ViewItem item)
		{
			executeOperationSync(new NavigateOperation(_sidebar, item));
		}

		/// <summary>
		/// Executes the given operation in a blocking manner: This method does not return until the event returned.
		/// </summary>
		public virtual bool executeOperationSync(OperationBase op)
		{
			bool retval = false;
			BlockingOperationsEventHandler eventHandler = new BlockingOperationsEventHandler();
			op.setOperationHandler(eventHandler);
			// The handler must be attached before start, or errors raised during the synchronous
			// run are lost. start must return a boxed bool; any other result makes this cast
			// throw.
			retval = (bool)op.start(OperationBase.ExecuteMode.Sync);
			if (eventHandler.getError() != null)
			{
				// Errors recorded by the handler are rethrown on the calling thread after start
				// returns. A failed operation therefore throws instead of just returning false.
				Utils.rethrow(eventHandler.getError());
			}

			return retval;
		}

		/// <summary>
		/// Navigate to a location, using a view item we already have. </summary>
		public virtual void navigateTo(BaseViewItem.VirtualBaseViewItem item)
		{
			executeOperationSync(new NavigateToVirtualItem(_sidebar, item));
		}

		/// <summary>
		/// Goes to the top folder of the sidebar.
		/// </summary>
		public virtual void navigateHome()
		{
			executeOperationSync(new NavigateToSiteOperation(_sidebar, null));
		}

		public virtual object syncExec(RunnableWithResult task)
		{
			// A one-element array carries the task's result out of the UI-thread runnable. The
			// method returns null if the task returned null.
			object[] retVal = new object[1];

			syncExec(new AnonymousRunnable4(this, retVal, task));

			return retVal[0];
		}

		private void addIdOfContribItem(IContributionItem ctrbItem, java.util.Set setIds)
		{
			// Only enabled and visible items are collected. For actions, the display text is added
			// next to the id, so callers can match either one. The set removes duplicates.
			if (ctrbItem.isEnabled() && ctrbItem.isVisible())
			{
				setIds.add(ctrbItem.getId());

				if (ctrbItem is ActionContributionItem)
				{
					setIds.add(((ActionContributionItem)ctrbItem).getAction().getText());
				}
				setIds.add(ctrbItem.getId());
			}
		}

		private void addIdsOfMenuManager(MenuManager mgr, java.util.Set setIds)
		{
			foreach (IContributionItem item in mgr.getItems())
			{
				addIdOfContribItem(item, setIds);
			}
		}

		public virtual bool isPreviewOpen()
		{
			// A non-zero window handle means a preview window exists.
			if (PreviewWindowHandler.findPreviewWindow().value!=0L)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Select all the context menu contrib items id's and returns them in setIds </summary>
		private java.util.Set fillContextMenuImpl(java.util.Set setIds)
		{
			Menu mainMenu = _sidebar.getSharepointExplorer().getViewer().getControl().getMenu();
			Listener showListener = new AnonymousListener(this, mainMenu);
			Listener hideListener = new AnonymousListener2(this, mainMenu);
			mainMenu.addListener(SWT.Show, showListener);
			mainMenu.addListener(SWT.Hide, hideListener);

			Event eventShow = new Event();
			eventShow.type = SWT.Show;
			eventShow.button = 2;

			// Dispatching Show runs the menu's show listeners, which build the items (a JFace
			// MenuManager fills its menu on Show). Hide is dispatched afterwards so that hide
			// listeners run as they would for a real close. The items are read only after both
			// events.
			mainMenu.notifyListeners(SWT.Show, eventShow);

			Event eventHide = new Event();
			eventHide.type = SWT.Hide;
			eventHide.button = 2;

			mainMenu.notifyListeners(SWT.Hide, eventHide);
			mainMenu.removeListener(SWT.Show, showListener);
			mainMenu.removeListener(SWT.Hide, hideListener);

			for (int i = 0; i<mainMenu.getItemCount(); ++i)
			{
				MenuItem item = mainMenu.getItem(i);
				// An item's Data is either a submenu's MenuManager, whose items are added one
				// level deep, or a single contribution item. Items with any other Data are
				// ignored.
				if (item.getData() is MenuManager)
				{
					MenuManager mgr = (MenuManager)item.getData();
					addIdsOfMenuManager(mgr, setIds);
				}
				else
				{
					if (item.getData() is IContributionItem)
					{
						IContributionItem ctrbItem = (IContributionItem)item.getData();
						addIdOfContribItem(ctrbItem, setIds);
					}
				}
			}

			return setIds;
		}

		public virtual long ParentWindowHandle
		{
			get
			{
				// The native SWT handle is widened to long for callers outside SWT.
				return (long)_sidebar.getDialogsShell().handle;
			}
		}

		public virtual Logger GetLogger(string className)
		{
			return Logger.getLogger(className);
		}

		public virtual void ShowErrorMessage(string msg)
		{
			_sidebar.showError(msg, true);
		}
		public virtual void ShowErrorMessageBox(string msg)
		{
			JUIUtil.openErrorMessageBox(SideBarMessages.UploadDocumentsTitle, msg, _sidebar.getDialogsShell());
		}

		public virtual SideBarViewPart ViewPart
		{
			get
			{
				return _sidebar;
			}
		}
		public virtual void InvokeUI(Obvaro.SDK.IUITask task)
		{
			syncExec(new AnonymousUITaskRunnable(this, task));
		}

		/// <summary>
		/// Open a sharepoint site location. </summary>
		/// <param name="url"> a string that represents a location. </param>
		public virtual void gotoLocation(string url)
		{
			gotoLocation(url, true);
		}

		/// <summary>
		/// Gets the URL of the current location (no empty links). </summary>
		/// <returns> The URL of the current location </returns>
		public virtual string CurrentLocationUrl
		{
			get
			{
				ViewItem curLoc = _sidebar.getCurrentLocation();
				// Returns an empty string, never null, when there is no current location.
				return curLoc!=null ? curLoc.getAccessUrl() : "";
			}
		}

		public virtual void setTestMode(bool value)
		{
			// The flag is volatile, and the barrier orders its write before the offline-task
			// switch below.
			bool v = value;
			_testMode = v;
			Thread.MemoryBarrier();
			if (v)
			{
				// Reading Instance makes sure the sync manager exists before its scheduled-task
				// flag is changed. Test mode stops scheduled offline tasks, and leaving test mode
				// re-enables them.
				_ = OfflineSyncManager.Instance;
				OfflineSyncManager.unsetRunScheduledTasks();
			}
			else
			{
				_ = OfflineSyncManager.Instance;
				OfflineSyncManager.setRunScheduledTasks();
			}
		}
		/// <summary>
		/// Refresh current location synchronously. </summary>
		public virtual void refresh()
		{
			RefreshOperation r = _sidebar.getUserOperations().getRefreshOperation(RefreshLevel.ConfigurationChange);
			executeOperationSync(r);
		}

		public virtual void navigateToFavoriteOffline(FavoriteViewItem item)
		{
			java.util.List OfflineConfigurations = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(SiteConfigType.Offline);
			// At least one offline configuration must exist; the first one in the list is used,
			// and an empty list throws.
			executeOperationSync(new NavigateToFavorite(_sidebar, item.getFavorite(), (ISiteConfiguration)OfflineConfigurations.get(0)));
		}

		public virtual void navigateTo(IFavorite fav)
		{
			executeOperationSync(new NavigateToFavorite(_sidebar, fav));
		}

		/// <summary>
		/// Changes the configuration and navigates to it's home.
		/// 
		/// Keep in mind that when changing from Offline configuration to Real configuration, the user will be asked to login!
		/// </summary>
		/// <param name="site"> </param>
		public virtual void navigateTo(ISiteConfiguration site)
		{
			executeOperationSync(new NavigateToSiteOperation(_sidebar, site));
		}

		/// <summary>
		/// This method is reserved for Auto Tests only!
		/// WARNING, setting usePrevSiteLocation = false, will cause the previous location of the Configuration to be cleared!
		/// 
		/// Changes the configuration and navigates to it's home.
		/// Keep in mind that when changing from Offline configuration to Real configuration, the user will be asked to login!
		/// </summary>
		/// <param name="site"> </param>
		public virtual void navigateTo(ISiteConfiguration site, bool usePrevSiteLocation)
		{
			executeOperationSync(new NavigateToSiteOperation(_sidebar, site, usePrevSiteLocation));
		}

		/// <summary>
		/// Navigate to all favorites.
		/// </summary>
		public virtual void navigateToAllFavorites()
		{
			navigateTo(AllFavoritesViewItem.instance);
		}

		/// <summary>
		/// This method performs navigate back UI operation. </summary>
		public virtual void navigateBack()
		{
			// The history cursor is shifted by one without a bounds check here. Going back from
			// the first entry, or forward from the last, is left to NavigateToHistory.
			NavigateToHistory navigateToHistory = new NavigateToHistory(_sidebar, _sidebar.getModel().getNavigationHistory().getCursor() - 1);
			executeOperationSync(navigateToHistory);
		}

		/// <summary>
		/// This method performs navigate forward UI operation. </summary>
		public virtual void navigateForward()
		{
			NavigateToHistory navigateToHistory = new NavigateToHistory(_sidebar, _sidebar.getModel().getNavigationHistory().getCursor() + 1);
			executeOperationSync(navigateToHistory);
		}

		/// <summary>
		/// This method performs navigate up UI operation. </summary>
		public virtual void navigateUp()
		{
			var bu = _sidebar.getNavigationContent().getBackLink();
			// Without a back link, navigateUp does nothing. A back link with no view item sends
			// the sidebar to the home folder.
			if (bu == null)
			{
				return;
			}
			var up = bu.toViewItem();
			if (up != null)
			{
				navigateTo(up);
			}
			else
			{
				navigateHome();
			}
		}

		/// <summary>
		/// This method creates the view factory of the current view. </summary>
		/// <returns> the view factory or null if the folder do not allow to create views. </returns>
		/// <exception cref="Exception"> if an error occurred. </exception>
		public virtual LibraryViewFactory ViewsFactory
		{
			get
			{
				return _sidebar.getModel().getNavigationContent().getCurrentDocumentLibrary().getViewFactory();
			}
		}

		/// <summary>
		/// This method performs change view UI operation.
		/// It changes the current view of the current folder and navigates to the folder if the folder is not opened. </summary>
		/// <param name="view"> the view to change to. This can be a view that was created or a view from the view factory. </param>
		public virtual bool changeView(LibraryView view)
		{
			NavigateToView toViewOp = _sidebar.getUserOperations().getChangeViewOperation(view);
			return executeOperationSync(toViewOp);
		}

		/// <summary>
		/// This method performs create folder UI operation. </summary>
		/// <param name="folderName"> the name of the new folder. </param>
		public virtual void createFolder(string folderName)
		{
			// The first folder content type of the sidebar is always used, so that list must not
			// be empty.
			CreateFolderOperation op = _sidebar.getUserOperations().getCreateFolderOperation(_sidebar.getCurrentLocation(), _sidebar.getFolderContentTypesList()[0], folderName);
			executeOperationSync(op);
		}

		/// <summary>
		/// This method performs delete UI operation on the given items. </summary>
		/// <exception cref="Exception"> if the item doesn't support delete or an error occurred. </exception>
		public virtual void delete(ViewItem[] items, bool askUser)
		{
			try
			{
				DeleteItemsOperation op = _sidebar.getUserOperations().getDeleteOperation(items, askUser);
				executeOperationSync(op);
			}
			catch (ServiceOperationFailedException e)
			{
				// Preventing Exception in Client environment, instead of the test environment
				/*delete request interrupt was cancelled by user*/
				Log.info(e.Message);
			}
		}

		/// <summary>
		/// This method do the upload action. </summary>
		/// <param name="selectedFiles"> - path to selected files (files or folders). </param>
		/// <returns> The parameters list of uploaded items. </returns>
		/// <exception cref="Exception"> </exception>
		public virtual java.util.List upload(params string[] selectedFiles)
		{
			DocumentUploadOperation documentUploadOperation = _sidebar.getUserOperations().getDocumentUploadOperation(_sidebar.getCurrentLocation());
			documentUploadOperation.setSelectedFiles(selectedFiles);
			// Returns null, not an empty list, when the operation reports false.
			return (bool)executeOperationSync(documentUploadOperation) ? documentUploadOperation.getUploadData() : null;
		}

		/// <summary>
		/// This method do the upload action. </summary>
		/// <param name="selectedFiles"> - path to selected files (files or folders). </param>
		/// <returns> All items upload succeeded </returns>
		public virtual Obvaro.SDK.IUploadItemData[] uploadFiles(params string[] selectedFiles)
		{
			DocumentUploadOperation documentUploadOperation = _sidebar.getUserOperations().getDocumentUploadOperation(_sidebar.getCurrentLocation());
			documentUploadOperation.setSelectedFiles(selectedFiles);
			// Returns null, not an empty array, when the operation reports false.
			return (bool)executeOperationSync(documentUploadOperation) ? documentUploadOperation.getFilesUploaded() : null;
		}

		/// <summary>
		/// Copy is used in post backs to transfer data between windows/applications.
		/// This method do the copy action, similar to right click and execut copy button form the context menu. </summary>
		/// <param name="items"> - items to copy. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void copy(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable5(this, items));
		}

		/// <summary>
		/// Copy a link is used in post backs to transfer link data between windows/applications.
		/// This method do the copy action, similar to right click and execut copy button form the context menu. </summary>
		/// <param name="items"> - items to copy. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void copyAsLink(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable6(this, items));
		}

		/// <summary>
		/// Copy a link is used in post backs to transfer document data between windows/applications.
		/// This method do the copy action, similar to right click and execut copy button form the context menu. </summary>
		/// <param name="items"> - items to copy. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void copyAddress(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable7(this, items));
		}

		/// <summary>
		/// Copy a link with the document ID is used in post backs to transfer data between windows/applications.
		/// This method do the copy action, similar to right click and execut copy button form the context menu. </summary>
		/// <param name="items"> - items to copy. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void copyAsLinkWithDocumentID(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable8(this, items));
		}

		/// <summary>
		/// This method do the cut action, similar to right click and execut cut button form the context menu.
		/// The document is up to the point of execution. </summary>
		/// <param name="items"> - items to cut. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void cut(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable9(this, items));
		}

		/// <summary>
		/// This method do the paste action, similar to right click and execut paste button form the context menu. </summary>
		/// <exception cref="Exception"> </exception>
		public virtual void paste()
		{
			// This is a static default, so any other operation that runs while the paste is in
			// progress also sees CreateNew. The finally block restores Choose even when the paste
			// throws.
			ChooseOverrideBehavior.DefaultBehvaior = OverwriteAction.CreateNew;
			try
			{
				// The paste operation is obtained on the UI thread but executed from the calling
				// thread. A null result means there is nothing to paste, and the method then
				// returns without doing anything.
				var op = syncExec(new AnonymousRunnableWithResult(this)) as SidebarOperation;
				if (op!=null)
				{
					executeOperationSync(op);
				}
			}
			finally
			{
				ChooseOverrideBehavior.DefaultBehvaior = OverwriteAction.Choose;
			}
		}

		/// <summary>
		/// This method performs open properties operation for the current item.
		/// It should show the properties modal dialog documentation or edit property form. </summary>
		/// <param name="mode"> whether to open as properties only or to open in edit mode. </param>
		/// <exception cref="Exception"> if no current item or item don't have properties or other error occurred. </exception>
		public virtual void openPropertiesForm(PropertiesTabContainer.PropertiesMode mode, params ViewItem[] items)
		{
			executeOperationSync(new OpenItemFullPropertiesOperation(_sidebar, mode, items));
		}

		/// <summary>
		/// This method returns all ids of the contribute items in the context menu </summary>
		/// <returns> all the values of the ids of the context menus contribute items </returns>
		public virtual java.util.Collection ContextMenuIds
		{
			get
			{
				java.util.Set setIds = new java.util.HashSet();
				// SWT widgets may only be touched on the UI thread, so the menu is filled inside
				// syncExec. The set is filled in place and returned once syncExec completes.
				syncExec(new AnonymousContextMenuRunnable(this, setIds));

				return setIds;
			}
		}

		/// <summary>
		/// Check-out the given item or check out the current selection. </summary>
		/// <param name="items"> Optional - If not empty the operation will apply the given list of items. If empty, the operation commits its action on the current selected item(s). </param>
		/// <returns> The result of the operation </returns>
		public virtual bool checkOut(params ViewItem[] items)
		{
			// Whether a preview window is open is sampled once, before the check-out runs.
			var checkOutOp = new CheckOutOperation(_sidebar, _sidebar.getCurrentLocation(), items, isPreviewOpen());
			return executeOperationSync(checkOutOp);
		}

		/// <summary>
		/// Discard Check-out on the given item or the current selection. </summary>
		/// <param name="items"> Optional - If not empty the operation will apply the given list of items. If empty, the operation commits its action on the current selected item(s). </param>
		public virtual void discardCheckOut(params ViewItem[] items)
		{
			var op = new DiscardCheckoutOperation(_sidebar, _sidebar.getCurrentLocation(), items);
			executeOperationSync(op);
		}

		/// <summary>
		/// Check-in the given item or check in the current selection. </summary>
		/// <param name="items"> Optional - If not empty the operation will apply the given list of items. If empty, the operation commits its action on the current selected item(s). </param>
		public virtual void checkIn(params ViewItem[] items)
		{
			// The items are converted to documents before check-in.
			var checkInOp = new CheckInOperation(_sidebar, _sidebar.getCurrentLocation(), ViewItem.toDocuments(items));
			executeOperationSync(checkInOp);
		}

		/// <summary>
		/// Shows a preview window for the given parameters.
		/// Note: in order to use the responce, use waitPreviewResponse.
		/// </summary>
		/// <param name="docItem"> </param>
		/// <returns> the preview id </returns>
		public virtual string showPreview(DocumentItem docItem)
		{
			// nextInt may be negative, so the returned id can look like "-42". The same string is
			// used in the registry key "previewResponse" + id.
			int id = _rnd.nextInt();
			// The id is appended to any existing extraArgs, separated by a comma. For example,
			// "a:1" with id 42 becomes "a:1,id:42". Calling this again on the same item appends
			// another pair: "a:1,id:42,id:7".
			string extraArgs = docItem.getData("extraArgs")==null ? "" : ((string)(docItem.getData("extraArgs"))) + ",";
			docItem.setData("extraArgs",extraArgs + "id:" + id);
			_sidebar.getUserOperations().showPreview(docItem);
			return id.ToString();
		}

		/// <summary>
		/// Waits until a responce arrives, the preview is closed, or too much time has passed.
		/// </summary>
		/// <param name="previewId">
		///            the id used in showPreview. </param>
		/// <param name="expected">
		///            an expected test inside the responce. </param>
		/// <param name="timeOutSeconds">
		///            time to wait for response </param>
		/// <returns> the responce, or null (if no responce from the preview). </returns>
		public virtual string waitPreviewResponse(string previewId, string expected, double timeOutSeconds)
		{
			string[] response = new string[1];
			// The timeout is converted from seconds to milliseconds and truncated. For example,
			// 2.5 becomes 2500 and 0.0004 becomes 0.
			IPollFinish.Helpers.timedWaitForFinish(new AnonymousIPollFinish(this, response, previewId, expected), (long)(timeOutSeconds * 1000));
			// This holds whatever the last poll read. On timeout, that can be a response that
			// lacks the expected text, or an empty string.
			return response[0];
		}
		
		/// <summary>
		/// Deletes a preview responce from the registry.
		/// </summary>
		/// <param name="previewId"> </param>
		public virtual void deletePreviewResponse(string previewId)
		{
			// A null id is ignored, and removal failures are swallowed, so this cleanup never
			// throws.
			if (previewId!=null)
			{
				try
				{
					RegistryPreferences.getInstance().remove("previewResponse" + previewId);
				}
				catch (Exception)
				{}
			}
		}

		/// <summary>
		/// Close preview should be separated from other operations and runs in different time
		/// </summary>
		public virtual void closePreview()
		{
			PreviewWindowHandler.syncClose();
		}

		/// <summary>
		/// This method do the document selection to be consum by other test action, similar to right click and execut cut button form the context menu.
		/// The document is up to the point of execution. </summary>
		/// <param name="items"> - items to Select. </param>
		/// <exception cref="Exception"> </exception>
		public virtual void select(params ViewItem[] items)
		{
			syncExec(new AnonymousRunnable3(this, items));
		}

		/// <summary>
		/// This method return the selected document (file) in the Sidebar active window, similar to the selection the sidebar user perform on his PC </summary>
		/// <returns> The selected document/item </returns>
		public virtual ViewItem[] SelectedItems
		{
			get
			{
				ViewItem[][] retVal = new ViewItem[1][];
				syncExec(new AnonymousRunnable2(this, retVal));
    
				return retVal[0];
			}
		}

		public virtual ViewItem[] getRefreshedItems(params ViewItem[] items)
		{
			// All items are refreshed through the first item's library, and new view items are
			// built from that first item. The array must not be empty.
			return items[0].createViewItems(items[0].getLibrary().getRefreshedContentNodes(ViewItem.toContentNodes(items)));
		}

		/// <summary>
		/// This method finds a ViewItem in the item's view. if item not found - returning null </summary>
		/// <returns> The selected ViewItem or null </returns>
		public virtual ViewItem getViewItemByName(string itemName)
		{
			return _sidebar.getNavigationContent().getViewItems().getViewItemByName(itemName);
		}

		/// <summary>
		/// This method fetches all ViewItems in the current view's view. </summary>
		public virtual ViewItem[] ViewItems
		{
			get
			{
				return _sidebar.getNavigationContent().getViewItems().getItems();
			}
		}

		/// <summary>
		/// This method search a terms in the current document library, or in the current site if no document library is open. </summary>
		/// <exception cref="Exception"> </exception>
		public virtual void documentSearch(string term, bool allowEnterprize)
		{
			SearchNavigateOperation op;
			if (_sidebar.getCurrentDocumentLibrary() != null)
			{
				op = new SearchNavigateOperation(_sidebar, _sidebar.getCurrentDocumentLibrary(), term, "");
			}
			else
			{
				// With no open library, the search is scoped to the current site, so
				// CurrentLocation must not be null. allowEnterprize is used only on this path.
				op = new SearchNavigateOperation(_sidebar, _sidebar.getCurrentLocation().getSite(), term, null, allowEnterprize);
			}
			executeOperationSync(op);
		}

		/// <summary>
		/// Allow plugin to provides thier UploadFileData.
		/// </summary>
		/// <param name="localFilePath"> the file path to upload. </param>
		/// <param name="originalItem"> the original upload item data. </param>
		/// <returns> the plugin's file data to upload. </returns>
		public virtual Obvaro.SDK.IUploadFileData CreateUploadFileData(string localFilePath, Obvaro.SDK.IUploadItemData originalItem)
		{
			string dragFolderName = "";
			if (originalItem is UploadFileData)
			{
				try
				{
					// The drag folder name stays empty when the original item is not an
					// UploadFileData, or when its file provider fails.
					dragFolderName = ((UploadFileData)originalItem).getFileProvider(null).getDragFolderName();
				}
				catch (FileProviderFailedException)
				{
				}
			}
			var fp = DnDFileProvider.createFromFile(localFilePath, originalItem.DestinationName, dragFolderName, true);
			java.util.List data = UploadFileData.createUploadFileData(fp, originalItem.OverwriteAction, _sidebar.getCurrentLocation(), originalItem.UploadMethod);
			// Only the first created entry is returned, and it carries the original item's
			// destination folder. The method returns null when nothing was created or the first
			// entry is not an IUploadFileData.
			if (data!=null && data.size()>0 && data.get(0) is Obvaro.SDK.IUploadFileData)
			{
				UploadFilesAdapter.setDestinationFolder((Obvaro.SDK.IUploadItemData)data.get(0), UploadFilesAdapter.getDestinationFolder(originalItem));
				return (Obvaro.SDK.IUploadFileData)data.get(0);
			}
			return null;
		}

		/// <summary>
		/// Runs a unified sharing operation. </summary>
		/// <param name="items"> to share </param>
		public virtual void share(params ViewItem[] items)
		{
			ShareOperation op = new ShareOperation("Share", _sidebar, items, true);
			executeOperationSync(op);
		}

		public virtual void setSocialServer(string serverUrl)
		{
			PropertyBag propBag = new PropertyBag();
			propBag.setProperty("PARAM_RUN_EVENT_DIRECTLY","true");
			ExtensionsHelper.getConfigurationProvider().setSocialServer(serverUrl, false, propBag);
		}
		/// <summary>
		/// Adds a new favorite (item/location) to the favorites list.
		/// </summary>
		/// <param name="favorite"> - the favorite to add </param>
		/// <param name="dialogMode"> - shows this dialog the relevant dialog type for user </param>
		/// <param name="silent"> - doesn't show new favorite dialog when running this method if use true </param>
		/// <returns> the added favorite </returns>
		public virtual IFavorite addFavorite(IFavorite favorite, AddToFavoritesDialog.FavoriteDialogMode dialogMode, bool silent)
		{
			if (silent)
			{
				// Silent mode adds the favorite directly, with no dialog and without switching to
				// the UI thread.
				return ExtensionsHelper.getConfigurationProvider().getFavoriteList().addNewFavorite(favorite);
			}
			else
			{
				// The dialog path runs on the UI thread, and the method returns whatever the
				// sidebar's addFavorite returns.
				return (IFavorite)syncExec(new AnonymousAddFavorite(this, favorite, dialogMode));
			}
		}

		public virtual void deleteFavorite(params IFavorite[] favorites)
		{
			var list = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
			foreach (var f in favorites)
			{
				list.removeFavorite(f);
			}
		}

		/// <summary>
		/// This method use to retrieve a specific ContentType from the current location's ContentType's list </summary>
		/// <param name="name"> String input is the matching type from location </param>
		/// <returns> null if the name is not match to any of the content types in current location </returns>
		public virtual ContentType getCurrentLocationContentTypeByName(string name)
		{
			if (_sidebar.getCurrentDocumentLibrary() == null || _sidebar.getCurrentDocumentLibrary().getContentTypes() == null)
			{
				return null;
			}

			ContentType[] cTypes = _sidebar.getCurrentDocumentLibrary().getContentTypes();
			foreach (ContentType type in cTypes)
			{
				// The comparison is ordinal and case-insensitive, and the first match wins.
				if (string.Equals(type.getName(), name, StringComparison.OrdinalIgnoreCase))
				{
					return type;
				}
			}

			return null;
		}

		private class AnonymousRunnable : SRunnable
		{
			private readonly SidebarAPI outerInstance;

			private Runnable task;

			public AnonymousRunnable(SidebarAPI outerInstance, Runnable task)
			{
				this.outerInstance = outerInstance;
				this.task = task;
			}

			/// <summary>
			/// Anything thrown here is recorded by the SRunnable so that syncExec can rethrow it on
			/// the caller's thread.
			/// </summary>
			public override void unsafeRun()
			{
				task.run();
			}
		}

		private class AnonymousContextMenuRunnable : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private java.util.Set setIds;

			public AnonymousContextMenuRunnable(SidebarAPI outerInstance, java.util.Set setIds)
			{
				this.outerInstance = outerInstance;
				this.setIds = setIds;
			}

			public virtual void run()
			{
				outerInstance.fillContextMenuImpl(setIds);
			}
		}

		private class AnonymousListener : Listener
		{
			private readonly SidebarAPI outerInstance;
			private Menu mainMenu;

			public AnonymousListener(SidebarAPI outerInstance, Menu mainMenu)
			{
				this.outerInstance = outerInstance;
				this.mainMenu = mainMenu;
			}

			public virtual void handleEvent(Event @event)
			{
				mainMenu.setVisible(true);
			}
		}

		private class AnonymousListener2 : Listener
		{
			private readonly SidebarAPI outerInstance;
			private Menu mainMenu;

			public AnonymousListener2(SidebarAPI outerInstance, Menu mainMenu)
			{
				this.outerInstance = outerInstance;
				this.mainMenu = mainMenu;
			}

			public virtual void handleEvent(Event @event)
			{
				mainMenu.setVisible(false);
			}
		}

		private class AnonymousIPollFinish : IPollFinish
		{
			private readonly SidebarAPI outerInstance;

			private string[] response;
			private string previewId;
			private string expected;

			public AnonymousIPollFinish(SidebarAPI outerInstance, string[] response, string previewId, string expected)
			{
				this.outerInstance = outerInstance;
				this.response = response;
				this.previewId = previewId;
				this.expected = expected;
			}


			public virtual bool operationChainFinished()
			{
				// The registry value is read again on every poll, and an empty default is used
				// when the key is missing.
				response[0] = RegistryPreferences.getInstance().get("previewResponse" + previewId, "");
				if (JTextUtil.notEmpty(response[0]))
				{
					// With no expected text, any non-empty response ends the wait. Otherwise the
					// response must contain the expected text, using a case-sensitive comparison.
					if (JTextUtil.IsNullOrEmpty(expected) || response[0].Contains(expected))
					{
						return true;
					}
				}
				return false;
			}
		}

		private class AnonymousRunnable2 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[][] retVal;

			public AnonymousRunnable2(SidebarAPI outerInstance, ViewItem[][] retVal)
			{
				this.outerInstance = outerInstance;
				this.retVal = retVal;
			}

			public virtual void run()
			{
				// Selection is read on the UI thread, and the array is filled for the caller.
				retVal[0] = outerInstance._sidebar.getSharepointExplorer().getSelectedItems();
			}
		}

		private class AnonymousRunnable3 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable3(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				// Selection is changed on the UI thread.
				outerInstance._sidebar.getSharepointExplorer().select(items, false);
			}
		}

		private class AnonymousSecondJob : SecondJob
		{
			private Runnable runner;

			public AnonymousSecondJob(bool fork, Runnable runner) : base(fork)
			{
				this.runner = runner;
			}

			protected internal override void run()
			{
				runner.run();
			}
		}

		private class AnonymousAddFavorite : RunnableWithResult
		{
			private readonly SidebarAPI outerInstance;

			private IFavorite favorite;
			private AddToFavoritesDialog.FavoriteDialogMode dialogMode;

			public AnonymousAddFavorite(SidebarAPI outerInstance, IFavorite favorite, AddToFavoritesDialog.FavoriteDialogMode dialogMode)
			{
				this.outerInstance = outerInstance;
				this.favorite = favorite;
				this.dialogMode = dialogMode;
			}

			public virtual object run()
			{
				return outerInstance._sidebar.addFavorite(favorite, dialogMode);
			}
		}

		private class AnonymousRunnable4 : SRunnable
		{
			private readonly SidebarAPI outerInstance;

			private object[] retVal;
			private RunnableWithResult task;

			public AnonymousRunnable4(SidebarAPI outerInstance, object[] retVal, RunnableWithResult task)
			{
				this.outerInstance = outerInstance;
				this.retVal = retVal;
				this.task = task;
			}

			/// <summary>
			/// The result is stored in the caller's one-element array. Exceptions surface through
			/// checkException in syncExec.
			/// </summary>
			public override void unsafeRun()
			{
				retVal[0] = task.run();
			}
		}

		private class AnonymousUITaskRunnable : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private Obvaro.SDK.IUITask iuit;

			public AnonymousUITaskRunnable(SidebarAPI outerInstance, Obvaro.SDK.IUITask iuit)
			{
				this.outerInstance = outerInstance;
				this.iuit = iuit;
			}

			public virtual void run()
			{
				iuit.run();
			}
		}

		private class AnonymousRunnable5 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable5(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				// Whether files or links are copied follows the DragFilesInsteadOfLinks setting at
				// the moment of the call.
				outerInstance._sidebar.copy(items, DNDConfiguration.DragFilesInsteadOfLinks.isTrue());
			}
		}

		private class AnonymousRunnable6 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable6(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				outerInstance._sidebar.copyAsLink(items);
			}
		}

		private class AnonymousRunnable7 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable7(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				outerInstance._sidebar.copyAddress(items);
			}
		}

		private class AnonymousRunnable8 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable8(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				outerInstance._sidebar.copyAsLinkWithDocumentID(items);
			}
		}

		private class AnonymousRunnable9 : Runnable
		{
			private readonly SidebarAPI outerInstance;

			private ViewItem[] items;

			public AnonymousRunnable9(SidebarAPI outerInstance, ViewItem[] items)
			{
				this.outerInstance = outerInstance;
				this.items = items;
			}

			public virtual void run()
			{
				outerInstance._sidebar.cut(items);
			}
		}

		private class AnonymousRunnableWithResult : RunnableWithResult
		{
			private readonly SidebarAPI outerInstance;

			public AnonymousRunnableWithResult(SidebarAPI outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual object run()
			{
				// Runs on the UI thread, and its result may be null.
				return outerInstance._sidebar.getPasteOperation(outerInstance._sidebar.getCurrentLocation(), false);
			}
		}
	}

}
