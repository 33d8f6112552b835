using ikvm.@internal;
using ikvm.extensions;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using org.eclipse.swt;

namespace com.daltedor.sharepoint.sidebar
{
    public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, ILicenseChanged, org.eclipse.ui.ISizeProvider, IUIWidgetsHandler, FocusHandler
    {
        [LineNumberTable(new byte[] { 157, 192, 98, 108, 103, 103, 127, 7, 110, 242, 69, 120, 118, 124, 115, 110, 121, 117, 114, 147, 141, 120, 149, 127, 5, 114, 146, 108, 108, 111, 44, 135, 100, 111, 110, 14, 233, 71, 104, 127, 5, 105, 114, 114, 201, 144, 127, 0, 141, 109, 141, 109, 141, 136, 121, 114, 105, 139, 169, 127, 4, 182, 183, 109, 140, 104, 108, 109, 112, 113, 119, 248, 74, 104, 103, 10, 104, 231, 54, 130, 111, 253, 70, 104, 103, 238, 58, 99, 188, 104, 103, 4, 69, 104, 135 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void createPartControl(org.eclipse.swt.widgets.Composite viewParent)
        {
            // This is set once the people-aware or plain layout has been chosen. If a throw
            // escapes the catch below, the finally block still marks the part as created and
            // clears the initializing reference.
            bool layoutChosen = false;
            try
            {
                // The return values are not used. Both calls run before any widget is created.
                org.eclipse.ui.PlatformUI.getWorkbench().getProgressService();
                com.daltedor.contentlibrary.ContentSiteConnection.getFactories();
                // This stays set only while the controls are being built, so code running during
                // construction can reach the part before it is fully created. Both exits below
                // clear it again.
                _initializingSideBarViewPart = this;
                ((org.eclipse.swt.widgets.Widget)((org.eclipse.ui.IWorkbenchSite)getViewSite()).getPage().getWorkbenchWindow().getShell()).setData(ClassLiteral<SideBarViewPart>.Value.getName(), this);
                _topmostContainer = new com.daltedor.common.controls.StackLayoutContainer(viewParent, org.eclipse.swt.SWT.NONE);
                _topmostContainer.addControlListener(new SideBarViewPart.TopmostContainerResizeListener(this));
                this._wrap = new com.daltedor.common.controls.RedrawComposite(_topmostContainer, org.eclipse.swt.SWT.NONE);
                _wrap.setRedrawOnLayout(com.daltedor.configurations.SidebarConfiguration.UseFullRedrawMode.isTrue());
                _wrap.addDisposeListener((org.eclipse.swt.events.DisposeListener)_disposedListeners.getPublisher());
                // The wrapper is the normal top control. onPropertiesTabOpen swaps in a properties
                // container and onPropertiesTabClose swaps the wrapper back.
                _topmostContainer.setTopControl(_wrap, false);
                _tabListener = new SideBarViewPart.TabListener(this);
                this._tabControl = new com.daltedor.sharepoint.sidebar.tabs.TabControl(_wrap, false, 0);
                // The tab strip fills horizontally but does not grab extra
                // vertical space, which is left to the tab container below.
                _tabControl.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, false));
                com.daltedor.common.JUIUtil.setBackroundRecurse(_tabControl, Constants.getTabBackground());
                _tabControl.addListener(_tabListener);
                createSearchControl(_tabControl);
                this._tabContainer = new com.daltedor.common.controls.StackLayoutContainer(_tabControl, org.eclipse.swt.SWT.NONE);
                _tabContainer.setLayoutData(new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
                // Tabs appear in the order they are added: documents first, then external tabs,
                // the people tab, and the browser-hosted tabs.
                this._documentsTab = new com.daltedor.sharepoint.sidebar.tabs.DocumentsTab(this, _servicesHelper.getKey(), _tabContainer, 0);
                _documentsTab.addListener(_tabListener);
                _tabControl.addTab(_documentsTab);
                _externalTabsProvider = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getExternalTabsProvider();
                if (_externalTabsProvider != null)
                {
                    com.daltedor.sharepoint.sidebar.tabs.ISidebarTab[] array = _externalTabsProvider.createExternalTabs(this, _tabContainer, 0, _servicesHelper.getKey());
                    // A provider may return null or an empty array. In either case no external
                    // tabs are added.
                    if (array != null)
                    {
                        com.daltedor.sharepoint.sidebar.tabs.ISidebarTab[] array2 = array;
                        int num = array2.Length;
                        for (int i = 0; i < num; i++)
                        {
                            com.daltedor.sharepoint.sidebar.tabs.ISidebarTab iSidebarTab = array2[i];
                            iSidebarTab.addListener(_tabListener);
                            _tabControl.addTab(iSidebarTab);
                        }
                    }
                }
                if (com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getPeopleTabProvider() != null)
                {
                    this._peopleTab = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getPeopleTabProvider().createPeopleTab(this, _tabContainer, 0, _servicesHelper.getKey());
                    // A provider can exist and still decline to create the tab. The people tab
                    // mode is applied only after the tab is registered.
                    if (_peopleTab != null)
                    {
                        _peopleTab.addListener(_tabListener);
                        _tabControl.addTab(_peopleTab);
                        _peopleTab.createPersonalControl();
                        setPeopleTabMode();
                    }
                }
                else
                {
                    Log.fine("People tab provider was not found");
                }
                // The Yammer tab needs both the social setting and the branding flag to be true.
                if (com.daltedor.configurations.SocialConfiguration.YammerEnabled.isTrue() && com.daltedor.sharepoint.sidebar.extensions.BrandingProvider.evz.isTrue())
                {
                    createBrowserHostTab(false, SideBarMessages_DoNotTranslate.YammerTabName);
                }
                if (com.daltedor.configurations.SocialConfiguration.TopicsEnabled.isTrue())
                {
                    createBrowserHostTab(false, SideBarMessages_DoNotTranslate.TopicsTabName);
                }
                if (com.daltedor.configurations.K2Configuration.K2Integration.isTrue())
                {
                    createBrowserHostTab(false, SideBarMessages_DoNotTranslate.K2TabName);
                }
                onDrilldownTabChange(false);
                // The tab saved from the last session is restored only when this model has no
                // parent model. Outside the explorer, the documents tab is selected instead.
                com.daltedor.sharepoint.sidebar.tabs.ISidebarTab tab = getTab(_configProvider.getProperty(SELECTED_TAB_NAME_PROPERTY));
                if (tab != null && !_model.hasParentModel())
                {
                    if (isExplorer())
                    {
                        selectStartTab(tab);
                    }
                    else
                    {
                        selectDocumentTab();
                    }
                }
                else
                {
                    // This falls back to the documents tab when nothing asks to be selected on
                    // startup. The second argument is true only when some other tab wins.
                    com.daltedor.sharepoint.sidebar.tabs.ISidebarTab iSidebarTab2 = (com.daltedor.sharepoint.sidebar.tabs.ISidebarTab)com.daltedor.common.JTextUtil.valOrDefault(_tabControl.selectOnStartup(), _documentsTab);
                    selectTab(iSidebarTab2, iSidebarTab2 != _documentsTab);
                }
                // The listener is tied to the wrapper's lifetime, so it is removed when the
                // wrapper is disposed.
                com.daltedor.common.JUIUtil.ensureDisposed(_wrap, com.daltedor.sharepoint.sidebar.social.SocialServerTracker.addListener(new SideBarViewPart.SocialServerChangeListener(this)));
                addAccelerators();
                _menuExtender = new com.daltedor.sharepoint.sidebar.toolkit.MenuExtender(this);
                _cursor = new com.daltedor.sharepoint.sidebar.controls.CursorSuspender();
                com.daltedor.sharepoint.sidebar.extensions.ISelectionUIProvider selectionUIProvider = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getSelectionUIProvider();
                _peopleSelectionProvider = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.createPeopleSelectionProvider();
                // The expandable people layout needs both the people selection provider and the
                // selection UI. Without either one, the plain fill layout is used and sites are
                // fetched right away.
                if (_peopleSelectionProvider == null || selectionUIProvider == null)
                {
                    Log.fine("Create part control WITHOUT people");
                    _wrap.setLayout(new org.eclipse.swt.layout.FillLayout());
                    createPartControl1((org.eclipse.swt.widgets.Composite)_documentsTab.getControl());
                    fetchSites();
                }
                else
                {
                    // The flag is set before the expandable layout is built, so a failure inside
                    // it is logged here and not treated as a failed part creation.
                    layoutChosen = true;
                    try
                    {
                        createExpandableControl(_wrap, selectionUIProvider);
                        _wrap.layout(true, true);
                    }
                    catch (Exception ex)
                    {
                        Exception t = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                        Log.log(java.util.logging.Level.SEVERE, "Failed creating part control", t);
                    }
                }
                layoutChosen = true;
            }
            catch (Exception ex2)
            {
                Exception t2 = ByteCodeHelper.MapException<Exception>(ex2, ByteCodeHelper.MapFlags.None);
                Log.log(java.util.logging.Level.SEVERE, "Failed creating part control", t2);
            }
            finally
            {
                if (!layoutChosen)
                {
                    _partCreated = true;
                    _initializingSideBarViewPart = null;
                }
            }
            // Every exception above is caught and logged, so this point is always reached. The
            // part counts as created even when building failed partway.
            _partCreated = true;
            _initializingSideBarViewPart = null;
        }

        [LineNumberTable(1981)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getServiceHelperKey()
        {
            return _servicesHelper.getKey();
        }

        // The sidebar's shortcuts (ShortcutKeysListener) see the keys of all shells first, as a display filter; the filter goes with the
        // wrapper, as the social server listener above does.
        private void addAccelerators()
        {
            SideBarViewPart.ShortcutKeysListener accelerators = new SideBarViewPart.ShortcutKeysListener(this);
            _wrap.getDisplay().addFilter(org.eclipse.swt.SWT.KeyDown, accelerators);
            _wrap.addDisposeListener(new SideBarViewPart.AcceleratorsRemover(accelerators));
        }

        private sealed class AcceleratorsRemover : java.lang.Object, org.eclipse.swt.events.DisposeListener
        {
            private readonly org.eclipse.swt.widgets.Listener _accelerators;

            internal AcceleratorsRemover(org.eclipse.swt.widgets.Listener accelerators)
            {
                _accelerators = accelerators;
            }

            public void widgetDisposed(org.eclipse.swt.events.DisposeEvent e)
            {
                e.display.removeFilter(org.eclipse.swt.SWT.KeyDown, _accelerators);
            }
        }

        [LineNumberTable(new byte[] { 157, 117, 98, 115, 121 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual com.daltedor.common.controls.TightContainer getProgressPanel()
        {
            // While a properties container or another provider is on top, its own progress panel
            // is used so progress shows in the visible view.
            if (_topmostContainer.getTopControl() is com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider)
            {
                return ((com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider)_topmostContainer.getTopControl()).getProgressPanel();
            }
            return _progressUIPanel;
        }

        [LineNumberTable(new byte[] { 157, 108, 129, 67, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void enableOnBoardingEvents(bool enable)
        {
            _onBoardingDisposeListeners.setEventsEnabled(enable);
        }

        [LineNumberTable(new byte[] { 157, 107, 162, 108, 119 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void disposeOnBoardingPages()
        {
            // Events are turned on first so the dispose notification reaches listeners even after
            // they were disabled with enableOnBoardingEvents(false).
            _onBoardingDisposeListeners.setEventsEnabled(true);
            ((org.eclipse.ui.services.IDisposable)_onBoardingDisposeListeners.getPublisher()).dispose();
        }

        [LineNumberTable(new byte[]
        {
            157, 104, 130, 105, 130, 109, 110, 141,
            110, 122
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onPropertiesTabOpen(com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer propertiesContainer, com.daltedor.sharepoint.sidebar.properties.form.PropertiesForm form)
        {
            // Calls that arrive after disposal are ignored, so no disposed container is made the
            // top control.
            if (isDisposed())
            {
                return;
            }
            _cursor.add(propertiesContainer);
            _topmostContainer.setTopControl(propertiesContainer, false);
            _searchControl.setIsFullPropertiesMode(true);
            // A full relayout is needed after changing the top control, or the new control keeps
            // stale bounds.
            _topmostContainer.layout(true, true);
            // Listeners hear about the open only after the view has switched to the properties
            // container.
            ((com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener)_propsTabListener.getPublisher()).onPropertiesTabOpen(propertiesContainer, form);
        }

        [LineNumberTable(new byte[]
        {
            157, 101, 162, 109, 115, 109, 236, 79,
            110, 123
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void onPropertiesTabClose(com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer propertiesContainer, com.daltedor.sharepoint.sidebar.properties.form.PropertiesForm form, com.daltedor.common.OperationBase afterClose)
        {
            // This undoes onPropertiesTabOpen in reverse: cursor tracking, top control, then
            // search mode. Unlike the open path, there is no disposal check here.
            _cursor.remove(propertiesContainer);
            _topmostContainer.setTopControl(_wrap, false);
            _searchControl.setIsFullPropertiesMode(false);
            com.daltedor.common.JUIUtil.asyncExec(new SideBarViewPart.PropertiesTabCloseFocusRunnable(this));
            _topmostContainer.layout(true, true);
            ((com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener)_propsTabListener.getPublisher()).onPropertiesTabClose(propertiesContainer, form, afterClose);
        }

        [LineNumberTable(new byte[]
        {
            157, 88, 66, 105, 172, 104, 104, 238,
            71
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void licenseChanged()
        {
            // People tab work is queued asynchronously, so it also runs when the licence changes
            // off the UI thread.
            if (_peopleTab != null)
            {
                com.daltedor.common.JUIUtil.asyncExec(new SideBarViewPart.PeopleTabModeRunnable(this));
            }
            // In an embedded window the UI widgets are not re-enabled and the synchronous refresh
            // is skipped. Only the people tab update above still runs.
            if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
            {
                return;
            }
            enableUIWidgets(true);
            // This blocks until the UI thread has run the refresh.
            com.daltedor.common.JUIUtil.syncExec(new SideBarViewPart.InitialNavigateRunnable(this));
        }

        [LineNumberTable(new byte[]
        {
            157, 45, 98, 105, 163, 105, 119, 105,
            109, 113, 227, 58, 236, 72
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isUnauthorizedEx(Exception t)
        {
            // The cause chain is walked from the outermost exception inward. A null argument skips
            // the loop and returns false unless the first check already matched.
            if (com.daltedor.utils.ExceptionUtils.isUnauthorized(t))
            {
                return true;
            }
            while (t != null)
            {
                // The first SharePointException found decides the result: a 401 returns true, and
                // any other code returns false without looking at deeper causes.
                if (t is com.daltedor.sharepoint.services.SharePointException)
                {
                    int errorCode = ((com.daltedor.sharepoint.services.SharePointException)t).ErrorCode;
                    return errorCode == 401;
                }
                if (t is com.daltedor.contentlibrary.ContentLibraryException)
                {
                    com.daltedor.contentlibrary.ContentLibraryError errorCode2 = ((com.daltedor.contentlibrary.ContentLibraryException)t).getErrorCode();
                    // Only these two content library errors count as unauthorized. Other codes
                    // keep walking the chain.
                    if (errorCode2 == com.daltedor.contentlibrary.ContentLibraryError.CannotUseIntegratedSecurity || errorCode2 == com.daltedor.contentlibrary.ContentLibraryError.UsernameOrPasswordIncorrect)
                    {
                        return true;
                    }
                }
                t = t.getCause();
            }
            return false;
        }

        [LineNumberTable(new byte[]
        {
            157, 37, 130, 117, 130, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void handleLinkSelected(com.daltedor.contentlibrary.ContentLink link)
        {
            // Links are followed only when the provisioning setting for syncing sites with links
            // is non-empty. A null link is ignored.
            if (com.daltedor.common.JTextUtil.IsNullOrEmpty(com.daltedor.sharepoint.sidebar.extensions.ProvisioningConfiguration.getProvisioningConfiguration().getSyncSitesWithMyLinks()) || link == null)
            {
                return;
            }
            getUserOperations().navigateTo(link);
        }

        [LineNumberTable(new byte[] { 157, 24, 65, 68, 103, 106, 98, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void connectAndSearch(com.daltedor.contentlibrary.ContentSite site, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config, string query, com.daltedor.utils.IProperties scope, bool useEnterpriseSearch)
        {
            setFocus();
            // A query that gotoLocation handles is treated as navigation, and no search runs.
            if (gotoLocation(query))
            {
                return;
            }
            getUserOperations().connectAndSearchSite(config, site, query, scope, useEnterpriseSearch);
        }

        [LineNumberTable(new byte[]
        {
            157, 22, 66, 103, 106, 98, 105, 151,
            112
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void search(com.daltedor.contentlibrary.Folder location, string query, string scopeName)
        {
            setFocus();
            if (gotoLocation(query))
            {
                return;
            }
            // Libraries get their own search call. Any other folder uses the generic folder
            // search.
            if (location is com.daltedor.contentlibrary.ContentLibrary)
            {
                getUserOperations().searchLibrary((com.daltedor.contentlibrary.ContentLibrary)location, query, scopeName);
                return;
            }
            getUserOperations().searchFolder(location, query, scopeName);
        }

        [LineNumberTable(new byte[]
        {
            157, 14, 66, 105, 109, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual com.daltedor.sharepoint.view.FolderItem getEnterpriseSearchItemFolder(com.daltedor.contentlibrary.ContentNode item)
        {
            com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration orCreateConfigurationFromContentNode = getOrCreateConfigurationFromContentNode(item);
            // The parent URL is resolved with the item's site configuration, which is created if
            // missing. If the URL does not resolve to a folder, the result is null.
            string @string = item.getString("node.ParentUrl");
            com.daltedor.contentlibrary.ContentNode contentNode = SiteHelper.createContentNodeFromUrl(orCreateConfigurationFromContentNode, @string);
            if (!(contentNode is com.daltedor.contentlibrary.Folder))
            {
                return null;
            }
            return (com.daltedor.sharepoint.view.FolderItem)com.daltedor.sharepoint.view.ViewItem.createViewItem((com.daltedor.contentlibrary.Folder)contentNode, orCreateConfigurationFromContentNode);
        }

        [LineNumberTable(new byte[] { 157, 5, 66, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual org.eclipse.swt.widgets.Menu getNavigationHistoryDropMenu(org.eclipse.swt.widgets.Control parent)
        {
            org.eclipse.swt.widgets.Menu menu = new org.eclipse.swt.widgets.Menu(parent);
            return initNavigationHistoryDropMenu(menu);
        }

        [LineNumberTable(new byte[] { 157, 4, 130, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual org.eclipse.swt.widgets.Menu getNavigationHistoryDropMenu(org.eclipse.swt.widgets.Menu parent)
        {
            org.eclipse.swt.widgets.Menu menu = new org.eclipse.swt.widgets.Menu(parent);
            return initNavigationHistoryDropMenu(menu);
        }

        [LineNumberTable(new byte[] { 156, 250, 66, 104, 126, 122, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void dropDown(org.eclipse.swt.widgets.ToolItem item, org.eclipse.swt.widgets.Menu menu)
        {
            // The menu opens just below the tool item. For example, an item at (10, 20) with
            // height 24 puts the menu at the display point of (10, 44).
            org.eclipse.swt.graphics.Rectangle bounds = item.getBounds();
            org.eclipse.swt.graphics.Point point = item.getParent().toDisplay(new org.eclipse.swt.graphics.Point(bounds.x, bounds.y));
            menu.setLocation(point.x, point.y + bounds.height);
            menu.setVisible(true);
        }

        [LineNumberTable(new byte[]
        {
            156, 194, 97, 67, 109, 159, 18, 98,
            182, 107, 130, 105, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void properties(com.daltedor.sharepoint.view.ViewItem[] items, bool refresh)
        {
            try
            {
                if (com.daltedor.sharepoint.sidebar.logging.AnalyticsConfiguration.getConfiguration().getSwtSpyEnabled())
                {
                    // The spy view opens only when the analytics setting enables it. A failure to
                    // open it is logged and the properties action continues.
                    getViewSite().getPage().showView("org.eclipse.swt.tools.views.SpyView", null, 2);
                }
            }
            catch (org.eclipse.ui.PartInitException ex)
            {
                org.eclipse.ui.PartInitException e = ByteCodeHelper.MapException<org.eclipse.ui.PartInitException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                Log.log(java.util.logging.Level.SEVERE, (string)null, e);
            }
            // When the web property editor takes the request, the form-based properties view is
            // not opened.
            if (openPropertyEditorOnWeb(items, refresh))
            {
                return;
            }
            if (com.daltedor.sharepoint.sidebar.operations.OpenItemFullPropertiesOperation.canFormViewProperties(items))
            {
                new com.daltedor.sharepoint.sidebar.operations.OpenItemFullPropertiesOperation.ViewPropertiesAction(this, items).run();
            }
        }

        [LineNumberTable(2891)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual com.daltedor.sharepoint.sidebar.favorites.IFavorite getCurrentLocationFavorite()
        {
            return _model.getNavigationContent().getCurrentLocationFavorite();
        }

        [LineNumberTable(new byte[]
        {
            156, 186, 98, 110, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void versionHistory(com.daltedor.sharepoint.view.DocumentItem item)
        {
            // Only the most recent dialog is tracked. Opening another replaces the reference that
            // updateVersions and closeVersionHistoryDialog use.
            _versionHistoryDialog = new SideBarViewPart.VersionHistoryDialog(this, item);
            _versionHistoryDialog.open();
        }

        [LineNumberTable(new byte[]
        {
            156, 185, 162, 105, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void updateVersions()
        {
            // This does nothing when no version history dialog is open.
            if (_versionHistoryDialog != null)
            {
                SideBarViewPart.VersionHistoryDialog.callUpdateVersions(_versionHistoryDialog);
            }
        }

        [LineNumberTable(new byte[]
        {
            156, 183, 98, 137, 109, 136
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void closeVersionHistoryDialog()
        {
            if (_versionHistoryDialog != null)
            {
                _versionHistoryDialog.close();
                // The reference is cleared so later updates do not reach a closed dialog.
                _versionHistoryDialog = null;
            }
        }

        [LineNumberTable(2988)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual com.daltedor.sharepoint.sidebar.dialogs.CheckInDialog createCheckinDialog(com.daltedor.contentlibrary.Document[] nodes)
        {
            // The dialog starts with an empty comment.
            return createCheckinDialog(nodes, "");
        }

        [LineNumberTable(3189)]
        public virtual com.daltedor.contentlibrary.ContentType[] getContentTypesForNewItemAction()
        {
            return _newItemContentTypes;
        }

        [LineNumberTable(3206)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasNewFolderContentTypes()
        {
            // Folder creation also needs a current node. Document creation only needs content
            // types.
            return getCurrentNode() != null && com.daltedor.common.collections.JColl.hasElements(_folderContentTypes);
        }

        [LineNumberTable(3211)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasNewDocumentContentTypes()
        {
            return com.daltedor.common.collections.JColl.hasElements(_newItemContentTypes);
        }

        [LineNumberTable(new byte[]
        {
            156, 106, 66, 104, 110, 110, 14
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual com.daltedor.common.ImageKey getContentTypeImage(com.daltedor.contentlibrary.ContentType contentTp)
        {
            // The prefix check is ordinal and case-sensitive. Icons starting with "ListItemIcon"
            // come from the list icon font and all others from the file icon font.
            // A type without an icon of its own (a document library's folder) shows the folder's.
            string icon = contentTp.getIcon() ?? "Folder";
            if (icon.StartsWith("ListItemIcon", StringComparison.Ordinal))
            {
                return com.daltedor.common.FabricImages.FabricImageType.Internal.getImageKey(icon);
            }
            return com.daltedor.common.FabricImages.FabricImageType.Filetype.getImageKey(icon);
        }

        [LineNumberTable(3224)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SideBarViewPart.NewItemsActionsProvider getNewItemsActionsProvider()
        {
            // The default asks for the provider with the flag set to false.
            return getNewItemsActionsProvider(false);
        }
    }
}
