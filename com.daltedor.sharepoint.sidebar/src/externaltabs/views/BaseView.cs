/*
 * Defines the abstract base for sidebar views that share one results area. Its constructor builds
 * the results container, lets the subclass fill it, adds a pager when the subclass supports
 * paging, and installs a single filter-as-you-type search scope. Typed text goes from
 * TextFilterScope through onFilterModified to a FilterRefreshHelper, which calls FilterTarget
 * after a delay and so reaches onFilterApplied. Status, pager and history updates are wrapped in
 * small Runnable classes and run through JUIUtil.syncExec. registerAdapterFactories must run
 * before navigation, tab and search features work; until then those adapters stay null and the
 * code checks for that.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.ui.widgets;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;
using java.lang;
using java.util;
using List = java.util.List;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	public abstract class BaseView : EventDispatcher, IView
	{
		private const string MESSAGE_FONT_NAME = "message_font";

		private readonly IConfigurationProvider _configProvider;

		private readonly FilterRefreshHelper _filterHelper;

		private Composite _statusPanel;

		private string _currentFilter;

		private SearchScope[] _scopes;

		protected internal StyledLabel _statusLabel;

		protected internal object _servicesKey;

		protected internal INavigationAdapter _navAdapter;

		protected internal ITabHostAdapter _tabHostsAdapter;

		protected internal ISearchServiceAdapter _searchAdapter;

		private int _curScopeIndex;

		protected internal bool _isBusy;

		protected internal IHistoryItem _historyParent;

		protected internal bool _connectOnActivate;

		protected internal PagingControl _pagingControl;

		/// <summary>
		/// Runs once per process. It registers a copy of the application font at height 10 under
		/// MESSAGE_FONT_NAME so that setStatusFont can fetch it by name from the shared font
		/// registry.
		/// </summary>
		static BaseView()
		{
			FontData[] array = JUIUtil.getFont().getFontData();
			foreach (FontData fontData in array)
			{
				fontData.setHeight(10);
			}
			JUIUtil.getFontRegistry().put(MESSAGE_FONT_NAME, array);
			BaseView.EmptyActions = new ActionContributionItem[0];
		}

		public BaseView(ImageManager imageManager, BaseToolBar toolBar, Composite parent, com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType controlType)
		{
			// Each instance gets a fresh object here, which can serve as a per-view identity key.
			this._viewInstanceKey = new object();
			this._curScopeIndex = 0;
			_imageManager = imageManager;
			_toolBar = toolBar;
			this._configProvider = ExtensionsHelper.getConfigurationProvider();
			// FilterTarget gives the helper a way back into this view: it applies _currentFilter
			// when the delay expires and skips the apply while the view is inactive.
			this._filterHelper = new FilterRefreshHelper(new BaseView.FilterTarget(this));
			this._resultsContainer = new TightContainer(parent, SWT.NONE);
			this._resultsContainer.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this._resultsContainer.setBackground(JUIUtil.getAppBackground());
			// In SWT, background mode 2 is INHERIT_FORCE, so child controls take the container's
			// background.
			this._resultsContainer.setBackgroundMode(2);
			this._currentFilter = "";
			this.controlType = controlType;
			this._historyParent = this._toolBar.getViewsTab().getHistroyParent();
			// These calls are virtual and run before any subclass constructor body. Overrides of
			// initConnectOnActivate, createResultsControl and supportPaging must not depend on
			// fields that the subclass constructor sets.
			this.initConnectOnActivate();
			this.createResultsControl();
			if (supportPaging())
			{
				// The pager is created after createResultsControl, so it lies below the results in
				// the container's grid.
				this.createPagingControl();
			}
			this._scopes = new SearchScope[]
			{
				new TextFilterScope(this)
			};
		}

		/// <summary>
		/// Hook that subclasses override to run the filter. It receives the trimmed text, which is
		/// an empty string when the filter is cleared.
		/// </summary>
		protected internal virtual void onFilterApplied(string currentFilter)
		{
		}

		/// <summary>
		/// A view is active only when adapters are registered and the selected tab is a views tab
		/// that currently shows this exact instance.
		/// </summary>
		public bool isActive()
		{
			if (this._tabHostsAdapter == null)
			{
				return false;
			}
			object selectedTab = this._tabHostsAdapter.getSelectedTab();
			return selectedTab is IViewsTab && ((IViewsTab)selectedTab).isViewDisplayed(this);
		}

		protected internal virtual void initConnectOnActivate()
		{
			this._connectOnActivate = true;
		}

		protected internal virtual bool supportPaging()
		{
			return false;
		}

		private void createPagingControl()
		{
			this._pagingControl = new PagingControl(this._resultsContainer, SWT.NONE);
			this._pagingControl.setBackground(Constants.getTabBackground());
			this._pagingControl.addPaintListener(new BaseView.PagerBorderPainter(this));
			GridData gridData = new GridData(SWT.FILL, SWT.BOTTOM, true, false);
			this._pagingControl.setLayoutData(gridData);
			this._pagingControl.addSelectionListener(new BaseView.ShowMoreListener(this));
		}

		protected internal virtual string getCurrentFilter()
		{
			return this._currentFilter;
		}

		/// <summary>
		/// The pager's filtered flag is set from the untrimmed text. Nothing else happens unless
		/// the trimmed text differs from the stored filter. Scheduled changes are debounced by 700
		/// ms through the helper. An unscheduled change is applied at once only when the new text
		/// is empty. For example, typing "  ab " stores "ab" and schedules the apply, while an
		/// unscheduled change to "x" stores it but applies nothing.
		/// </summary>
		protected internal virtual void onFilterModified(string newText, bool schedule)
		{
			if (this._pagingControl != null)
			{
				this._pagingControl.setFiltered(JTextUtil.notEmpty(newText));
			}
			newText = JTextUtil.trim(newText, " ");
			if (!this.isDisposed() && JTextUtil.notEquals(this._currentFilter, newText))
			{
				this._currentFilter = newText;
				if (schedule)
				{
					this._filterHelper.schedule((long)700);
				}
				else if (JTextUtil.IsNullOrEmpty(newText))
				{
					this.onFilterApplied(newText);
				}
			}
		}

		/// <summary>
		/// Temporary sources get a single close action. Every other case shares the static empty
		/// array, so callers must not write into it.
		/// </summary>
		protected internal virtual IContributionItem[] getActions()
		{
			ViewsTab viewsTab = (ViewsTab)this._toolBar.getViewsTab();
			if (viewsTab.isTemporarySource())
			{
				return new IContributionItem[]
				{
					viewsTab.getCloseAction()
				};
			}
			return com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView.EmptyActions;
		}

		public virtual SearchScope[] getSearchScopes()
		{
			return this._scopes;
		}

		/// <summary>
		/// The history entry is skipped while the navigation adapter is replaying history, so going
		/// back or forward does not add entries. On success, the item is also stored in the
		/// navigation model under the toolbar's view-state key.
		/// </summary>
		protected internal virtual void recordHistoryItem()
		{
			IViewHistoryItem viewHistoryItem = this.createHistoryItem(false);
			if (viewHistoryItem != null && this._navAdapter != null && !this._navAdapter.isNavgiatingHistory())
			{
				this._navAdapter.getNavigationHistory().add(viewHistoryItem);
				this._navAdapter.getModel().setData(this._toolBar.getViewStateKey(), viewHistoryItem);
			}
		}

		protected internal virtual void updateActions()
		{
			IContributionItem[] actions = this.getActions();
			this._toolBar.setActions(actions);
			this._toolBar.getViewsTab().updateBreadcrumbs(this);
		}

		public virtual int getCurrentScopeIndex()
		{
			return this._curScopeIndex;
		}

		/// <summary>
		/// forceModify only skips this equality check. onFilterModified still compares the trimmed
		/// text with the stored filter, so a forced call with unchanged text only refreshes the
		/// pager's filtered flag.
		/// </summary>
		protected internal virtual void syncFilterWithText(string text, bool forceModify)
		{
			if (!java.lang.String.instancehelper_equals(text, this.getCurrentFilter()) || forceModify)
			{
				this.onFilterModified(text, false);
			}
		}

		/// <summary>
		/// Scopes are matched by reference, not by equality. A null or foreign scope yields -1.
		/// </summary>
		public virtual int calcScopeIndex(SearchScope scope)
		{
			SearchScope[] searchScopes = this.getSearchScopes();
			for (int i = 0; i < searchScopes.Length; i++)
			{
				if (searchScopes[i] == scope)
				{
					return i;
				}
			}
			return -1;
		}

		protected internal virtual void setStatusFont()
		{
			((StyledText)this._statusLabel).setFont(JUIUtil.getFontRegistry().get(MESSAGE_FONT_NAME));
		}

		protected internal virtual string getEmptyMessage()
		{
			return "";
		}

		/// <summary>
		/// The label update runs through syncExec, so it can be called from a background thread.
		/// The runnable skips the work if the label was never created or is already disposed.
		/// </summary>
		protected internal virtual void setStatusMessage(string message)
		{
			JUIUtil.syncExec(new BaseView.StatusMessageUpdater(this, message));
		}

		protected internal virtual void setStatusMessageVisible(bool visible)
		{
			JUIUtil.syncExec(new BaseView.StatusVisibilityUpdater(this, visible));
		}

		/// <summary>
		/// Brings the pager in line with the current supportPaging answer, which may change after
		/// the social server is resolved. The pager is created if it is needed and missing, and
		/// disposed if it is present but no longer supported.
		/// </summary>
		private void ensurePagerControl()
		{
			if (JUIUtil.isDisposedOrNull(this._resultsContainer))
			{
				return;
			}
			if (this._pagingControl == null && supportPaging())
			{
				this.createPagingControl();
			}
			else if (this._pagingControl != null && !supportPaging())
			{
				JUIUtil.safeDispose(this._pagingControl);
				this._pagingControl = null;
			}
		}

		/// <summary>
		/// The image prefix is the runtime class's simple name in upper case. For example, a
		/// subclass named PeopleView looks up fields such as PEOPLEVIEW_ACTIVE and
		/// PEOPLEVIEW_HOVER_MENU in the image manager.
		/// </summary>
		protected internal virtual string getImagePrefix()
		{
			return JTextUtil.toUpper(java.lang.Object.instancehelper_getClass(this).getSimpleName());
		}

		public virtual bool isSelectable()
		{
			return true;
		}

		protected internal virtual string getTooltipOverride()
		{
			return null;
		}

		protected internal virtual string getWatermarkOverride()
		{
			return null;
		}

		/// <summary>
		/// A user refresh asks for a site lookup, while other calls use a soft cache refresh. When
		/// no social server is configured, or the server is connected, the resolved notification is
		/// posted to the UI thread only if _connectOnActivate is still set. The flag is then
		/// cleared, so later calls do not notify again until onSocialServerResolved(true) sets it
		/// again.
		/// </summary>
		protected internal virtual void connectToSocialServer(bool userRefresh)
		{
			UserProfileHelper.initSocialSites(!userRefresh ? UserProfileHelper.CacheRefreshLevel.SOFT : UserProfileHelper.CacheRefreshLevel.SITE_LOOKUP);
			if (UserProfileHelper.getSocialServerConfiguration() == null || UserProfileHelper.isSocialServerConnected())
			{
				if (this._connectOnActivate)
				{
					JUIUtil.syncExec(new BaseView.SocialServerResolvedNotifier(this));
				}
				this._connectOnActivate = false;
			}
		}

		protected internal virtual void onPageLoading()
		{
			JUIUtil.syncExec(new BaseView.PageLoadingUpdater(this));
		}

		protected internal virtual void onPageLoaded()
		{
			JUIUtil.syncExec(new BaseView.PageLoadedUpdater(this));
		}

		protected internal virtual void setShowMoreVisibie(bool visible)
		{
			JUIUtil.syncExec(new BaseView.ShowMoreUpdater(this, visible));
		}

		protected internal virtual void updatePagerIfNeed(int count)
		{
			JUIUtil.syncExec(new BaseView.PageInfoUpdater(this, count));
		}

		protected internal virtual bool showNextPage()
		{
			return false;
		}

		protected internal virtual bool hasNextPage()
		{
			return false;
		}

		protected internal virtual bool onFilterScopeActivated()
		{
			return true;
		}

		protected internal virtual bool isExplorer()
		{
			return this._tabHostsAdapter != null && this._tabHostsAdapter.isExplorer();
		}

		/// <summary>
		/// Keys are prefixed with the view id so that views do not overwrite each other. For
		/// example, id "people" and key "Sort" give the property "peopleSort".
		/// </summary>
		protected internal virtual void saveData(string key, string value)
		{
			this._configProvider.setProperty(new StringBuilder().append(this.getId()).append(key).toString(), value);
		}

		protected internal virtual string getData(string key, string defaultValue)
		{
			return JTextUtil.valOrDefault(this._configProvider.getProperty(new StringBuilder().append(this.getId()).append(key).toString()), defaultValue);
		}

		public virtual BaseToolBar getViewsToolBar()
		{
			return this._toolBar;
		}

		/// <summary>The tab the view is shown in.</summary>
		public virtual IViewsTab getViewsTab()
		{
			return this._toolBar.getViewsTab();
		}

		/// <summary>
		/// Default list of profile property names that subclasses can use when matching filter
		/// text.
		/// </summary>
		protected internal virtual string[] getFilteredProperties()
		{
			return new string[]
			{
				"Department",
				"DisplayName",
				"email",
				"JobTitle",
				"WorkPhone"
			};
		}

		public virtual bool hasActions()
		{
			return JColl.hasElements(this.getActions());
		}

		protected internal virtual void setSearchScopes(params SearchScope[] scopes)
		{
			this._scopes = scopes;
		}

		/// <summary>
		/// When the view is active, i is used directly as an index into getSearchScopes() with no
		/// range check. It must therefore be a valid index.
		/// </summary>
		public virtual void setCurrentScopeIndex(int i)
		{
			this._curScopeIndex = i;
			if (this.isActive())
			{
				this._searchAdapter.selectScope(this.getSearchScopes()[i]);
			}
		}

		/// <summary>
		/// All three adapters are looked up in the service registry under the same key. Any that
		/// are missing stay null, and callers check for null before using them.
		/// </summary>
		public virtual void registerAdapterFactories(object key)
		{
			this._servicesKey = key;
			this._navAdapter = (INavigationAdapter)IServiceRegistry.instance.getService(key, ClassLiteral<INavigationAdapter>.Value);
			this._tabHostsAdapter = (ITabHostAdapter)IServiceRegistry.instance.getService(key, ClassLiteral<ITabHostAdapter>.Value);
			this._searchAdapter = (ISearchServiceAdapter)IServiceRegistry.instance.getService(key, ClassLiteral<ISearchServiceAdapter>.Value);
		}

		public virtual string getUpdatesTooltip()
		{
			return this.getName();
		}

		protected internal virtual void restoreHistoryItem(IViewHistoryItem historyItem)
		{
			if (this._tabHostsAdapter != null)
			{
				this._toolBar.setSelectedView(this._toolBar.getViewById(historyItem.getViewId()));
			}
		}

		/// <summary>
		/// The restore runs inside a single-redraw block on the results container, so clearing the
		/// filter and switching views repaint only once.
		/// </summary>
		public virtual void gotoHistory(IViewHistoryItem historyItem)
		{
			JUIUtil.singleRedraw(this._resultsContainer, new BaseView.HistoryRedraw(this, historyItem));
		}

		/// <summary>
		/// History is recorded before the toolbar actions are updated, and both happen before the
		/// search scopes are sent to the search box. If the stored filter no longer matches the
		/// search box text while the text-filter scope is selected, the filter is forced back to
		/// empty.
		/// </summary>
		public virtual void onActivate()
		{
			this.recordHistoryItem();
			this.updateActions();
			if (this._searchAdapter != null)
			{
				this._searchAdapter.setSearchScopes(this.getSearchScopes(), this.getCurrentScopeIndex());
				this._searchAdapter.setSearchMode(true);
				if (java.lang.String.instancehelper_compareTo(this._currentFilter, this._searchAdapter.getQueryText()) != 0)
				{
					SearchScope currentScope = this._searchAdapter.getCurrentScope();
					if (currentScope != null && currentScope.getScopeType() == SearchScope.Type.TEXT_FILTER)
					{
						this.syncFilterWithText("", true);
					}
				}
			}
		}

		/// <summary>
		/// The scope selected in the search box is saved so that onActivate can restore it later.
		/// Any scope that does not belong to this view falls back to index 0.
		/// </summary>
		public virtual void onDeactivate(bool fromTab)
		{
			this._curScopeIndex = -1;
			if (this._searchAdapter != null)
			{
				this._curScopeIndex = this.calcScopeIndex(this._searchAdapter.getCurrentScope());
			}
			if (this._curScopeIndex == -1)
			{
				this._curScopeIndex = 0;
			}
		}

		public virtual Control getControl()
		{
			return this._resultsContainer;
		}

		/// <summary>
		/// The status panel starts hidden and excluded from the layout. It only takes space once
		/// setStatusMessageVisible(true) is called.
		/// </summary>
		protected internal virtual void createStatusControl(Composite parent)
		{
			this._statusPanel = new TightContainer(parent, SWT.NONE, 1, 10, 10);
			GridData gridData = new GridData(SWT.FILL, SWT.TOP, true, true);
			this._statusPanel.setLayoutData(gridData);
			JUIUtil.setVisibleAndExclude(this._statusPanel, false);
			this._statusLabel = new StyledLabel(this._statusPanel, SWT.WRAP);
			this._statusLabel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			this.setStatusFont();
		}

		protected internal virtual void showEmptyMessage()
		{
			this.setStatusMessage(this.getEmptyMessage());
			this.setStatusMessageVisible(true);
		}

		/// <summary>
		/// Error texts are joined one per line. An error is skipped when the text built so far
		/// already contains it as a substring. For example, ["Timeout", "Timeout", "Denied"] gives
		/// "Timeout" and "Denied" on separate lines. Without a list, the subclass turns the
		/// exception into the message.
		/// </summary>
		protected internal virtual void showErrorMessage(List errors, System.Exception cause)
		{
			if (errors != null && errors.size() > 0)
			{
				string message = "";
				Iterator iterator = errors.iterator();
				while (iterator.hasNext())
				{
					string error = (string)iterator.next();
					if (!message.Contains(error))
					{
						message = new StringBuilder().append(message).append(error).append(JTextUtil.NewLine).toString();
					}
				}
				this.setStatusMessage(message);
			}
			else
			{
				this.setStatusMessage(this.getErrorMessage(cause));
			}
			this.setStatusMessageVisible(true);
		}

		/// <summary>
		/// The pager is brought in line first, because paging support may depend on the social
		/// server. Toolbar actions are refreshed only for the visible view. A changed server
		/// re-enables the connect-on-activate notification.
		/// </summary>
		public virtual void onSocialServerResolved(bool changed)
		{
			this.ensurePagerControl();
			if (this.isActive())
			{
				this.updateActions();
			}
			if (changed)
			{
				this.initConnectOnActivate();
			}
		}

		/// <summary>
		/// Status and results controls are disposed before the adapters are dropped. The helper is
		/// disposed before the base class finishes its own disposal.
		/// </summary>
		protected internal override void disposeInternal()
		{
			JUIUtil.safeDispose(this._statusLabel);
			JUIUtil.safeDispose(this._statusPanel);
			JUIUtil.safeDispose(this._resultsContainer);
			JUIUtil.safeDispose(this._pagingControl);
			this._pagingControl = null;
			this._navAdapter = null;
			this._tabHostsAdapter = null;
			this._searchAdapter = null;
			this._filterHelper.dispose();
			base.disposeInternal();
		}

		public virtual bool hasUpdates()
		{
			return false;
		}

		public virtual Image getActiveImage()
		{
			return this._imageManager.getImageByKey(this._imageManager.getFieldByName(new StringBuilder().append(this.getImagePrefix()).append("_ACTIVE").toString()));
		}

		public virtual Image getActiveMenuIcon()
		{
			return this._imageManager.getImageByKey(this._imageManager.getFieldByName(new StringBuilder().append(this.getImagePrefix()).append("_ACTIVE_MENU").toString()));
		}

		public virtual Image getHoverImage()
		{
			return this._imageManager.getImageByKey(this._imageManager.getFieldByName(new StringBuilder().append(this.getImagePrefix()).append("_HOVER").toString()));
		}

		public virtual Image getHoverMenuIcon()
		{
			return this._imageManager.getImageByKey(this._imageManager.getFieldByName(new StringBuilder().append(this.getImagePrefix()).append("_HOVER_MENU").toString()));
		}

		public virtual Image getInactiveImage()
		{
			return this._imageManager.getImageByKey(this._imageManager.getFieldByName(new StringBuilder().append(this.getImagePrefix()).append("_INACTIVE").toString()));
		}

		public virtual bool shouldBeSaved()
		{
			return this.isSelectable();
		}

		public virtual IHistoryItem getHistoryParent()
		{
			return this._historyParent;
		}

		public virtual IViewHistoryItem[] createSubHistoryItems()
		{
			return null;
		}

		public virtual void removeListener(IViewListener ivl)
		{
			base.removeListener((IEventListener)ivl);
		}

		public virtual void addListener(IViewListener ivl)
		{
			base.addListener((IEventListener)ivl);
		}

		protected internal abstract void createResultsControl();

		public abstract string getId();

		public abstract string getName();

		public abstract IViewHistoryItem createHistoryItem(bool forList);

		protected internal abstract string getErrorMessage(System.Exception cause);

		protected internal abstract void setRepeaterRedraw(bool b);

		public abstract string getImageText();

		protected internal abstract string getFilterSearchScopeMenuEntry();

		public abstract void refresh(bool userRefresh);

		public abstract bool isBusy();

		void IView.dispose()
		{
			base.dispose();
		}

		bool IView.isDisposed()
		{
			return base.isDisposed();
		}

		public static ActionContributionItem[] EmptyActions { get; }

		protected internal ImageManager _imageManager { get; private set; }

		protected internal TightContainer _resultsContainer { get; private set; }

		protected internal BaseToolBar _toolBar { get; private set; }

		protected internal com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType controlType { get; private set; }

		protected internal object _viewInstanceKey { get; private set; }

		/// <summary>
		/// Draws a line in the tab border color along the top edge of the pager. The line is sized
		/// from the pager's bounds, widened by one pixel on the left and two on the right.
		/// </summary>
		internal class PagerBorderPainter : object, PaintListener
		{
			private readonly BaseView _owner;

			public virtual void paintControl(PaintEvent paintEvent)
			{
				Display.getCurrent();
				paintEvent.gc.setForeground(Constants.getTabBorderColor());
				Rectangle bounds = this._owner._pagingControl.getBounds();
				paintEvent.gc.drawLine(bounds.x - 1, 0, bounds.width + 2, 0);
			}

			internal PagerBorderPainter(BaseView owner)
			{
				this._owner = owner;
			}
		}

		internal class ShowMoreListener : SelectionAdapter
		{
			private readonly BaseView _owner;

			/// <summary>
			/// The pager shows its running state only when the subclass reports that it started
			/// loading another page.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				if (this._owner.showNextPage())
				{
					this._owner._pagingControl.setRunning(true);
				}
			}

			internal ShowMoreListener(BaseView owner)
			{
				this._owner = owner;
			}
		}

		internal class FilterTarget : object, FilterRefreshHelper.IFilterTarget
		{
			private readonly BaseView _owner;

			public virtual void onFilterApplied()
			{
				this._owner.onFilterApplied(this._owner._currentFilter);
			}

			/// <summary>
			/// Returning true tells the helper to drop the pending filter, which happens when the
			/// view is no longer shown.
			/// </summary>
			public virtual bool abort()
			{
				return !this._owner.isActive();
			}

			internal FilterTarget(BaseView owner)
			{
				this._owner = owner;
			}
		}

		internal class StatusMessageUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			private readonly string _message;

			public virtual void run()
			{
				if (JUIUtil.notDisposed(this._owner._statusLabel))
				{
					this._owner._statusLabel.setText(this._message);
				}
			}

			internal StatusMessageUpdater(BaseView owner, string message)
			{
				this._owner = owner;
				this._message = message;
			}
		}

		internal class HistoryRedraw : object, IOnSingleRedraw
		{
			private readonly BaseView _owner;

			private readonly IViewHistoryItem _historyItem;

			/// <summary>
			/// The filter is cleared before the history item is restored, and the pager is then
			/// reset as if a page had just finished loading.
			/// </summary>
			public virtual void onSetRedraw(Control ctrl)
			{
				this._owner.onFilterModified("", false);
				this._owner.restoreHistoryItem(this._historyItem);
				this._owner.onPageLoaded();
			}

			internal HistoryRedraw(BaseView owner, IViewHistoryItem historyItem)
			{
				this._owner = owner;
				this._historyItem = historyItem;
			}
		}

		internal class PageLoadedUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			/// <summary>
			/// Stops the pager's running state, then shows or hides the show-more entry based on
			/// hasNextPage. It does nothing if the pager was removed or disposed.
			/// </summary>
			public virtual void run()
			{
				if (JUIUtil.isDisposedOrNull(this._owner._pagingControl))
				{
					return;
				}
				this._owner._pagingControl.setRunning(false);
				this._owner.setShowMoreVisibie(this._owner.hasNextPage());
			}

			internal PageLoadedUpdater(BaseView owner)
			{
				this._owner = owner;
			}
		}

		internal class ShowMoreUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			private readonly bool _visible;

			internal ShowMoreUpdater(BaseView owner, bool visible)
			{
				this._owner = owner;
				this._visible = visible;
			}

			public virtual void run()
			{
				if (JUIUtil.notDisposed(this._owner._pagingControl))
				{
					this._owner._pagingControl.showNextPage(this._visible);
				}
			}
		}

		/// <summary>
		/// This is the default and only search scope installed by the constructor. It forwards the
		/// menu entry, image and activation to the owning view and sends every text change into the
		/// debounced filter path.
		/// </summary>
		internal class TextFilterScope : FilterSearchScope
		{
			private readonly BaseView _owner;

			public override Image getImage()
			{
				return this._owner._toolBar.getViewsTab().getFilterAsYouTypeImage();
			}

			public override string getMenuEntry()
			{
				return this._owner.getFilterSearchScopeMenuEntry();
			}

			public sealed override string getTooltip()
			{
				// A null override falls back to the base scope's tooltip, and the watermark below
				// works the same way.
				return JTextUtil.valOrDefault(this._owner.getTooltipOverride(), base.getTooltip());
			}

			public override string getWatermark()
			{
				return JTextUtil.valOrDefault(this._owner.getWatermarkOverride(), base.getWatermark());
			}

			public override bool onActivated()
			{
				return this._owner.onFilterScopeActivated();
			}

			/// <summary>
			/// Clearing the search box moves keyboard focus back to the results container, unless
			/// that container is already disposed.
			/// </summary>
			public override void onClear()
			{
				if (!this._owner.getControl().isDisposed())
				{
					this._owner.getControl().setFocus();
				}
			}

			public override void onTextModify(string newText)
			{
				this._owner.onFilterModified(newText, true);
			}

			internal TextFilterScope(BaseView owner)
			{
				this._owner = owner;
			}
		}

		internal class StatusVisibilityUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			private readonly bool _visible;

			internal StatusVisibilityUpdater(BaseView owner, bool visible)
			{
				this._owner = owner;
				this._visible = visible;
			}

			/// <summary>
			/// The results container is laid out again only when setVisibleAndExclude reports true.
			/// </summary>
			public virtual void run()
			{
				if (this._owner._statusPanel.isDisposed())
				{
					return;
				}
				if (JUIUtil.setVisibleAndExclude(this._owner._statusPanel, this._visible))
				{
					this._owner._resultsContainer.layout(true, true);
				}
			}
		}

		internal class SocialServerResolvedNotifier : object, Runnable
		{
			private readonly BaseView _owner;

			internal SocialServerResolvedNotifier(BaseView owner)
			{
				this._owner = owner;
			}

			/// <summary>
			/// The view may have been disposed before this runs on the UI thread, so disposal is
			/// checked first. The notification passes false, which leaves _connectOnActivate
			/// unchanged.
			/// </summary>
			public virtual void run()
			{
				if (!this._owner.isDisposed())
				{
					this._owner.onSocialServerResolved(false);
				}
			}
		}

		internal class PageInfoUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			private readonly int _count;

			internal PageInfoUpdater(BaseView owner, int count)
			{
				this._owner = owner;
				this._count = count;
			}

			public virtual void run()
			{
				if (JUIUtil.notDisposed(this._owner._pagingControl))
				{
					this._owner._pagingControl.setPageInfo(this._count);
				}
			}
		}

		internal class PageLoadingUpdater : object, Runnable
		{
			private readonly BaseView _owner;

			internal PageLoadingUpdater(BaseView owner)
			{
				this._owner = owner;
			}

			public virtual void run()
			{
				if (JUIUtil.notDisposed(this._owner._pagingControl))
				{
					this._owner._pagingControl.setRunning(true);
				}
			}
		}

		/// <summary>
		/// Wraps one search scope of another view so that it can be offered from a different search
		/// box. Menu entry, tooltip, watermark and image all come from the wrapped scope, and the
		/// scope type is copied in the constructor.
		/// </summary>
		public class ViewForwarder : SearchScope.Adapter
		{
			private readonly IViewsTab _tab;

			private readonly IView _view;

			private readonly SearchScope _nextScope;

			private ViewForwarder(IViewsTab tab, IView view, SearchScope next)
				: base(next.getScopeType())
			{
				this._nextScope = next;
				this._view = view;
				this._tab = tab;
			}

			/// <summary>
			/// scopeIndex must be valid for the target view's scope array, or the array access
			/// throws.
			/// </summary>
			public ViewForwarder(IViewsTab tab, IView view, int scopeIndex)
				: this(tab, view, view.getSearchScopes()[scopeIndex])
			{
			}

			public override string getMenuEntry()
			{
				return this._nextScope.getMenuEntry();
			}

			public override string getTooltip()
			{
				return this._nextScope.getTooltip();
			}

			public override string getWatermark()
			{
				return this._nextScope.getWatermark();
			}

			public override Image getImage()
			{
				return this._nextScope.getImage();
			}

			/// <summary>
			/// Activating the scope switches to the target tab and view and selects the wrapped
			/// scope there by its index. Returning false reports that the activation was not
			/// handled here.
			/// </summary>
			public override bool onActivated()
			{
				this._tab.selectTab();
				this._tab.setSelectedView(this._view);
				this._view.setCurrentScopeIndex(JColl.indexOf(this._view.getSearchScopes(), this._nextScope));
				return false;
			}
		}
	}
}
