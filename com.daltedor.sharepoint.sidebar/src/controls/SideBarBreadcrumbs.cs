/*
 * Builds and refreshes the breadcrumb trail of a sidebar view. SideBarBreadcrumbs reacts to
 * navigation-context changes and to table selections, picks a crumb model for the current
 * location, passes it to the BreadcrumbsBar with setModel and then calls update. Each model turns
 * its state into an ordered array of CrumbActionInfo entries when asked, and BaseCrumbModel also
 * builds the drop-down of site actions. The nested actions navigate, open a browser, or copy an
 * address. Utils attaches a context menu to each crumb control and keeps its MenuManager under a
 * data key, so the next menu replaces it and MenuDisposer frees it with the control. The
 * constructor registers the listener and shows an initial trail, so it has to finish before any
 * notification arrives.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.action;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt.dnd;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public partial class SideBarBreadcrumbs : SidebarModelChangedListener.Adapter, ISelectionChangedListener
    {
        /// <summary>
        /// Shared logger for the class, assigned once in the static constructor.
        /// </summary>
        private static java.util.logging.Logger Log;
        /// <summary>
        /// Data key under which a crumb control keeps its context-menu MenuManager.
        /// addBreadCrumbContextMenu reads it to replace an earlier menu, and MenuDisposer reads it
        /// to free the manager.
        /// </summary>
        private const string MenuManagerKey = "breadcrumbs.menu.manager";

        /// <summary>
        /// Sidebar this bar belongs to. It supplies the current location, the navigation content,
        /// the model and the site configuration, and every crumb action navigates through it.
        /// </summary>
        private SideBarViewPart _sidebar;
        /// <summary>
        /// Bar widget. Every model change goes through setModel and then update.
        /// </summary>
        private BreadcrumbsBar _bar;

        /// <summary>Accessor for the sidebar, used by the crumb actions.</summary>
        internal static SideBarViewPart accessSidebar(SideBarBreadcrumbs breadcrumbs) => breadcrumbs._sidebar;
        /// <summary>
        /// Home crumb shared by the models. The models read this field each time they build crumbs
        /// rather than keeping a copy, so clearing it changes the next trail they build.
        /// UrlCrumbsModel and ViewItemsCrumbsModel leave it out when it is null.
        /// </summary>
        private BreadcrumbsBar.CrumbActionInfo _homeAction;

        /// <summary>
        /// Shows fixed text crumbs. The title and crumbTitle are combined by SimpleCrumbsModel into
        /// plain, non-clickable crumbs. Nothing happens once the bar is disposed.
        /// </summary>
        public virtual void setSimpleCrumbsModel(string title, params string[] crumbTitle)
        {
            if (JUIUtil.notDisposed(_bar))
            {
                _bar.setModel(new SimpleCrumbsModel(this, title, crumbTitle));
                _bar.update();
            }
        }

        /// <summary>
        /// Uses the sidebar's current location as the location for the trail.
        /// </summary>
        public virtual void updateBreadCrumbs(bool refreshLast, ViewItem[] breadCrumbs)
        {
            updateBreadCrumbs(_sidebar.getCurrentLocation(), refreshLast, breadCrumbs);
        }

        /// <summary>Rebuilds the crumbs of the current navigation context (as a context change does).</summary>
        public virtual void updateBreadCrumbs(bool refreshLast)
        {
            updateBreadCrumbs(refreshLast, _sidebar.getNavigationContent().getNavigationData().getBreadCrumbs());
        }

        public virtual BreadcrumbsBar getControl()
        {
            return _bar;
        }

        /// <summary>
        /// Repaints the bar with its current model. Unlike the model setters, it does not first
        /// check whether the bar is disposed.
        /// </summary>
        public virtual void updateUI()
        {
            _bar.update();
        }

        /// <summary>
        /// Takes effect the next time a model builds its crumb actions, because the models read
        /// _homeAction at that point.
        /// </summary>
        public virtual void removeHomeAction()
        {
            _homeAction = null;
        }

        /// <summary>
        /// Same as the four-argument constructor, with a home crumb.
        /// </summary>
        public SideBarBreadcrumbs(SideBarViewPart sidebar, Composite parent, int style) : this(sidebar, parent, style, true)
        {
        }

        /// <summary>
        /// Switches to a model for one of the two virtual "all" locations. For any other item type
        /// the model stays as it is, but the bar is still updated.
        /// </summary>
        public virtual void setVirtualModel(BaseViewItem item)
        {
            if (JUIUtil.notDisposed(_bar))
            {
                if (item is AllFavoritesViewItem)
                {
                    _bar.setModel(new AllFavoritesModel(this));
                }
                else if (item is AllOffice365GroupsViewItem)
                {
                    _bar.setModel(new AllOffice365GroupsModel(this));
                }
                _bar.update();
            }
        }

        /// <summary>
        /// Passes the enabled state straight to the bar widget.
        /// </summary>
        public virtual void setEnabled(bool enable)
        {
            _bar.setEnabled(enable);
        }

        /// <summary>
        /// The order matters here. The home crumb exists before the bar is built, and the listener
        /// is registered before the first updateBreadCrumbs, which fills the bar from the sidebar's
        /// current location with no crumbs.
        /// </summary>
        public SideBarBreadcrumbs(SideBarViewPart sidebar, Composite parent, int style, bool addHomeAction)
        {
            _sidebar = sidebar;
            if (addHomeAction)
            {
                // createHomeAction returns null when breadcrumb actions are switched off by
                // branding, so this info can wrap a null action.
                _homeAction = new BreadcrumbsBar.CrumbActionInfo(createHomeAction(), true, null);
            }
            _bar = new BreadcrumbsBar(parent, style);
            // Sets the tooltip text of the bar's home button.
            _bar.setHomeButtonToolTip(SideBarMessages.SiteListHomeButtonToolTip);

            // Registering here makes navigationContextChanged rebuild the trail on every later
            // context change.
            _sidebar.getModel().addListener(this);
            updateBreadCrumbs(false, new ViewItem[0]);
        }

        private IAction createHomeAction()
        {
            // The home action exists only when the branding flag for breadcrumb actions is set.
            // The false argument gives it the crumb text "All Sites" instead of the toolbar form.
            return BrandingProvider.breadCrumbsActions.isTrue() ? new SideBarBreadcrumbs.NavigateHome(_sidebar, false) : null;
        }

        /// <summary>
        /// Adapter for Java lists. A null list becomes an empty array before the main overload
        /// runs.
        /// </summary>
        public virtual void updateBreadCrumbs(BaseViewItem curLoc, bool refreshLast, java.util.List breadCrumbs)
        {
            updateBreadCrumbs(curLoc, refreshLast, breadCrumbs == null ? new ViewItem[0] : (ViewItem[]) breadCrumbs.toArray(new ViewItem[0]));
        }

        /// <summary>
        /// Chooses the model in priority order. First a location flagged "node.UrlBasedBreadCrumb",
        /// then All Favorites with no crumbs, then the All Office 365 Groups location, then a
        /// current Office 365 group, and finally plain view-item crumbs.
        /// </summary>
        public virtual void updateBreadCrumbs(BaseViewItem curLoc, bool refreshLast, ViewItem[] breadCrumbs)
        {
            Log.log(Level.FINE, "Creating bread crumbs");
            if (JUIUtil.notDisposed(_bar))
            {
                if (BrandingProvider.breadCrumbsActions.isTrue())
                {
                    // The visible drop-down count is the configured site count plus one. For
                    // example, a configured count of 10 shows 11 entries.
                    _bar.setVisibleDropDownItems(NavigationConfiguration.SitesDropDownVisibleItemCount.getInt() + 1);
                }
                if (JTextUtil.isTrue(curLoc, "node.UrlBasedBreadCrumb"))
                {
                    _bar.setModel(new UrlCrumbsModel(this, curLoc));
                }
                else if (_sidebar.getNavigationContent().isAllFavoritesLocation() && JColl.isNullOrEmpty(breadCrumbs))
                {
                    _bar.setModel(new AllFavoritesModel(this));
                }
                else if (_sidebar.getNavigationContent().isAllOffice365GroupsLocation())
                {
                    _bar.setModel(new AllOffice365GroupsModel(this));
                }
                else
                {
                    // In this branch the curLoc argument is replaced. It becomes the sidebar's
                    // current location, with the first crumb as the default passed to
                    // valOrDefault.
                    curLoc = (BaseViewItem) JTextUtil.valOrDefault(_sidebar.getCurrentLocation(), JColl.firstOrDefault(breadCrumbs));

                    if (_sidebar.getNavigationContent().getCurrentOffice365Group() != null)
                    {
                        // The head comes from a fresh AllOffice365GroupsModel, which is just the
                        // home crumb. ExtendableViewItemsCrumbsModel then drops the first entry of
                        // the view-item crumbs, so this head takes its place.
                        _bar.setModel(new Office365GroupCrumbsModel(this, curLoc, breadCrumbs, refreshLast, new AllOffice365GroupsModel(this).getCrumbActions()));
                    }
                    else
                    {
                        // A null location falls back to the first crumb only when that crumb is a
                        // SiteItem. Otherwise the model is built with a null location.
                        if (curLoc == null && JColl.hasElements(breadCrumbs) && breadCrumbs[0] is SiteItem)
                        {
                            curLoc = breadCrumbs[0];
                        }
                        _bar.setModel(new ViewItemsCrumbsModel(this, curLoc, breadCrumbs, refreshLast));
                    }
                }
                _bar.update();
            }
        }

        /// <summary>
        /// Current site configuration of the sidebar. ViewItemsCrumbsModel uses it when there are
        /// no crumbs.
        /// </summary>
        private ISiteConfiguration getConfig()
        {
            return _sidebar.getCurrentSiteConfiguration();
        }

        static SideBarBreadcrumbs()
        {
            Log = java.util.logging.Logger.getLogger(typeof (SideBarBreadcrumbs).FullName);
        }

        private SidebarUserOperations getUserOperations()
        {
            return _sidebar.getUserOperations();
        }

        /// <summary>
        /// Runs the rebuild through syncExec with the new context's crumbs. BreadcrumbsUpdater
        /// passes refreshLast as true.
        /// </summary>
        public override void navigationContextChanged(INavigationData newCtx, NavigationContent.NavigationContextChangeReason reason)
        {
            JUIUtil.syncExec(new BreadcrumbsUpdater(this, newCtx));
        }

        /// <summary>
        /// Keeps the trail in line with the selected row. This is skipped when navigation failed or
        /// when a tab other than the document tab is showing.
        /// </summary>
        public virtual void selectionChanged(SelectionChangedEvent @event)
        {
            if (_sidebar.getNavigationContent().isNavigationFailed() || _sidebar.getSelectedTab() != _sidebar.getDocumentTab())
            {
                return;
            }
            // getSingleElement reduces the selection to one item. A selection that yields none
            // takes the non-ViewItem paths below.
            var item = (BaseViewItem) JColl.getSingleElement(((SharepointTableExplorer) _sidebar.getSharepointExplorer()).getSelectedBaseItems());
            var navigationContent = _sidebar.getNavigationContent();

            var isQueryCurrent = navigationContent.isQueryCurrent();

            // At the home location the trail describes the selected item itself, not the location
            // being browsed.
            if (JTextUtil.isTrue(navigationContent, "IsHomeLocation"))
            {
                if (item is ViewItem viewItem)
                {

                    var node = viewItem.getContentNode();
                    // A ContentQueryNode gets its configuration by looking up its own URL, while
                    // any other node uses the item's configuration. The same rule applies in the
                    // last statement of this method.
                    var breadCrumbs = NavigationContent.getBreadCrumbs(node, !(node is ContentQueryNode) ? viewItem.getConfiguration() : SiteHelper.findSiteConfiguration(node.getUrl()));
                    updateBreadCrumbs(item, false, breadCrumbs);
                }
                else if (item != null && JTextUtil.notEmpty(item.getAccessUrl()))
                {
                    // A selected non-ViewItem that has an access URL becomes the location, with
                    // refreshLast set and null crumbs.
                    updateBreadCrumbs(item, true, (ViewItem[]) null);
                }
                else
                {
                    // With nothing usable selected, the current location is shown with null
                    // crumbs.
                    updateBreadCrumbs(true, null);
                }
                return;
            }

            // When no query is current, this check on the current document library's flags can end
            // the handling here. The trail then stays as the last context change left it.
            if (isQueryCurrent == false && JTextUtil.isFalse(navigationContent.getCurrentDocumentLibrary(), "library.IsVirtualLibrary", "IsHomeLocation"))
            {
                return;
            }

            // A selection that is not a ViewItem, including no selection, falls back to the
            // navigation's current location.
            var loc = !(item is ViewItem) ? navigationContent.getCurrentLocation() : (ViewItem)item;
            var contentNode = loc.getContentNode();
            if (isQueryCurrent)
            {
                // Only search results carry a highlighted summary. Any other selected item shows
                // an empty snippet, which replaces the previous one.
                var snippet = contentNode is SearchNode ? ((SearchNode) contentNode).getHitHighlightedSummary() : null;
                _sidebar.showSnippet(JTextUtil.nullToEmpty(snippet));
            }
            // For a document, the crumbs come from its parent unless it is URL-based, so the trail
            // ends at the container. The document itself is still passed as the current location.
            updateBreadCrumbs(loc, true, NavigationContent.getBreadCrumbs(contentNode is Document && JTextUtil.isFalse(contentNode, "node.UrlBasedBreadCrumb") ? contentNode.getParent() : contentNode, !(contentNode is ContentQueryNode) ? loc.getConfiguration() : SiteHelper.findSiteConfiguration(contentNode.getUrl())));
        }

        /// <summary>
        /// Query site and query library items get no crumb context menu (see Utils).
        /// </summary>
        public static bool isQueryItem(ViewItem item)
        {
            return item is QuerySiteItem || item is QueryLibraryItem;
        }
        
        /// <summary>
        /// Crumb or drop-down action that opens a registered site configuration. The attribute
        /// classifies it for TrackableAction tracking as a breadcrumb navigation.
        /// </summary>
        [ActionInformation(name = ActionInformation.ActionNames.__Enum.Navigate, type = ActionInformation.ActionType.__Enum.Read, item = ActionInformation.ItemType.__Enum.RegisteredSite, attribute = ActionInformation.ActionAttribute.__Enum.Breadcrumbs, marketing = true)]
        public class NavigateAction : TrackableAction
        {
            protected internal SideBarViewPart sidebar;
            /// <summary>
            /// Site configuration that this action opens, returned by getSiteConfiguration.
            /// </summary>
            protected internal ISiteConfiguration config;
            
            public NavigateAction(string text, ImageDescriptor img, ISiteConfiguration site, SideBarViewPart sidebar) : base(text, img)
            {
                this.sidebar = sidebar;
                config = site;
            }

            public virtual ISiteConfiguration getSiteConfiguration()
            {
                return config;
            }

            /// <summary>
            /// Does nothing once the sidebar is disposed. It unblocks the host first, then
            /// editProvisionedSiteIfNeeded can return a configuration to open or null, and null
            /// cancels the navigation.
            /// </summary>
            protected internal override void trackedRun()
            {
                if (sidebar.isDisposed())
                {
                    return;
                }
                SiteHelper.unblockHost(config);
                var newConfiguration = SiteHelper.editProvisionedSiteIfNeeded(config, sidebar.getDialogsShell());
                if (newConfiguration != null)
                {
                    sidebar.getUserOperations().navigateTo(newConfiguration, false, true);
                }
            }
        }

        [ActionInformation(name = ActionInformation.ActionNames.__Enum.Navigate, type = ActionInformation.ActionType.__Enum.Read, item = ActionInformation.ItemType.__Enum.HomeLocation, marketing = true)]
        public partial class NavigateHome : TrackableAction
        {
            /// <summary>
            /// Home navigation used both as the home crumb and as a toolbar action.
            /// _isToolbarAction selects the text and the image form.
            /// </summary>
            private SideBarViewPart _sidebar;
            private bool _isToolbarAction;

            /// <summary>The crumb reads "All Sites"; the toolbar's action gets its text where it is registered.</summary>
            public NavigateHome(SideBarViewPart sidebar, bool isToolbarAction) : base(isToolbarAction ? null : SideBarMessages.AllSitesHome)
            {
                _sidebar = sidebar;
                _isToolbarAction = isToolbarAction;
            }

            public override ImageDescriptor getImageDescriptor()
            {
                var image = FabricImages.Home;
                // The toolbar variant uses the toolbar form of the same Home image key.
                ImageKey key = !_isToolbarAction ? image : image.forToolbar();
                return key.getDescriptor();
            }

            /// <summary>
            /// Ignored once the sidebar is disposed. Otherwise it asks the user operations to go
            /// home.
            /// </summary>
            protected internal override void trackedRun()
            {
                if (_sidebar.isDisposed())
                {
                    return;
                }
                _sidebar.getUserOperations().navigateHome();
            }
        }
        
        public abstract partial class BaseCrumbModel : java.lang.Object, BreadcrumbsBar.Model
        {
            /// <summary>
            /// Location the model describes. It is null for the fixed models (simple, favorites,
            /// groups).
            /// </summary>
            protected internal BaseViewItem _curLoc;
            /// <summary>
            /// Owning breadcrumbs, through which models reach the sidebar and the shared home
            /// crumb.
            /// </summary>
            internal SideBarBreadcrumbs _owner;

            public abstract BreadcrumbsBar.CrumbActionInfo[] getCrumbActions();

            /// <summary>
            /// Builds an OpenItemAction for the item, titled with its name and showing its general
            /// image.
            /// </summary>
            protected internal virtual IAction createNavigateAction(BaseViewItem item)
            {
                OpenItemAction navigate = new OpenItemAction(_owner._sidebar, item.getTitle(), item);
                navigate.setImageDescriptor(ImageDescriptor.createFromImage(item.getImage(ImgType.General)));
                return navigate;
            }
            
            public BaseCrumbModel(SideBarBreadcrumbs sbb, BaseViewItem curLoc)
            {
                _owner = sbb;
                _curLoc = curLoc;
            }

            /// <summary>
            /// unseenCnt does not affect the result. The sidebar's breadcrumbs image is always
            /// returned.
            /// </summary>
            public virtual Image getHomeImage(int unseenCnt)
            {
                return _owner._sidebar.getBreadCrumbsImage();
            }

            /// <summary>
            /// Adds a navigate action per site configuration in items (actions are added as they
            /// are). When singleActionIndex is given and the group added something, the index of
            /// the group's last entry is recorded there, which puts a separator after the group.
            /// </summary>
            protected internal virtual void addActionGroup(java.util.List target, java.util.List singleActionIndex, java.util.List items)
            {
                if (items == null)
                {
                    return;
                }
                // Size before the group, so the code can tell afterwards whether the group added
                // anything. For example, 3 entries before and 2 added records index 4.
                int before = target.size();
                java.util.Iterator it = items.iterator();
                while (it.hasNext())
                {
                    object item = it.next();
                    // Entries that are neither actions nor site configurations are skipped.
                    if (item is IAction)
                    {
                        target.add(item);
                    }
                    else if (item is ISiteConfiguration)
                    {
                        target.add(Utils.createNavigateAction((ISiteConfiguration)item, _owner._sidebar));
                    }
                }
                if (singleActionIndex != null && target.size() > before)
                {
                    singleActionIndex.add(java.lang.Integer.valueOf(target.size() - 1));
                }
            }

            /// <summary>
            /// Defaults shared by every model: home menu style 0, and three short crumbs below.
            /// </summary>
            public virtual int getHomeMenuStyle()
            {
                return 0;
            }

            public virtual int getShortCrumbsCount()
            {
                return 3;
            }

            public virtual DropMenuSingleButtonActionBase.IActionsProvider[] getAdditionalActions()
            {
                // Positions of the group-ending entries. Each one marks a separator after that
                // entry in the drop-down.
                java.util.ArrayList singleActionIndex = new java.util.ArrayList();
                java.util.ArrayList additionalActions = new java.util.ArrayList();
                // Staging list for the persistent sites and the followed sites. It is sorted
                // before it is merged, and no separator is recorded between these two sources.
                java.util.ArrayList actionsComparator = new java.util.ArrayList();

                // Drop-down order: the site configurations for WithMySite come first, then the
                // configurations for NavigablePersistentSites merged with the followed sites and sorted together, then
                // those for WithOfflineSite, then content links. The add-site action comes last, and only when
                // toolbar links are shown.
                addActionGroup(additionalActions, singleActionIndex, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.WithMySite));

                addActionGroup(actionsComparator, null, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.NavigablePersistentSites));

                //Add sites favorites 
                addActionGroup(actionsComparator, null, SiteHelper.getFilteredFollowedSites(false, false));

                // The configured order decides the sort. 0 keeps the staging order, because
                // Collections.sort is stable and every comparison returns 0. A positive value
                // sorts by text A to Z, ignoring case, and a negative value sorts Z to A.
                ActionComparator comparator = new ActionComparator(_owner, ViewConfiguration.SharePointSitesViewOrder.getInt());
                Collections.sort(actionsComparator, comparator);
                addActionGroup(additionalActions, singleActionIndex, actionsComparator);

                addActionGroup(additionalActions, singleActionIndex, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.WithOfflineSite));

                //Add site links
                addActionGroup(additionalActions, singleActionIndex, SiteHelper.getFilteredContentLinks());

                if (BrandingProvider.showToolbarLinks.isTrue())
                {
                    // Puts a separator before the add-site action. For example, 2 my-site actions
                    // and 3 sorted sites record 1 and 4, and the add-site action then lands at
                    // index 5.
                    if (JColl.hasElements(additionalActions))
                    {
                        singleActionIndex.add(java.lang.Integer.valueOf(additionalActions.size() - 1));
                    }

                    additionalActions.add(new SiteItemsActions.AddNewSite(_owner._sidebar, AllSharePointSitesViewItem.INSTANCE).trackAttribute(ActionInformation.ActionAttribute.Breadcrumbs));
                }

                // All groups and separator positions are wrapped in one provider.
                return new DropMenuSingleButtonActionBase.IActionsProvider[] {new DropMenuSingleButtonActionBase.ActionsProviderAdapter((java.lang.Integer[])singleActionIndex.toArray(new java.lang.Integer[0]), (IAction[])additionalActions.toArray(new IAction[0]))};
            }
        }
        
        internal class SimpleCrumbsModel : BaseCrumbModel
        {
            /// <summary>
            /// Crumb titles after the title and crumbTitle are combined in the constructor.
            /// </summary>
            private string[] _crumbs;

            public SimpleCrumbsModel(SideBarBreadcrumbs sbb, string title, string[] crumbs) : base(sbb, null)
            {
                _crumbs = (string[]) JColl.insertAll(crumbs, new string[] {title});
            }

            /// <summary>
            /// Each title becomes a TitleAction in a non-clickable crumb, so the trail is
            /// display-only.
            /// </summary>
            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                BreadcrumbsBar.CrumbActionInfo[] actions = new BreadcrumbsBar.CrumbActionInfo[_crumbs.Length];
                for (int i = 0; i < _crumbs.Length; i++)
                {
                    actions[i] = new BreadcrumbsBar.CrumbActionInfo(new TitleAction(this, _crumbs[i]), false);
                }
                return actions;
            }
        }
        
        internal class UrlCrumbsModel : BaseCrumbModel
        {
            /// <summary>
            /// Derives the crumbs from the location's clean search-result URL by walking up one
            /// path segment at a time.
            /// </summary>
            public UrlCrumbsModel(SideBarBreadcrumbs sbb, BaseViewItem curLoc) : base(sbb, curLoc)
            {
            }

            private IAction createAction(String url, String title)
            {
                return new UrlNavigateAction(this, JTextUtil.shorten(title, 65, true), url, title);
            }

            private BreadcrumbsBar.CrumbActionInfo createUrlCrumbInfo(IAction action, bool isClickable, String url, String urlTitle)
            {
                return new UrlCrumbInfo(this, action, isClickable, url, urlTitle);
            }

            /// <summary>
            /// Collects the crumbs from the leaf up to the site, or until the URL stops being http.
            /// The home crumb is added last, and the list is then reversed, so the home crumb shows
            /// first and the leaf shows last.
            /// </summary>
            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                java.util.ArrayList crumbs = new java.util.ArrayList();
                String url = _curLoc.getCleanSearchResultUrl();
                var urlSiteConfiguration = SiteHelper.findSiteConfigurationForUrl(_curLoc, url);
                // When the location is flagged "searchnode.NoNavigableParent", the URL crumbs are
                // not clickable, and higher levels become plain crumbs.
                bool _canNavigateSingleFile = JTextUtil.isFalse(_curLoc, "searchnode.NoNavigableParent");
                bool isDocument = _curLoc is DocumentItem;

                // i counts the levels walked. isDocument is true only for the first level, so a
                // document's own segment adds no crumb.
                for (int i = 0; JTextUtil.notEmpty(url); i++, isDocument = false)
                {
                    // A OneDrive personal-site URL is titled "OneDrive", and the walk ends right
                    // after it.
                    var isOD4B = AzureApplicationInfo.isOffice365MySiteUrl(url, true);
                    int dirIdx = url.LastIndexOf('/');
                    String urlTitle = !isOD4B ? JFileUtil.decodeUrl(url.Substring(dirIdx + 1)) : "OneDrive";
                    // When this level's URL equals the registered site URL, ignoring case, that
                    // configuration's navigate action is used and the walk stops there.
                    var udl = (urlSiteConfiguration != null && url.Equals(urlSiteConfiguration.getSiteUrl(), StringComparison.OrdinalIgnoreCase)) ? urlSiteConfiguration : null;
                    Object item = udl == null ? createAction(url, urlTitle) : Utils.createNavigateAction(udl, _owner._sidebar);
                    bool isDuplicateSite = urlTitle.Equals("sites") && url.LastIndexOf('/', dirIdx - 1) < 8;
                    if (!isDocument)
                    {
                        // From the third level up, a location that cannot navigate to parents gets
                        // plain crumbs without the URL context menu.
                        if ((i >= 2 && !_canNavigateSingleFile) || isDuplicateSite)
                        {
                            crumbs.add(new BreadcrumbsBar.CrumbActionInfo((IAction) item, false));
                        }
                        else
                        {
                            crumbs.add(createUrlCrumbInfo((IAction) item, _canNavigateSingleFile, url, urlTitle));
                        }
                    }
                    url = url.Substring(0, dirIdx);
                    if (udl != null || !JFileUtil.isHttpUrl(url))
                    {
                        break;
                    }
                    if (isOD4B)
                    {
                        break;
                    }
                }
                if (_owner._homeAction != null)
                {
                    crumbs.add(_owner._homeAction);
                }

                return (BreadcrumbsBar.CrumbActionInfo[]) JColl.reverse(crumbs).toArray(new BreadcrumbsBar.CrumbActionInfo[crumbs.size()]);
            }
        }
        
        public class ViewItemsCrumbsModel : BaseCrumbModel
        {
            /// <summary>
            /// Crumbs from the navigation data, in the order they appear on the bar.
            /// </summary>
            private ViewItem[] _crumbs;
            private bool _refreshLast;

            /// <summary>Accessor for the breadcrumbs owning the model, used by the crumb actions.</summary>
            internal static SideBarBreadcrumbs accessOwner(ViewItemsCrumbsModel model) => model._owner;

            public ViewItemsCrumbsModel(SideBarBreadcrumbs sbb, BaseViewItem curLoc, ViewItem[] crumbs, bool refreshLast) : base(sbb, curLoc)
            {
                _crumbs = crumbs;
                _refreshLast = refreshLast;
            }

            /// <summary>
            /// The order is: the home crumb when branding allows it, then one crumb per named item,
            /// then a site fallback when there are no crumbs at all.
            /// </summary>
            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                var result = new java.util.ArrayList(_crumbs.Length);

                if (BrandingProvider.breadCrumbsActions.isTrue() && _owner._homeAction != null)
                {
                    result.add(_owner._homeAction);
                }

                // Without either branding flag, items whose content node is their root are left
                // out.
                bool showPreviousSiteName = BrandingProvider.breadCrumbsActions.isTrue() || BrandingProvider.breadCrumbsPreviousSiteName.isTrue();
                for (int i = 0; i < _crumbs.Length; i++)
                {
                    var item = _crumbs[i];
                    if (JTextUtil.IsNullOrEmpty(item.getName()))
                    {
                        continue;
                    }

                    if (!showPreviousSiteName && item.getContentNode() == item.getRoot())
                    {
                        continue;
                    }

                    // Only the last crumb is marked for refresh, and only when the model was built
                    // with refreshLast.
                    bool isRefreshLast = _refreshLast && i == _crumbs.Length - 1;
                    var nextCrumb = i + 1 < _crumbs.Length ? _crumbs[i + 1] : null;
                    // When the next crumb is flagged "site.IsAllTeamsQuerySite", a root crumb is
                    // relabelled with the All Teams search entry. It becomes non-clickable and
                    // gets no context menu.
                    var isKnownSite = nextCrumb != null && nextCrumb.isTrue("site.IsAllTeamsQuerySite");
                    if (isKnownSite && item.getContentNode() == item.getRoot())
                    {
                        result.add(new BreadcrumbsBar.CrumbActionInfo(new ViewItemAction(this, item, isRefreshLast, JTextUtil.stripMnemonics(SideBarMessages.AllTeamsSearchMenuEntry)), false));
                    }
                    else
                    {
                        result.add(new ViewItemCrumbInfo(this, new ViewItemAction(this, item, isRefreshLast, null), true, item));
                    }
                }

                // An empty crumb list still gives one crumb: a clickable navigate action to the
                // sidebar's current site configuration, when there is one.
                if (_crumbs.Length == 0 && _owner.getConfig() != null)
                {
                    result.add(new BreadcrumbsBar.CrumbActionInfo(Utils.createNavigateAction(_owner.getConfig(), _owner._sidebar), true));
                }

                return (BreadcrumbsBar.CrumbActionInfo[]) result.toArray(new BreadcrumbsBar.CrumbActionInfo[result.size()]);
            }

            internal partial class ViewItemCrumbInfo : BreadcrumbsBar.CrumbActionInfo
            {
                /// <summary>
                /// Owning model and item, used to attach the item's context menu once the crumb
                /// control exists.
                /// </summary>
                internal ViewItemsCrumbsModel _model;
                private ViewItem _item;

                internal ViewItemCrumbInfo(ViewItemsCrumbsModel model, IAction action, bool isClickable, ViewItem item) : base(action, isClickable)
                {
                    _model = model;
                    _item = item;
                }

                public override void onActionCreated(Control c)
                {
                    Utils.addBreadCrumbContextMenu(c, _item, _model._owner._sidebar);
                }
            }
        }
        
        internal class ActionComparator : java.lang.Object, java.util.Comparator
        {
            /// <summary>
            /// The sign gives the direction: 0 means no reordering, a negative value means
            /// descending, and a positive value means ascending.
            /// </summary>
            private int _order;

            /// <summary>
            /// Compares action texts without case. For example, with order 1, "Alpha" sorts before
            /// "beta", and with order -1 the two are reversed.
            /// </summary>
            public virtual int compare(IAction o1, IAction o2)
            {
                if (_order == 0)
                {
                    return 0;
                }
                if (_order < 0)
                {
                    return string.Compare(o2.getText(), o1.getText(), StringComparison.OrdinalIgnoreCase);
                }
                return string.Compare(o1.getText(), o2.getText(), StringComparison.OrdinalIgnoreCase);
            }

            public ActionComparator(SideBarBreadcrumbs sbb, int order)
            {
                _order = order;
            }

            /// <summary>
            /// addActionGroup puts only actions into the staging list, so every element sorted here
            /// is an IAction.
            /// </summary>
            public virtual int compare(object obj1, object obj2)
            {
                return compare((IAction) obj1, (IAction) obj2);
            }
            /// <summary>
            /// These members forward the default methods of Java's Comparator to their shared
            /// implementations.
            /// </summary>
            public virtual global::java.util.Comparator reversed() => global::java.util.Comparator.__DefaultMethods.reversed(this);
            public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a, b);
            public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a) => global::java.util.Comparator.__DefaultMethods.thenComparing(this, a);
            public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, a);
            public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, a);
            public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a) => global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, a);
        }

        public class Utils : java.lang.Object
        {
            /// <summary>
            /// The icon comes from the configuration's resource provider and the text from its
            /// friendly name.
            /// </summary>
            public static NavigateAction createNavigateAction(ISiteConfiguration config, SideBarViewPart sidebar)
            {
                var image = ImageDescriptor.createFromImage(ResourceProvider.instance(config).getSiteIcon(config, ImgType.General));
                return new SideBarBreadcrumbs.NavigateAction(config.getFriendlyName(), image, config, sidebar);
            }

            /// <summary>
            /// Replaces a crumb control's context menu. The first time, MenuDisposer is hooked in
            /// so that the stored manager is freed with the control. Later calls dispose the
            /// manager that was stored before.
            /// </summary>
            public static void addBreadCrumbContextMenu(Control crumbPiece, params IAction[] actions)
            {
                MenuManager menuManager = (MenuManager) crumbPiece.getData(MenuManagerKey);
                if (menuManager != null)
                {
                    menuManager.dispose();
                }
                else
                {
                    crumbPiece.addDisposeListener(new MenuDisposer(crumbPiece));
                }
                MenuManager parent = new MenuManager("#PopupMenu");

                var hasPrevious = false;
                // Disabled actions are left out. Once an enabled action has been added, a
                // separator goes before each later action, enabled or not.
                foreach (var _action in actions)
                {
                    if (hasPrevious)
                    {
                        parent.add(new Separator());
                    }
                    if (_action.isEnabled())
                    {
                        parent.add(_action);
                        hasPrevious = true;
                    }
                }

                // The new menu is created before the old one is disposed. The manager is then
                // stored under MenuManagerKey so that the next call or MenuDisposer can find it.
                Menu newMenu = parent.createContextMenu(crumbPiece);
                Menu oldMenu = crumbPiece.getMenu();
                if (oldMenu != null && !oldMenu.isDisposed())
                {
                    oldMenu.dispose();
                }
                crumbPiece.setMenu(newMenu);
                crumbPiece.setData(MenuManagerKey, parent);
            }

            public static void addBreadCrumbContextMenu(Control breadCrumbs, ViewItem item, SideBarViewPart sidebar)
            {
                // Query items keep whatever menu the control already had.
                if (isQueryItem(item))
                {
                    return;
                }
                addBreadCrumbContextMenu(breadCrumbs, new OpenInAppAction(sidebar, item).trackAttribute(ActionInformation.ActionAttribute.Breadcrumbs), new CopyAddressAction(sidebar, false, item).trackAttribute(ActionInformation.ActionAttribute.Breadcrumbs));
            }
        }
        
        internal partial class ExtendableViewItemsCrumbsModel : ViewItemsCrumbsModel
        {
            /// <summary>
            /// Entries placed before and after the inherited crumbs. Either one may be null, which
            /// means none.
            /// </summary>
            internal BreadcrumbsBar.CrumbActionInfo[] _head;
            internal BreadcrumbsBar.CrumbActionInfo[] _tail;

            internal ExtendableViewItemsCrumbsModel(SideBarBreadcrumbs sbb, BaseViewItem curLoc, ViewItem[] crumbs, bool refreshLast, BreadcrumbsBar.CrumbActionInfo[] head, BreadcrumbsBar.CrumbActionInfo[] tail)
                : base(sbb, curLoc, crumbs, refreshLast)
            {
                _head = head;
                _tail = tail;
            }

            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                java.util.ArrayList actions = new java.util.ArrayList();
                // The base model's first entry is dropped and replaced by the head. For example,
                // base [Home, Site, Library] with head [Groups] gives [Groups, Site, Library],
                // followed by the tail.
                BreadcrumbsBar.CrumbActionInfo[] vi = base.getCrumbActions();

                if (_head != null) actions.addAll(Arrays.asList(_head));
                if (vi != null)
                {
                    for (int i = 1; i < vi.Length; i++)
                    {
                        actions.add(vi[i]);
                    }
                }
                if (_tail != null) actions.addAll(Arrays.asList(_tail));

                return (BreadcrumbsBar.CrumbActionInfo[]) actions.toArray(new BreadcrumbsBar.CrumbActionInfo[actions.size()]);
            }
        }
        
        internal class AllFavoritesModel : BaseCrumbModel
        {
            /// <summary>
            /// Prompt crumb that adds a site, shown only while no site configurations exist.
            /// </summary>
            private BreadcrumbsBar.CrumbActionInfo _addSiteAction;

            public AllFavoritesModel(SideBarBreadcrumbs sbb) : base(sbb, null)
            {
                _addSiteAction = new BreadcrumbsBar.CrumbActionInfo(new SiteItemsActions.AddNewSite(sbb._sidebar, SideBarMessages.SitesClickToAdd, AllSharePointSitesViewItem.INSTANCE), true);
            }

            /// <summary>
            /// There is always exactly one crumb: the add-site prompt when the sidebar model has no
            /// site configurations, otherwise the home crumb.
            /// </summary>
            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                return new BreadcrumbsBar.CrumbActionInfo[] {!JColl.hasElements(_owner._sidebar.getModel().getSiteConfigurations()) ? _addSiteAction : _owner._homeAction};
            }
        }
        
        internal class AllOffice365GroupsModel : BaseCrumbModel
        {
            public AllOffice365GroupsModel(SideBarBreadcrumbs sbb) : base(sbb, null)
            {
            }

            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                // A single home crumb. Unlike the view-item models, it is included without a null
                // check.
                return new BreadcrumbsBar.CrumbActionInfo[] {_owner._homeAction};
            }
        }
        
        internal partial class Office365GroupCrumbsModel : ExtendableViewItemsCrumbsModel
        {
            /// <summary>
            /// Group trail with the home crumb as head and no tail.
            /// </summary>
            internal Office365GroupCrumbsModel(SideBarBreadcrumbs sbb, BaseViewItem curLoc, ViewItem[] crumbs, bool refreshLast, BreadcrumbsBar.CrumbActionInfo[] head)
                : base(sbb, curLoc, crumbs, refreshLast, head, null)
            {
            }

            /// <summary>
            /// Filters the inherited crumbs. A site crumb stays only when its action reports an
            /// Office 365 group, while every other crumb, including non-view-item ones, stays.
            /// </summary>
            public override BreadcrumbsBar.CrumbActionInfo[] getCrumbActions()
            {
                java.util.ArrayList actions = new java.util.ArrayList();
                BreadcrumbsBar.CrumbActionInfo[] vi = base.getCrumbActions();
                for (int i = 0; i < vi.Length; i++)
                {
                    if (vi[i].mAction is ViewItemAction)
                    {
                        var action = (ViewItemAction)vi[i].mAction;
                        var viewItem = action.getViewItem();
                        if (viewItem is SiteItem)
                        {
                            if (action.isOffice365Group())
                            {
                                actions.add(vi[i]);
                            }
                        }
                        else
                        {
                            actions.add(vi[i]);
                        }
                    }
                    else
                    {
                        actions.add(vi[i]);
                    }
                }
                return (BreadcrumbsBar.CrumbActionInfo[]) actions.toArray(new BreadcrumbsBar.CrumbActionInfo[actions.size()]);
            }
        }
        
        internal class BreadcrumbsUpdater : java.lang.Object, java.lang.Runnable
        {
            /// <summary>
            /// Carries the owner and the new context across the syncExec call.
            /// </summary>
            internal SideBarBreadcrumbs _owner;
            private INavigationData _context;

            internal BreadcrumbsUpdater(SideBarBreadcrumbs sbb, com.daltedor.sharepoint.sidebar.model.INavigationData ind)
            {
                _owner = sbb;
                _context = ind;
            }

            public virtual void run()
            {
                // Always refreshes the last crumb, using the crumbs of the context captured when
                // the change was reported.
                _owner.updateBreadCrumbs(true, _context.getBreadCrumbs());
            }
        }
        
        internal class TitleAction : org.eclipse.jface.action.Action
        {
            /// <summary>
            /// Text-only action for a simple crumb. It overrides no run behaviour.
            /// </summary>
            internal SideBarBreadcrumbs.SimpleCrumbsModel _model;

            internal TitleAction(SideBarBreadcrumbs.SimpleCrumbsModel sbbscm, string a) : base(a)
            {
                _model = sbbscm;
            }
        }
        
        internal class UrlNavigateAction : org.eclipse.jface.action.Action
        {
            internal SideBarBreadcrumbs.UrlCrumbsModel _model;
            /// <summary>
            /// URL that the crumb navigates to.
            /// </summary>
            private string _navUrl;
            /// <summary>
            /// Full, unshortened title of the level. The crumb text may be shortened to 65
            /// characters, so this is what the tooltip shows.
            /// </summary>
            private string _clipUrl;

            internal UrlNavigateAction(SideBarBreadcrumbs.UrlCrumbsModel sbbucm, string a, string str1, string str2) : base(a)
            {
                _model = sbbucm;
                _navUrl = str1;
                _clipUrl = str2;
            }

            /// <summary>
            /// Records the navigation as a breadcrumb read, then lets the sidebar add a
            /// configuration if needed and go to the URL.
            /// </summary>
            public override void run()
            {
                TrackableAction.register(ActionInformation.ActionNames.Navigate, ActionInformation.ActionType.Read, ActionInformation.ItemType.RegisteredSite, ActionInformation.ActionAttribute.Breadcrumbs, true);
                _model._owner._sidebar.addConfigIfNeededAndGotoLocation(_model._curLoc, _navUrl);
            }

            public override string getToolTipText()
            {
                // A disabled action shows an empty tooltip.
                return !isEnabled() ? "" : JTextUtil.format(SideBarMessages.NavigateToLocation, _clipUrl);
            }

            public override ImageDescriptor getImageDescriptor()
            {
                return FabricImages.SiteComputer.getDescriptor(ImgType.General);
            }
        }
        
        internal partial class UrlCrumbInfo : BreadcrumbsBar.CrumbActionInfo
        {
            internal SideBarBreadcrumbs.UrlCrumbsModel _model;
            private string _url;
            /// <summary>
            /// URL and title of the level, used by the context-menu actions.
            /// </summary>
            private String _title;

            internal UrlCrumbInfo(SideBarBreadcrumbs.UrlCrumbsModel model, IAction action, bool isClickable, string url, string title) : base(action, isClickable)
            {
                _model = model;
                _url = url;
                _title = title;
            }

            /// <summary>
            /// Builds the URL crumb's context menu. Open in browser appears unless configuration
            /// hides it, and copy address always appears.
            /// </summary>
            public override void onActionCreated(Control c)
            {
                java.util.ArrayList menuActionsList = new java.util.ArrayList();
                if (NavigationConfiguration.HideOpenInBrowser.isFalse())
                {
                    menuActionsList.add(new OpenInBrowserAction(this, SideBarMessages.OpenInBrowser, FabricImages.BrowseLocation.getDescriptor(), _url, _title));
                }
                menuActionsList.add(new CopyUrlAction(this, SideBarMessages.CopyAddressAsLink, FabricImages.CopyAddress.getDescriptor(), _url));

                Utils.addBreadCrumbContextMenu(c, (IAction[]) menuActionsList.toArray(new IAction[0]));
            }
        }
        
        internal class OpenInBrowserAction : org.eclipse.jface.action.Action
        {
            internal SideBarBreadcrumbs.UrlCrumbInfo _info;

            private string _url;
            private String _title;

            internal OpenInBrowserAction(SideBarBreadcrumbs.UrlCrumbInfo sbbucm, string a, ImageDescriptor b, string str1, string str2) : base(a, b)
            {
                _info = sbbucm;
                _url = str1;
                _title = str2;
            }

            public override void run()
            {
                TrackableAction.register(ActionInformation.ActionNames.OpenInBrowser, ActionInformation.ActionType.Read, ActionInformation.ItemType.RegisteredSite, ActionInformation.ActionAttribute.Breadcrumbs, true);
                // Records the action, then opens the level's URL in a browser with the level
                // title.
                WebUtils.browseTo(_url, _title);
            }
        }
        
        internal class CopyUrlAction : org.eclipse.jface.action.Action
        {
            internal SideBarBreadcrumbs.UrlCrumbInfo _info;

            private string _url;

            internal CopyUrlAction(SideBarBreadcrumbs.UrlCrumbInfo sbbucm, string a, ImageDescriptor b, string str) : base(a, b)
            {
                _info = sbbucm;
                _url = str;
            }

            public override void run()
            {
                TrackableAction.register(ActionInformation.ActionNames.CopyAddress, ActionInformation.ActionType.Read, ActionInformation.ItemType.Workspace, ActionInformation.ActionAttribute.Breadcrumbs);
                // Puts the URL on the sidebar clipboard as plain text, then logs a copy-address
                // usage entry.
                _info._model._owner._sidebar.getClipboard().setContents(new object[] {_url}, new Transfer[] {TextTransfer.getInstance()});
                _info._model._owner._sidebar.usageLogActivity(UsageInfo.CopyAddress, _url, null);
            }
        }

        internal class MenuDisposer : java.lang.Object, DisposeListener
        {
            private Control _control;

            internal MenuDisposer(Control c)
            {
                _control = c;
            }

            /// <summary>
            /// Runs when the crumb control is disposed. It frees the menu manager last stored on
            /// that control, if any.
            /// </summary>
            public virtual void widgetDisposed(DisposeEvent arg0)
            {
                MenuManager menuManager = (MenuManager) _control.getData(MenuManagerKey);
                if (menuManager != null)
                {
                    menuManager.dispose();
                }
            }
        }
    }
}
