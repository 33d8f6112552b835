/*
 * Builds a sidebar strip that stacks two views in one slot: a breadcrumb row (crumbs, a search
 * button and a clear label) and a search panel, and shows one of them at a time. setMode is the
 * central switch: it records the mode, picks the top control, and resets the panel's query and
 * history when search is shown, while ParentBorderPainter reads the same mode to colour the
 * parent's border. Search settings come from a SearchPanel.Controller, either supplied by the
 * caller or a DefaultController that reads and writes this control's scope fields. Clicks on the
 * crumbs or the search button enter search through activateSearch, and losing focus from the panel
 * can switch back to the crumbs.
 */
namespace com.daltedor.sharepoint.sidebar.controls {
	using com.daltedor.common;
	using com.daltedor.common.collections;
	using com.daltedor.common.controls;
	using com.daltedor.contentlibrary;
	using com.daltedor.sharepoint.sidebar.adapters;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.model;
	using com.daltedor.sharepoint.sidebar.search;
	using com.daltedor.sharepoint.sidebar.search.editor;
	using com.daltedor.sharepoint.sidebar.social;
	using com.daltedor.sharepoint.sidebar.toolkit;
	using com.daltedor.sharepoint.view;
	using com.daltedor.utils;
	using ikvm.@internal;
	using java.util;
	using java.util.logging;
	using org.eclipse.swt;
	using org.eclipse.swt.events;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.layout;
	using org.eclipse.swt.widgets;

	public class NavigationSearchControl:StackLayoutContainer
	{
		private static readonly Logger LOG = Logger.getLogger(ClassLiteral<NavigationSearchControl>.Value.getName());
		/// <summary>
		/// Shared by every instance; DefaultController.onEnter sends each submitted query to this
		/// proxy, which is built from the SearchScopeEvents extension instances and given LOG.
		/// </summary>
		private static readonly SearchScopeEvents _searchScopePlugins = (SearchScopeEvents)ExtensionPointInstantiator.createProxyForInstancesOf(ClassLiteral<SearchScopeEvents>.Value, LOG);
		private TightContainer _breadcrumbsContainer;
		private SideBarBreadcrumbs _breadcrumbs;
		private ClickableLabel _breadcrumbsSearchClose;
		private ISearchServiceAdapter.Mode _mode;
		private bool _searchOnly;
		private SideBarViewPart _sidebar;
		private SearchPanel.Controller _controller;
		private SearchPanel _searchPanel;
		private SearchScope _searchScope;
		private SearchScope[] _scopes;
		private ClickableLabel _searchButton;

		public virtual SideBarBreadcrumbs getBreadcrumbs()
		{
			return _breadcrumbs;
		}

		public virtual void removeHomeCrumb()
		{
            _breadcrumbs.removeHomeAction();
        }

		public virtual void updateDocNavigationControl()
		{
			// Returns early while the crumbs or the widgets are missing or disposed, so the call
			// is harmless during construction or teardown.
			if (_breadcrumbs == null || JUIUtil.isDisposedOrNull(_sidebar) || JUIUtil.isDisposedOrNull(_breadcrumbsSearchClose))
			{
				return;
			}
			// The clear label is visible only while the navigation content reports a current
			// query.
			JUIUtil.setVisibleAndExclude(_breadcrumbsSearchClose, _sidebar.getNavigationContent().isQueryCurrent());
			// Puts the crumbs on top without touching _mode, so the border colour painted from
			// _mode does not change here.
			if (getTopControl() != _breadcrumbsContainer)
			{
				setTopControl(_breadcrumbsContainer);
			}
			layout(true);
		}

		public virtual void updateDocNavigationControl(object item)
		{
			if (_breadcrumbs == null)
			{
				return;
			}
			// A site becomes a single crumb with its friendly name and an empty path. Any other
			// unmatched type leaves the crumbs as they were, but they are still enabled and laid
			// out again.
			if (item is ISiteConfiguration)
			{
				ISiteConfiguration s = (ISiteConfiguration)item;
                _breadcrumbs.setSimpleCrumbsModel(s.getFriendlyName(), new string[0]);
			}
			else
			{
				// A favorite gets a name-only crumb, but only when a social server configuration
				// exists. An item that is both a favorite and a BaseViewItem takes this branch and
				// never reaches setVirtualModel.
				if (item is FavoriteViewItem)
				{
					FavoriteViewItem f = (FavoriteViewItem)item;
					ISiteConfiguration s2 = UserProfileHelper.getSocialServerConfiguration();
					if (s2 != null)
					{
                        _breadcrumbs.setSimpleCrumbsModel(f.getName(), new string[0]);
					}
				}
				else
				{
					if (item is BaseViewItem)
					{
						_breadcrumbs.setVirtualModel((BaseViewItem)item);
					}
				}
			}
            _breadcrumbs.setEnabled(true);
			layout(true);
		}

		public virtual void setSearchScopes(SearchScope[] scopes, int currentScope)
		{
			// The array is stored even when the index is invalid. For example, with 3 scopes and
			// currentScope 3, _searchScope becomes null and the panel keeps its previous scope
			// list.
			_scopes = scopes;
			if (scopes != null && currentScope >= 0 && currentScope < scopes.Length)
			{
				_searchScope = scopes[currentScope];
				_searchPanel.setScopesInput(_scopes);
				_searchPanel.onSearchScopeSelected(scopes[currentScope], false);
			}
			else
			{
				_searchScope = null;
			}
			if (JUIUtil.notDisposed(_searchButton))
			{
				// The search button is enabled only when there are scopes to search.
				_searchButton.setEnabled(JColl.hasElements(_scopes));
			}
		}

		public virtual SearchPanel.Controller getController()
		{
			return _controller;
		}

		public virtual void selectScope(SearchScope scope)
		{
			_searchPanel.selectScope(scope);
		}

		public virtual SearchScope getCurrentScope()
		{
			return _controller.getCurrentScope();
		}

		public virtual string getQueryText()
		{
			return _searchPanel.getQueryText();
		}

		public virtual void setQueryText(string txt)
		{
			_searchPanel.setQueryText(txt);
		}

		public virtual void setSearchMode(bool isSearch)
		{
			// When search is off or no scope is selected, the mode is General. setMode may still
			// turn that into SharePoint when breadcrumbs are hidden by branding.
			if (!isSearch || _controller.getCurrentScope() == null)
			{
				setMode(ISearchServiceAdapter.Mode.General);
				return;
			}
			SearchScope.Type scopeType = _controller.getCurrentScope().getScopeType();
			// Both Outlook scope types map to Outlook mode; every other scope type maps to
			// SharePoint.
			if (scopeType == SearchScope.Type.Outlook || scopeType == SearchScope.Type.OutlookFolder)
			{
				setMode(ISearchServiceAdapter.Mode.Outlook);
			}
			else
			{
				setMode(ISearchServiceAdapter.Mode.SharePoint);
			}
		}

		public virtual void focusOnSearch(bool disableAutoComplete)
		{
			// Does nothing unless the search panel is already showing, so it never switches views
			// by itself.
			if (getTopControl() == _searchPanel)
			{
				_searchPanel.selectText();
				_searchPanel.setFocus2Search(disableAutoComplete);
			}
		}

		public NavigationSearchControl(SideBarViewPart sidebar, Composite parent, int sytle) : this(sidebar, null, parent, false, sytle)
        {
		}

		public NavigationSearchControl(SideBarViewPart sidebar, SearchPanel.Controller searchControl, Composite parent, bool searchOnly, int sytle) : base(parent, sytle)
		{
            _sidebar = sidebar;
			_searchOnly = searchOnly;
			// The controller must exist before createSearchEditor, because the SearchPanel is
			// built with it.
			if (searchControl == null)
			{
				createController();
			}
			else
			{
				_controller = searchControl;
			}
			setBackground(JUIUtil.getCSSColor("tab-bar-background-color", null));
			// createSearchEditor puts the panel on top, so the crumbs are created afterwards and
			// then made the top control explicitly.
			createSearchEditor();
		    createBreadcrumbs();
            setTopControl(_breadcrumbsContainer);
            _breadcrumbsContainer.setBackground(JUIUtil.getCSSColor("tab-bar-background-color", null));
            // With DefaultController, no scope is set yet, so this stays General and shows the
            // crumbs.
            setMode(ISearchServiceAdapter.Mode.General);
			// The border is painted on the parent, not on this control, and its colour follows
			// _mode.
			parent.addPaintListener(new ParentBorderPainter(this, parent));
        }

		private void createController()
		{
			_controller = new DefaultController(this);
		}

		private void createSearchEditor()
		{
            _searchPanel = new SearchPanel(_controller, this, 0);
            // The history is filled once here and again each time setMode shows the panel.
            _searchPanel.fillHistory(new SearchHistoryImpl(_sidebar.getNavigationContent().getNavigationData()));
			_searchPanel.setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
			_searchPanel.addFocusListener(new SearchPanelFocusListener(this));
			setTopControl(_searchPanel);
		}

		private void createBreadcrumbs()
		{
			// The container holds, in order, the crumbs, the search button and the clear label.
			_breadcrumbsContainer = new TightContainer(this, SWT.NONE, 3, false, 0, 0);
			_breadcrumbsContainer.setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
			_breadcrumbs = new SideBarBreadcrumbs(_sidebar, _breadcrumbsContainer, 0);
			_breadcrumbs.getControl().setLayoutData(new GridData(GridData.FILL_HORIZONTAL));
			// A mouse-down on the crumbs' main control starts search, the same as selecting the
			// search button.
			_breadcrumbs.getControl().getMainControl().addListener(SWT.MouseDown, new BreadcrumbsMouseDownListener(this));
			_searchButton = new ClickableLabel(_breadcrumbsContainer, SWT.CENTER);
			JUIUtil.setCssClassName(_searchButton, "NavigationPanel");
			_searchButton.setImage(FabricImages.search.getImage());
			_searchButton.addPaintListener(new SearchButtonPainter(this));
			_searchButton.addTraverseListener(new SearchButtonTraverseListener(this));
			_searchButton.setBackground(JUIUtil.getAppBackground());
			GridData gridData = new GridData(SWT.CENTER, SWT.FILL, false, true);
			// Scaled so the button keeps its width on high-DPI displays.
			gridData.widthHint = JUIUtil.scale(24);
			_searchButton.setLayoutData(gridData);
			_searchButton.addSelectionListener(new SearchButtonSelectionListener(this));
			_searchButton.setToolTipText(SideBarMessages.SearchButtonTitle2);
			_breadcrumbsSearchClose = new CloseLabel(this, _breadcrumbsContainer, 131072);
			_breadcrumbsSearchClose.addSelectionListener(new CloseSelectionListener(this));
			_breadcrumbsSearchClose.setImage(FabricImages.close.getImage());
			_breadcrumbsSearchClose.setToolTipText(SideBarMessages.Clear);
			JUIUtil.setCssClassName(_breadcrumbsSearchClose, "NavigationPanel");
			_breadcrumbsSearchClose.setLayoutData(new GridData(SWT.FILL, SWT.FILL, false, false));
			// Sets the clear label's visibility and brings the crumbs to the top as soon as they
			// exist.
			updateDocNavigationControl();
		}

		public override void setTopControl(Control topControl)
		{
			// Every top-control change made by this class goes through here, so the base flag is
			// always false.
			base.setTopControl(topControl, false);
		}

		private void setMode(ISearchServiceAdapter.Mode mode)
		{
            // When branding hides breadcrumbs and a scope exists, General is replaced by
            // SharePoint, so the search panel stays in place of the crumbs.
            if (mode == ISearchServiceAdapter.Mode.General && useSearchForDocumentTab())
            {
                mode = ISearchServiceAdapter.Mode.SharePoint;
            }
			_mode = mode;
			if (mode == ISearchServiceAdapter.Mode.General)
			{
				setTopControl(_breadcrumbsContainer);
			}
			else
			{
				_searchPanel.setMode(mode);
				setTopControl(_searchPanel);
				// Entering a search mode always starts with an empty query and freshly filled
				// history.
				if (JTextUtil.notEmpty(_searchPanel.getQueryText()))
				{
					_searchPanel.setQueryText("");
				}
				_searchPanel.fillHistory(new SearchHistoryImpl(_sidebar.getNavigationContent().getNavigationData()));
			}
			// Lays out the parent and all of its descendants, because the two stacked views can
			// differ in size.
			getParent().layout(true, true);
		}

		private bool isSearchableLocation()
		{
			// Without scopes, search is never activated.
			if (JColl.isNullOrEmpty(_scopes))
			{
				return false;
			}
			// When there is no site, or the site supports search, the answer is whether the
			// location is virtual. A site that does not support search returns true.
			if (_controller.getCurrnentSite() == null || _controller.getCurrnentSite().isTrue("site.SupportSearch"))
			{
				if (!_controller.isVirtualLocation())
				{
					return false;
				}
			}
			return true;
		}

		private bool autoSetQueryText()
		{
            // Auto-filling is allowed unless a current scope exists and has auto-completion
            // disabled.
            return !(getCurrentScope() != null && !getCurrentScope().isAutoCompletionEnabled());
		}

		private bool useSearchForDocumentTab()
		{
			return BrandingProvider.ShowBreadcrumbs.isFalse(new object[0]) && _controller.getCurrentScope() != null;
		}

		private void activateSearch()
		{
			if (isSearchableLocation())
			{
                // setMode clears any existing query first, so the text check below normally passes
                // and the prefill replaces old text rather than adding to it.
                setMode(ISearchServiceAdapter.Mode.SharePoint);
				_searchPanel.setFocus2Search();

				if (autoSetQueryText() && JTextUtil.notEmpty(_sidebar.getNavigationContent().getQueryContext()) && JTextUtil.IsNullOrEmpty(getQueryText()))
				{
					_searchPanel.setQueryText(_sidebar.getNavigationContent().getQueryContext());
				}
			}
		}

		public virtual ClickableLabel getSearchButton()
		{
			return _searchButton;
		}

		internal class ParentBorderPainter : java.lang.Object, PaintListener, org.eclipse.swt.@internal.SWTEventListener, EventListener
		{
			internal NavigationSearchControl _owner;

			private Composite _parent;

			internal ParentBorderPainter(NavigationSearchControl owner, Composite parent)
			{
				_owner = owner;
				_parent = parent;
			}

			public virtual void paintControl(PaintEvent paintEvent)
			{
				// Uses the tab border colour in General mode and the search colour in every other
				// mode.
				paintEvent.gc.setForeground((_owner._mode == ISearchServiceAdapter.Mode.General) ? Constants.getTabBorderColor() : FabricColors.search.getColor());
				Point size = _parent.getSize();
				// Subtracting 1 keeps the right and bottom edges of the one-pixel rectangle inside
				// the parent's area.
				paintEvent.gc.drawRectangle(0, 0, size.x - 1, size.y - 1);
			}
		}

		internal class SearchButtonPainter : java.lang.Object, PaintListener, org.eclipse.swt.@internal.SWTEventListener, EventListener
		{
			internal NavigationSearchControl _owner;

			internal SearchButtonPainter(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public virtual void paintControl(PaintEvent paintEvent)
			{
				// The left separator line is drawn only while the button does not have focus.
				if (!_owner._searchButton.isFocusControl())
				{
					paintEvent.gc.setForeground(FabricColors.splitter.getColor());
					Point size = _owner._searchButton.getSize();
					paintEvent.gc.drawLine(0, 0, 0, size.y);
				}
			}
		}

		internal class SearchHistoryImpl : java.lang.Object, ISearchHistory
		{
			private SearchHistory _history;

			public SearchHistoryImpl(INavigationData data)
			{
				_history = data.getSearchHistory();
				int oldsize = _history.getSize();
				_history.setSize(100);
				_history.setSize(oldsize);
			}

			public virtual void addHistory(SearchContext context, string text)
			{
			}

			/// <summary>
			/// Returns at most three entries, in history order. With an empty prefix it returns the
			/// first three entries.
			/// </summary>
			public virtual string[] getHistory(SearchContext context, string prefix)
			{
				ArrayList result = new ArrayList(3);
				string[] array = _history.getHistory(context);
				if (JTextUtil.IsNullOrEmpty(prefix))
				{
					string[] array2 = array;
					int num = array2.Length;
					for (int i = 0; i < num; i++)
					{
						string text = array2[i];
						if (result.size() == 3)
						{
							break;
						}
						result.add(text);
					}
				}
				else
				{
					// Matching compares upper-cased text at the start of each entry. For example,
					// the history [Budget, beta, Alpha, best] with prefix "be" yields [beta,
					// best].
					prefix = JTextUtil.toUpper(prefix);
					for (int j = 0; result.size() < 3 && j < array.Length; j++)
					{
						if (JTextUtil.toUpper(array[j]).StartsWith(prefix, System.StringComparison.Ordinal))
						{
							result.add(array[j]);
						}
					}
				}
				return (string[])result.toArray(new string[0]);
			}
		}

		internal class DefaultController : java.lang.Object, SearchPanel.Controller, SearchScopeEvents
		{
			internal NavigationSearchControl _owner;

			internal DefaultController(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			/// <summary>
			/// Reads the owner's field directly, so setSearchScopes and onScope both change what
			/// this returns.
			/// </summary>
			public virtual SearchScope getCurrentScope()
			{
				return _owner._searchScope;
			}

			public virtual void onEnter(SearchScope scope, string text, bool isShowMore)
			{
				// Every submitted query goes to the plugin proxy, not straight to the scope.
				_searchScopePlugins.onEnter(scope, text, isShowMore);
            }

            public virtual void onScope(SearchScope scope)
			{
				// A CustomizedSearchScope is never stored as the current scope, but focus still
				// returns to the search box.
				if (!(scope is CustomizedSearchScope))
				{
					_owner._searchScope = scope;
				}
				_owner._searchPanel.setFocus2Search();
			}

			public virtual void onClear()
			{
				// Clears the box first, then tells the current scope, if there is one.
				_owner._searchPanel.setQueryText("");
				if (getCurrentScope() != null)
				{
					getCurrentScope().onClear();
				}
			}

			public virtual void onTextModify(string newText)
			{
                if (getCurrentScope() != null)
				{
					getCurrentScope().onTextModify(newText);
				}
			}

			public virtual void onEnter(string text)
			{
                // Plain Enter always passes isShowMore as false.
                onEnter(getCurrentScope(), text, false);
			}

			public virtual SearchScope[] getScopes()
			{
				return _owner._scopes;
			}

			public virtual ContentSite getCurrnentSite()
			{
				// Reads the site through the sidebar model, while isVirtualLocation reads the
				// sidebar's navigation content directly.
				return _owner._sidebar.getModel().getNavigationContent().getCurrentSite();
			}

			public virtual bool isVirtualLocation()
			{
				return _owner._sidebar.getNavigationContent().isVirtualLocation();
			}

			public virtual bool isSearchMode()
			{
				return true;
			}

        }

		/// <summary>
		/// Forwards only the text to the scope; isShowMore is ignored.
		/// </summary>
		public class ScopeCaller : java.lang.Object, SearchScopeEvents
		{
			public ScopeCaller()
			{
			}

			public virtual void onEnter(SearchScope scope, string text, bool isShowMore)
			{
				scope.onEnter(text);
			}
		}

		internal class BreadcrumbsMouseDownListener : java.lang.Object, Listener
		{
			internal NavigationSearchControl _owner;

			internal BreadcrumbsMouseDownListener(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public virtual void handleEvent(Event @event)
			{
				_owner.activateSearch();
			}
		}

		internal class SearchButtonTraverseListener : java.lang.Object, TraverseListener, org.eclipse.swt.@internal.SWTEventListener, EventListener
		{
			internal NavigationSearchControl _owner;

			internal SearchButtonTraverseListener(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public virtual void keyTraversed(TraverseEvent e)
			{
				// On Shift+Tab (TRAVERSE_TAB_PREVIOUS), focus goes to the first crumb. The default traversal is
				// cancelled through doit.
				if (e.detail == SWT.TRAVERSE_TAB_PREVIOUS)
				{
					_owner._breadcrumbs.getControl().setFocusToFirstCrumb();
					e.doit = false;
				}
			}
		}

		internal class SearchButtonSelectionListener : SelectionAdapter
		{
			internal NavigationSearchControl _owner;

			internal SearchButtonSelectionListener(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_owner.activateSearch();
			}
		}

		internal class CloseLabel : ClickableLabel
		{
			internal NavigationSearchControl _owner;

			internal CloseLabel(NavigationSearchControl owner, Composite parent, int style) : base(parent, style)
			{
				_owner = owner;
			}

			/// <summary>
			/// The hover image is the same close image that the label shows normally.
			/// </summary>
			protected internal override Image getHoverImage()
			{
				return FabricImages.close.getImage();
			}
		}

		internal class CloseSelectionListener : SelectionAdapter
		{
			internal NavigationSearchControl _owner;

			internal CloseSelectionListener(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public override void widgetSelected(SelectionEvent se)
			{
				// Goes through the controller, so a supplied controller decides what clearing
				// does.
				_owner._controller.onClear();
			}
		}

		internal class SearchPanelFocusListener : FocusAdapter
		{
			internal NavigationSearchControl _owner;

			internal SearchPanelFocusListener(NavigationSearchControl owner)
			{
				_owner = owner;
			}

			public override void focusLost(FocusEvent @event)
			{
				// Nothing happens while the panel is hidden, while a tab other than the document
				// tab is selected, or while focus stays on a control inside the panel.
				if (!_owner._searchPanel.isVisible()
					|| _owner._sidebar.getSelectedTab() != _owner._sidebar.getDocumentTab()
					|| JUIUtil.isControlParent(_owner._searchPanel, JUIUtil.getCurrentFocus()))
				{
					return;
				}
				// The query counts as empty only when there is no current query and the box has no
				// text.
				bool queryEmpty = !_owner._sidebar.getNavigationContent().isQueryCurrent() && JTextUtil.IsNullOrEmpty(_owner._searchPanel.getQueryText());
				if (BrandingProvider.AlwaysRestoreBreadcrumbs.isTrue(new object[0]) || queryEmpty)
				{
					if (_owner.getCurrentScope() != null)
					{
						// Tells the scope that the text is now empty before the view switches
						// away. Under the branding check in setMode, the switch may still keep
						// SharePoint mode.
						_owner.getCurrentScope().onTextModify("");
					}
					_owner.setMode(ISearchServiceAdapter.Mode.General);
				}
			}
		}
    }
}
