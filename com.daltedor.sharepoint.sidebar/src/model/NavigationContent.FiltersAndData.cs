/*
 * Loads and filters sidebar navigation content and holds the navigation state for one site.
 * GetChildrenJob picks a loader by node kind and stores the outcome in result[0], then resolves
 * user info for the returned nodes. TaxonomyFieldFilter and TermViewTransformer work as a pair:
 * one keeps visible taxonomy fields, the other turns a term into a single view that ORs a Contains
 * query over those fields. NavigationContentData records the current location, history,
 * breadcrumbs and columns, and exposes location flags as strings through getString.
 */
namespace com.daltedor.sharepoint.sidebar.model {
    using System;
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.contentlibrary;
    using com.daltedor.contentlibrary.metadata;
    using com.daltedor.contentlibrary.search;
    using com.daltedor.sharepoint.sidebar.dialogs;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.favorites;
    using com.daltedor.sharepoint.sidebar.model.content;
    using com.daltedor.sharepoint.view;
    using com.daltedor.social;
    using com.daltedor.settings;        
    using com.daltedor.utils;
    using org.eclipse.core.runtime;

    public partial class NavigationContent : java.lang.Object, SidebarModelChangedListener, com.daltedor.utils.IPropertiesBase {
        /// <summary>
        /// Shows the authentication dialog for one site configuration on the active shell, passing
        /// that configuration's own site URL and true. It returns the dialog's open() result boxed
        /// as an Integer.
        /// </summary>
        internal class AuthenticationPromptRunnable : java.lang.Object, RunnableWithResult {
            private ISiteConfiguration siteConfiguration;

            internal AuthenticationPromptRunnable(ISiteConfiguration isc) {
                this.siteConfiguration = isc;
            }

            public virtual java.lang.Integer run() {
                return java.lang.Integer.valueOf(new AuthenticationPromptDialog(JUIUtil.getActiveShell(), this.siteConfiguration, this.siteConfiguration.getSiteUrl(), true).open());
            }

            /// <summary>
            /// Callers that only know RunnableWithResult reach the typed run through this method,
            /// so they receive the boxed Integer as an object.
            /// </summary>
            object RunnableWithResult.run() {
                return this.run();
            }
        }

        internal partial class GetChildrenJob : SecondJob {
            protected internal override void run() {
                if (this.node is ContentSite) {
                    ContentSite site = (ContentSite) this.node;
                    // When valOrDefault hands back this.queryArguments itself, the extra argument
                    // set on the next line is written into that same instance, not into a copy.
                    QueryArguments arguments = (QueryArguments) JTextUtil.valOrDefault(this.queryArguments, new QueryArguments(null, null));
                    arguments.setExtraArgs("site.IsCurrentUserPersonalSite", ISiteConfiguration.Properties.fbc.getString(this.siteConfiguration));
                    // With sub-sites hidden, an ordinary site yields only its libraries, wrapped
                    // in AllChildren, with no refresh type or progress monitor. A QuerySite always
                    // takes the full getChildren path.
                    if (this.siteConfiguration.getSubSitesHidden() && !(this.node is QuerySite)) {
                        this.result[0] = new AllChildren(site.getLibraries(arguments));
                    } else {
                        this.result[0] = site.getChildren(arguments, this.refreshLevel.getChangeRefreshType(), new ProgressMonitorAdapter(new SubProgressMonitor(this.getMonitor(), -1)));
                    }
                } else if ((this.view != null) && !(this.node is ContentQueryNode)) {
                    // The node is cast to Folder here, so any non-site, non-query node that
                    // reaches this branch with a view set must be a Folder, or an
                    // InvalidCastException is thrown.
                    this.result[0] = this.view.getChanges((Folder) this.node, this.query, this.fields, this.refreshLevel.getChangeRefreshType(), this.queryArguments);
                } else if (this.node is Folder) {
                    this.result[0] = ((Folder) this.node).getChildren(this.queryArguments, this.refreshLevel.getChangeRefreshType(), new ProgressMonitorAdapter(new SubProgressMonitor(this.getMonitor(), -1)));
                }
                // Compliance labels are fetched only when the node's site reports
                // "site.SupportsOffice365Groups" as true. The site must also implement
                // IPropertiesBase for the cast to succeed.
                if ((this.node != null) && ((com.daltedor.utils.IPropertiesBase) this.node.getSite()).isTrue("site.SupportsOffice365Groups")) {
                    this.node.getSite().GetComplianceLabels();
                }
                if (this.node is ContentQueryNode) {
                    NavigationContent.getLogger().log(java.util.logging.Level.INFO, JTextUtil.format("Search returned {0} results.", new object[] { java.lang.Integer.valueOf(this.result[0].getUpdatedNodes().Length) }));
                }
                // This read sits outside the try, so only failures during the scan and the user
                // resolution below are caught and logged.
                ContentNode[] updatedNodes = this.result[0].getUpdatedNodes();
                try {
                    ContentNode[] nodeArray2 = updatedNodes;
                    int index = 0;
                    int length = nodeArray2.Length;
                    // The loop stops at the first node that has both metadata and a library. That
                    // library then resolves users for the whole array in one call, and the method
                    // returns. For example, with nodes [A without metadata, B with library L, C],
                    // the result is a single call L.resolveUsersInfos([A,B,C], view).
                    while (index < length) {
                        ContentNode node = nodeArray2[index];
                        if ((node.getMetadata() != null) && (node.getLibrary() != null)) {
                            node.getLibrary().resolveUsersInfos(updatedNodes, this.view);
                            return;
                        }
                        index++;
                    }
                } catch (Exception exception) {
                    NavigationContent.getLogger().severe("Resolving users failed with ex: " + exception.Message);
                }
            }
        }

        /// <summary>
        /// Accepts a field only when it is not hidden and is a TaxonomyFieldDefinition.
        /// </summary>
        internal class TaxonomyFieldFilter : java.lang.Object, Predicate {
            internal TaxonomyFieldFilter() { }

            public virtual bool evaluate(FieldDefinition def) {
                return (!def.isHidden() && (def is TaxonomyFieldDefinition));
            }

            /// <summary>
            /// Any argument that is not a FieldDefinition throws an InvalidCastException here
            /// rather than evaluating to false.
            /// </summary>
            public virtual bool evaluate(object obj) {
                return this.evaluate((FieldDefinition) obj);
            }
        }

        /// <summary>
        /// Maps a term to one LibraryView over the library's taxonomy fields, using the given
        /// factory.
        /// </summary>
        internal class TermViewTransformer : java.lang.Object, Transformer {
            private ContentLibrary library;
            private java.util.List fields;
            private LibraryViewFactory viewFactory;

            internal TermViewTransformer(ContentLibrary cl, java.util.List l, LibraryViewFactory lvf) {
                this.library = cl;
                this.fields = l;
                this.viewFactory = lvf;
            }

            public virtual LibraryView transform(ITerm term) {
                com.daltedor.utils.IPropertiesBase site = (com.daltedor.utils.IPropertiesBase) this.library.getSite();
                // While the site is online, fields whose term set cannot contain the term are
                // dropped first. When "site.IsOffline" is true, every field is used unfiltered.
                java.util.List list = !site.isTrue("site.IsOffline") ? JColl.collect(this.fields, new TermFieldFilter(this, term)) : this.fields;
                // Each remaining field becomes a Contains query view for the term, and
                // combineViews joins those views with Or. For example, fields F1 and F2 give the
                // combined view (F1 Contains term) OR (F2 Contains term).
                return NavigationContent.combineViews(this.viewFactory, (FieldDefinition[]) list.toArray(new FieldDefinition[0]), CamlLogicalOperator.Or, new FieldQueryViewTransformer(this, this.viewFactory, term));
            }

            public virtual object transform(object obj) {
                return this.transform((ITerm) obj);
            }

            internal class TermFieldFilter : java.lang.Object, Predicate {
                internal NavigationContent.TermViewTransformer outer;
                private ITerm term;

                internal TermFieldFilter(NavigationContent.TermViewTransformer outer, ITerm term) {
                    this.outer = outer;
                    this.term = term;
                }

                public virtual bool evaluate(FieldDefinition def) {
                    // Only a custom field whose term set lacks this term's id is rejected, and
                    // non-custom fields always pass. Every field must be a
                    // TaxonomyFieldDefinition, or the cast throws.
                    return !(((TaxonomyFieldDefinition) def).isCustom() && (((TaxonomyFieldDefinition) def).getTermSet().getTerm(this.term.getTermId()) == null));
                }

                public virtual bool evaluate(object obj) {
                    return this.evaluate((FieldDefinition) obj);
                }
            }

            internal class FieldQueryViewTransformer : java.lang.Object, Transformer {
                internal NavigationContent.TermViewTransformer outer;
                private LibraryViewFactory viewFactory;
                private ITerm term;

                internal FieldQueryViewTransformer(NavigationContent.TermViewTransformer outer, LibraryViewFactory viewFactory, ITerm term) {
                    this.outer = outer;
                    this.viewFactory = viewFactory;
                    this.term = term;
                }

                public virtual LibraryView transform(FieldDefinition def) {
                    return this.viewFactory.createQueryView(def, this.term, CamlOperator.Contains);
                }

                public virtual object transform(object obj) {
                    return this.transform((FieldDefinition) obj);
                }
            }
        }
        
        public partial class NavigationContentData : java.lang.Object, INavigationData, com.daltedor.utils.IPropertiesBase {
            private SidebarModel _model;
            private ViewItem _curLoc;
            private IOffice365Group _curGroup;
            private IOffice365TeamChannel _curChannel;
            private Folder _curChannelFolder;
            private BaseViewItem.VirtualBaseViewItem _curVirtualLoc;
            private Document _targetDoc;
            private IFavorite _favorite;
            private BrowseUpItem _backLink;
            private TableVisibleColumn[] _relatedVisibleColums;
            private NavigationHistory _navigationHistory;
            private SearchHistory _searchHistory;
            private java.util.ArrayList _breadCrumbs;
            private ViewItemsList _children;
            private bool _exitingCurrentFolder;
            /// <summary>
            /// Set to true in the constructor and false in setNoLocation. isEmpty reads it to
            /// decide whether the home location counts as empty.
            /// </summary>
            private bool _navigationFailed;
            private bool _isSearchEnabled;
            private bool _forceUIRefresh;
            [NonSerialized]
            private bool _historyItemAdded;
            private NavigationView _navigationView;
            private ISiteConfiguration _siteConfiguration;
            private ISettingsEnum _configurationChange;
            private ResolvingOperation _resolvingOperation;            

            public NavigationContentData(SidebarModel model, string siteURL) {
                SearchHistory history = ExtensionsHelper.getConfigurationProvider().getSearchHistory();
                this._searchHistory = history;
                NavigationHistory history2 = model.getNavigationHistory();
                this._navigationHistory = history2;
                this._breadCrumbs = new java.util.ArrayList();
                this._model = model;
                // Starting as failed makes isEmpty return true until a location, virtual location
                // or favorite is set, or until setNoLocation runs.
                this._navigationFailed = true;
                this._siteConfiguration = SiteHelper.findSiteConfiguration(siteURL, 0x47);
                // If no configuration matches the URL and the BrandingProvider.euz flag is false,
                // the first configuration known to the model is used instead. With no
                // configurations at all, the field stays null.
                if ((this._siteConfiguration == null) && BrandingProvider.euz.isFalse(new object[0])) {
                    ISiteConfiguration[] siteConfigurations = model.getSiteConfigurations();
                    if ((siteConfigurations != null) && (siteConfigurations.Length > 0)) {
                        this._siteConfiguration = siteConfigurations[0];
                    }
                }
                this._navigationView = new NavigationView();
                this._children = ViewItemsList.Empty;
                this.initVisibleColumns();
            }

            /// <summary>
            /// Builds a new instance for the given model from this one, using the constructor
            /// overload that takes the source data.
            /// </summary>
            public virtual NavigationContent.NavigationContentData cloneFor(SidebarModel model) {
                return new NavigationContent.NavigationContentData(model, this);
            }

            /// <summary>
            /// "RecentItemsViewId" returns the view id directly. Every other recognised name
            /// returns "true" or "false", built from num != 0, and unknown names return null. For
            /// example, IsSortableLocation at the home location gives num 0, so the result is
            /// "false".
            /// </summary>
            public virtual string getString(string prop) {
                if ("RecentItemsViewId".Equals(prop)) {
                    return this._navigationView.getRecentViewId(this.getLibrary());
                }
                int num = 0;
                if ("IsHomeLocation".Equals(prop)) {
                    num = Convert.ToInt32(this.isHomeLocation());
                } else if ("IsSortableLocation".Equals(prop)) {
                    // A location is sortable unless it is home, all favorites, or all Office 365
                    // groups.
                    num = Convert.ToInt32(((this.isHomeLocation() || this.isAllFavoritesLocation()) || this.isAllOffice365GroupsLocation()) ? false : true);
                } else if ("LocationHasRefresh".Equals(prop)) {
                    // Refresh is offered only for a real, non-home location that has no query
                    // site.
                    num = Convert.ToInt32(!this.isVirtualLocation() && !this.isHomeLocation() && (this.getQuerySite() == null));
                } else if ("IsVirtualLocation".Equals(prop)) {
                    num = Convert.ToInt32(this.isVirtualLocation());
                } else if ("IsDefaultViewLocation".Equals(prop)) {
                    num = Convert.ToInt32(this._navigationView.isDefaultView());
                } else if ("IsGroupByViewLocation".Equals(prop)) {
                    num = Convert.ToInt32(this._navigationView.getGroupBy() != null);
                } else if ("HasModifiedViewQuery".Equals(prop)) {
                    num = Convert.ToInt32(this.hasModifiedViewQuery());
                } else if ("IsSearchEnabledLocation".Equals(prop)) {
                    num = Convert.ToInt32(this.IsSearchEnabled());
                } else if ("IsRecentViewLocation".EndsWith(prop)) {
                    num = Convert.ToInt32(this.getViewItems().isFromRecentItems());
                } else if ("IsOffice365GroupsLocation".EndsWith(prop)) {
                    int num1;
                    // Reports a groups location when it is the all-groups location or the
                    // location's "site.IsAllTeamsQuerySite" property is true.
                    if (!this.isAllOffice365GroupsLocation() && !JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase) this.getLocation(), "site.IsAllTeamsQuerySite")) {
                        num1 = 0;
                    } else {
                        num1 = 1;
                    }
                    num = num1;
                } else if ("IsAllFavoritesGroupsLocation".EndsWith(prop)) {
                    num = Convert.ToInt32(this.isAllFavoritesLocation());
                } else {
                    return null;
                }
                return java.lang.String.valueOf(num != 0);
            }

            public virtual ContentLibrary getLibrary() {
                return (this._curLoc == null) ? null : this._curLoc.getLibrary();
            }

            public virtual Folder getFolder() {
                return ((this._curLoc != null) && (this._curLoc.getContentNode() is Folder)) ? ((Folder) this._curLoc.getContentNode()) : null;
            }

            public virtual void setNewTopLevelFolder(ContentNode f) {
                this._navigationView.setNewTopLevelFolder(f);
            }

            public virtual ContentNode getNewTopLevelFolder() {
                return this._navigationView.getNewTopLevelFolder();
            }

            public virtual BaseViewItem getBaseLocation() {
                // Prefers the real location and uses the virtual location as the value to fall
                // back to.
                return (BaseViewItem) JTextUtil.valOrDefault(this.getLocation(), this._curVirtualLoc);
            }

            public virtual ContentSite getSite() {
                // For a SiteItem, the content node itself is the site. Any other location asks the
                // item for its site, and with no location the result is null.
                return (this._curLoc is SiteItem) ? ((ContentSite) this._curLoc.getContentNode()) : ((this._curLoc == null) ? null : this._curLoc.getSite());
            }

            /// <summary>
            /// Unlike the constructor's initial state, this clears the failure flag, so afterwards
            /// isEmpty is true only when the location is not home.
            /// </summary>
            public virtual void setNoLocation() {
                this.clearState();
                this._navigationFailed = false;
                this.initVisibleColumns();
            }

            public virtual bool isEmpty() {
                // Empty means no location, no virtual location and no favorite, and also either a
                // failed navigation or a non-home location. For example, a freshly constructed
                // instance has all three references null and _navigationFailed true, so it is
                // empty.
                return ((((this._curLoc == null) && (this._curVirtualLoc == null)) && (this._favorite == null)) && (this._navigationFailed || !this.isHomeLocation()));
            }
        }
    }
}
