/*
 * Builds and refreshes a bordered status strip under the sidebar: a favorite/error icon column, a
 * text area showing item counts, view controls, search and sync information, and a user-prompt
 * area that can replace the text for a time. createStatusPanel must run first, since it creates
 * every composite and stores the FormData whose top offset resetPanelHeight later moves to fit the
 * content. Most other methods dispose the children of a panel, rebuild them, recompute the height
 * and lay out again. Nested listener classes turn clicks into sidebar refreshes, favorite actions
 * or search-scope changes, and a resize listener keeps the height in step with the width.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.sidebar.toolkit;
using ikvm.@internal;
using java.lang;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.controls
{
	public class SidebarStatusPanel : java.lang.Object, SidebarErrorHandler
	{
		/// <summary>
		/// Shared by every instance and by the nested listener classes.
		/// </summary>
		private static readonly Logger Log;

		/// <summary>
		/// Pixels added to the single-line text height when the text panel has no children.
		/// </summary>
		private const int TextHeightMargin = 4;

		/// <summary>
		/// The three images are fetched once in the static constructor and shared by all instances;
		/// isFavoriteLabelEnabled compares against FAVORITE_ON by equality.
		/// </summary>
		private static readonly Image FAVORITE_ON;

		private static readonly Image FAVORITE_OFF;

		private static readonly Image ICON_ERROR;

		private readonly SideBarViewPart _sidebar;

		private readonly ProvisionedFavoriteList _favoriteList;

		private Composite _parent;

		/// <summary>
		/// Layout data of the hosting panel; resetPanelHeight rewrites its top attachment so the
		/// strip grows upward from the bottom edge.
		/// </summary>
		private FormData _parentData;

		private Composite _statusPanel;

		private Composite _textPanel;

		private Composite _userPromptPanel;

		private StackLayout _userPromptLayout;

		private Composite _statusIconPanel;

		private ClickableLabel _toggleFavorite;

		/// <summary>
		/// Last indicator text built by either indicator method, returned by getTextLable; it is
		/// not cleared when the panel is cleaned.
		/// </summary>
		private string _itemsIndicator;

		/// <summary>
		/// Nesting depth of StatusPanelResizeListener.handleEvent, raised on entry and lowered in a
		/// finally block.
		/// </summary>
		private int resizeRenterCount;

		/// <summary>
		/// Deepest nesting the resize listener allows; a resize arriving at depth 4 returns at
		/// once.
		/// </summary>
		internal const int PANEL_RESIZE_LIMIT = 4;

		static SidebarStatusPanel()
		{
			Log = Logger.getLogger(ClassLiteral<SidebarStatusPanel>.Value.getName());
			FAVORITE_ON = FabricImages.FavoriteOn.getImage();
			FAVORITE_OFF = FabricImages.FavoriteOff.getImage();
			ICON_ERROR = FabricImages.ErrorIcon.getImage();
		}

		public virtual void showItemsIndicator(INavigationData newCtx, DocumentsViewer itemsContainer)
		{
			// The text and the prompt area are cleared first, so both branches start from an empty
			// text panel; each clean also blanks the sidebar status message.
			cleanPanel(_textPanel);
			hideUserPropmptPanel(false);
			if (newCtx.showItemsIndicator())
			{
				// The view label is chosen in steps: the formatted view and tags, else the "no
				// view" message when the library supports a recent-items view; the view variant is
				// used only if some text results and the site config enables document views.
				string text = SideBarViewPart.FormatUtils.formatViewAndTags(newCtx);
				if (JTextUtil.IsNullOrEmpty(text) && JTextUtil.isTrue(newCtx.getLibrary(), "library.SupportsRecentItemsView"))
				{
					text = SideBarMessages.ViewsNoView;
				}
				if (JTextUtil.notEmpty(text) && ResourceProvider.showDocViews.isTrueFor(newCtx.getSiteConfiguration()))
				{
					createViewItemsIndicator(newCtx, itemsContainer, text, _textPanel);
				}
				else
				{
					createItemsIndicator(newCtx, itemsContainer, _textPanel);
				}
				if (newCtx.isQuery())
				{
					createExtendSearchLink(_textPanel, newCtx, _sidebar.getNavigationControl().getController());
				}
				// Height is reset before the favorite toggle is rendered, and that rendering
				// performs the relayout, so no separate relayout is needed here.
				resetPanelHeight();
				renderToggleFavoriteLink(newCtx);
			}
			else
			{
				// With no indicator, the icon column is emptied too, leaving the text panel with
				// no children so the height falls back to one text line plus margin.
				cleanPanel(_statusIconPanel);
				resetPanelHeight();
				relayout();
			}
		}

		public SidebarStatusPanel(SideBarViewPart sidebar, ProvisionedFavoriteList favoriteList)
			: base()
		{
			_sidebar = sidebar;
			_favoriteList = favoriteList;
		}

		public virtual void renderToggleFavoriteLink(INavigationData newCtx)
		{
			// Favorites are hidden by branding or absent for this location: the column is
			// excluded, and a relayout happens only when the visibility call returns true.
			if (BrandingProvider.ShowFavorites.isFalse(new object[0]) || newCtx.getLocationFavorite(false) == null)
			{
				if (setStatusIconPanelVisibility(false))
				{
					relayout();
				}
				return;
			}
			cleanPanel(_statusIconPanel);
			setStatusIconPanelVisibility(true);
			// A new label is created on every call; when the site is offline it is left without
			// image, tooltip or listener.
			_toggleFavorite = new ClickableLabel(_statusIconPanel, SWT.NONE);
			IFavorite locationFavorite = newCtx.getLocationFavorite(false);
			bool isFavorite = false;
			bool canDelete = false;
			if (locationFavorite != null && !SiteHelper.isOffline(newCtx.getSiteConfiguration()))
			{
				IFavorite favorite = _favoriteList.find(locationFavorite);
				if (favorite != null)
				{
					canDelete = _favoriteList.canDelete(favorite);
					isFavorite = true;
					// A favorite that cannot be deleted still shows FAVORITE_ON but gets no
					// listener and no tooltip, so clicking it does nothing.
					if (canDelete)
					{
						_toggleFavorite.addSelectionListener(new DeleteFavoriteListener(this, favorite));
					}
				}
				else
				{
					_toggleFavorite.addSelectionListener(new AddFavoriteListener(this, locationFavorite));
				}
				_toggleFavorite.setImage(!isFavorite ? FAVORITE_OFF : FAVORITE_ON);
				if (isFavorite && canDelete)
				{
					_toggleFavorite.setToolTipText(JTextUtil.stripMnemonics(SideBarMessages.DeleteFromFavorites));
				}
				else if (!isFavorite)
				{
					_toggleFavorite.setToolTipText(JTextUtil.stripMnemonics(SideBarMessages.AddToFavorites));
				}
			}
			relayout();
		}

		/// <summary>
		/// Must be called before any other public method; it creates _statusPanel,
		/// _statusIconPanel, _textPanel and _userPromptPanel that they all use.
		/// </summary>
		public virtual void createStatusPanel(Composite panel, FormData panelData, Color background)
		{
			_parent = panel;
			_parentData = panelData;
			_statusPanel = new Composite(panel, SWT.BORDER);
			// Clears one extended-style bit (the mask -513 keeps every other bit) and adds
			// WS_BORDER to the plain window style, working on the native Win32 handle directly.
			int num = OS.GetWindowLong(_statusPanel.handle, OS.GWL_EXSTYLE);
			num &= -513;
			OS.SetWindowLong(_statusPanel.handle, OS.GWL_EXSTYLE, num);
			num = OS.GetWindowLong(_statusPanel.handle, OS.GWL_STYLE);
			num |= OS.WS_BORDER;
			OS.SetWindowLong(_statusPanel.handle, OS.GWL_STYLE, num);
			_statusPanel.addListener(SWT.Resize, new StatusPanelResizeListener(this));
			if (background != null)
			{
				_statusPanel.setBackground(background);
			}
			_statusPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// Two columns for three children: the user-prompt panel and the text panel are toggled
			// with setVisibleAndExclude so only one of them takes the second column.
			GridLayout layout = new GridLayout(2, false);
			layout.marginWidth = layout.horizontalSpacing = 3;
			layout.marginHeight = 0;
			layout.marginTop = 0;
			_statusPanel.setLayout(layout);
			_statusIconPanel = new Composite(_statusPanel, SWT.NONE);
			layout = new GridLayout(1, false);
			// Centers the icon vertically against one text line; with a text height of 20 and an
			// icon height of 16 the margin grows by 2, and an icon taller than the text adds 0.
			layout.marginHeight += Math.max(0, JUIUtil.getTextHeight(_statusPanel) - FAVORITE_ON.getBounds().height) / 2;
			layout.marginWidth = JUIUtil.scale(3);
			layout.verticalSpacing = layout.horizontalSpacing = 0;
			_statusIconPanel.setLayout(layout);
			GridData iconData = new GridData(SWT.BEGINNING, SWT.FILL, false, true);
			// Width is reserved for the error icon plus both margins, so switching between the
			// error and favorite images keeps the text column fixed.
			iconData.widthHint = ICON_ERROR.getBounds().width + layout.marginWidth * 2;
			_statusIconPanel.setLayoutData(iconData);
			_textPanel = new Composite(_statusPanel, SWT.NONE);
			_textPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			layout = new GridLayout(1, false);
			layout.marginWidth = layout.horizontalSpacing = layout.verticalSpacing = 0;
			// Overrides the zero just set, leaving 4 pixels between stacked rows such as the
			// indicator and the extend-search link.
			layout.verticalSpacing = 4;
			_textPanel.setLayout(layout);
			_userPromptPanel = new Composite(_statusPanel, SWT.NONE);
			_userPromptPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			_userPromptLayout = new StackLayout();
			_userPromptPanel.setLayout(_userPromptLayout);
			_userPromptLayout.marginWidth = _userPromptLayout.marginHeight = 0;
			_userPromptPanel.setBackground(JUIUtil.getAppBackground());
			// The prompt area starts hidden and excluded; showUserPromptPanel and
			// hideUserPropmptPanel swap it with the text panel.
			JUIUtil.setVisibleAndExclude(_userPromptPanel, false);
		}

		public virtual void setEnabled(bool isEnabled)
		{
			if (JUIUtil.notDisposed(_textPanel))
			{
				JUIUtil.setEnabledRecurse(_textPanel, isEnabled);
			}
			if (JUIUtil.notDisposed(_statusIconPanel))
			{
				_statusIconPanel.setEnabled(isEnabled);
			}
		}

		/// <summary>
		/// Returns whatever JUIUtil.setVisibleAndExclude returns; renderToggleFavoriteLink uses
		/// that result to decide whether to relayout.
		/// </summary>
		private bool setStatusIconPanelVisibility(bool visible)
		{
			return JUIUtil.setVisibleAndExclude(_statusIconPanel, visible);
		}

		/// <summary>
		/// Replaces the text panel content with one read-only wrapping message; a null message
		/// shows as empty text but is still passed as the tooltip.
		/// </summary>
		private void displayMessage(string msg)
		{
			cleanPanel(_textPanel);
			if (_textPanel != null)
			{
				StyledText text = new StyledText(_textPanel, SWT.MULTI | SWT.READ_ONLY | SWT.WRAP);
				JUIUtil.showFrameOnFocus(text);
				text.setText(JTextUtil.nullToEmpty(msg));
				text.setToolTipText(msg);
				text.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				resetPanelHeight();
				JUIUtil.setCssClassName(_textPanel, "TightContainer", true);
				relayout();
			}
		}

		/// <summary>
		/// Besides disposing the children, this blanks the sidebar status message, so a caller that
		/// wants a message there must set it after every clean.
		/// </summary>
		private void cleanPanel(Composite panel)
		{
			JUIUtil.disposeChildren(panel);
			_sidebar.setStatusMessage("");
		}

		public virtual void hideUserPropmptPanel(bool execLayout)
		{
			cleanPanel(_userPromptPanel);
			JUIUtil.setVisibleAndExclude(_userPromptPanel, false);
			JUIUtil.setVisibleAndExclude(_textPanel, true);
			setStatusIconPanelVisibility(true);
			if (execLayout)
			{
				// Lays out only the status strip; the outer relayout is left to the caller.
				_statusPanel.layout(true, true);
			}
		}

		/// <summary>
		/// Builds the view label with the right-aligned count beside it and, for recent-item views,
		/// the toggle combo and show-older button in a second row; nothing is built when navigation
		/// failed.
		/// </summary>
		private void createViewItemsIndicator(INavigationData newCtx, DocumentsViewer itemsContainer, string viewText, Composite parent)
		{
			if (newCtx.isNavigationFailed())
			{
				return;
			}
			TightContainer labelsParent = createNearFavoriteParent(parent, 0, 5, 2);
			Label viewLabel = new Label(labelsParent, SWT.LEFT);
			viewLabel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			viewLabel.setText(viewText);
			viewLabel.setToolTipText(viewText);
			Label countLabel = (Label)JUIUtil.enableTabNavigation(new Label(labelsParent, SWT.RIGHT));
			countLabel.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(countLabel, "Comment");
			string itemsIndiciator = getItemsIndiciator(newCtx, itemsContainer);
			countLabel.setText(itemsIndiciator);
			_itemsIndicator = itemsIndiciator;
			if (hasSyncTime(newCtx))
			{
				addLastSyncTimeLabel(newCtx.getLibrary(), labelsParent);
			}
			bool showViewControls = ViewConfiguration.LoadItemsByDateModified.isTrue() && !newCtx.isQuery() && newCtx.getView() != null && JTextUtil.isTrue(newCtx.getLibrary(), "library.SupportsRecentItemsView");
			if (showViewControls)
			{
				TightContainer buttonsParent = createNearFavoriteParent(parent, 131072, 7, 0);
				int totalResultsCount = itemsContainer.getTotalResultsCount();
				int viewPageSize = ViewConfiguration.ViewPageSize.getInt();
				string recentItemsViewId = newCtx.getString("RecentItemsViewId");
				bool isRecentViewLocation = newCtx.isTrue("IsRecentViewLocation");
				// A total of -2, or any total above the page size, enables the toggle; with a page
				// size of 100, a total of 250 enables it while 100 does not. The show-older button
				// is enabled only for -2.
				bool enabled = totalResultsCount == -2 || totalResultsCount > viewPageSize;
				createToggleRecentItems(buttonsParent, recentItemsViewId, isRecentViewLocation, enabled);
				createShowMoreButton(totalResultsCount == -2, viewPageSize, buttonsParent);
			}
		}

		/// <summary>
		/// Builds the gray count label, the optional last-sync label and, when the total exceeds
		/// the loaded items, a link that fetches all of them.
		/// </summary>
		private void createItemsIndicator(INavigationData newCtx, DocumentsViewer itemsContainer, Composite parent)
		{
			if (newCtx.isNavigationFailed())
			{
				return;
			}
			TightContainer labelsParent = createNearFavoriteParent(parent, 0, 5, 0);
			Label countLabel = (Label)JUIUtil.enableTabNavigation(new Label(labelsParent, SWT.WRAP));
			countLabel.setForeground(JUIUtil.getGrayTextColor());
			JUIUtil.setCssClassName(countLabel, "Comment");
			countLabel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			string itemsIndiciator = getItemsIndiciator(newCtx, itemsContainer);
			countLabel.setText(itemsIndiciator);
			countLabel.setToolTipText(itemsIndiciator);
			Log.fine("created label " + itemsIndiciator);
			_itemsIndicator = itemsIndiciator;
			if (hasSyncTime(newCtx))
			{
				addLastSyncTimeLabel(newCtx.getLibrary(), labelsParent);
			}
			int totalResultsCount = itemsContainer.getTotalResultsCount();
			if (totalResultsCount > itemsContainer.getItemsCount())
			{
				// A trailing space separates the count from the link that follows.
				countLabel.setText(itemsIndiciator + " ");
				// When the total equals the folder count the fixed "show all" text is used,
				// otherwise the total is put into the message, for example 250 loaded 100 gives
				// the text with 250.
				if (totalResultsCount == itemsContainer.getFolderItemCount())
				{
					createShowAllLink(SideBarMessages.XItemsShowAll, labelsParent);
				}
				else
				{
					createShowAllLink(JTextUtil.format(SideBarMessages.XItemsShow, new object[1] { Integer.valueOf(totalResultsCount) }), labelsParent);
				}
			}
		}

		/// <summary>
		/// Adds a link only when the scope after the current one is a document search; clicking it
		/// reruns the query in that wider scope.
		/// </summary>
		private void createExtendSearchLink(Composite textPanel, INavigationData newCtx, SearchPanel.Controller controller)
		{
			SearchScope.DocumentSearch nextScope = getNextScope(controller.getCurrentScope(), controller.getScopes());
			if (nextScope == null)
			{
				return;
			}
			ClickableLabel link = new ClickableLabel(textPanel, SWT.NONE);
			string text = JTextUtil.format(SideBarMessages.SearchUpOneLevelAction, new object[1] { JTextUtil.stripMnemonics(nextScope.getMenuEntry()) });
			// Link text is shortened to 50 characters, while the tooltip gives the full scope
			// description.
			link.setText(JTextUtil.shorten(text, 50));
			link.setToolTipText(nextScope.getTooltip());
			link.setForeground(JUIUtil.getLinkColor());
			JUIUtil.setCssClassName(link, "Link");
			link.setFont(JUIUtil.createFont(link, false, true));
			link.setLayoutData(new GridData(SWT.RIGHT, SWT.FILL, true, true));
			link.addSelectionListener(new ExtendSearchListener(this, controller, nextScope, newCtx));
		}

		/// <summary>
		/// Without children the height is one text line plus 4; with children it is the wrapped
		/// height at the usable width. For a 300-pixel strip with a visible 24-pixel icon column,
		/// width is 300 - 17 - 27 = 256.
		/// </summary>
		private void resetPanelHeight()
		{
			if (JUIUtil.notDisposed(_textPanel))
			{
				int height = JUIUtil.getTextHeight(_textPanel) + TextHeightMargin;
				if (JColl.hasElements(_textPanel.getChildren()))
				{
					int width = _statusPanel.getBounds().width - 17;
					if (!((GridData)_statusIconPanel.getLayoutData()).exclude)
					{
						width -= _statusIconPanel.getBounds().width + 3;
					}
					height = _textPanel.computeSize(width, SWT.DEFAULT).y;
				}
				// Anchors the top 8 pixels more than the content height above the bottom of the
				// form.
				_parentData.top = new FormAttachment(100, 100, -(height + 8));
			}
		}

		/// <summary>
		/// Lays out the grandparent recursively so siblings resize to the new strip height; a full
		/// redraw of the sidebar follows only when configured.
		/// </summary>
		private void relayout()
		{
			_parent.getParent().layout(true, true);
			if (SidebarConfiguration.UseFullRedrawMode.isTrue())
			{
				JUIUtil.redraw(_sidebar.getTopmostContainer(), true);
			}
		}

		/// <summary>
		/// Finds current by reference and returns the next entry if it is a document search. With
		/// all = [A, B] and current = A it returns B; current = B returns null because the loop
		/// stops before the last index, and a null current or array returns null.
		/// </summary>
		private SearchScope.DocumentSearch getNextScope(SearchScope current, SearchScope[] all)
		{
			for (int i = 0; current != null && all != null && i < all.Length - 1; i++)
			{
				if ((object)current == all[i] && all[i + 1] is SearchScope.DocumentSearch)
				{
					return (SearchScope.DocumentSearch)all[i + 1];
				}
			}
			return null;
		}

		private TightContainer createNearFavoriteParent(Composite parent, int style, int horizontalSpacing, int extraRightMargin)
		{
			// The left margin is 3 when no live favorite label exists and 0 otherwise;
			// showItemsIndicator builds the text before re-rendering the toggle, so this looks at
			// the label from the previous render.
			TightContainer container = new TightContainer(parent, SWT.NONE, 2, false, 0, 0, !JUIUtil.notDisposed(_toggleFavorite) ? 3 : 0, 3 + extraRightMargin);
			container.setHorizontalSpacing(horizontalSpacing);
			// A zero style falls back to the literal 4 as the horizontal alignment.
			container.setLayoutData(new GridData((style != 0) ? style : 4, SWT.FILL, true, true));
			return container;
		}

		/// <summary>
		/// A filter that hides items wins and drops the size text; otherwise the count is shown
		/// alone when the folder count is negative or equal, or as "X out of Y". For 50 loaded of
		/// 200 in the folder the result is the out-of message with 50 and 200.
		/// </summary>
		private string getItemsIndiciator(INavigationData newCtx, DocumentsViewer itemsContainer)
		{
			string sizeText = "";
			if (JTextUtil.isTrue(newCtx.getLibrary(), "library.IsRecycleBin"))
			{
				string librarySize = newCtx.getLibrary().getString("library.LibrarySize");
				if (librarySize != null)
				{
					// Size text exists only for recycle-bin libraries with a stored size;
					// Long.parseLong throws if that string is not a number.
					sizeText = JTextUtil.format(SideBarMessages.ItemsIndicatorSizeFormat, new object[1] { JTextUtil.formatSize(Long.parseLong(librarySize)) });
				}
			}
			int itemsCount = itemsContainer.getItemsCount();
			int filteredItemsCount = itemsContainer.getFilteredItemsCount();
			if (filteredItemsCount < itemsCount)
			{
				return JTextUtil.format(SideBarMessages.XItemsFilteredOutOf, new object[2] { Integer.valueOf(filteredItemsCount), Integer.valueOf(itemsCount) });
			}
			int folderItemCount = itemsContainer.getFolderItemCount();
			if (folderItemCount < 0 || itemsCount == folderItemCount)
			{
				if (itemsCount == 1)
				{
					return SideBarMessages.OneItem + sizeText;
				}
				return JTextUtil.format(SideBarMessages.XItems, new object[1] { Integer.valueOf(itemsCount) }) + sizeText;
			}
			return JTextUtil.format(SideBarMessages.XItemsOutOf, new object[2] { Integer.valueOf(itemsCount), Integer.valueOf(folderItemCount) }) + sizeText;
		}

		/// <summary>
		/// Only offline sites show a sync time, and only when the library has a last-sync value.
		/// </summary>
		private bool hasSyncTime(INavigationData newCtx)
		{
			return SiteHelper.isOffline(newCtx.getSiteConfiguration()) && newCtx.getLibrary() != null && newCtx.getLibrary().getLastSync(true) != null;
		}

		private void addLastSyncTimeLabel(ContentLibrary contentLibrary, TightContainer labelsParent)
		{
			Label label = new Label(labelsParent, SWT.NONE);
			label.setText(JTextUtil.format(SideBarMessages.LastSyncTime, new object[1] { DateTimeConverter.formatDate(contentLibrary.getLastSync(true)) }));
			label.setToolTipText(SideBarMessages.LastSyncTimeTooltip);
		}

		private void createToggleRecentItems(Composite parent, string recentViewId, bool isSelected, bool enabled)
		{
			Log.log(Level.FINEST, "Creating recent items view toggle");
			// The numeric style value is passed to CCombo as given; index 0 is recent items and
			// index 1 is all items, matching the add order.
			CCombo combo = new CCombo(parent, 8521736);
			combo.setEnabled(enabled);
			if (!enabled)
			{
				JUIUtil.setStickyEnabled(combo, true);
			}
			combo.add(SideBarMessages.RecentItems);
			combo.add(SideBarMessages.AllItems);
			int selectedIndex = isSelected ? 0 : 1;
			combo.select(selectedIndex);
			// The tooltip names the option not currently chosen.
			combo.setToolTipText(!isSelected ? SideBarMessages.ClickForRecentItems : SideBarMessages.ClickForAllItems);
			combo.addSelectionListener(new RecentItemsToggleListener(this, combo, selectedIndex, recentViewId, isSelected));
		}

		private void createShowMoreButton(bool enabled, int viewPageSize, Composite parent)
		{
			string showOlder = SideBarMessages.ShowOlder;
			Log.log(Level.FINEST, JTextUtil.format("createShowMoreLink: Creating show more crumb with text {0}", new object[1] { showOlder }));
			Button button = new Button(parent, SWT.NONE);
			if (!enabled)
			{
				JUIUtil.setStickyEnabled(button, true);
			}
			button.setEnabled(enabled);
			button.setText(showOlder);
			button.setToolTipText(JTextUtil.format(SideBarMessages.ShowOlderToolTip, new object[1] { Integer.valueOf(viewPageSize) }));
			button.addListener(SWT.Selection, new ShowMoreListener(this));
		}

		private void createShowAllLink(string linkText, Composite parent)
		{
			Log.log(Level.FINEST, JTextUtil.format("createShowAllLink: Creating show all crumb with text {0}", new object[1] { linkText }));
			Link link = new Link(parent, SWT.WRAP);
			link.setText(linkText);
			link.addListener(SWT.Selection, new ShowAllListener(this));
		}

		/// <summary>
		/// Order matters: displayMessage cleans the text panel, which blanks the sidebar status
		/// message, so the error is written to the sidebar afterward.
		/// </summary>
		private void renderPanelError(string errorMessage)
		{
			hideUserPropmptPanel(false);
			renderErrorIcon();
			displayMessage(errorMessage);
			_sidebar.setStatusMessage(errorMessage);
		}

		private void renderErrorIcon()
		{
			cleanPanel(_statusIconPanel);
			if (_statusIconPanel != null)
			{
				Label icon = new Label(_statusIconPanel, SWT.CENTER);
				icon.setImage(ICON_ERROR);
				icon.setLayoutData(new GridData(0, SWT.CENTER, false, true));
				setStatusIconPanelVisibility(true);
			}
		}

		public virtual void showUserPrompt(Composite composite, int timeToShow)
		{
			setStatusIconPanelVisibility(false);
			displayUserPrompt(composite, timeToShow);
		}

		/// <summary>
		/// Does nothing until createStatusPanel has run; otherwise it shows the given composite and
		/// schedules HidePromptRunnable with timeToShow as the delay.
		/// </summary>
		private void displayUserPrompt(Composite composite, int timeToShow)
		{
			if (_userPromptPanel != null && _textPanel != null)
			{
				_userPromptLayout.topControl = composite;
				showUserPromptPanel();
				JUIUtil.asyncExec(timeToShow, new HidePromptRunnable(this));
			}
		}

		private void showUserPromptPanel()
		{
			JUIUtil.setVisibleAndExclude(_textPanel, false);
			setStatusIconPanelVisibility(false);
			JUIUtil.setVisibleAndExclude(_userPromptPanel, true);
			_statusPanel.layout(true, true);
		}

		private static UIConfiguration getUIConfiguration()
		{
			return ExtensionsHelper.getConfigurationProvider().getUIConfiguration();
		}

		public virtual void showMessage(string message)
		{
			setStatusIconPanelVisibility(false);
			displayMessage(message);
		}

		public virtual bool isFavoriteLabelEnabled()
		{
			// True only while the toggle label exists, is not disposed, and shows the "on" image.
			return JUIUtil.notDisposed(_toggleFavorite) && FAVORITE_ON.equals(_toggleFavorite.getImage());
		}

		/// <summary>
		/// The Empty style is reported as not handled by returning false; every other style is
		/// shown in the strip and returns true.
		/// </summary>
		public virtual bool handleError(string title, string msg, SidebarErrorHandler.ErrorStyle style, System.Exception ex, bool moreDetails)
		{
			if (style == SidebarErrorHandler.ErrorStyle.Empty)
			{
				return false;
			}
			renderPanelError(msg);
			return true;
		}

		public virtual void cleanPanelError()
		{
			cleanPanel(_textPanel);
			cleanPanel(_statusIconPanel);
			_sidebar.setStatusMessage("");
		}

		public virtual void showUserPrompt(Composite composite)
		{
			// Uses 17000 as the display delay.
			showUserPrompt(composite, 17000);
		}

		public virtual void hideUserPropmptPanel()
		{
			hideUserPropmptPanel(true);
		}

		/// <summary>
		/// Swaps the visible prompt without changing its visibility or restarting the hide timer.
		/// </summary>
		public virtual void updateUserPrompt(Composite composite)
		{
			if (_userPromptPanel != null)
			{
				if (_textPanel != null)
				{
					_userPromptLayout.topControl = composite;
					_userPromptPanel.layout();
				}
			}
		}

		public virtual string getTextLable()
		{
			return _itemsIndicator;
		}

		public virtual Composite getTextPanel()
		{
			return _textPanel;
		}

		public virtual Composite geUserPromptPanel()
		{
			return _userPromptPanel;
		}

		public virtual Composite getStatusPanel()
		{
			return _statusPanel;
		}

		public virtual void cleanUserPromptPanel()
		{
			cleanPanel(_userPromptPanel);
		}

		/// <summary>
		/// Recalculates height and relayouts on each resize; since relayout can resize the strip
		/// again, the depth counter stops the recursion after four levels.
		/// </summary>
		internal class StatusPanelResizeListener : java.lang.Object, Listener
		{
			internal SidebarStatusPanel _panel;

			internal StatusPanelResizeListener(SidebarStatusPanel panel)
			{
				_panel = panel;
			}

			public virtual void handleEvent(Event e)
			{
				if (_panel.resizeRenterCount >= PANEL_RESIZE_LIMIT)
				{
					Log.warning("Fix for Stackoverflow in SET.Resize activate: resizeRenterCount >= 4");
					return;
				}
				try
				{
					_panel.resizeRenterCount = _panel.resizeRenterCount + 1;
					_panel.resetPanelHeight();
					_panel.relayout();
				}
				finally
				{
					// Runs even when layout throws, so the counter cannot stay raised and block
					// later resizes.
					_panel.resizeRenterCount = _panel.resizeRenterCount - 1;
				}
			}
		}

		/// <summary>
		/// Holds the scope and navigation data captured when the link was built.
		/// </summary>
		internal class ExtendSearchListener : SelectionAdapter
		{
			internal SidebarStatusPanel _panel;

			private readonly SearchPanel.Controller _controller;

			private readonly SearchScope.DocumentSearch _scope;

			private readonly INavigationData _navigationData;

			internal ExtendSearchListener(SidebarStatusPanel panel, SearchPanel.Controller controller, SearchScope.DocumentSearch scope, INavigationData navigationData)
			{
				_panel = panel;
				_controller = controller;
				_scope = scope;
				_navigationData = navigationData;
			}

			/// <summary>
			/// Casts the controller to SearchScopeEvents and re-enters the captured query context
			/// in the wider scope.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				((SearchScopeEvents)_controller).onEnter(_scope, _navigationData.getQuery().getQueryContext(), true);
			}
		}

		/// <summary>
		/// Asks the sidebar to refresh while fetching every item.
		/// </summary>
		internal class ShowAllListener : java.lang.Object, Listener
		{
			internal SidebarStatusPanel _panel;

			internal ShowAllListener(SidebarStatusPanel panel)
			{
				_panel = panel;
			}

			public virtual void handleEvent(Event e)
			{
				_panel._sidebar.getUserOperations().refresh(RefreshLevel.ItemsFetchAllRefresh);
			}
		}

		/// <summary>
		/// Asks the sidebar to refresh with the next page of items.
		/// </summary>
		internal class ShowMoreListener : java.lang.Object, Listener
		{
			internal SidebarStatusPanel _panel;

			internal ShowMoreListener(SidebarStatusPanel panel)
			{
				_panel = panel;
			}

			public virtual void handleEvent(Event e)
			{
				_panel._sidebar.getUserOperations().refresh(RefreshLevel.ItemsFetchNextPage);
			}
		}

		/// <summary>
		/// The initial index and flag describe the combo as built; they are not updated after a
		/// change, because each refresh rebuilds the panel with a new combo and listener.
		/// </summary>
		internal class RecentItemsToggleListener : SelectionAdapter
		{
			internal SidebarStatusPanel _panel;

			private readonly CCombo _combo;

			private readonly int _initialIndex;

			private readonly string _recentViewId;

			private readonly bool _isRecentSelected;

			internal RecentItemsToggleListener(SidebarStatusPanel panel, CCombo combo, int initialIndex, string recentViewId, bool isRecentSelected)
			{
				_panel = panel;
				_combo = combo;
				_initialIndex = initialIndex;
				_recentViewId = recentViewId;
				_isRecentSelected = isRecentSelected;
			}

			/// <summary>
			/// Reselecting the original entry is ignored; otherwise the preference is flipped
			/// before the refresh starts, so the refresh reads the new setting.
			/// </summary>
			public override void widgetSelected(SelectionEvent e)
			{
				if (_combo.getSelectionIndex() == _initialIndex)
				{
					return;
				}
				SelectionAdapter listener = this;
				getUIConfiguration().setUseRecentView(_recentViewId, !_isRecentSelected);
				new RecentViewRefreshOperation(this, _panel._sidebar, RefreshLevel.ItemsRefresh, _recentViewId, _isRecentSelected, _combo, listener).start();
			}

			/// <summary>
			/// On cancellation it writes the old preference back and restores the combo on the UI
			/// thread.
			/// </summary>
			internal class RecentViewRefreshOperation : RefreshOperation
			{
				internal RecentItemsToggleListener _owner;

				private readonly string _recentViewId;

				private readonly bool _isRecentSelected;

				private readonly CCombo _combo;

				private readonly SelectionAdapter _listener;

				internal RecentViewRefreshOperation(RecentItemsToggleListener owner, SideBarViewPart sidebar, RefreshLevel level, string recentViewId, bool isRecentSelected, CCombo combo, SelectionAdapter listener)
					: base(sidebar, level)
				{
					_owner = owner;
					_recentViewId = recentViewId;
					_isRecentSelected = isRecentSelected;
					_combo = combo;
					_listener = listener;
				}

				protected internal override void onCancel(OperationCanceledException e)
				{
					getUIConfiguration().setUseRecentView(_recentViewId, _isRecentSelected);
					// syncExec is used because the combo may only be changed on the UI thread.
					JUIUtil.syncExec(new RestoreToggleRunnable(this, _combo, _listener, _isRecentSelected));
				}

				internal class RestoreToggleRunnable : java.lang.Object, Runnable
				{
					internal RecentViewRefreshOperation _operation;

					private readonly CCombo _combo;

					private readonly SelectionAdapter _listener;

					private readonly bool _isRecentSelected;

					internal RestoreToggleRunnable(RecentViewRefreshOperation operation, CCombo combo, SelectionAdapter listener, bool isRecentSelected)
					{
						_operation = operation;
						_combo = combo;
						_listener = listener;
						_isRecentSelected = isRecentSelected;
					}

					/// <summary>
					/// Detaches the listener while the old selection and tooltip are restored, then
					/// attaches it again so later changes are still handled.
					/// </summary>
					public virtual void run()
					{
						_combo.removeSelectionListener(_listener);
						_combo.setToolTipText(!_isRecentSelected ? SideBarMessages.ClickForRecentItems : SideBarMessages.ClickForAllItems);
						_combo.select(_isRecentSelected ? 0 : 1);
						_combo.addSelectionListener(_listener);
					}
				}
			}
		}

		/// <summary>
		/// Runs the delete action for the favorite found in the provisioned list.
		/// </summary>
		internal class DeleteFavoriteListener : SelectionAdapter
		{
			internal SidebarStatusPanel _panel;

			private readonly IFavorite _favorite;

			internal DeleteFavoriteListener(SidebarStatusPanel panel, IFavorite favorite)
			{
				_panel = panel;
				_favorite = favorite;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				new DeleteFavoritesAction(_panel._sidebar, _favorite).run();
			}
		}

		/// <summary>
		/// Runs the create-favorite action for the location favorite.
		/// </summary>
		internal class AddFavoriteListener : SelectionAdapter
		{
			internal SidebarStatusPanel _panel;

			private readonly IFavorite _favorite;

			internal AddFavoriteListener(SidebarStatusPanel panel, IFavorite favorite)
			{
				_panel = panel;
				_favorite = favorite;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				new EditFavoriteAction.Create(_panel._sidebar, _favorite).run();
			}
		}

		internal class HidePromptRunnable : java.lang.Object, Runnable
		{
			internal SidebarStatusPanel _panel;

			internal HidePromptRunnable(SidebarStatusPanel panel)
			{
				_panel = panel;
			}

			/// <summary>
			/// Calls the overload that also lays out the strip, ending the prompt started by
			/// displayUserPrompt.
			/// </summary>
			public virtual void run()
			{
				_panel.hideUserPropmptPanel();
			}
		}
	}
}
