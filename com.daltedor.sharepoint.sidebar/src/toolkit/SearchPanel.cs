/*
 * Builds a search bar and forwards user actions to a Controller. The bar holds a scope image
 * label, a replaceable search editor, a scope drop-down toolbar with a close label, and an execute
 * button. Picking a scope through a ScopeAction runs selectScope, which tells the controller,
 * rebuilds the editor with a config chosen by scope type, rewires its listeners and sets the mode.
 * The mode and the controller's current scope decide whether the execute button exists and whether
 * the editor is enabled. Nested listeners share the panel's fields, notably _inExecute, which
 * holds back the panel's own FocusOut while the controller runs a search.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.search.editor;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
	public sealed class SearchPanel : TightContainer
	{
		/// <summary>
		/// Focuses the editor without touching the autocomplete setting.
		/// </summary>
		public void setFocus2Search()
		{
			setFocus2Search(false);
		}
		
		/// <summary>
		/// Replaces the editor text; only in mode cpj is the new text also selected.
		/// </summary>
		public void setQueryText(string queryContext)
		{
			_searchEditor.setText(queryContext);
			if (_mode == ISearchServiceAdapter.Mode.cpj)
			{
				_searchEditor.selectText();
			}
		}
		
		public void selectText()
		{
			_searchEditor.selectText();
		}
		
		/// <summary>
		/// Autocomplete is off only while setFocus runs; the finally block turns it back on even if
		/// setFocus throws.
		/// </summary>
		public void setFocus2Search(bool disableAutocomplete)
		{
			if (disableAutocomplete)
			{
				_searchEditor.enableAutocomplete(false);
			}
			try
			{
				_searchEditor.setFocus();
			}
			finally
			{
				if (disableAutocomplete)
				{
					_searchEditor.enableAutocomplete(true);
				}
			}
		}
		
		/// <summary>
		/// Order matters: the editor holder must exist before setEmptyEditor places an editor in
		/// it, and _controller must be set before createScopeDropDown asks it for scopes.
		/// </summary>
		public SearchPanel(Controller controller, Composite parent, int style) : base(parent, style, 5, false, 0, 0)
		{
			JUIUtil.setCssClassName(this, "NavigationPanel");
			this._controller = controller;
			this._searchScopeImage = new Label(this, SWT.NONE);
			this._searchScopeImage.setLayoutData(new GridData(SWT.BEGINNING, SWT.CENTER, false, true));
			JUIUtil.setVisibleAndExclude(this._searchScopeImage, true);
			this._editorPlaceHolder = new RedrawComposite(this, SWT.NONE);
			this._editorPlaceHolder.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, true));
			((GridData)this._editorPlaceHolder.getLayoutData()).heightHint = JUIUtil.getTextHeight(this._editorPlaceHolder) + java.lang.Math.max(18, JUIUtil.scale(3) * 2);
			this._editorPlaceHolder.setLayout(new FillLayout());
			this.createScopeDropDown(false);
			// Starts with a disabled placeholder editor showing a watermark; a real editor
			// replaces it once a scope is selected.
			this.setEmptyEditor();
			this.createButtons();
		}
		
		/// <summary>
		/// The stored history is only read when createEditorConfig next builds an editor, so the
		/// editor already shown keeps its old config.
		/// </summary>
		public void fillHistory(ISearchHistory history)
		{
			this._currentHistory = history;
		}
		
		public void setScopesInput(SearchScope[] scopes)
		{
			// The scopes are compared by reference, so passing the same array again does nothing
			// even if its contents changed, while a new array with equal contents reruns the
			// visibility logic.
			SearchPanel.ScopesActionProvider scopesActionProvider = (SearchPanel.ScopesActionProvider) this._scopeMenuProvider.getActionsProvider();
			if (scopesActionProvider.getScopes() != scopes)
			{
				scopesActionProvider.setScopes(scopes);
				// A non-empty list shows the drop-down and close label; the image label is then
				// hidden and may come back below.
				if (JColl.hasElements(scopes))
				{
					JUIUtil.setVisibleAndExclude(this._searchScopeContainer, true);
					this._close.setVisible(true);
				}
				JUIUtil.setVisibleAndExclude(this._searchScopeImage, false);
				// With no scopes, or when every scope is of type jjj, the drop-down is hidden; in
				// the jjj case the first scope's image, if it has one, takes its place, sized to
				// the image width plus scale(3).
				if (!JColl.hasElements(scopes) || JColl.areAll(scopes, new SearchPanel.BusinessCardScopePredicate(this)))
				{
					if (JColl.hasElements(scopes) && scopes[0].getImage() != null)
					{
						this._searchScopeImage.setImage(scopes[0].getImage());
						((GridData) this._searchScopeImage.getLayoutData()).widthHint = this._searchScopeImage.getImage().getBounds().width + JUIUtil.scale(3);
						JUIUtil.setVisibleAndExclude(this._searchScopeImage, true);
					}
					JUIUtil.setVisibleAndExclude(this._searchScopeContainer, false);
				}
			}
		}
		
		/// <summary>
		/// A CustomizedSearchScope only refocuses the editor and keeps the current editor, mode and
		/// _curScope.
		/// </summary>
		public void onSearchScopeSelected(SearchScope scope, bool user)
		{
			if (scope is CustomizedSearchScope)
			{
				this._searchEditor.setFocus();
				return;
			}
			// The old editor's text is read before disposal and put into the new editor, so
			// switching scope keeps what was typed; a disposed editor gives an empty string.
			string currentText = (!JUIUtil.notDisposed(this._searchEditor)) ? "" : this._searchEditor.getText();
			JUIUtil.safeDispose(this._searchEditor);
			this._searchEditor = new SearchEditor(this._editorPlaceHolder, SWT.NONE, this.createEditorConfig(scope), JUIUtil.scale(3) + 1);
			this._searchEditor.setText(currentText);
			if (user)
			{
				this._searchEditor.setFocus();
			}
			this._searchEditor.addListener(SWT.Selection, new SearchPanel.EditorSelectionHandler(this));
			this._searchEditor.addListener(SWT.FocusOut, new SearchPanel.EditorFocusOutHandler(this));
			this._searchEditor.addListener(SWT.Collapse, new SearchPanel.EditorClearHandler(this));
			// This one-element array is the EditorModifyHandler's record of whether the text was
			// empty, starting as true; the listeners are added after setText, so that call does
			// not reach them.
			bool[] barr = new bool[]
			{
				true
			};
			this._searchEditor.addListener(SWT.Modify, new SearchPanel.EditorModifyHandler(this, barr));
			// Scope types jji and jjj select mode cpk, and every other type selects cpj; setMode
			// also enables or disables the editor and rebuilds the buttons.
			this.setMode((scope.getScopeType() != SearchScope.Type.jji && scope.getScopeType() != SearchScope.Type.jjj) ? ISearchServiceAdapter.Mode.cpj : ISearchServiceAdapter.Mode.cpk);
			if (user)
			{
				this.setMode(this._mode);
				// When the user chose the scope and the controller's current scope is of type jjj,
				// a non-empty scope watermark is written into the editor as real text.
				if (this.isBusinessCardMode() && JTextUtil.notEmpty(scope.getWatermark()))
				{
					this.setQueryText(scope.getWatermark());
				}
			}
			((Control)this._close).setToolTipText(!(scope is SearchScope.WithConfiguration) ? SideBarMessages.Clear : SideBarMessages.Close);
			// _curScope is set before the toolbar is rebuilt, so ScopeAction.isChecked compares
			// against the new scope.
			this._curScope = scope;
			// The toolbar control is recreated on each selection, then its tooltip and the
			// drop-down text are taken from the new scope.
			this.createScopesToolbar();
			((Control) this._scope.getControl()).setToolTipText(JTextUtil.nullToEmpty(scope.getTooltip()));
			this._scopeMenuProvider.setText(this._curScope.getMenuEntry());
			this._scope.update(true);
			// Lays out all descendants so the new editor and any changed button take their place.
			base.layout(true, true);
		}
		
		/// <summary>
		/// Only a different scope whose onActivated returns true reaches the controller and is
		/// applied; reselecting the current scope just refocuses the editor, and a different scope
		/// that is refused does nothing.
		/// </summary>
		public void selectScope(SearchScope scope)
		{
			if (scope != this._curScope && scope.onActivated())
			{
				this._controller.onScope(scope);
				this.onSearchScopeSelected(scope);
				return;
			}
			if (scope == this._curScope)
			{
				this._searchEditor.setFocus();
			}
		}
		
		public string getQueryText()
		{
			return this._searchEditor.getText();
		}
		
		/// <summary>
		/// With no scopes the editor is swapped for the disabled placeholder; otherwise the editor
		/// is disabled only while the controller's current scope is of type jjj.
		/// </summary>
		public void setMode(ISearchServiceAdapter.Mode mode)
		{
			this._mode = mode;
			if (JColl.hasElements(this._controller.getScopes()))
			{
				this._searchEditor.setEnabled(!this.isBusinessCardMode());
			}
			else
			{
				this.setEmptyEditor();
			}
			this.createButtons();
		}
		
		/// <summary>
		/// The container and menu action are built first because setScopesInput reads the action
		/// provider and toggles the container.
		/// </summary>
		private void createScopeDropDown(bool user)
		{
			SearchScope[] scopes = this._controller.getScopes();
			this.initScopesDropDown();
			this.setScopesInput(scopes);
			this.createScopesToolbar();
			this._scope.update(true);
		}
		
		/// <summary>
		/// The watermark depends on whether a social server configuration exists: with one it shows
		/// the sites-initializing message, without one the no-server message.
		/// </summary>
		private void setEmptyEditor()
		{
			JUIUtil.safeDispose(this._searchEditor);
			SearchEditorConfig searchEditorConfig = new SearchEditorConfig(new SearchMetadata[0], SearchEditorParser.OPERATORS);
			searchEditorConfig.setWatermark((UserProfileHelper.getSocialServerConfiguration() != null) ? SideBarMessages.SitesInitializing : SideBarMessages.NoSocialServer);
			this._searchEditor = new SearchEditor(this._editorPlaceHolder, SWT.NONE, searchEditorConfig, JUIUtil.scale(3) + 1);
			this._searchEditor.setEnabled(false);
		}
		
		/// <summary>
		/// The execute button is always disposed, then recreated only outside jjj scope, outside
		/// mode cpk, and when the controller has scopes; in mode cpk the early return also skips
		/// the layout.
		/// </summary>
		private void createButtons()
		{
			JUIUtil.safeDispose(this._execute);
			if (this.isBusinessCardMode())
			{
				base.layout(true, true);
				return;
			}
			if (this._mode == ISearchServiceAdapter.Mode.cpk)
			{
				return;
			}
			if (JColl.hasElements(this._controller.getScopes()))
			{
				this.createExecuteButton();
			}
			base.layout(true, true);
		}
		
		/// <summary>
		/// Falls back to an empty array when there is no cache or no cache site, so the people
		/// config is built without people metadata instead of failing.
		/// </summary>
		private SearchMetadata[] getPeopleSearchMetadata()
		{
			UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache(UserProfileHelper.CacheRefreshLevel.iuf);
			return (socialServerCache != null && socialServerCache.getSite() != null) ? socialServerCache.getSite().getQueryManager().getPeopleSearchMetadata() : new SearchMetadata[0];
		}
		
		private bool isBusinessCardMode()
		{
			return this._controller.getCurrentScope() != null && this._controller.getCurrentScope().getScopeType() == SearchScope.Type.jjj;
		}
		
		/// <summary>
		/// Button height copies the editor holder's height hint so the two line up; the tooltip
		/// depends on whether the mode is cpl.
		/// </summary>
		private void createExecuteButton()
		{
			this._execute = new ClickableLabel(this, SWT.CENTER);
			this.notifyFocusLost(this._execute);
			GridData gridData = new GridData(SWT.END, SWT.CENTER, false, true);
			gridData.widthHint = JUIUtil.scale(22);
			gridData.heightHint = ((GridData) this._editorPlaceHolder.getLayoutData()).heightHint;
			this._execute.setLayoutData(gridData);
			this._execute.setImage(FabricImages.__nfc2ca1fd5588e25323d69597.getImage());
			base.layout();
			this._execute.setBackground(FabricColors.Search.getColor());
			this._execute.addSelectionListener(new SearchPanel.ExecuteSelectionListener(this));
			if (this._mode == ISearchServiceAdapter.Mode.cpl)
			{
				this._execute.setToolTipText(SideBarMessages.SearchButtonTitle);
				return;
			}
			this._execute.setToolTipText(SideBarMessages.SearchOnly);
		}
		
		/// <summary>
		/// Each inner control gets a FocusLostListener, so leaving any of them can raise FocusOut
		/// on the panel itself once FocusLostCheck allows it.
		/// </summary>
		private void notifyFocusLost(Control c)
		{
			c.addListener(SWT.FocusOut, new SearchPanel.FocusLostListener(this));
		}
		
		public void onSearchScopeSelected(SearchScope scope)
		{
			this.onSearchScopeSelected(scope, true);
		}
		
		/// <summary>
		/// Creates the scope container with the close label inside, a painter for its divider
		/// lines, and a toolbar manager holding one drop-down action whose menu comes from
		/// ScopesActionProvider.
		/// </summary>
		private void initScopesDropDown()
		{
			this._searchScopeContainer = new TightContainer(this, SWT.NONE, 2, false, 1, 1, 1, 1);
			this.createCloseButton();
			this._searchScopeContainer.addPaintListener(new SearchPanel.ScopeContainerPainter(this));
			this._searchScopeContainer.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, false, false));
			JUIUtil.setCssClassName(this._searchScopeContainer, "NavigationPanel");
			this._scope = new ToolBarManager(8388608);
			this._scopeMenuProvider = new DropMenuExtProviderAction(16, new SearchPanel.ScopesActionProvider(this));
			this._scope.@add(this._scopeMenuProvider);
		}
		
		/// <summary>
		/// Disposes any previous toolbar control and creates a new one; the focus and Escape
		/// listeners are added again each time because they belonged to the disposed control.
		/// </summary>
		private void createScopesToolbar()
		{
			JUIUtil.safeDispose(this._scope.getControl());
			JUIUtil.setCssClassName(this._scope.createControl(this._searchScopeContainer), "NavigationPanelToolbar");
			this.notifyFocusLost(this._scope.getControl());
			GridData gridData = new GridData(SWT.END, SWT.CENTER, true, false);
			gridData.horizontalIndent = 2;
			this._scope.getControl().setLayoutData(gridData);
			this._scope.getControl().addKeyListener(new SearchPanel.ScopeKeyListener(this));
		}
		
		private void createCloseButton()
		{
			this._close = new DisablingSupportedLabel(this._searchScopeContainer, FabricImages.__n6e8ee536338656e5b70bb81d);
			JUIUtil.setCssClassName(this._close, "NavigationPanel");
			this.notifyFocusLost(this._close);
			this._close.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, false, false));
			this._close.addSelectionListener(new SearchPanel.CloseSelectionListener(this));
			this._close.setToolTipText(SideBarMessages.Clear);
		}
		
		/// <summary>
		/// Type jjk gets a people config with history and people metadata, type jji gets a site
		/// config without history, and any other type, including a null scope, gets a site config
		/// with history.
		/// </summary>
		public ISearchEditorConfig createEditorConfig(SearchScope scope)
		{
			if (scope != null && scope.getScopeType() == SearchScope.Type.jjk)
			{
				return new PeopleSearchEditorConfig(this._controller, this._currentHistory, this.getPeopleSearchMetadata());
			}
			if (scope != null && scope.getScopeType() == SearchScope.Type.jji)
			{
				return new SiteSearchEditorConfig(scope, this._controller, null);
			}
			return new SiteSearchEditorConfig(scope, this._controller, this._currentHistory);
		}
		
		/// <summary>
		/// True only when there is a current scope and the editor text is not blank after trimming;
		/// for example, three spaces give false.
		/// </summary>
		private bool hasQuery()
		{
			return this._controller.getCurrentScope() != null && !this._searchEditor.getText().Trim().Equals("");
		}
		
		/// <summary>
		/// _inExecute stays set for the whole onEnter call and is cleared in finally, so focus
		/// changes during the search do not raise the panel's FocusOut.
		/// </summary>
		private void execute(string text)
		{
			this._inExecute = true;
			try
			{
				this._controller.onEnter(text);
			}
			finally
			{
				this._inExecute = false;
			}
		}
		
		/// <summary>
		/// Callbacks the panel needs from its owner: scopes and the current scope to read, plus
		/// onClear, onEnter, onScope and onTextModify for user actions.
		/// </summary>
		public interface Controller : SearchScopeEvents
		{
			SearchScope[] getScopes();
			
			SearchScope getCurrentScope();
			
			ContentSite getCurrnentSite();
			
			bool isVirtualLocation();
			
			void onClear();
			
			void onEnter(string str);
			
			void onScope(SearchScope ss);
			
			void onTextModify(string str);
		}
		
		private const int ScopeSpacing = 5;
		
		private readonly SearchPanel.Controller _controller;
		
		/// <summary>
		/// True only while execute is inside onEnter; both focus-out handlers read it.
		/// </summary>
		private bool _inExecute;
		
		private ClickableLabel _execute;
		
		private ClickableLabel _close;
		
		private ToolBarManager _scope;
		
		private DropMenuExtProviderAction _scopeMenuProvider;
		
		/// <summary>
		/// The last non-customized scope applied by onSearchScopeSelected.
		/// </summary>
		private SearchScope _curScope;
		
		private ISearchServiceAdapter.Mode _mode;
		
		private Composite _searchScopeContainer;
		
		/// <summary>
		/// Replaced on every scope selection and by setEmptyEditor, so the handlers read it through
		/// the panel at event time.
		/// </summary>
		private SearchEditor _searchEditor;
		
		private Composite _editorPlaceHolder;
		
		private Label _searchScopeImage;
		
		private ISearchHistory _currentHistory;
		
		/// <summary>
		/// A click on the close label asks the controller to clear.
		/// </summary>
		internal class CloseSelectionListener : SelectionAdapter
		{
			internal CloseSelectionListener(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public override void widgetSelected(SelectionEvent se)
			{
				this._panel._controller.onClear();
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// In mode cpk every change is passed to onTextModify, and createButtons runs only when the
		/// text flips between empty and non-empty; for example, typing a into an empty editor calls
		/// it, and typing b next does not. Outside cpk only the empty flag is updated.
		/// </summary>
		internal class EditorModifyHandler : java.lang.Object, Listener
		{
			internal EditorModifyHandler(SearchPanel panel, bool[] barr)
			{
				this._panel = panel;
				this._wasEmpty = barr;
			}
			
			public void handleEvent(Event ev)
			{
				bool isEmpty = JTextUtil.IsNullOrEmpty(this._panel._searchEditor.getText());
				if (this._panel._mode == ISearchServiceAdapter.Mode.cpk)
				{
					if (isEmpty != this._wasEmpty[0])
					{
						this._panel.createButtons();
					}
					this._panel._controller.onTextModify(this._panel._searchEditor.getText());
				}
				this._wasEmpty[0] = isEmpty;
			}
			
			internal SearchPanel _panel;
			
			private readonly bool[] _wasEmpty;
		}
		
		/// <summary>
		/// Runs the search with the editor text only when hasQuery passes, so blank text is
		/// ignored.
		/// </summary>
		internal class ExecuteSelectionListener : SelectionAdapter
		{
			internal ExecuteSelectionListener(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public override void widgetSelected(SelectionEvent se)
			{
				if (this._panel.hasQuery())
				{
					this._panel.execute(this._panel._searchEditor.getText());
				}
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// Matches scopes of type jjj; the object overload casts and delegates, so an item that is
		/// not a SearchScope throws InvalidCastException.
		/// </summary>
		internal class BusinessCardScopePredicate : java.lang.Object, Predicate
		{
			internal BusinessCardScopePredicate(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public bool evaluate(SearchScope item)
			{
				return item.getScopeType() == SearchScope.Type.jjj;
			}
			
			bool Predicate.evaluate(object obj)
			{
				return this.evaluate((SearchScope)obj);
			}
			
			internal SearchPanel _panel;
		}
		
		internal class ScopeKeyListener : KeyAdapter
		{
			internal ScopeKeyListener(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public override void keyReleased(KeyEvent e)
			{
				// Releasing Escape on the scope toolbar clears the search.
				if (e.keyCode == SWT.ESC)
				{
					this._panel._controller.onClear();
				}
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// asyncExec defers the check until after the current event, when the new focus control can
		/// be read.
		/// </summary>
		internal class FocusLostListener : java.lang.Object, Listener
		{
			internal FocusLostListener(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public void handleEvent(Event evt)
			{
				JUIUtil.asyncExec(new SearchPanel.FocusLostListener.FocusLostCheck(this, evt));
			}
			
			internal SearchPanel _panel;
			
			internal class FocusLostCheck : java.lang.Object, java.lang.Runnable
			{
				internal FocusLostCheck(SearchPanel.FocusLostListener listener, Event evt)
				{
					this._listener = listener;
					this._event = evt;
				}
				
				public void run()
				{
					// FocusOut is forwarded only if the panel is not disposed, no search is
					// running, the focused control is not under the panel by isControlParent, and
					// the editor does not hold focus.
					if (!this._listener._panel.isDisposed() && !this._listener._panel._inExecute && !JUIUtil.isControlParent(this._listener._panel, JUIUtil.getCurrentFocus()) && !this._listener._panel._searchEditor.isFocusControl())
					{
						this._listener._panel.notifyListeners(SWT.FocusOut, this._event);
					}
				}
				
				internal SearchPanel.FocusLostListener _listener;
				
				private readonly Event _event;
			}
		}
		
		internal class ScopeContainerPainter : java.lang.Object, PaintListener
		{
			internal ScopeContainerPainter(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			/// <summary>
			/// Draws two vertical lines in the search color, one 2 pixels left of the toolbar and
			/// one at the container's right edge; for example, a toolbar at x=40 in a container 120
			/// wide gives lines at x=38 and x=119.
			/// </summary>
			public void paintControl(PaintEvent paintEvent)
			{
				if (JUIUtil.isDisposedOrNull(this._panel._scope.getControl()))
				{
					return;
				}
				paintEvent.gc.setForeground(FabricColors.Search.getColor());
				Rectangle bounds = this._panel._scope.getControl().getBounds();
				Point size = this._panel._searchScopeContainer.getSize();
				paintEvent.gc.drawLine(bounds.x - 2, 0, bounds.x - 2, size.y);
				paintEvent.gc.drawLine(size.x - 1, 0, size.x - 1, size.y);
			}
			
			internal SearchPanel _panel;
		}
		
		internal class EditorSelectionHandler : java.lang.Object, Listener
		{
			internal EditorSelectionHandler(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public void handleEvent(Event evt)
			{
				if (this._panel.hasQuery())
				{
					this._panel.execute(this._panel._searchEditor.getText());
				}
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// Forwards the editor's FocusOut to the panel unless a search is running or focus went to
		/// the scope toolbar; if the toolbar control is disposed nothing is forwarded.
		/// </summary>
		internal class EditorFocusOutHandler : java.lang.Object, Listener
		{
			internal EditorFocusOutHandler(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public void handleEvent(Event evt)
			{
				if (!this._panel._inExecute && JUIUtil.notDisposed(this._panel._scope.getControl()) && !this._panel._scope.getControl().isFocusControl())
				{
					this._panel.notifyListeners(SWT.FocusOut, evt);
				}
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// The editor's Collapse event is treated as a clear request.
		/// </summary>
		internal class EditorClearHandler : java.lang.Object, Listener
		{
			internal EditorClearHandler(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			public void handleEvent(Event evt)
			{
				this._panel._controller.onClear();
			}
			
			internal SearchPanel _panel;
		}
		
		/// <summary>
		/// Holds the scopes array that setScopesInput compares by reference, and turns it into menu
		/// actions and separator positions.
		/// </summary>
		private class ScopesActionProvider : java.lang.Object, DropMenuSingleButtonActionBase.IActionsProvider
		{
            private SearchScope[] _scopes;

			public SearchScope[] getScopes()
			{
				return _scopes;
			}

			public void setScopes(SearchScope[] scopes)
			{
                _scopes = scopes;
			}
			
			/// <summary>
			/// Returns at most one separator index, placed just before the first
			/// CustomizedSearchScope; for example, [A, B, Custom, Custom] gives 1, so the separator
			/// follows B. With no customized scope it returns an empty array.
			/// </summary>
			public java.lang.Integer[] getSeparatorIndexes()
			{
				int index = 0;
				SearchScope[] scopes = this._scopes;
				int count = scopes.Length;
				for (int i = 0; i < count; i++)
				{
					SearchScope ss = scopes[i];
					if (ss is CustomizedSearchScope)
					{
						return new java.lang.Integer[]
						{
							java.lang.Integer.valueOf(index - 1)
						};
					}
					index++;
				}
				return new java.lang.Integer[0];
			}
			
			/// <summary>
			/// Each scope becomes a ScopeAction labelled with its menu entry, in array order.
			/// </summary>
			public IAction[] provideActions()
			{
				return (IAction[]) JColl.collect(this._scopes, new SearchPanel.ScopesActionProvider.ScopeToActionTransformer(this)).toArray(new IAction[0]);
			}
			
			internal ScopesActionProvider(SearchPanel panel)
			{
				this._panel = panel;
			}
			
			internal SearchPanel _panel;

			internal class ScopeToActionTransformer : java.lang.Object, Transformer
			{
				internal ScopeToActionTransformer(SearchPanel.ScopesActionProvider provider)
				{
					this._provider = provider;
				}
				
				public IAction transform(SearchScope scope)
				{
					return new SearchPanel.ScopesActionProvider.ScopeToActionTransformer.ScopeAction(this, scope.getMenuEntry(), scope);
				}
				
				object Transformer.transform(object obj)
				{
					return this.transform((SearchScope)obj);
				}
				
				internal SearchPanel.ScopesActionProvider _provider;
				
				/// <summary>
				/// run goes through selectScope, so activation and controller notification happen
				/// as for any other selection; isChecked compares the scope with _curScope by
				/// reference.
				/// </summary>
				internal class ScopeAction : Action
				{
					internal ScopeAction(SearchPanel.ScopesActionProvider.ScopeToActionTransformer transformer, string text, SearchScope scope) : base(text)
					{
						this._transformer = transformer;
						this._scope = scope;
					}

					public override void run()
					{
						this._transformer._provider._panel.selectScope(this._scope);
					}

					public override bool isChecked()
					{
						return this._scope == this._transformer._provider._panel._curScope;
					}
					
					/// <summary>
					/// A scope with no image gives null, so its menu item has no icon; otherwise a
					/// descriptor is built from the image.
					/// </summary>
					public override ImageDescriptor getImageDescriptor()
					{
						return this._scope.getImage() == null ? null : ImageDescriptor.createFromImage(this._scope.getImage());
					}
					
					internal SearchPanel.ScopesActionProvider.ScopeToActionTransformer _transformer;
					
					private readonly SearchScope _scope;
				}
			}
		}
	}
}
