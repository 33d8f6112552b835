/*
 * Drives a SharePoint location picker dialog by supplying the drop-down site actions, the search
 * scopes for the current site and the hint text shown under the results. The current site
 * configuration `_config` and `bottomText` are shared state. The nested actions and scopes rewrite
 * them as the user picks a site, adds one or runs a search. Site-changing actions notify each
 * listener registered through addActionSelectionListener. Scopes push results, or null to clear
 * them, through the action given to setSearchResultsAction, so that action must be set before a
 * search is entered or cleared. provideActions builds the action list and its separator indexes on
 * its first call and caches them, so later configuration changes do not show up in them.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs {
    using SidebarTreeContentProvider = com.daltedor.sharepoint.sidebar.model.SidebarTreeContentProvider;
    using IFavorite = com.daltedor.sharepoint.sidebar.favorites.IFavorite;
    using ArrayList = java.util.ArrayList;
    using SearchScope = com.daltedor.sharepoint.sidebar.toolkit.SearchScope;
    using JList = java.util.List;
    using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
    using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
    using JColl = com.daltedor.common.collections.JColl;
    using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
    using SearchScopeType = com.daltedor.sharepoint.sidebar.toolkit.SearchScope.Type;
    using Iterator = java.util.Iterator;
    using RunnableWithArgument = com.daltedor.common.RunnableWithArgument;
    using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
    using SideBarMessages = com.daltedor.sharepoint.sidebar.SideBarMessages;
    using JTextUtil = com.daltedor.common.JTextUtil;
    using UploadConfiguration = com.daltedor.configurations.UploadConfiguration;
    using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
    using ContentSite = com.daltedor.contentlibrary.ContentSite;
    using SearchException = com.daltedor.sharepoint.sidebar.search.SearchTextParser.SearchException;
    using IAuthentication = com.daltedor.sharepoint.sidebar.extensions.IAuthentication;
    using QuerySite = com.daltedor.contentlibrary.search.QuerySite;
    using IProperties = com.daltedor.utils.IProperties;
    using QuerySiteItem = com.daltedor.sharepoint.view.QuerySiteItem;
    using SearchNavigateOperation = com.daltedor.sharepoint.sidebar.search.SearchNavigateOperation;
    using SideBarBreadcrumbs = com.daltedor.sharepoint.sidebar.controls.SideBarBreadcrumbs;
    using SiteHelper = com.daltedor.sharepoint.sidebar.SiteHelper;
    using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
    using SiteItem = com.daltedor.sharepoint.view.SiteItem;
    using ResourceProvider = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider;
    
    
    public partial class SharepointLocationPicker : SharePointSearchPathDialog.LocationPickerController, com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider {
        /// <summary>
        /// Created once in the static constructor and shared by every instance and nested class.
        /// </summary>
        private static java.util.logging.Logger Log;
        
        /// <summary>
        /// The site configuration the picker points at. setInitialLocation sets it, the nested
        /// actions and scopes overwrite it, and getScopes reads it to decide which scopes to offer.
        /// </summary>
        private ISiteConfiguration _config;

        private SidebarTreeContentProvider _contentProvider;

        /// <summary>
        /// Callback that receives a QuerySiteItem to show search results, or null to clear them.
        /// The scopes' onEnter and onClear call it without a null check, so it must be set before
        /// either runs.
        /// </summary>
        protected internal RunnableWithArgument _displaySearchResultsAction;

        protected internal RunnableWithArgument _createResultAction;

        /// <summary>
        /// Listeners added by addActionSelectionListener. The nested actions cast each one to
        /// IActionSelectedListener and tell it the new location, in the order the listeners were
        /// added.
        /// </summary>
        protected internal JList _dispatcher;
        
        /// <summary>
        /// Parent shell for the add-site and edit-site dialogs that the nested actions open.
        /// </summary>
        protected internal org.eclipse.swt.widgets.Shell _shell;

        /// <summary>
        /// Hint text returned by getBottomHintText. A search sets it to a "results for" message,
        /// and clearing a search, a failed search or a site change resets it to empty.
        /// </summary>
        protected internal string bottomText;

        /// <summary>
        /// Filled on the first provideActions call; once it is non-null the action list is never
        /// rebuilt.
        /// </summary>
        private org.eclipse.jface.action.IAction[] _actions;

        /// <summary>
        /// Positions in `_actions` where a separator goes, filled in the same provideActions call
        /// so the two arrays stay consistent.
        /// </summary>
        private java.lang.Integer[] _separators;

        private SearchScope[] _scopes;

        /// <summary>
        /// When false, each search adds IsDocument=false to the query properties.
        /// </summary>
        private bool _browseDocuments;
        
        /// <summary>
        /// Adds a scope for the default search-scope site configuration unless there is none or it
        /// equals the current config, so the same site is not offered twice. Its ContentSite is
        /// passed as null; DefaultSiteSearchScope resolves the site only when a search is entered.
        /// </summary>
        private void addDefaultSiteSearchScope(JList scopes, ISiteConfiguration curConfig) {
            var item = SiteHelper.getDefaultSearchScopeSiteConfiguration();
            if (item == null) return;
            if (curConfig == null || !curConfig.Equals(item)) {
                scopes.add(new DefaultSiteSearchScope(this, item, null, SearchScopeType.jju, item));
            }
        }
        
        /// <summary>
        /// Later calls return the cached array, even if the site configurations have changed since
        /// the first call.
        /// </summary>
        public virtual org.eclipse.jface.action.IAction[] provideActions() {
            if (_actions != null)
            {
                return _actions;
            }
            var arrayList1 = new ArrayList();
            var arrayList2 = new ArrayList();
            // Groups are added in a fixed order: configurations for NavigablePersistentSites, followed sites,
            // configurations for WithMySite, then the initial root location. The root location is read
            // before the third group but appended after it.
            addActionGroup(arrayList2, arrayList1, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.NavigablePersistentSites));
            addActionGroup(arrayList2, arrayList1, SiteHelper.getFilteredFollowedSites());
            var item = (ISiteConfiguration)_contentProvider.getInitialRootLocation(true, false);
            addActionGroup(arrayList2, arrayList1, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider.WithMySite));
            if (item != null)
            {
                addActionGroup(arrayList2, arrayList1, JColl.collect(new ISiteConfiguration[]{item}));
            }
            // When the evu branding flag is true, an add-site action goes last, preceded by a
            // separator at the index of the current last action. For example, with three site
            // actions the separator index is 2 and the add-site action sits at index 3; with no
            // site actions, no separator is added.
            if (BrandingProvider.evu.isTrue(new object[0]))
            {
                if (JColl.hasElements(arrayList2))
                {
                    arrayList1.add(java.lang.Integer.valueOf(arrayList2.size() - 1));
                }
                arrayList2.add(new AddSiteDialogAction(this));
            }
            // The action and separator arrays are stored together, so getSeparatorIndexes always
            // matches the actions that were returned.
            _actions = (org.eclipse.jface.action.IAction[])arrayList2.toArray(new org.eclipse.jface.action.IAction[0]);
            _separators = (java.lang.Integer[])arrayList1.toArray(new java.lang.Integer[0]);
            return _actions;
        }
        
        static SharepointLocationPicker() {
            // The logger is named after the class's Java class name.
            Log = java.util.logging.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(SharepointLocationPicker).TypeHandle).getName());
        }
        
        /// <summary>
        /// Starts with an empty listener list; `_config` stays null until setInitialLocation or one
        /// of the actions sets it.
        /// </summary>
        public SharepointLocationPicker(IFavorite favorite, SidebarTreeContentProvider contentProvider, bool browseDocuments) {
            _browseDocuments = browseDocuments;
            _dispatcher = new ArrayList();
            _contentProvider = contentProvider;
        }
        
        /// <summary>
        /// Picks the starting site. With no favorite, the first entry of the configured site list
        /// is used. With a favorite, the initial root location wins when there is one, and only
        /// otherwise is the site looked up by the favorite's full URL.
        /// </summary>
        public virtual void setInitialLocation(IFavorite favorite) {
            var val = (ISiteConfiguration)_contentProvider.getInitialRootLocation(true, false);
            _config = favorite == null
                ? (ISiteConfiguration)JColl.firstOrDefault((java.util.Collection)SiteHelper.getSitesConfigurationList())
                : val == null
                    ? SiteHelper.findSiteConfiguration(favorite.getFullUrl())
                    : val;
        }
        
        /// <summary>
        /// Logs the current config's friendly name, or that it is null, at fine level, and returns
        /// the config unchanged.
        /// </summary>
        public virtual ISiteConfiguration getCurrentSiteConfig() {
            if (_config != null)
            {
                Log.fine(new java.lang.StringBuilder("Current site config is ").append(_config.getFriendlyName()).toString());
            }
            else
            {
                Log.fine("Current site config is null");
            }
            return _config;
        }

        public virtual void addActionSelectionListener(SharePointSearchPathDialog.IActionSelectedListener l) {
            _dispatcher.add(l);
        }
        
        /// <summary>
        /// Returns null when there is no current config, when the site lookup yields nothing or
        /// something other than a ContentSite, when the fbp property is not false, or when building
        /// the scopes throws (logged at SEVERE). Otherwise the current-site scope comes first,
        /// followed by the default-site scope if addDefaultSiteSearchScope adds one. For example,
        /// when the default site is a different config, the array holds two scopes.
        /// </summary>
        public virtual SearchScope[] getScopes() {
            if (_config != null)
            {
                try
                {
                    var contentSite = SiteHelper.getSiteFromUrl(_config.getSiteUrl(), _config, UserProfileHelper.CacheRefreshLevel.iuh);
                    SearchScope[] result;
                    if (contentSite != null && contentSite is ContentSite && ISiteConfiguration.Properties.fbp.isFalse(_config))
                    {
                        var item = new SiteItem(contentSite.getSite(), _config);
                        var arrayList = new ArrayList();
                        // The current-site scope is rooted at the resolved site's root, so its
                        // searches run against this site.
                        arrayList.add(new CurrentSiteSearchScope(this, _config, item.getRoot(), SearchScopeType.jjt));
                        addDefaultSiteSearchScope(arrayList, _config);
                        result = (SearchScope[])arrayList.toArray(new SearchScope[arrayList.size()]);
                    }
                    else
                    {
                        return null;
                    }
                    var scopeArray = result;
                    return scopeArray;
                }
                catch (System.Exception throwable)
                {
                    Log.log(java.util.logging.Level.SEVERE, new java.lang.StringBuilder("Failed creating scopes for ").append(_config).toString(), throwable);
                }
            }
            return null;
        }
        
        public virtual void setSearchResultsAction(RunnableWithArgument action) {
            _displaySearchResultsAction = action;
        }
        
        public virtual void setCreateResultAction(RunnableWithArgument action) {
            _createResultAction = action;
        }
        
        public virtual bool showAddSiteButton() {
            return false;
        }
        
        public virtual void setShell(org.eclipse.swt.widgets.Shell shell) {
            _shell = shell;
        }
        
        public virtual bool shouldAutoExpand(object parentItem, com.daltedor.sharepoint.view.BaseViewItem item, string expandItemPath) {
            return false;
        }
        
        public virtual bool shouldAutoSelect(com.daltedor.sharepoint.view.BaseViewItem item, string selectItemPath) {
            return false;
        }
        
        public virtual org.eclipse.jface.viewers.ViewerSorter getSorter() {
            return null;
        }
        
        public virtual org.eclipse.jface.action.Action[] getMenuActions(com.daltedor.sharepoint.view.BaseViewItem item) {
            return null;
        }
        
        /// <summary>
        /// Accepts any selected item without further checks.
        /// </summary>
        public virtual bool okPressed(com.daltedor.sharepoint.view.BaseViewItem item) {
            return true;
        }
        
        public virtual string getBottomHintText() {
            return bottomText;
        }
        
        /// <summary>
        /// Calls provideActions first, so the separator array is filled even if the actions were
        /// never requested.
        /// </summary>
        public virtual java.lang.Integer[] getSeparatorIndexes() {
            provideActions();
            return _separators;
        }
        
        /// <summary>
        /// Scope for the picker's current config; its isEnterprise always returns true.
        /// </summary>
        internal class CurrentSiteSearchScope : SharepointLocationPicker.LocationPickerSiteSearchScope {
            internal CurrentSiteSearchScope(SharepointLocationPicker slp, ISiteConfiguration a, ContentSite b, SearchScopeType c) :
                base(slp, a, b, c) {
                picker = slp;
            }
            
            public override bool isEnterprise() {
                return true;
            }
            
            internal SharepointLocationPicker picker;
        }
        
        /// <summary>
        /// Scope for the default search site. `_originalConfig` keeps the configuration it was
        /// built with, while `_cfg` holds the possibly edited one, which getConfiguration returns.
        /// </summary>
        internal class DefaultSiteSearchScope : SharepointLocationPicker.LocationPickerSiteSearchScope {
            internal DefaultSiteSearchScope(SharepointLocationPicker slp, ISiteConfiguration a, ContentSite b, SearchScopeType c, ISiteConfiguration isc) :
                base(slp, a, b, c) {
                picker = slp;
                _originalConfig = isc;
                _cfg = isc;
            }
            
            public override ISiteConfiguration getConfiguration() {
                return _cfg;
            }
            
            public override bool isEnterprise() {
                // Enterprise mode follows the fcr resource flag of the original config, not the
                // edited one.
                return ResourceProvider.fcr.isTrueFor(_originalConfig);
            }
            
            /// <summary>
            /// Before searching, lets SiteHelper edit the provisioned config if needed, then
            /// resolves the site for the resulting config, so the base onEnter has a site to query.
            /// The base then copies `_cfg` into the picker's config.
            /// </summary>
            public override void onEnter(string text) {
                _cfg = SiteHelper.editProvisionedSiteIfNeeded(_originalConfig, picker._shell);
                _site = new SiteItem(UserProfileHelper.getSiteForConfig(_cfg, UserProfileHelper.CacheRefreshLevel.iui, true), _cfg);
                base.onEnter(text);
            }
            
            internal ISiteConfiguration _cfg;

            internal SharepointLocationPicker picker;

            private ISiteConfiguration _originalConfig;
        }
        
        internal class AddSharepointOnlineSiteAction : org.eclipse.jface.action.Action {
            public override void run() {
                SideBarViewPart.addSharepointOnlineSite();
            }
            
            internal SharepointLocationPicker _picker;
        }
        
        internal partial class AddSiteDialogAction : org.eclipse.jface.action.Action {
            /// <summary>
            /// Starts the add-site flow with a fresh default config. Only when addNewSite reports
            /// success does that config become the picker's current config, the hint text get
            /// cleared and every listener learn of the new site; otherwise nothing changes.
            /// </summary>
            public override void run() {
                var siteConfiguration = SideBarViewPart.createDefaultConfig();
                if (SideBarViewPart.addNewSite(siteConfiguration, null, _picker._shell))
                {
                    _picker._config = siteConfiguration;
                    _picker.bottomText = "";
                    var iterator = _picker._dispatcher.iterator();
                    while (iterator.hasNext())
                    {
                        var actionChanged = (SharePointSearchPathDialog.IActionSelectedListener)iterator.next();
                        actionChanged.onActionChanged(siteConfiguration);
                    }
                }
            }
            
            internal SharepointLocationPicker _picker;
        }
        
        /// <summary>
        /// Action tied to a view item. Running it clears the picker's config and hint text and
        /// passes the item, not a site configuration, to every listener.
        /// </summary>
        internal class BaseViewIteActionDecorator : org.eclipse.jface.action.Action {
            public override void run() {
                _picker._config = null;
                _picker.bottomText = "";
                var iterator = _picker._dispatcher.iterator();
                while (iterator.hasNext())
                {
                    var actionChanged = (SharePointSearchPathDialog.IActionSelectedListener)iterator.next();
                    actionChanged.onActionChanged(_item);
                }
            }
            
            private com.daltedor.sharepoint.view.BaseViewItem _item;

            internal SharepointLocationPicker _picker;

        }
        
        /// <summary>
        /// Base class for the picker's search scopes. Searches use the upload picker's custom scope
        /// setting, and autocompletion is turned off.
        /// </summary>
        internal abstract class LocationPickerSiteSearchScope : com.daltedor.sharepoint.sidebar.search.SiteSearchScope {
            public override string getCustomScope() {
                return ((BaseConfigurationElement)UploadConfiguration.UseSearchUploadPickerCustomScope).getValue();
            }
            
            public LocationPickerSiteSearchScope(SharepointLocationPicker slp, ISiteConfiguration config, ContentSite site, SearchScopeType type) :
                base(config, site, type) {
                _picker = slp;
            }
            
            public override bool isAutoCompletionEnabled() {
                return false;
            }
            
            /// <summary>
            /// Returns the picker to this scope's configuration with an empty hint and no results
            /// shown.
            /// </summary>
            public override void onClear() {
                _picker.bottomText = "";
                _picker._config = getConfiguration();
                _picker._displaySearchResultsAction.run(null);
            }
            
            /// <summary>
            /// The picker's config and hint text are updated before the query is built. If a
            /// SearchException is thrown, the error is logged and the hint text and results are cleared.
            /// </summary>
            public override void onEnter(string text) {
                try
                {
                    _picker._config = getConfiguration();
                    _picker.bottomText = JTextUtil.format(SideBarMessages.SearchResultsFor, new object[]{text});
                    // The scope suffix is appended only when both the custom scope and its display
                    // name are non-empty.
                    if (JTextUtil.notEmpty(getCustomScope()) && JTextUtil.notEmpty(((BaseConfigurationElement)UploadConfiguration.CustomScopeDisplayName).getValue()))
                    {
                        _picker.bottomText = new java.lang.StringBuilder(java.lang.String.valueOf(_picker.bottomText))
                            .append(JTextUtil.format(SideBarMessages.SearchResultsScope, new object[]{((BaseConfigurationElement)UploadConfiguration.CustomScopeDisplayName).getValue()}))
                            .toString();
                    }
                    // If no site has been resolved, the query is built with a null ContentSite.
                    var contentSite = _site != null ? (ContentSite)_site.getContentNode() : null;
                    IProperties properties = SearchNavigateOperation.createFromSearchScope(getCustomScope());
                    if (!_picker._browseDocuments)
                    {
                        properties.setProperty("IsDocument", "false");
                    }
                    var querySite = new QuerySite(contentSite, SearchNavigateOperation.getQuery(contentSite, getConfiguration(), text, properties, isEnterprise()), true);
                    var querySiteItem = new QuerySiteItem(querySite, getConfiguration());
                    _picker._displaySearchResultsAction.run(querySiteItem);
                }
                catch (SearchException searchException)
                {
                    // Only SearchException is caught. By this point the picker's config has
                    // already been switched to this scope's configuration, and it stays switched.
                    Log.log(java.util.logging.Level.WARNING, new java.lang.StringBuilder("Search failed for ").append(text).toString(), searchException);
                    _picker.bottomText = "";
                    _picker._displaySearchResultsAction.run(null);
                }
            }
            
            internal SharepointLocationPicker _picker;
        }
        
        internal partial class SiteActionDecorator : SideBarBreadcrumbs.NavigateAction {
            /// <summary>
            /// Adopts the wrapped action's site config. If that config is not resolved, the edit
            /// dialog opens. When the dialog returns null or a config that is still unresolved, no
            /// listener is notified, and `_config` keeps whatever the dialog returned. Otherwise
            /// each listener receives the config.
            /// </summary>
            protected internal override void trackedRun() {
                _picker._config = _action.getSiteConfiguration();
                if (!((IAuthentication)_picker._config).isResolved())
                {
                    _picker._config = AddSiteDialog.editSiteAndUpdate(_picker._shell, _picker._config, true, false);
                    if (_picker._config == null || !((IAuthentication)_picker._config).isResolved())
                    {
                        return;
                    }
                }
                var iterator = _picker._dispatcher.iterator();
                while (iterator.hasNext())
                {
                    var actionChanged = (SharePointSearchPathDialog.IActionSelectedListener)iterator.next();
                    actionChanged.onActionChanged(_picker._config);
                }
            }
            
            /// <summary>
            /// The wrapped navigate action whose site configuration is adopted when this action
            /// runs.
            /// </summary>
            private SideBarBreadcrumbs.NavigateAction _action;
            private ContentSite _site;
            internal SharepointLocationPicker _picker;
        }
    }
}
