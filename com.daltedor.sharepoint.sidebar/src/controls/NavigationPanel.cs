/*
 * A navigation toolbar row for the sidebar: back, forward and history buttons, a search/navigation
 * control and an animated refresh button, with their enabled states kept in step with the sidebar
 * model. The constructor builds the history buttons first, then lays out the search control and
 * refresh button in an order that depends on areHistoryButtonsInOutlook(). When that is true, the
 * local history buttons are hidden and button messages from the host window are replayed on them
 * as mouse events. A bool array with one slot per NavigationButtons value is shared by the button
 * handlers, so a popup opened by dragging a button cancels the navigation its release would
 * otherwise trigger. Enablement changes come from model callbacks, navigation-history callbacks
 * and setEnabled, and refresh enablement always passes through setRefreshEnabled on the UI thread.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.utils;
using ikvm.@internal;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using java.net;
using java.io;
using java.lang;
using _Runnable = java.lang.Runnable;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public class NavigationPanel : TightContainer, SidebarModelChangedListener
    {
        /// <summary>
        /// Overrides setEnabled without calling the base, so only the panel flag and the child
        /// buttons change, not the composite's SWT state. Full-properties mode forces everything
        /// off whatever is passed. Example: enabled true, not in full mode, history with back only:
        /// back on, forward off, history on.
        /// </summary>
        public override void setEnabled(bool enabled)
        {
            bool enablePanel = enabled && !_isFullPropertiesMode;
            // Assigned before setRefreshEnabled below, because its runnable reads _enabled when it
            // runs.
            _enabled = enablePanel;

            // The history may be null here, so both checks fall back to false and every history
            // button is disabled.
            NavigationHistory hist = this._sidebar.getModel().getNavigationHistory();
            bool navigateBack = hist != null && hist.hasBack();
            bool navigateForward = hist != null && hist.hasForward();
            this._forwardLabel.setEnabled(enablePanel && navigateForward);
            this._backLabel.setEnabled(enablePanel && navigateBack);
            this._historyLabel.setEnabled(enablePanel && (navigateBack || navigateForward));

            // With branding in the header banner, any configured site is enough for refresh;
            // otherwise a site must be selected.
            bool selectedSite = BrandingProvider.SHOW_BRANDING_IN_HEADER_BANNER.isTrue(new object[0]) 
            ? JColl.hasElements(_sidebar.getModel().getSiteConfigurations())
            : _sidebar.getModel().getSiteConfiguration() != null;
            setRefreshEnabled(enablePanel && selectedSite);
        }

        /// <summary>
        /// The field is stored first so that setEnabled computes a disabled panel; base.setEnabled
        /// then also switches the composite itself. Leaving the mode re-enables the buttons
        /// according to the current history.
        /// </summary>
        public virtual void setIsFullPropertiesMode(bool isFullPropertiesMode)
        {
            _isFullPropertiesMode = isFullPropertiesMode;
            setEnabled(!isFullPropertiesMode);
            base.setEnabled(!isFullPropertiesMode);
        }

        /// <summary>
        /// The base call passes a count of 5 plus two scaled values; attachToOutlook later sets the
        /// GridLayout to 2 columns once the history buttons are excluded.
        /// </summary>
        public NavigationPanel(SideBarViewPart sidebar, Composite parent, int style)
        : base(parent, style, 5, false, JUIUtil.scale(5), JUIUtil.scale(5))
        {
            _sidebar = sidebar;
            // Set before any control is made, since the refresh runnable ANDs with this flag.
            _enabled = true;
            createHistoryControls();
            // Creation order sets the grid column order: in embedded mode the search control comes
            // before refresh, otherwise refresh comes before search.
            if (areHistoryButtonsInOutlook())
            {
                createSearchNavigationControls();
                createRefreshControls();
            }
            else
            {
                createRefreshControls();
                createSearchNavigationControls();
            }                
            // Model callbacks such as navigationContextChanged are delivered through the UI async
            // invoker.
            _sidebar.getModel().addListener(ListenerInvoker.UIASyncInvoke, this);
            // This listener sets the three buttons from the history alone; it does not consult
            // _enabled or full-properties mode.
            _sidebar.getModel().getNavigationHistory().addUIListener(new NavigationPanelNavigationHistoryListenerAnonymousInnerClassHelper(this));
            this.layout();
            this.setBackground(JUIUtil.getCSSColor("tab-bar-background-color", null));
            // INHERIT_FORCE makes the child controls draw with the panel's CSS background.
            this.setBackgroundMode(SWT.INHERIT_FORCE);
            this.redraw();
        }

        public virtual NavigationSearchControl getNavigationControl()
        {
            return _navControl;
        }

        public class NavigationPanelNavigationHistoryListenerAnonymousInnerClassHelper : NavigationHistory.Listener
        {
            private readonly NavigationPanel outerInstance;

            public NavigationPanelNavigationHistoryListenerAnonymousInnerClassHelper(NavigationPanel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            /// <summary>
            /// Back follows hasBack, forward follows hasForward, and history is on when either is
            /// true.
            /// </summary>
            public virtual void onChange(NavigationHistory hist)
            {
                outerInstance._backLabel.setEnabled(hist.hasBack());
                outerInstance._forwardLabel.setEnabled(hist.hasForward());
                outerInstance._historyLabel.setEnabled(hist.hasBack() || hist.hasForward());
            }
        }

        /// <summary>
        /// syncExec lets callers on any thread start the refresh animation and blocks them until it
        /// has started.
        /// </summary>
        public virtual void startOperation()
        {
            JUIUtil.syncExec(new StartOperationRunnableAnonymousInnerClassHelper(this));
        }

        public class StartOperationRunnableAnonymousInnerClassHelper : _Runnable
        {
            private readonly NavigationPanel outerInstance;

            public StartOperationRunnableAnonymousInnerClassHelper(NavigationPanel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public virtual void run()
            {
                outerInstance._refreshLabel.start();
            }
        }

        /// <summary>
        /// Runs on the UI thread through syncExec; the requested value is combined with the panel's
        /// _enabled flag at run time.
        /// </summary>
        public virtual void setRefreshEnabled(bool enable)
        {
            JUIUtil.syncExec(new RunnableAnonymousInnerClassHelper(this, enable));
        }

        public class RunnableAnonymousInnerClassHelper : _Runnable
        {
            private readonly NavigationPanel outerInstance;

            private bool enableRefresh;

            public RunnableAnonymousInnerClassHelper(NavigationPanel outerInstance, bool enableRefresh)
            {
                this.outerInstance = outerInstance;
                this.enableRefresh = enableRefresh;
            }

            public virtual void run()
            {
                // Non-short-circuit AND of two bools, turned into 1 or 0. Example: enableRefresh
                // true with _enabled false gives 0, so the animation stops and the button is
                // disabled.
                int enableRefreshButton = enableRefresh & outerInstance._enabled ? 1 : 0;
                // The animation is stopped with the final enabled state before the button itself
                // is switched.
                outerInstance._refreshLabel.stop(enableRefreshButton != 0);
                outerInstance._refreshLabel.setEnabled(enableRefreshButton != 0);
            }
        }

        /// <summary>
        /// The enabled array starts all false and is shared by the three selection adapters and the
        /// drag listener. A true slot means the next selection of that button is skipped, and the
        /// adapter then clears it.
        /// </summary>
        private void createHistoryControls()
        {
            bool[] enabled = new bool[NavigationButtons.values().Length];

            this._backLabel = NavigationButtons.BACKWARD.createButton(_sidebar, this);
            this._backLabel.setToolTipText(Messages.NavigationPanel_BackTooltip);
            this._backLabel.setImage(FabricImages.NavigateBack.getImage());
            this._backLabel.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper(this, enabled));
            this._backLabel.setLayoutData(new GridData());

            this._forwardLabel = NavigationButtons.FORWARD.createButton(_sidebar, this);
            this._forwardLabel.setImage(FabricImages.NavigateForward.getImage());
            this._forwardLabel.setToolTipText(Messages.NavigationPanel_ForwardTooltip);
            this._forwardLabel.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper2(this, enabled));
            this._forwardLabel.setLayoutData(new GridData());

            this._historyLabel = NavigationButtons.HISTORY.createButton(_sidebar, this);
            this._historyLabel.setImage(FabricImages.Combo.getImage());
            this._historyLabel.setToolTipText(Messages.NavigationPanel_HistoryTooltip);
            this._historyLabel.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper3(this, enabled));
            this._historyLabel.setLayoutData(new GridData());

            // Only back and forward listen for DragDetect; dragging either opens the history popup
            // instead of navigating.
            ListenerAnonymousInnerClassHelper historyListener = new ListenerAnonymousInnerClassHelper(this, enabled);
            this._backLabel.addListener(SWT.DragDetect, historyListener);
            this._forwardLabel.addListener(SWT.DragDetect, historyListener);

            // In embedded mode the buttons are still created, because host messages are dispatched
            // to them, but they are hidden.
            if (areHistoryButtonsInOutlook())
            {                
                attachToOutlook();
            }
        }

        public static bool areHistoryButtonsInOutlook()
        {
            return JUIUtil.EMBEDDED_WINDOW;
        }

        public class SelectionAdapterAnonymousInnerClassHelper : SelectionAdapter
        {
            private readonly NavigationPanel outerInstance;

            private bool[] enabled;

            public SelectionAdapterAnonymousInnerClassHelper(NavigationPanel outerInstance, bool[] enabled)
            {
                this.outerInstance = outerInstance;
                this.enabled = enabled;
            }

            /// <summary>
            /// Navigates back unless a drag popup flagged this button, and always clears the flag.
            /// Example: a drag sets the slot true, the release selection skips navigation and
            /// resets it, and the next click navigates.
            /// </summary>
            public override void widgetSelected(SelectionEvent se)
            {
                if (!enabled[NavigationButtons.BACKWARD.ordinal()])
                {
                    outerInstance._sidebar.getUserOperations().navigateBack();
                }
                enabled[NavigationButtons.BACKWARD.ordinal()] = false;
            }
        }

        public class SelectionAdapterAnonymousInnerClassHelper2 : SelectionAdapter
        {
            private readonly NavigationPanel outerInstance;

            private bool[] enabled;

            public SelectionAdapterAnonymousInnerClassHelper2(NavigationPanel outerInstance, bool[] enabled)
            {
                this.outerInstance = outerInstance;
                this.enabled = enabled;
            }

            /// <summary>
            /// Same skip-once rule as the back adapter, using the FORWARD slot and navigateForward.
            /// </summary>
            public override void widgetSelected(SelectionEvent se)
            {
                if (!enabled[NavigationButtons.FORWARD.ordinal()])
                {
                    outerInstance._sidebar.getUserOperations().navigateForward();
                }
                enabled[NavigationButtons.FORWARD.ordinal()] = false;
            }
        }

        public class SelectionAdapterAnonymousInnerClassHelper3 : SelectionAdapter
        {
            private readonly NavigationPanel outerInstance;

            private bool[] enabled;

            public SelectionAdapterAnonymousInnerClassHelper3(NavigationPanel outerInstance, bool[] enabled)
            {
                this.outerInstance = outerInstance;
                this.enabled = enabled;
            }

            public override void widgetSelected(SelectionEvent se)
            {
                // Opens the history popup unless the HISTORY slot is set; a null menu ends the
                // handler before the slot is cleared.
                if (!enabled[NavigationButtons.HISTORY.ordinal()])
                {
                    Menu menu = outerInstance._sidebar.getNavigationHistoryDropMenu(outerInstance);
                    if (menu == null)
                    {
                        return;
                    }

                    TrackableAction.register(ActionInformation.ActionNames.SHOW_RECENTLY_POPUP, 
                        ActionInformation.ActionType.ACTION_PERFORMED, 
                        ActionInformation.ItemType.BOOKMARK);

                    // Maps the panel's local point (0, height) to display coordinates, so the menu
                    // opens at the panel's bottom-left corner.
                    Point point = outerInstance.getDisplay().map(outerInstance, null, 0, outerInstance.getBounds().height);
                    if (areHistoryButtonsInOutlook())
                    {
                        // In embedded mode the event coordinates are used instead; they come from
                        // the host message replayed in aUIHandle.
                        point = new Point(se.x, se.y);
                    }
                    menu.setLocation(point.x, point.y);
                    menu.setVisible(true);
                    // Focuses the menu's shell so that keyboard input goes to the popup.
                    menu.getShell().forceFocus();

                    menu.addMenuListener(new MenuAdapterAnonymousInnerClassHelper2(this, menu));
                }
                enabled[NavigationButtons.HISTORY.ordinal()] = false;
            }

            public class MenuAdapterAnonymousInnerClassHelper2 : MenuAdapter
            {
                private readonly NavigationPanel.SelectionAdapterAnonymousInnerClassHelper3 outerInstance;

                private Menu menu;

                public MenuAdapterAnonymousInnerClassHelper2(NavigationPanel.SelectionAdapterAnonymousInnerClassHelper3 outerInstance, Menu menu)
                {
                    this.outerInstance = outerInstance;
                    this.menu = menu;
                }

                /// <summary>
                /// The popup took the real mouse release, so a synthetic MouseUp is sent to the
                /// history label's listeners to complete its press.
                /// </summary>
                public override void menuHidden(MenuEvent ignored)
                {
                    Event evt = new Event();
                    evt.widget = outerInstance.outerInstance._historyLabel;
                    outerInstance.outerInstance._historyLabel.notifyListeners(SWT.MouseUp, evt);
                    // Disposal is deferred with asyncExec so the menu is not destroyed while its
                    // own hide event is still being handled.
                    JUIUtil.asyncExec(new _RunnableAnonymousInnerClassHelper(this, menu));
                }

                public class _RunnableAnonymousInnerClassHelper : _Runnable
                {
                    private readonly NavigationPanel.SelectionAdapterAnonymousInnerClassHelper3.MenuAdapterAnonymousInnerClassHelper2 outerInstance;

                    private Menu menu;

                    public _RunnableAnonymousInnerClassHelper(NavigationPanel.SelectionAdapterAnonymousInnerClassHelper3.MenuAdapterAnonymousInnerClassHelper2 outerInstance, Menu menu)
                    {
                        this.outerInstance = outerInstance;
                        this.menu = menu;
                    }

                    public virtual void run()
                    {
                        menu.dispose();
                        // After disposal, focus is handed back to the history button through
                        // NavigationButtons.
                        NavigationButtons.HISTORY.setFocus(outerInstance.outerInstance.outerInstance._sidebar);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the history popup for the widget that raised the event, if that widget is enabled.
        /// It then flags that widget's button so the selection that follows does not also navigate.
        /// Any source other than the back label sets the forward flag. It hears a drag started on
        /// the back or forward button; the menu then takes the release.
        /// </summary>
        public class ListenerAnonymousInnerClassHelper : SelectionAdapter, Listener
        {
            private readonly NavigationPanel outerInstance;

            private bool[] enabled;

            public ListenerAnonymousInnerClassHelper(NavigationPanel outerInstance, bool[] enabled)
            {
                this.outerInstance = outerInstance;
                this.enabled = enabled;
            }

            /// <summary>
            /// Wraps the raw DragDetect event in a SelectionEvent so drags and selections share one
            /// handling path.
            /// </summary>
            public virtual void handleEvent(Event e)
            {
                widgetSelected(new SelectionEvent(e));
            }

            public override void widgetSelected(SelectionEvent selectionEvent)
            {
                // A disabled source opens nothing and leaves the flags as they are.
                if (!((Control)selectionEvent.getSource()).isEnabled())
                {
                    return;
                }
                Menu menu = outerInstance._sidebar.getNavigationHistoryDropMenu(outerInstance);
                if (menu == null)
                {
                    return;
                }

                TrackableAction.register(ActionInformation.ActionNames.SHOW_RECENTLY_POPUP, 
                    ActionInformation.ActionType.ACTION_PERFORMED, 
                    ActionInformation.ItemType.BOOKMARK);

                // Placement follows the same rule as the history button: below the panel, or at
                // the event point in embedded mode.
                Point point = outerInstance.getDisplay().map(outerInstance, null, 0, outerInstance.getBounds().height);
                if (areHistoryButtonsInOutlook())
                {
                    point = new Point(selectionEvent.x, selectionEvent.y);
                }
                menu.setLocation(point.x, point.y);
                menu.setVisible(true);
                menu.getShell().forceFocus();

                menu.addMenuListener(new MenuAdapterAnonymousInnerClassHelper3(this, selectionEvent, menu));
                if (selectionEvent.getSource() == outerInstance._backLabel)
                {
                    enabled[NavigationButtons.BACKWARD.ordinal()] = true;
                }
                else
                {
                    enabled[NavigationButtons.FORWARD.ordinal()] = true;
                }
            }

            public class MenuAdapterAnonymousInnerClassHelper3 : MenuAdapter
            {
                private readonly NavigationPanel.ListenerAnonymousInnerClassHelper outerInstance;

                private SelectionEvent selectionEvent;
                private Menu menu;

                public MenuAdapterAnonymousInnerClassHelper3(NavigationPanel.ListenerAnonymousInnerClassHelper outerInstance, SelectionEvent selectionEvent, Menu menu)
                {
                    this.outerInstance = outerInstance;
                    this.selectionEvent = selectionEvent;
                    this.menu = menu;
                }

                public override void menuHidden(MenuEvent ignored)
                {
                    Event evt = new Event();
                    evt.widget = selectionEvent.widget;
                    // Sends the synthetic MouseUp to the widget that started the drag; the flag
                    // set above then makes its selection handler skip navigation.
                    selectionEvent.widget.notifyListeners(SWT.MouseUp, evt);
                    JUIUtil.asyncExec(new RunnableAnonymousInnerClassHelper(this, menu));
                }

                public class RunnableAnonymousInnerClassHelper : _Runnable
                {
                    private readonly NavigationPanel.ListenerAnonymousInnerClassHelper.MenuAdapterAnonymousInnerClassHelper3 outerInstance;

                    private Menu menu;

                    public RunnableAnonymousInnerClassHelper(NavigationPanel.ListenerAnonymousInnerClassHelper.MenuAdapterAnonymousInnerClassHelper3 outerInstance, Menu menu)
                    {
                        this.outerInstance = outerInstance;
                        this.menu = menu;
                    }

                    public virtual void run()
                    {
                        menu.dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The wrapping container is laid out to fill and grab horizontal space, so the search
        /// control takes whatever width the buttons leave.
        /// </summary>
        private void createSearchNavigationControls()
        {
            TightContainer navigationAndSearchContainer = new TightContainer(this, SWT.NONE, 2, false, 
                1, 1, JUIUtil.scale(3) + 1, 1);

            navigationAndSearchContainer.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));

            _navControl = new NavigationSearchControl(_sidebar, navigationAndSearchContainer, SWT.NONE);
            _navControl.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
        }

        private void createRefreshControls()
        {
            // The animated GIF is read from the SidebarImages resources and passed to
            // AnimatedLabel together with the FabricImages.AJAXLoader image.
            InputStream refreshStream = Constants.getStream(ClassLiteral<SidebarImages>.Value, "actions/", "AjaxLoader.Animated", ".gif");
            this._refreshLabel = new AnimatedLabel(this, refreshStream, FabricImages.AJAXLoader);
            this._refreshLabel.setToolTipText(Messages.NavigationPanel_RefreshTooltip);
            this._refreshLabel.addSelectionListener(new SelectionAdapterAnonymousInnerClassHelper4(this));
            GridData refreshLayoutData = new GridData(GridData.CENTER, GridData.FILL, false, true);
            // Width is the loader image's width plus scale(6); a 16-pixel image at scale 1 gives
            // 22. Setting widthHint to the same value keeps the column at that width.
            refreshLayoutData.minimumWidth = FabricImages.AJAXLoader.getImage().getBounds().width + JUIUtil.scale(6);
            refreshLayoutData.widthHint = refreshLayoutData.minimumWidth;
            this._refreshLabel.setLayoutData(refreshLayoutData);
        }

        public class SelectionAdapterAnonymousInnerClassHelper4 : SelectionAdapter
        {
            private readonly NavigationPanel outerInstance;

            public SelectionAdapterAnonymousInnerClassHelper4(NavigationPanel outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            /// <summary>
            /// Refresh always acts on the currently selected tab, not on a fixed one.
            /// </summary>
            public override void widgetSelected(SelectionEvent se)
            {
                outerInstance._sidebar.getSelectedTab().refresh();
            }
        }

        /// <summary>
        /// Hides and excludes the three local buttons, leaving two grid columns for search and
        /// refresh, shows the host's buttons and listens for NAVIGATIONBUTTONPRESSED messages. The
        /// handler object is not kept by this panel.
        /// </summary>
        private void attachToOutlook()
        {
            JUIUtil.setVisibleAndExclude(_backLabel, false);
            JUIUtil.setVisibleAndExclude(_forwardLabel, false);
            JUIUtil.setVisibleAndExclude(_historyLabel, false);
            ((GridLayout)this.getLayout()).numColumns = 2;
            NavigationButtons.BACKWARD.setVisible(_sidebar, true);
            NavigationButtons.FORWARD.setVisible(_sidebar, true);
            NavigationButtons.HISTORY.setVisible(_sidebar, true);
            DirectMessageInstanceHandlerAnonymousInnerClassHelper handler = new DirectMessageInstanceHandlerAnonymousInnerClassHelper(this);
            handler.setSideBar(_sidebar);


            new MessageListener.DirectMessageInstanceHandler(_sidebar.getMessageListener(), "NAVIGATIONBUTTONPRESSED", handler);
        }

        public class DirectMessageInstanceHandlerAnonymousInnerClassHelper : DirectMessage.UIAsync
        {
            private readonly NavigationPanel outerInstance;

            public DirectMessageInstanceHandlerAnonymousInnerClassHelper(NavigationPanel outerInstance)
            {
                this.outerInstance = outerInstance;
            }


            /// <summary>
            /// msgParams holds the button ordinal, a press flag, then x and y. A non-numeric
            /// ordinal or coordinate makes Integer.parseInt throw, and fewer than four entries fail
            /// on indexing.
            /// </summary>
            protected internal override void aUIHandle(string[] msgParams)
            {
                int ordinal = Integer.parseInt(msgParams[0]);
                // Ordinals other than back, forward and history are ignored before anything else
                // is parsed.
                if (ordinal != NavigationButtons.BACKWARD.ordinal() && 
                    ordinal != NavigationButtons.FORWARD.ordinal() && 
                    ordinal != NavigationButtons.HISTORY.ordinal())
                {
                    return;
                }
                // Example: FORWARD's ordinal with a false press flag builds a MouseUp at the given
                // point and dispatches it to _forwardLabel.
                bool isPress = JTextUtil.isTrue(msgParams[1]);
                Event evt = new Event();
                evt.type = isPress == false ? SWT.MouseUp : SWT.MouseDown;
                evt.x = Integer.parseInt(msgParams[2]);
                evt.y = Integer.parseInt(msgParams[3]);
                evt.widget = ordinal == NavigationButtons.BACKWARD.ordinal() ? outerInstance._backLabel : 
                    (ordinal == NavigationButtons.FORWARD.ordinal() ? outerInstance._forwardLabel : outerInstance._historyLabel);
                // Listeners are called directly with the prepared event rather than through
                // notifyListeners, so evt.widget and the coordinates reach them as set here.
                Listener[] listeners = evt.widget.getListeners(evt.type);
                foreach (Listener listener in listeners)
                {
                    listener.handleEvent(evt);
                }
                // A press only delivers MouseDown; a release also clicks the label at the event
                // point, which raises its selection.
                if (isPress)
                {
                    return;
                }

                ((ClickableLabel)evt.widget).click(new Point(evt.x, evt.y));
            }
        }

        public virtual bool getIsFullPropertiesMode()
        {
            return _isFullPropertiesMode;
        }




        /// <summary>
        /// Relayout happens only when setVisibleAndExclude returns true; refresh enablement is
        /// updated whatever it returns.
        /// </summary>
        private void showRefreshLabel(bool visible)
        {
            setRefreshEnabled(visible);
            if (JUIUtil.setVisibleAndExclude(_refreshLabel, visible))
            {
                this.layout(true, true);
            }
        }

        /// <summary>
        /// Requires both the panel's own flag and the SWT state, because the setEnabled override
        /// changes only _enabled.
        /// </summary>
        public override bool isEnabled()
        {
            if (_enabled && base.isEnabled())
                return true;
            return false;
        }

        /// <summary>
        /// Changes the host's button only in embedded mode, and returns the requested value either
        /// way.
        /// </summary>
        private bool setOutlookButtonEnabled(NavigationButtons button, bool enabled)
        {
            if (areHistoryButtonsInOutlook())
            {
                button.setEnabled(_sidebar, enabled);
            }
            return enabled;
        }

        /// <summary>
        /// Ignored in full-properties mode and after the sidebar is disposed. Button states come
        /// from the new context's history flags.
        /// </summary>
        public virtual void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
        {
            if (getIsFullPropertiesMode())
            {
                return;
            }
            if(_sidebar.isDisposed())
                return;
            _backLabel.setEnabled(newCtx.hasHistoryBack());
            _forwardLabel.setEnabled(newCtx.hasHistoryForward());
            _historyLabel.setEnabled(newCtx.hasHistoryForward() || newCtx.hasHistoryBack());
            // The refresh label is shown or hidden only while the document tab is selected, and it
            // is shown when the context is not the home location.
            if (_sidebar.getDocumentTab() == _sidebar.getSelectedTab())
            {
                showRefreshLabel(newCtx != null && JTextUtil.isFalse(newCtx, "IsHomeLocation"));
            }
        }

        /// <summary>
        /// With branding outside the header banner, losing the selected site disables refresh. This
        /// callback never re-enables it; setEnabled does.
        /// </summary>
        public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
        {
            if (BrandingProvider.SHOW_BRANDING_IN_HEADER_BANNER.isFalse(new object[0])
            && newSite == null)
            {
                setRefreshEnabled(false);
            }
        }

        public virtual void visibleColumnsConfigurationChanged()
        {

        }

        private static RGB GRADIENT_TOP = new RGB(238, 243, 249);
        private static RGB GRADIENT_BOTTOM = new RGB(238, 243, 249);

        private SideBarViewPart _sidebar;
        private DisablingSupportedLabel _backLabel;
        private DisablingSupportedLabel _forwardLabel;
        private DisablingSupportedLabel _historyLabel;
        private AnimatedLabel _refreshLabel;
        private NavigationSearchControl _navControl;
        private Rectangle _region;
        /// <summary>
        /// Panel-level enabled flag kept apart from the composite's SWT state; setEnabled,
        /// isEnabled and the refresh runnable read it.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// While true, setEnabled keeps everything disabled and navigationContextChanged does
        /// nothing.
        /// </summary>
        private bool _isFullPropertiesMode;
    }
}
