/*
 * Builds and holds the sidebar view's actions, then exposes them in three ways: as global action
 * handlers on the view site's action bars, through a key dispatcher for accelerators, and through
 * getters for toolbars and menus. It also fills the table's context menu from extension-point
 * handlers. Most actions derive from GlobalActionBase, whose sealed setEnabled enables an action
 * only when the request, a not-disposed sidebar and canDoOperation all agree, so setEnabled(true)
 * works as a re-check. Subclasses trigger that re-check on selection changes, sidebar model
 * navigation changes, or properties-tab open and close. makeActions must run before
 * registerGlobalActions, runAccelerator, disableMenuActions or any getter, since those read fields
 * it assigns.
 */
using System;
using System.Collections.Generic;
using org.eclipse.ui.actions;

namespace com.daltedor.sharepoint.sidebar
{
    /// <summary>
    /// One instance per sidebar view part; most nested action classes keep a reference back to it
    /// to reach the sidebar and the selection helpers.
    /// </summary>
    public class ActionsManager : java.lang.Object
    {
        /// <summary>
        /// Shared by every GlobalActionBase subclass to log, at SEVERE, an exception thrown while
        /// computing enablement.
        /// </summary>
        private static java.util.logging.Logger LOG = java.util.logging.Logger.getLogger(typeof(ActionsManager).FullName);

    private const int CurrentLocationTag = 1;
    private const int GlobalMenuTag = 2;
    /// <summary>
    /// Command ids for handlers with no ActionFactory counterpart; registerGlobalActions uses them
    /// as handler keys beside the ActionFactory ids of the standard commands.
    /// </summary>
    public const string UPLOAD_ACTION_ID = "upload";
    public const string UPLOAD_NEW_VERSION_ACTION_ID = "uploadNewVersion";
    public const string OPEN_APPLICATION_PAGE_ACTION_ID = "openapplicationpage";
    public const string COPY_LINK_ACTION_ID = "copylink";
    public const string OPEN_IN_BROWSER_ACTION_ID = "openinbrowser";
    public const string CREATE_VIEW_ACTION_ID = "createlistview";
    public const string ADD_SITE_COLLECTIONS_ACTION_ID = "addsitecollections";
    public const string SEND_USAGE_LOG_ACTION_ID = "sendusagelog";
    public const string OPEN_OFFLINE_LOCATION_ID = "openofflinelocation";
    public const string NAVIGATION2LOCATION_ID = "navigation2location";
    
    
    /// <summary>
    /// The view part that the actions query. Only getSelectedBaseItems and getSelectedItems test it
    /// for null; makeActions, registerGlobalActions and the action constructors call into it
    /// directly, so those need a non-null sidebar.
    /// </summary>
    private com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebar;
    
    /// <summary>
    /// Created in makeActions and handed out by getActionGoHome; it is not bound as a global
    /// handler and is not in runAccelerator's list.
    /// </summary>
    private org.eclipse.jface.action.IAction _goHome;
    
    /// <summary>
    /// These action fields stay null until makeActions assigns each of them once; the getters hand
    /// out these same instances rather than new ones.
    /// </summary>
    private org.eclipse.jface.action.IAction _actionUpload;
    
    private org.eclipse.jface.action.IAction _actionUploadNewVersion;
    
    private org.eclipse.jface.action.IAction _actionDelete;
    
    private org.eclipse.jface.action.IAction _actionCopy;
    
    private org.eclipse.jface.action.IAction _actionCut;
    
    private org.eclipse.jface.action.IAction _actionCopyLink;
    
    private org.eclipse.jface.action.IAction _actionPaste;
    
    private org.eclipse.jface.action.IAction _actionSaveAs;
    
    private org.eclipse.jface.action.IAction _actionRename;

    private org.eclipse.jface.action.IAction _actionOpenApplicationPage;

    private org.eclipse.jface.action.IAction _actionUp;

    private org.eclipse.jface.action.IAction _actionOpenInBrowser;

    private org.eclipse.jface.action.IAction _actionAddSiteCollections;
    
    private org.eclipse.jface.action.IAction _properties;
    
    private org.eclipse.jface.action.IAction _actionRefresh;

    private org.eclipse.jface.action.IAction _actionGoBack;

    private org.eclipse.jface.action.IAction _actionGoForward;

    private org.eclipse.jface.action.IAction _actionFavorites;
    
    private org.eclipse.jface.action.IAction _actionSearch;
    
    private org.eclipse.jface.action.IAction _actionViews;

    private org.eclipse.jface.action.IAction _actionTagsFilter;

    private org.eclipse.jface.action.IAction _actionOpenSiteInBrowser;

    private org.eclipse.jface.action.IAction _actionSidebarTest;

    private org.eclipse.jface.action.IAction _actionSyncToOffline;

    private org.eclipse.jface.action.IAction _actionOpenOfflineLocation;

    private org.eclipse.jface.action.IAction _actionNavigate2Location;

    private org.eclipse.jface.action.IAction _actionCreateView;
    
    /// <summary>
    /// Only stores the sidebar; no action exists until makeActions is called.
    /// </summary>
    public ActionsManager(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar) : 
            base()
    {
        this._sidebar = sidebar;
    }

    /// <summary>
    /// Returns an empty array rather than null when there is no sidebar, so callers can test the
    /// length or iterate without a null check.
    /// </summary>
    private com.daltedor.sharepoint.view.BaseViewItem[] getSelectedBaseItems()
    {
        return this._sidebar != null ? this._sidebar.getSharepointExplorer().getSelectedBaseItems(true) : new com.daltedor.sharepoint.view.BaseViewItem[0];
    }

    private com.daltedor.sharepoint.view.ViewItem[] getSelectedItems()
    {
        return this._sidebar != null ? this._sidebar.getSharepointExplorer().getSelectedItems() : new com.daltedor.sharepoint.view.ViewItem[0];
    }

    /// <summary>
    /// Lets a global handler delegate to a ContextMenuAction without bypassing that action's own
    /// enablement: a null action, or one reporting itself disabled, is skipped without error.
    /// </summary>
    private void runIfEnabled(com.daltedor.sharepoint.sidebar.actions.ContextMenuAction action)
    {
        if (action != null && action.isEnabled())
        {
            action.run();
        }
    }

    /// <summary>
    /// Yields an item only when the selection holds exactly one: with two selected items, or none,
    /// it returns null, which OpenInBrowserAction and RenameAction then pass on unchanged.
    /// </summary>
    private com.daltedor.sharepoint.view.BaseViewItem getSelectedBaseItem()
    {
        com.daltedor.sharepoint.view.BaseViewItem[] items = this.getSelectedBaseItems();
        return !com.daltedor.common.collections.JColl.hasSingleElement(items) ? null : items[0];
    }

    public virtual void registerGlobalActions()
    {
        // Depends on makeActions having run; otherwise every handler below is registered as null.
        org.eclipse.ui.IActionBars bar = this._sidebar.getViewSite().getActionBars();
        // HACK: we don't remove global actions, but currently only sidebar manages global actions.
        bar.setGlobalActionHandler(ActionsManager.UPLOAD_ACTION_ID, this._actionUpload);
        bar.setGlobalActionHandler(ActionsManager.UPLOAD_NEW_VERSION_ACTION_ID, this._actionUploadNewVersion);
        bar.setGlobalActionHandler(ActionFactory.SAVE_AS.getId(), this._actionSaveAs);
        bar.setGlobalActionHandler(ActionsManager.OPEN_APPLICATION_PAGE_ACTION_ID, this._actionOpenApplicationPage);
        
        // Standard commands are bound by their ActionFactory ids, so the workbench's own menu
        // entries and key bindings for delete, copy, cut, paste, find, up, back, forward, refresh,
        // properties and save as run this view's actions while the view is the active part.
        bar.setGlobalActionHandler(ActionFactory.DELETE.getId(), this._actionDelete);
            bar.setGlobalActionHandler(ActionFactory.COPY.getId(), this._actionCopy);
        bar.setGlobalActionHandler(ActionFactory.CUT.getId(), this._actionCut);
        bar.setGlobalActionHandler(ActionsManager.COPY_LINK_ACTION_ID, this._actionCopyLink);
        bar.setGlobalActionHandler(ActionFactory.PASTE.getId(), this._actionPaste);

        bar.setGlobalActionHandler(ActionFactory.FIND.getId(), this._actionSearch);


        bar.setGlobalActionHandler(ActionFactory.UP.getId(), this._actionUp);
        bar.setGlobalActionHandler(ActionFactory.BACK.getId(), this._actionGoBack);
        bar.setGlobalActionHandler(ActionFactory.FORWARD.getId(), this._actionGoForward);
        bar.setGlobalActionHandler(ActionFactory.REFRESH.getId(), this._actionRefresh);

        bar.setGlobalActionHandler(ActionsManager.OPEN_IN_BROWSER_ACTION_ID, this._actionOpenInBrowser);
            bar.setGlobalActionHandler(ActionsManager.OPEN_OFFLINE_LOCATION_ID, this._actionOpenOfflineLocation);
        bar.setGlobalActionHandler(ActionsManager.ADD_SITE_COLLECTIONS_ACTION_ID, this._actionAddSiteCollections);
        bar.setGlobalActionHandler(ActionFactory.PROPERTIES.getId(), this._properties);
        bar.setGlobalActionHandler(ActionsManager.NAVIGATION2LOCATION_ID, this._actionNavigate2Location);
        // Rename, home, favorites, views, tags filter, offline sync, open site in browser and the
        // test action are left unbound here; callers reach them through the getters.
        bar.setGlobalActionHandler(ActionsManager.CREATE_VIEW_ACTION_ID, this._actionCreateView);
        
        // Pushes the new handlers out to the menus and toolbars; without it the bars can keep
        // showing the previous handlers' state.
        bar.updateActionBars();
    }

    /// <summary>
    /// The constructors of GlobalActionBase subclasses subscribe to the sidebar's properties-tab
    /// listener, selection provider or model, so those must already exist when this runs. Each such
    /// action starts disabled and can turn on at its first re-check. Plain JFace Action instances
    /// start enabled, which is why several are switched off explicitly below.
    /// </summary>
    public virtual void makeActions()
    {
        this._goHome = new com.daltedor.sharepoint.sidebar.controls.SideBarBreadcrumbs.NavigateHome(this._sidebar, true);

        this._actionSaveAs = new ActionsManager.SaveAsAction(this);
        this._actionCopy = new ActionsManager.CopyAction(this);
        // The stored int is the SWT modifier mask ORed with the character code; runAccelerator
        // compares incoming keys against this exact value, so the caller must build its int the
        // same way (upper-case 'C' here).
        this._actionCopy.setAccelerator((int) (org.eclipse.swt.SWT.CTRL | 'C'));
        this._actionCut = new ActionsManager.CutAction(this);
        this._actionCut.setAccelerator((int) (org.eclipse.swt.SWT.CTRL | 'X'));
        this._actionCopyLink = new ActionsManager.CopyLinkAction(this);
        this._actionPaste = new ActionsManager.PasteAction(this);
        this._actionPaste.setAccelerator((int) (org.eclipse.swt.SWT.CTRL | 'V'));
        this._actionUp = new ActionsManager.UpAction(this);
        this._actionOpenInBrowser = new ActionsManager.OpenInBrowserAction(this);
        this._actionOpenApplicationPage = new ActionsManager.OpenApplicationPageAction(this);
        this._properties = new ActionsManager.PropertiesAction(this);
        this._properties.setAccelerator((int) (org.eclipse.swt.SWT.ALT | org.eclipse.swt.SWT.CR));
        this._actionRefresh = new ActionsManager.RefreshAction(this);
        this._actionRefresh.setAccelerator((int) org.eclipse.swt.SWT.F5);
        // RefreshAction, GoForwardAction and SearchAction are plain Actions, so no listener here
        // re-checks them; they stay disabled until code calls setEnabled or, for refresh,
        // setRefreshEnabled.
        this._actionRefresh.setEnabled(false);
        this._actionGoForward = new ActionsManager.GoForwardAction(this);
        this._actionGoForward.setEnabled(false);
        this._actionGoForward.setAccelerator((int) (org.eclipse.swt.SWT.ALT | org.eclipse.swt.SWT.ARROW_RIGHT));

        this._actionFavorites = new com.daltedor.sharepoint.sidebar.@internal.actions.FavoritesAction(this._sidebar.getFavoritesMenuActionsProvider());
        this._actionFavorites.setEnabled(false);

        this._actionSearch = new ActionsManager.SearchAction(this, null, org.eclipse.jface.action.IAction.AS_CHECK_BOX);
        this._actionSearch.setEnabled(false);

        this._actionGoBack = new com.daltedor.sharepoint.sidebar.@internal.actions.GoBackAction(this._sidebar);
        this._actionGoBack.setEnabled(false);
        this._actionUpload = new ActionsManager.UploadAction(this);
        this._actionUploadNewVersion = new ActionsManager.UploadNewVersionAction(this);
        this._actionDelete = new ActionsManager.DeleteAction(this);
        // runAccelerator matches the raw 127 as it stands, so the key handler must pass exactly
        // this int.
        this._actionDelete.setAccelerator(127);

        this._actionViews = new com.daltedor.sharepoint.sidebar.@internal.actions.ViewsAction(this._sidebar, 16);
        this._actionViews.setEnabled(false);
        this._actionSyncToOffline = new ActionsManager.SyncToOfflineAction(this);
        this._actionTagsFilter = new ActionsManager.TagsFilterAction(this, org.eclipse.jface.action.IAction.AS_CHECK_BOX);
        // Derives from SettingsAction with a settings entry, not from GlobalActionBase, so none of
        // the re-check listeners apply to it.
        this._actionOpenSiteInBrowser = new ActionsManager.OpenSiteInBrowserAction(this, com.daltedor.configurations.NavigationConfiguration.ShowOpenSiteInBrowser);

        // The provider supplies the drop-down entries; UnitTestsAction's setEnabled keeps the
        // action off outside test mode.
        this._actionSidebarTest = new ActionsManager.UnitTestsAction(this, new ActionsManager.UnitTestActionsProvider(this, this._sidebar));
        
            this._actionNavigate2Location = new ActionsManager.NavigateToLocationAction(this);
            // The value passed in is the same Navigate2LocationAction.isEnabled test that
            // canDoOperation repeats inside the sealed setEnabled, so the action comes up enabled
            // only if that test passes and the sidebar is not disposed.
            this._actionNavigate2Location.setEnabled(com.daltedor.sharepoint.sidebar.@internal.actions.Navigate2LocationAction.isEnabled(this._sidebar, this.getSelectedBaseItems()));
            this._actionNavigate2Location.setAccelerator((int) org.eclipse.swt.SWT.F4);
        this._actionRename = new ActionsManager.RenameAction(this);
        this._actionCreateView = new ActionsManager.CreateViewAction(this);
    }

    /// <summary>
    /// The embedded window has no key bindings: a key pressed in the table runs the enabled
    /// action whose accelerator it is.
    /// </summary>
    public virtual bool runAccelerator(int accelerator)
    {
        // Only these eight actions can be reached by key. They are checked in this order, and the
        // first one whose accelerator matches and that is enabled runs; true then tells the caller
        // the key was consumed. A matching but disabled action falls through, and with no other
        // match the method returns false. A null element, as before makeActions, would fail on
        // getAccelerator.
        foreach (org.eclipse.jface.action.IAction action in new org.eclipse.jface.action.IAction[] { this._actionCopy, this._actionCut, this._actionPaste, this._properties, this._actionRefresh, this._actionGoForward, this._actionDelete, this._actionNavigate2Location })
        {
            if (action.getAccelerator() == accelerator && action.isEnabled())
            {
                action.run();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the action entries each time the menu is about to show. Handlers registered for the
    /// table context-menu extension point append ContextMenuAction objects to one list, disabled
    /// ones are dropped, and the rest go into ctxMenu by their menu group. The groups named by
    /// getMenuGroup must already exist in ctxMenu, since JFace's appendToGroup rejects an unknown
    /// group.
    /// </summary>
    public virtual void ctxMenuAboutToShow(org.eclipse.jface.action.IMenuManager ctxMenu)
    {
        java.util.ArrayList actions = new java.util.ArrayList();
        ((com.daltedor.sharepoint.sidebar.extensions.TableExplorerContextMenuHandler)com.daltedor.common.ExtensionPointInstantiator.getProxyForInstancesOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.extensions.TableExplorerContextMenuHandler>.Value)).menuAboutToShow(this._sidebar.getSharepointExplorer(), actions);
        // Local to this call, so submenus are shared only among the actions of one pass: two Sub
        // actions with the same display name land in one submenu, created the first time that name
        // is seen.
        java.util.HashMap subMenus = new java.util.HashMap();
        // The list is narrowed with EnabledActionPredicate, which reads each action's isEnabled.
        com.daltedor.common.collections.JColl.filter(actions, new ActionsManager.EnabledActionPredicate(this));
        java.util.Iterator it = actions.iterator();
        while (it.hasNext())
        {
            // Every element must be a ContextMenuAction; anything else fails this cast.
            com.daltedor.sharepoint.sidebar.actions.ContextMenuAction action = (com.daltedor.sharepoint.sidebar.actions.ContextMenuAction)it.next();
            // Removing an item with the same id first stops entries from piling up across repeated
            // shows; within one pass, a later action with the same id replaces the earlier one.
            org.eclipse.jface.action.IContributionItem existing = ctxMenu.find(action.getId());
            if (existing != null)
            {
                ctxMenu.remove(existing);
                existing.dispose();
            }
            if (action is com.daltedor.sharepoint.sidebar.actions.ContextMenuAction.Sub)
            {
                com.daltedor.sharepoint.sidebar.actions.ContextMenuAction.Sub sub = (com.daltedor.sharepoint.sidebar.actions.ContextMenuAction.Sub)action;
                string subMenuName = sub.getSubMenuDisplayName();
                org.eclipse.jface.action.MenuManager subMenu = (org.eclipse.jface.action.MenuManager)subMenus.get(subMenuName);
                if (subMenu == null)
                {
                    // The submenu is appended to the group of the action that creates it; later
                    // Sub actions with the same name join it whatever their own group is.
                    subMenu = new org.eclipse.jface.action.MenuManager(subMenuName, sub.getSubMenuDescriptor(), null);
                    subMenus.put(subMenuName, subMenu);
                    ctxMenu.appendToGroup(action.getMenuGroup(), (org.eclipse.jface.action.IContributionItem)subMenu);
                }
                subMenu.add((org.eclipse.jface.action.IAction)action);
            }
            else
            {
                ctxMenu.appendToGroup(action.getMenuGroup(), (org.eclipse.jface.action.IAction)action);
            }
        }
    }

    /// <summary>
    /// Turns off the selection- and state-dependent handlers at once. Because setEnabled is sealed
    /// in GlobalActionBase, each one stays off only until its next re-check from a selection,
    /// navigation or properties-tab event. Upload, properties, open in browser and create view are
    /// not included.
    /// </summary>
    public virtual void disableMenuActions()
    {
        this._actionDelete.setEnabled(false);
        this._actionCopy.setEnabled(false);
        this._actionCut.setEnabled(false);
        this._actionCopyLink.setEnabled(false);
        this._actionPaste.setEnabled(false);
        this._actionSaveAs.setEnabled(false);
        this._actionUploadNewVersion.setEnabled(false);
        this._actionOpenApplicationPage.setEnabled(false);
        this._actionUp.setEnabled(false);
        this._actionSyncToOffline.setEnabled(false);
        this._actionNavigate2Location.setEnabled(false);
        this._actionRename.setEnabled(false);
    }

    /// <summary>
    /// All getters return fields assigned in makeActions and return null before it runs.
    /// </summary>
    public virtual org.eclipse.jface.action.IAction getActionGoHome()
    {
        return this._goHome;
    }

    public virtual org.eclipse.jface.action.IAction getActionSearch()
    {
        return this._actionSearch;
    }

    public virtual org.eclipse.jface.action.IAction getActionUpload()
    {
        return this._actionUpload;
    }

    public virtual org.eclipse.jface.action.IAction getActionSyncToOffline()
    {
        return this._actionSyncToOffline;
    }

    public virtual org.eclipse.jface.action.IAction getActionDelete()
    {
        return this._actionDelete;
    }

    /// <summary>
    /// Returned as IAction; callers that need startOperation or setRefreshEnabled must cast it to
    /// the public RefreshAction.
    /// </summary>
    public virtual org.eclipse.jface.action.IAction getActionRefresh()
    {
        return this._actionRefresh;
    }

    public virtual org.eclipse.jface.action.IAction getActionFavorites()
    {
        return this._actionFavorites;
    }

    public virtual org.eclipse.jface.action.IAction getActionUp()
    {
        return this._actionUp;
    }

    public virtual org.eclipse.jface.action.IAction getActionViews()
    {
        return this._actionViews;
    }

    public virtual org.eclipse.jface.action.IAction getActionTagsFilter()
    {
        return this._actionTagsFilter;
    }

    public virtual org.eclipse.jface.action.IAction getActionOpenSiteInBrowser()
    {
        return this._actionOpenSiteInBrowser;
    }

    public virtual org.eclipse.jface.action.IAction getSidebarTestAction()
    {
        return this._actionSidebarTest;
    }

    public virtual org.eclipse.jface.action.IAction getActionGoBack()
    {
        return this._actionGoBack;
    }

    public virtual org.eclipse.jface.action.IAction getActionGoForward()
    {
        return this._actionGoForward;
    }

    public virtual org.eclipse.jface.action.IAction getActionRename()
    {
        return this._actionRename;
    }
    
    
    /// <summary>
    /// Selection-driven: enabled when the sidebar's canSaveAs accepts the selected ViewItems, and
    /// run passes the same selection, read again at run time, to saveAs.
    /// </summary>
    internal class SaveAsAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal SaveAsAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }

        public override void run()
        {
            _manager._sidebar.saveAs(_manager.getSelectedItems());
        }

        public override bool canDoOperation()
        {
            return _manager._sidebar.canSaveAs(_manager.getSelectedItems());
        }
    }

    /// <summary>
    /// Enablement is decided by canCopy on the BaseViewItem selection, but run delegates to the
    /// sidebar's own copy action, which runIfEnabled runs only if that action is enabled too.
    /// </summary>
    internal class CopyAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal CopyAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager.runIfEnabled(_manager._sidebar.getCopyAction());
        }
        
        public override bool canDoOperation()
        {
            return _manager._sidebar.canCopy(_manager.getSelectedBaseItems());
        }
    }


    /// <summary>
    /// Cut is limited to the grid: GridSelectionGlobalAction refuses it while the single-column
    /// tree provider is in use. Each run builds a new CutDocumentsAction over the current ViewItem
    /// selection.
    /// </summary>
    internal class CutAction : ActionsManager.GridSelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal CutAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager.runIfEnabled(new com.daltedor.sharepoint.sidebar.@internal.actions.CutDocumentsAction(_manager._sidebar, _manager.getSelectedItems()));
        }
        
        protected internal override bool canDoOperation2()
        {
            return com.daltedor.sharepoint.sidebar.@internal.actions.CutDocumentsAction.isEnabled(_manager.getSelectedItems());
        }
    }

    
    /// <summary>
    /// Enabled when ViewItem.canDragDropItems accepts the selected base items; run copies their
    /// links through the sidebar.
    /// </summary>
    internal class CopyLinkAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal CopyLinkAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.copyAsLink(_manager.getSelectedBaseItems());
        }
        
        public override bool canDoOperation()
        {
            return com.daltedor.sharepoint.view.ViewItem.canDragDropItems(_manager.getSelectedBaseItems());
        }
    }

    
    /// <summary>
    /// canDoOperation returns true, so this handler is on whenever the sidebar is not disposed. The
    /// real check is PasteDocumentsAction's own isEnabled against the current location, applied by
    /// runIfEnabled at run time. As a StateGlobalAction it is re-checked on navigation and
    /// properties-tab events, not on selection changes.
    /// </summary>
    internal class PasteAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal PasteAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager.runIfEnabled(new com.daltedor.sharepoint.sidebar.@internal.actions.PasteDocumentsAction(_manager._sidebar,
                _manager._sidebar.getCurrentLocation()));
        }

        public override bool canDoOperation()
        {
            return true;
        }
    }

    
    /// <summary>
    /// Enabled while the navigation content reports a back link, re-checked on each navigation
    /// change; run asks the sidebar's user operations to navigate up.
    /// </summary>
    internal class UpAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal UpAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().navigateUp();
        }
        
        public override bool canDoOperation()
        {
            if (_manager._sidebar.getNavigationContent().getBackLink() != null) 
                return true;
            return false;
        }
    }

    
    /// <summary>
    /// Works on one item: getSelectedBaseItem supplies null unless exactly one base item is
    /// selected, and OpenInAppAction decides both enablement and what runs.
    /// </summary>
    internal class OpenInBrowserAction : ActionsManager.SelectionStateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal OpenInBrowserAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager.runIfEnabled(new com.daltedor.sharepoint.sidebar.@internal.actions.OpenInAppAction(_manager._sidebar,
                _manager.getSelectedBaseItem()));
        }
        
        public override bool canDoOperation()
        {
            return com.daltedor.sharepoint.sidebar.@internal.actions.OpenInAppAction.isEnabled(_manager.getSelectedBaseItem());
        }
    }

    /// <summary>
    /// Re-checked on selection changes here and, through StateGlobalAction, on navigation changes
    /// and properties-tab events, for actions that depend on both the selection and the current
    /// location.
    /// </summary>
    internal abstract class SelectionStateGlobalAction : ActionsManager.StateGlobalAction, org.eclipse.jface.viewers.ISelectionChangedListener
    {
        private readonly ActionsManager _manager;

        public SelectionStateGlobalAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
            am._sidebar.getSelectionProvider().addSelectionChangedListener(this);
        }
        
        /// <summary>
        /// True while the sidebar reports a current document library.
        /// </summary>
        protected internal virtual bool isInContentLibrary()
        {
            if (this._manager._sidebar.getCurrentDocumentLibrary() != null) 
                return true;
            return false;
        }

        public virtual void selectionChanged(org.eclipse.jface.viewers.SelectionChangedEvent @event)
        {
            this.updateEnabled();
        }
    }

    
    /// <summary>
    /// run reads element 0 of the selection, so it must only run while at least one ViewItem is
    /// selected; enablement comes from the sidebar's canOpenApplicationPage.
    /// </summary>
    internal class OpenApplicationPageAction : ActionsManager.SelectionStateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal OpenApplicationPageAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.openApplicationPage(_manager.getSelectedItems()[0]);
        }
        
        public override bool canDoOperation()
        {
            return _manager._sidebar.canOpenApplicationPage(_manager.getSelectedItems()); 
        }
    }
    
    /// <summary>
    /// Opens the full properties view for the selected ViewItems, gated first by canOpenProperties
    /// and then by ViewPropertiesAction's own isEnabled; makeActions binds it to Alt+Enter.
    /// </summary>
    internal class PropertiesAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal PropertiesAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager.runIfEnabled(new com.daltedor.sharepoint.sidebar.operations.OpenItemFullPropertiesOperation.ViewPropertiesAction(
                _manager._sidebar, _manager.getSelectedItems()));
        }
        
        public override bool canDoOperation()
        {
            return _manager._sidebar.canOpenProperties(_manager.getSelectedItems());
        }
    }

    
    /// <summary>
    /// A plain Action, not a GlobalActionBase, so no listener recomputes it: its state changes only
    /// through setEnabled, startOperation or setRefreshEnabled. run requests a refresh at the
    /// SchemaRefresh level.
    /// </summary>
    public class RefreshAction : org.eclipse.jface.action.Action
    {
        private readonly ActionsManager _manager;

        internal RefreshAction(ActionsManager am)
        {
            this._manager = am;
        }

        /// <summary>
        /// A tab started loading: no refresh until it ends.
        /// </summary>
        public virtual void startOperation()
        {
            setEnabled(false);
        }

        public virtual void setRefreshEnabled(bool enabled)
        {
            setEnabled(enabled);
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().refresh(RefreshLevel.SchemaRefresh);
        }

    }

    
    /// <summary>
    /// Also a plain Action: makeActions starts it disabled and nothing in this class enables it
    /// again, so its state is left to callers of setEnabled; Alt+Right reaches it through
    /// runAccelerator.
    /// </summary>
    internal class GoForwardAction : org.eclipse.jface.action.Action
    {
        private readonly ActionsManager _manager;

        internal GoForwardAction(ActionsManager am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().navigateForward();
        }
    }

    
    /// <summary>
    /// Created as a check-box action with no text; run opens the sidebar's search without reading
    /// the checked state.
    /// </summary>
    internal class SearchAction : org.eclipse.jface.action.Action
    {
        private readonly ActionsManager _manager;

        internal SearchAction(ActionsManager am, string text, int style) : 
                base(text, style)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.openSearch();
        }
    }

    /// <summary>
    /// Adds a view-mode gate for the four grid actions (cut, upload new version, delete, rename).
    /// canDoOperation is sealed and is true only when the explorer's viewer is not using
    /// BaseSingleColumnTreeProvider and the subclass's canDoOperation2 agrees. For example, with
    /// the single-column tree shown, delete stays disabled even with deletable items selected.
    /// </summary>
    internal abstract class GridSelectionGlobalAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal GridSelectionGlobalAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }

        public sealed override bool canDoOperation()
        {
            // The flag depends only on the content provider's type: the is-test makes it false for
            // BaseSingleColumnTreeProvider and for any subclass of it.
            bool isMaterialSelected = !(this._manager._sidebar.getSharepointExplorer()
                .getViewer().getContentProvider() is
                com.daltedor.sharepoint.sidebar.model.SidebarTableContentProvider.BaseSingleColumnTreeProvider);
            if (isMaterialSelected && this.canDoOperation2())
            {
                return true;
            }
            return false;
        }

        protected internal abstract bool canDoOperation2();
    }

    /// <summary>
    /// State-driven: enabled when the sidebar UI is enabled, PasteDocumentsAction.canUpload accepts
    /// the current location, and that location's "folder.NoFileUpload" value tests false. The
    /// conditions are evaluated left to right and stop at the first failure. run uploads into the
    /// current location.
    /// </summary>
    internal class UploadAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal UploadAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().uploadDocument(_manager._sidebar.getCurrentLocation());
        }
        
        public override bool canDoOperation()
        {
            com.daltedor.sharepoint.view.ViewItem cur = _manager._sidebar.getCurrentLocation();
            if (_manager._sidebar.isUIEnabled() && com.daltedor.sharepoint.sidebar.@internal.actions.PasteDocumentsAction.canUpload(cur) && cur.isFalse("folder.NoFileUpload")) return true;
            return false;
        }
    }

    
    /// <summary>
    /// run casts the first selected item to DocumentItem and uploads a new version of it into the
    /// current location, so it relies on canUploadNewVersion having accepted a selection whose
    /// first element is a document.
    /// </summary>
    internal class UploadNewVersionAction : ActionsManager.GridSelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal UploadNewVersionAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().uploadNewVersion(_manager._sidebar.getCurrentLocation(), (com.daltedor.sharepoint.view.DocumentItem)_manager.getSelectedItems()[0]);
        }
        
        protected internal override bool canDoOperation2()
        {
            return _manager._sidebar.canUploadNewVersion(_manager.getSelectedItems());
        }
        
    }
    
    
    /// <summary>
    /// Delete applies to the whole ViewItem selection, gated by canDelete and by the grid-view
    /// check; key access comes through runAccelerator.
    /// </summary>
    internal class DeleteAction : ActionsManager.GridSelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal DeleteAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.delete(_manager.getSelectedItems());
        }
        
        protected internal override bool canDoOperation2()
        {
            return _manager._sidebar.canDelete(_manager.getSelectedItems());
        }
    }
    
    
    /// <summary>
    /// Enabled when OfflineSyncOperation accepts the current location; it is not bound as a global
    /// handler and is reached through getActionSyncToOffline.
    /// </summary>
    internal class SyncToOfflineAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal SyncToOfflineAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.syncToOffline(_manager._sidebar.getCurrentLocation());
        }
        
        public override bool canDoOperation()
        {
            return com.daltedor.sharepoint.sidebar.operations.OfflineSyncOperation.isEnabled(_manager._sidebar.getCurrentLocation());
        }
    }

    
    /// <summary>
    /// Check-box action that toggles the tags filter. It is enabled only when the current library,
    /// its view factory and that factory's tags provider are all non-null, tested in that order so
    /// a missing link stops the chain before it is dereferenced.
    /// </summary>
    internal class TagsFilterAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal TagsFilterAction(ActionsManager am, int style) : 
                base(am, style)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.toggleTagsFilter();
        }
        
        public override bool canDoOperation()
        {
            com.daltedor.contentlibrary.ContentLibrary lib = _manager._sidebar.getCurrentDocumentLibrary();
            if (lib != null && lib.getViewFactory() != null && lib.getViewFactory().getTagsProvider() != null) return true;
            return false;
        }
    }

    
    /// <summary>
    /// run opens the current site's URL, titled with its friendly name, through the sidebar's
    /// browseTo; with no current site configuration it does nothing.
    /// </summary>
    internal class OpenSiteInBrowserAction : com.daltedor.common.controls.SettingsAction
    {
        private readonly ActionsManager _manager;

        internal OpenSiteInBrowserAction(ActionsManager am, com.daltedor.settings.ISettingsEnum setting) : 
                base(setting)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            if (_manager._sidebar.getCurrentSiteConfiguration() != null)
            {
                _manager._sidebar.browseTo(_manager._sidebar.getCurrentSiteConfiguration().getSiteUrl(), _manager._sidebar.getCurrentSiteConfiguration().getFriendlyName());
            }
        }
    }

    
    /// <summary>
    /// The handler's own enablement is the only gate: run builds a fresh Navigate2LocationAction
    /// and runs it without asking it again. makeActions binds it to F4.
    /// </summary>
    internal class NavigateToLocationAction : ActionsManager.SelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal NavigateToLocationAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            new com.daltedor.sharepoint.sidebar.@internal.actions.Navigate2LocationAction(_manager._sidebar).run();
        }
        
        public override bool canDoOperation()
        {
            return com.daltedor.sharepoint.sidebar.@internal.actions.Navigate2LocationAction.isEnabled(_manager._sidebar, _manager.getSelectedBaseItems());
        }
    }

    
    /// <summary>
    /// Saves the current view of the library as a list view: the views menu's create action for
    /// where the sidebar is, enabled while that one is.
    /// </summary>
    internal class CreateViewAction : ActionsManager.StateGlobalAction
    {
        private readonly ActionsManager _manager;

        internal CreateViewAction(ActionsManager am) :
                base(am)
        {
            this._manager = am;
        }

        /// <summary>
        /// A new factory and action are built on every call, so canDoOperation and run each see the
        /// current sidebar state rather than a cached action; run tests isEnabled again because the
        /// state can have moved since the last re-check.
        /// </summary>
        private org.eclipse.jface.action.IAction createViewAction()
        {
            return new com.daltedor.sharepoint.sidebar.@internal.actions.ViewsActionsFactory(_manager._sidebar).getCreateViewAction();
        }

        public override void run()
        {
            org.eclipse.jface.action.IAction action = this.createViewAction();
            if (action != null && action.isEnabled())
            {
                action.run();
            }
        }

        public override bool canDoOperation()
        {
            org.eclipse.jface.action.IAction action = this.createViewAction();
            return action != null && action.isEnabled();
        }
    }

    
    internal class RenameAction : ActionsManager.GridSelectionGlobalAction
    {
        private readonly ActionsManager _manager;

        internal RenameAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
        }
        
        public override void run()
        {
            _manager._sidebar.getUserOperations().rename(_manager.getSelectedBaseItem());
        }
        
        protected internal override bool canDoOperation2()
        {
            return com.daltedor.sharepoint.sidebar.operations.RenameOperation.isEnabled(_manager.getSelectedBaseItem());
        }
    }

    
    /// <summary>
    /// Filter test for ctxMenuAboutToShow that passes actions whose isEnabled is true. The object
    /// overload casts, so a list element that is not a ContextMenuAction throws here.
    /// </summary>
    internal class EnabledActionPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
    {
        private readonly ActionsManager _manager;

        internal EnabledActionPredicate(ActionsManager am)
        {
            this._manager = am;
        }
        
        public virtual bool evaluate(com.daltedor.sharepoint.sidebar.actions.ContextMenuAction act)
        {
            return act.isEnabled();
        }

        public virtual bool evaluate(object obj)
        {
            return evaluate((com.daltedor.sharepoint.sidebar.actions.ContextMenuAction)obj);
        }
    }

    
    /// <summary>
    /// Base of the gated handlers. The requested state is never stored as given: setEnabled
    /// combines it with a disposal check and canDoOperation, so subclasses report readiness through
    /// canDoOperation and ask for a re-check through updateEnabled. It starts disabled and listens
    /// for properties-tab open and close.
    /// </summary>
    internal abstract class GlobalActionBase : org.eclipse.jface.action.Action, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener
    {
        private readonly ActionsManager _manager;

        public GlobalActionBase(ActionsManager am, int style) : 
                base(null, style)
        {
            this._manager = am;

            // Passing false short-circuits before canDoOperation is called, which matters because
            // subclass constructors have not yet assigned their own _manager fields, so
            // canDoOperation would read null.
            this.setEnabled(false);
            am._sidebar.getPropertiesTabListener().addListener(this);
        }
        
        public sealed override void setEnabled(bool enabled)
        {
            try
            {
                // The order matters: a disposed sidebar stops evaluation before canDoOperation
                // touches it. setEnabled(false) never calls canDoOperation, while setEnabled(true)
                // means "on if allowed now".
                base.setEnabled(enabled && com.daltedor.common.JUIUtil.notDisposed(this._manager._sidebar) && this.canDoOperation());
            }
            catch (System.Exception e)
            {
                // An exception from canDoOperation, such as a null dereference inside a test, is
                // logged and leaves the action disabled instead of reaching the caller.
                ActionsManager.LOG.log(java.util.logging.Level.SEVERE, "setEnabled failed.", e);
                base.setEnabled(false);
            }
        }

        public abstract bool canDoOperation();

        /// <summary>
        /// Each trigger runs the full check again through EnableUpdater, handed to JUIUtil.syncExec
        /// rather than run inline.
        /// </summary>
        protected internal void updateEnabled()
        {
            com.daltedor.common.JUIUtil.syncExec(new GlobalActionBase.EnableUpdater(this));
        }
        
        public GlobalActionBase(ActionsManager am) : 
                this(am, 0)
        {
        }

        /// <summary>
        /// Both properties-tab events only trigger a re-check; the tab, form and afterClose
        /// arguments are not used.
        /// </summary>
        public virtual void onPropertiesTabClose(com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer props, com.daltedor.sharepoint.sidebar.properties.form.PropertiesForm form, com.daltedor.common.OperationBase afterClose)
        {
            updateEnabled();
        }

        public virtual void onPropertiesTabOpen(com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer props, com.daltedor.sharepoint.sidebar.properties.form.PropertiesForm form)
        {
            updateEnabled();
        }

        /// <summary>
        /// Runnable form of setEnabled(true), that is, a re-check, for use with syncExec.
        /// </summary>
        internal class EnableUpdater : java.lang.Object, java.lang.Runnable
        {
            private readonly ActionsManager.GlobalActionBase _action;

            internal EnableUpdater(ActionsManager.GlobalActionBase action)
            {
                this._action = action;
            }

            public virtual void run()
            {
                _action.setEnabled(true);
            }
        }
    }


    
    /// <summary>
    /// Re-checked on every selection change from the sidebar's selection provider and on
    /// properties-tab events; a navigation change alone does not re-check it.
    /// </summary>
    internal abstract class SelectionGlobalAction : ActionsManager.GlobalActionBase, org.eclipse.jface.viewers.ISelectionChangedListener
    {
        private readonly ActionsManager _manager;

        public SelectionGlobalAction(ActionsManager am) : 
                base(am)
        {
            this._manager = am;
            am._sidebar.getSelectionProvider().addSelectionChangedListener(this);
        }
        
        public virtual void selectionChanged(org.eclipse.jface.viewers.SelectionChangedEvent @event)
        {
            this.updateEnabled();
        }
    }
    
    
    /// <summary>
    /// Re-checked when the sidebar model reports a navigation context change and on properties-tab
    /// events; column and site-selection changes are ignored, and selection changes are not
    /// observed unless a subclass adds that. The style constructor lets TagsFilterAction be a check
    /// box.
    /// </summary>
    internal abstract class StateGlobalAction : ActionsManager.GlobalActionBase, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener
    {
        private readonly ActionsManager _manager;

        public StateGlobalAction(ActionsManager am, int style) : 
                base(am, style)
        {
            this._manager = am;
            am._sidebar.getModel().addListener(this);
        }
        
        public StateGlobalAction(ActionsManager am) : 
                this(am, 0)
        {
        }

        public virtual void navigationContextChanged(com.daltedor.sharepoint.sidebar.model.INavigationData newCtx, com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason reason)
        {
            this.updateEnabled();
        }

        public virtual void visibleColumnsConfigurationChanged()
        {
        }

        public virtual void siteConfigurationSelectionChanged(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration newSite, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldSite)
        {
        }
    }
    
    
    /// <summary>
    /// Base for table context-menu contributors: menuAboutToShow sorts the selection into hook
    /// calls, and subclasses override only the hooks they need, each of which returns null by
    /// default. Several hooks can fire in one show; actions sharing an id are then collapsed by
    /// ctxMenuAboutToShow, which keeps the last one.
    /// </summary>
    public abstract class TableMenuHandler : java.lang.Object, com.daltedor.sharepoint.sidebar.extensions.TableExplorerContextMenuHandler
    {
        /// <summary>
        /// Returning false skips every hook for this explorer.
        /// </summary>
        protected internal virtual bool isEnabled(com.daltedor.sharepoint.sidebar.SidebarSharepointExplorer exp)
        {
            return true;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] handleNoSelection(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem curLoc)
        {
            return null;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem[] currentItems, com.daltedor.sharepoint.view.BaseViewItem[] currentItems2)
        {
            return null;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] handleMultiSelection(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem[] currentItems)
        {
            return null;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, com.daltedor.sharepoint.view.BaseViewItem singleItem, com.daltedor.sharepoint.view.BaseViewItem singleItem2)
        {
            return null;
        }

        protected internal virtual com.daltedor.sharepoint.sidebar.actions.ContextMenuAction[] handleSingleSelection(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem singleViewItem, com.daltedor.sharepoint.view.ViewItem singleViewItem2)
        {
            return null;
        }

        public virtual void menuAboutToShow(com.daltedor.sharepoint.sidebar.SidebarSharepointExplorer exp, java.util.List actions)
        {
            if (!isEnabled(exp))
            {
                return;
            }
            com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar = exp.getOwner();
            com.daltedor.sharepoint.view.ViewItem curLoc = sidebar.getCurrentLocation();
            // Two readings of the selection come from the explorer, one with the false argument
            // and one from the default call; currentSelection falls back to the current location
            // as an array when the default call returns nothing.
            com.daltedor.sharepoint.view.BaseViewItem[] selected = exp.getSelectedBaseItems(false);
            com.daltedor.sharepoint.view.BaseViewItem[] selectedConnected = exp.getSelectedBaseItems();
            bool selectionExistsInTree = com.daltedor.common.collections.JColl.hasElements(selected);
            com.daltedor.sharepoint.view.BaseViewItem[] currentSelection = (!com.daltedor.common.collections.JColl.hasElements(selectedConnected) && curLoc != null) ? curLoc.asArray() : selectedConnected;
            // Example: with folder F as the current location and nothing selected,
            // currentSelection becomes F.asArray(), so handleMultiSelection gets (sidebar, empty,
            // that array) if the array has elements. handleNoSelection is reached only when both
            // arrays are empty and curLoc is non-null.
            if (com.daltedor.common.collections.JColl.hasElements(currentSelection) || com.daltedor.common.collections.JColl.hasElements(selected))
            {
                // Multi selection is most inclusive.
                com.daltedor.common.collections.JColl.addAll(actions, this.handleMultiSelection(sidebar, selected, currentSelection));
            }
            else
            {
                if (curLoc != null)
                {
                    com.daltedor.common.collections.JColl.addAll(actions, this.handleNoSelection(sidebar, curLoc));
                }
            }

            // singleSelection is set only when selected has exactly one element; with two selected
            // it is null, and neither single-item hook fires, since selectionExistsInTree is then
            // true.
            com.daltedor.sharepoint.view.BaseViewItem singleSelection = !com.daltedor.common.collections.JColl.hasSingleElement(selected) ? null : selected[0];
            if (singleSelection != null || !selectionExistsInTree && curLoc != null)
            {
                // The second argument falls back to the current location: with nothing selected
                // and location F, the hook gets (sidebar, null, F); with item X selected it gets
                // (sidebar, X, X).
                com.daltedor.common.collections.JColl.addAll(actions, this.handleSingleSelection(sidebar, singleSelection, (com.daltedor.sharepoint.view.BaseViewItem)com.daltedor.common.JTextUtil.valOrDefault(singleSelection, curLoc)));
            }

            // The ViewItem hook is skipped when the one selected item is a BaseViewItem but not a
            // ViewItem; with nothing selected it gets (null, curLoc) as above.
            if (singleSelection is com.daltedor.sharepoint.view.ViewItem || (!selectionExistsInTree && curLoc != null))
            {
                com.daltedor.common.collections.JColl.addAll(actions, this.handleSingleSelection(sidebar, (com.daltedor.sharepoint.view.ViewItem)singleSelection, (com.daltedor.sharepoint.view.ViewItem)com.daltedor.common.JTextUtil.valOrDefault((com.daltedor.sharepoint.view.ViewItem)singleSelection, curLoc)));
            }

            // Runs regardless of the branches above whenever the explorer reports selected
            // ViewItems, so a single selected ViewItem reaches both single-item hooks and this
            // multi-item hook.
            com.daltedor.sharepoint.view.ViewItem[] multiSelectionConnected = exp.getSelectedItems();
            if (com.daltedor.common.collections.JColl.hasElements(multiSelectionConnected))
            {
                com.daltedor.common.collections.JColl.addAll(actions, this.handleMultiSelection(sidebar, multiSelectionConnected));
            }
        }
    }
    
    
    /// <summary>
    /// Feeds the test drop-down, with the execute entry first and the chooser second;
    /// getSeparatorIndexes reports index 0.
    /// </summary>
    internal class UnitTestActionsProvider : java.lang.Object, com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider
    {
        private SideBarViewPart _sidebar;

        private readonly ActionsManager _manager;

        public UnitTestActionsProvider(ActionsManager am, SideBarViewPart sidebar)
        {
            this._manager = am;
            this._sidebar = sidebar;
        }
        
        public virtual org.eclipse.jface.action.IAction[] provideActions()
        {
            java.util.ArrayList result = new java.util.ArrayList();
            org.eclipse.jface.action.Action chooser = new ActionsManager.UnitTestActionsProvider.ChooseTestsAction(this, "Choose Tests");
            // The label shows the stored test choice, or "*" when valOrDefault finds none; for a
            // stored "Smoke" it reads "Execute Tests (Smoke)".
            org.eclipse.jface.action.Action start = new ActionsManager.UnitTestActionsProvider.ExecuteTestsAction(this, com.daltedor.common.JTextUtil.format("Execute Tests ({0})", com.daltedor.common.JTextUtil.valOrDefault(com.daltedor.configurations.UnitTestConfiguration.ChooseTests.getValue(), "*")));
            result.add(start);
            result.add(chooser);
            return (org.eclipse.jface.action.IAction[])result.toArray(new org.eclipse.jface.action.Action[0]);
        }
        
        public virtual java.lang.Integer[] getSeparatorIndexes()
        {
            return new java.lang.Integer[]{ java.lang.Integer.valueOf(0) };
        }
        
        // Choose tests
        internal class ChooseTestsAction : org.eclipse.jface.action.Action
        {
            private readonly ActionsManager.UnitTestActionsProvider _provider;

            internal ChooseTestsAction(ActionsManager.UnitTestActionsProvider provider, string text) : 
                    base(text)
            {
                this._provider = provider;
            }
            
            public override void run()
            {
                org.eclipse.jface.dialogs.InputDialog inp = com.daltedor.common.JUIUtil.getInputDialog("Select tests to run", "Select tests to run", com.daltedor.common.JUIUtil.getActiveShell(), null);
                int result = inp.open();
                // open returns 0 (Window.OK) only when the dialog is confirmed; on cancel the
                // stored choice is left unchanged and no run starts.
                if (result == 0)
                {
                    // The new choice is stored before the runner starts, so the value is in place
                    // when it runs.
                    com.daltedor.configurations.UnitTestConfiguration.ChooseTests.setValue(inp.getValue());
                    SidebarAPI.tryStartRunner(this._provider._sidebar, false);
                }
            }
        }
        
        // Execute tests
        internal class ExecuteTestsAction : org.eclipse.jface.action.Action
        {
            private readonly ActionsManager.UnitTestActionsProvider _provider;

            internal ExecuteTestsAction(ActionsManager.UnitTestActionsProvider provider, string text) : 
                    base(text)
            {
                this._provider = provider;
            }
            
            public override void run()
            {
                // Starts the runner with whatever choice is currently stored.
                SidebarAPI.tryStartRunner(this._provider._sidebar, false);
            }
        }
    }

    // Provides list of available Sidebar tests.
    internal class UnitTestsAction : com.daltedor.sharepoint.sidebar.actions.DropMenuExtProviderAction
    {
        private readonly ActionsManager _manager;

        public UnitTestsAction(ActionsManager am, com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider provider) : 
                base(0, provider)
        {
            this._manager = am;
        }
        
        public override void setEnabled(bool enabled)
        {
            // Enable requests are overridden outside test mode: setEnabled(true) becomes false
            // unless SidebarTestMode is true, while setEnabled(false) passes through unchanged.
            if (enabled && !com.daltedor.configurations.UnitTestConfiguration.SidebarTestMode.isTrue()) enabled = false;
            base.setEnabled(enabled);
        }
    }
    }
}
