/*
 * Builds and refreshes the sidebar's toolbar. The constructor creates a SidebarCoolBar on the
 * given panel and keeps its toolbar manager. Each call to update(config) clears that manager and
 * re-adds the actions allowed by branding, test mode, the site configuration, menu extensions and
 * offline support. It then shows the cool bar only if the manager holds items, and lays out the
 * panel again.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.@internal;
using org.eclipse.jface.action;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
    public class SidebarToolbar : DisposableBase, org.eclipse.ui.services.IDisposable
    {
        private SidebarCoolBar _coolBar;
        private IToolBarManager _toolBarMgr;
        private ActionsManager _actionsManager;
        private SideBarViewPart _sidebar;
        private Composite _tbPanel;

        private void createToolBarMgr(Composite toolBarPanel)
        {
            _coolBar = new SidebarCoolBar(toolBarPanel);
            _toolBarMgr = _coolBar.getToolBarManager();
        }

        private void registerToolbarActions(ISiteConfiguration config)
        {
            // Clearing first lets update be called repeatedly, so each call rebuilds the toolbar
            // instead of appending duplicate actions.
            _toolBarMgr.removeAll();
            registerToolbarAction(_actionsManager.getActionGoHome(), SideBarMessages.AllLocationsSearchMenuEntry,
                SideBarMessages.AllSitesHome, FabricImages.home.forToolbar());
            // The new-item action is added directly, so it bypasses the settings check and the
            // default text, tooltip and image filling in registerToolbarAction.
            _toolBarMgr.add(ResourceProvider.instance(_sidebar).createNewItemAction(_sidebar, true));
            registerToolbarAction(_actionsManager.getActionUpload(), SideBarMessages.UploadDocuments,
                SideBarMessages.UploadDocumentsTitle, FabricImages.upload.forToolbar());
            if (BrandingProvider.evs.isTrue())
            {
                registerToolbarAction(_actionsManager.getActionFavorites(), SideBarMessages.Favorites,
                    SideBarMessages.FavoritesTitle, FabricImages.favourites.forToolbar());
            }

            registerToolbarAction(_actionsManager.getActionOpenSiteInBrowser(), SideBarMessages.OpenSiteInBrowser,
                SideBarMessages.OpenSiteInBrowserTitle, FabricImages.browser.forToolbar());

            if (UnitTestConfiguration.SidebarTestMode.isTrue())
            {
                registerToolbarAction(_actionsManager.getSidebarTestAction(), "Run Unit Tests", "Run Unit Tests",
                    FabricImages.runtest.forToolbar());
            }


            // Views and tag filtering need a site configuration. With a null config, or one for
            // which the fcu check fails, both are left off the toolbar.
            if (config != null && ResourceProvider.fcu.isTrueFor(config))
            {
                registerToolbarAction(_actionsManager.getActionViews(), SideBarMessages.Views,
                    SideBarMessages.ViewsNoViewToolTip, FabricImages.views.forToolbar());
                registerToolbarAction(_actionsManager.getActionTagsFilter(), SideBarMessages.TagsFilter,
                    SideBarMessages.FilterByTags, FabricImages.tags.forToolbar());
            }

            var menuExtensionProvider = ExtensionsHelper.getMenuExtensionProvider();
            if (menuExtensionProvider != null && menuExtensionProvider.isExtensible())
            {
                var contributedActions = menuExtensionProvider.getContributedActions();
                // A null array from the provider adds nothing, because the null test is part of
                // the loop condition.
                for (int counter = 0; contributedActions != null && counter < contributedActions.Length; counter++)
                {
                    _toolBarMgr.add(contributedActions[counter]);
                }
            }

            // Offline sync is offered only when a bridge for ISpOfflineRegistryProvider can be
            // obtained.
            if (
                JUIUtil.getBridge(ClassLiteral<ISpOfflineRegistryProvider>.Value) !=
                null)
            {
                registerToolbarAction(_actionsManager.getActionSyncToOffline(),
                    SideBarMessages.SyncToOffline, SideBarMessages.SyncToOfflineTitle,
                    FabricImages.offline.forToolbar());
            }
        }

        private void registerToolbarAction(IAction action, string text, string tooltipText, ImageKey image)
        {
            // A SettingsAction whose settings value reads as false is dropped here, so it never
            // gets defaults or a toolbar slot. Any other action is always added.
            if ((object)action is SettingsAction &&
                JTextUtil.isFalse(((SettingsAction) action).getSettingsEnum()))
            {
                return;
            }

            setActionDefaults(action, text, tooltipText, image);
            _toolBarMgr.add(action);
        }


        /// <summary>
        /// Only missing values are filled, so text, images or tooltips the action already has are
        /// kept. The disabled image is set together with the normal one, and only when the normal
        /// image descriptor is null.
        /// </summary>
        private void setActionDefaults(IAction action, string text, string tooltipText, ImageKey imageKey)
        {
            if (JTextUtil.IsNullOrEmpty(action.getText()))
            {
                action.setText(text);
            }

            if (action.getImageDescriptor() == null)
            {
                action.setImageDescriptor(imageKey.getDescriptor());
                action.setDisabledImageDescriptor(imageKey.getDisabledDescriptor());
            }

            if (JTextUtil.IsNullOrEmpty(action.getToolTipText()))
            {
                action.setToolTipText(tooltipText);
            }
        }

        public SidebarToolbar(ActionsManager actionsManager, Composite toolBarPanel,
            SideBarViewPart sidebar)
        {
            _actionsManager = actionsManager;
            _sidebar = sidebar;
            _tbPanel = toolBarPanel;
            // This must run before _coolBar.update, because it is what assigns _coolBar. The
            // toolbar stays without actions until update(config) is called.
            createToolBarMgr(_tbPanel);
            _coolBar.update();
        }

        public virtual SidebarCoolBar getCoolBar()
        {
            return _coolBar;
        }

        public virtual void update(ISiteConfiguration config)
        {
            registerToolbarActions(config);
            _coolBar.update();
            // When every registration was skipped, the cool bar is hidden and also excluded from
            // layout, so it takes no space in the panel.
            JUIUtil.setVisibleAndExclude(_coolBar.getCoolBar(), !(_toolBarMgr.isEmpty()));
            // Laying out with both flags true recomputes sizes for the panel and all its
            // descendants, so the shown or hidden cool bar is reflected.
            _tbPanel.layout(true, true);
        }

        protected internal override void disposeInternal()
        {
            // The references are released after the cool bar is disposed, so the toolbar cannot be
            // rebuilt once disposal has run.
            JUIUtil.safeDispose(_coolBar);
            _toolBarMgr = null;
            _actionsManager = null;
        }

        /// <summary>
        /// The Eclipse services dispose call is routed to the inherited dispose method of
        /// DisposableBase.
        /// </summary>
        void org.eclipse.ui.services.IDisposable.dispose()
        {
            dispose();
        }
    }
}
