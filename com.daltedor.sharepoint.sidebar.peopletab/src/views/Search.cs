/*
 * A people-search view for a sidebar tab that turns query text from its search scope or from a
 * registered service adapter into paged people queries against the social site, and shows the
 * matching profiles in a repeater. SearchViewScope.onEnter and PeopleSearchServiceAdapter.search
 * store the text, reset paging and call startQuery; the base class then asks getQueries for an
 * operator chain whose ResultsQueryOperator passes results back through onQueryResult on the
 * display thread. The view and its nested classes share _queryText, _lastQueryResults and
 * currentPage directly. History items capture these three values, and restoreHistoryItem puts them
 * back after re-resolving the saved profiles through synchModel.
 */
namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
    #region

    using System;
    using System.ComponentModel;

    using com.daltedor.common;
    using com.daltedor.contentlibrary;
    using com.daltedor.contentlibrary.search;
    using com.daltedor.sharepoint.sidebar.adapters;
    using com.daltedor.sharepoint.sidebar.controls.repeater;
    using com.daltedor.sharepoint.sidebar.externaltabs.views;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;
    using com.daltedor.sharepoint.sidebar.search;
    using com.daltedor.sharepoint.sidebar.search.editor;
    using com.daltedor.sharepoint.sidebar.social;
    using com.daltedor.sharepoint.sidebar.social.cache;
    using com.daltedor.sharepoint.sidebar.toolkit;
    using com.daltedor.social;

    using java.util;
    using java.util.logging;
    using ikvm.extensions;

    #endregion

    public class Search : BizcardView
    {
        private static readonly Logger Log = Logger.getLogger(typeof(Search).FullName);

        protected internal const string Id = "Search";

        private readonly SocialSiteUserQueryProvider _socialProvider;

        private string _queryText;

        /// <summary>
        /// Starts empty and is replaced rather than changed in place by clear, onQueryResult and
        /// restoreHistoryItem; history contexts hold a reference to whichever list was current when
        /// they were created.
        /// </summary>
        private List _lastQueryResults = new ArrayList();

        /// <summary>
        /// Paging cursor: null makes the next getQueries build the first page from index 0,
        /// otherwise it holds the arguments of the last page requested. clear, refresh, onEnter and
        /// the service adapter's search reset it to null.
        /// </summary>
        private PageArguments currentPage = null;

        private readonly PeopleSearchScope _peopleSearchScope;

        /// <summary>
        /// Cleared only while PeopleSearchServiceAdapter.search activates the view, so
        /// recordHistoryItem does nothing during that activation.
        /// </summary>
        private bool _recordHistory = true;

        public Search(PeopleToolBar toolbar, org.eclipse.swt.widgets.Composite parent)
            : base(toolbar, parent)
        {
            this._connectOnActivate = false;
            this._socialProvider = SocialSiteUserQueryProvider.getInstance();
            // One scope instance is kept, so onSocialServerResolved can rebuild the scope array
            // around the same object.
            this._peopleSearchScope = new SearchViewScope(this);
            this.setSearchScopes(new SearchScope[] { this._peopleSearchScope });
        }

        /// <summary>
        /// Puts the view back to the no-query state with a fresh empty model and no "show more".
        /// The search field is blanked only when an adapter exists and the view is active, and
        /// breadcrumbs are refreshed so the crumb matches the empty query.
        /// </summary>
        private void clear()
        {
            this.currentPage = null;

            this._lastQueryResults = new ArrayList();
            this.setRepeaterModel(new DefaultRepeaterModel(this._lastQueryResults));
            this.setShowMoreVisibie(false);
            this._queryText = "";
            if (this._searchAdapter != null && this.isActive())
            {
                this._searchAdapter.setQueryText("");
            }

            this.setStatusMessageVisible(false);
            this.__n98d3e6e3c4b0b8c2d516e488.getViewsTab().updateBreadcrumbs(this);
            this.fireEvent(new ViewEvent(ViewEventType.ShouldShowStatusView, null));
        }

        private bool isUpdateMode()
        {
            return this.getPeopleTab().isUpdateMode();
        }

        private IPeopleTab getPeopleTab()
        {
            return this._tabHostsAdapter.getPeopleTab();
        }

        protected internal override void recordHistoryItem()
        {
            if (this._recordHistory)
            {
                base.recordHistoryItem();
            }
        }

        /// <summary>
        /// Re-resolves profiles saved in a history context so restored items are current. Every
        /// item is loaded into a UserProfileSet with a cache resolver at SEARCH level plus the mail
        /// search query, the query runs, and a new list is built from the resolved profiles. A null
        /// list, or no social site, returns the input unchanged, and an exception before the new
        /// list is created also leaves the original list as the result.
        /// </summary>
        private List synchModel(List list)
        {
            if (list == null)
            {
                return list;
            }

            // Created outside the try so the finally block can dispose it on every path.
            UserProfileSet set = new UserProfileSet();
            ContentSite site = UserProfileHelper.getSocialSite();
            List result = list;
            try
            {
                if (site != null)
                {
                    set.addOperator(
                        new OrQueryOperator(
                            this._socialProvider
                                .createProfileCacheResolver(
                                    UserProfilesCache.ProfileResolveLevel.SEARCH
                                )
                        )
                    );
                    set.addOperator(this.getMailSearchQuery());
                    Iterator iterator = list.iterator();
                    while (iterator.hasNext())
                    {
                        // Every entry in a saved result list must be a UserProfileRepeaterItem for
                        // this cast to succeed.
                        UserProfileRepeaterItem userProfileRepeaterItem =
                            (UserProfileRepeaterItem)iterator.next();
                        set.add(userProfileRepeaterItem.getProfile2());
                    }

                    set.runQuery();
                    result = new ArrayList();
                    UserProfile2[] userProfiles = set.getUserProfiles();
                    int count = userProfiles.Length;
                    for (int i = 0; i < count; i++)
                    {
                        UserProfile2 profile = userProfiles[i];
                        // -1 is passed only because getUserProfileType ignores its argument and
                        // always returns SEARCH.
                        result.add(
                            new UserProfileRepeaterItem(
                                profile,
                                this.getUserProfileType(-1)
                            )
                        );
                    }
                }
            }
            catch (Exception e)
            {
                Search.Log.log(
                    Level.SEVERE,
                    "could not synchronize model for search history",
                    e
                );
            }
            finally
            {
                set.dispose();
            }

            return result;
        }

        private void showEmptyMessageIfNeeded()
        {
            if (this._lastQueryResults.size() == 0)
            {
                this.showEmptyMessage();
            }
        }

        protected internal override UserProfileType getUserProfileType(int queryNum)
        {
            return UserProfileType.SEARCH;
        }

        /// <summary>
        /// Builds the people query in two steps: the query manager creates it with a language that
        /// is Advanced unless PeopleSearchUseAlternate is true, in which case Simple is used.
        /// SearchTextParser, using the site's people-search field metadata, then parses the same
        /// text and applies it to the query through QueryBuilderParseEvents.
        /// </summary>
        private static ContentQuery getPeopleQuery(ContentSite site, string queryString)
        {
            QueryManager queryManager = site.getQueryManager();
            QueryLanguage language = (
                !com.daltedor.configurations.SocialConfiguration.PeopleSearchUseAlternate.isTrue()
                    ? QueryLanguage.Advanced
                    : QueryLanguage.Simple);
            ContentQuery query = queryManager.createPeopleQuery(queryString, language);
            QueryBuilderParseEvents parseEvents = new QueryBuilderParseEvents(query);
            SearchTextParser parser = new SearchTextParser(
                new PeopleSearchFieldsProvider(queryManager.getPeopleSearchMetadata())
            );
            parser.parse(queryString, parseEvents);
            return query;
        }

        /// <summary>
        /// Crumb items get the plain "people search" label and an empty query; other items include
        /// the term in their name when it is non-empty. The context keeps the current result list
        /// and page, so restoring can reproduce both the results and the paging position.
        /// </summary>
        public override IViewHistoryItem createHistoryItem(bool forCrumb)
        {
            // Normalised to an empty string so both the name check and the stored context never
            // see null.
            if (this._queryText == null)
            {
                this._queryText = "";
            }

            string name = PeopleTabMessages.PeopleSearch;
            if (!forCrumb && JTextUtil.notEmpty(this._queryText))
            {
                name = JTextUtil.format(
                    PeopleTabMessages.PeopleSearchWithTerm,
                    new object[] { this._queryText }
                );
            }

            PeopleHistoryItem peopleHistoryItem = new PeopleHistoryItem(this, name);
            SearchHistoryContext context = new SearchHistoryContext
                                           {
                                               _lastQueryResults = this._lastQueryResults,
                                               _query = forCrumb ? "" : this._queryText,
                                               page = this.currentPage
                                           };
            peopleHistoryItem.setHistoryContext(context);
            return peopleHistoryItem;
        }

        protected internal override void initConnectOnActivate()
        {
        }

        public override string getName()
        {
            return PeopleTabMessages.SearchViewName;
        }

        /// <summary>
        /// A changed server makes the old results meaningless, so the view is cleared first. In
        /// update mode with a social configuration, a forwarder to view 0 of the people tab is
        /// placed ahead of this view's own scope, and index 1 is selected so this view's scope
        /// stays the default; otherwise only its own scope is offered.
        /// </summary>
        public override void onSocialServerResolved(bool changed)
        {
            if (changed)
            {
                this.clear();
            }

            if (this.isUpdateMode() && SocialConfiguration.getSocialConfiguration() != null)
            {
                BaseView.ViewForwarder viewForwarder = new BaseView.ViewForwarder(
                    (IViewsTab)this.getPeopleTab(),
                    ((IViewsTab)this.getPeopleTab()).getView(0),
                    0
                );
                this.setSearchScopes(
                    new SearchScope[] { viewForwarder, this._peopleSearchScope }
                );
                this.setCurrentScopeIndex(1);
            }
            else
            {
                this.setSearchScopes(
                    new SearchScope[] { this._peopleSearchScope }
                );
            }

            base.onSocialServerResolved(changed);
        }

        public override string getId()
        {
            return "Search";
        }

        protected internal override bool keepSelectionBetweenQueries()
        {
            return false;
        }

        protected internal override void disposeInternal()
        {
            // Uninstalls the IPeopleSearchServiceAdapter service under _servicesKey before the
            // base class tears down the rest.
            IServiceRegistry.instance.uninstallService(this._servicesKey, typeof(IPeopleSearchServiceAdapter));
            base.disposeInternal();
        }

        public override void registerAdapterFactories(object key)
        {
            base.registerAdapterFactories(key);
            // Lets other components reach this view through IPeopleSearchServiceAdapter to open it
            // or run a search.
            IServiceRegistry.instance.installService(
                key,
                typeof(IPeopleSearchServiceAdapter),
                new PeopleSearchServiceAdapter(this)
            );
        }

        public override bool isBusy()
        {
            return false;
        }

        /// <summary>
        /// On reactivation the stored query is pushed back into the search field; with no query the
        /// status message is hidden instead. Focus moves to the field only when there are no
        /// results to look at.
        /// </summary>
        public override void onActivate()
        {
            base.onActivate();
            if (this._searchAdapter != null)
            {
                if (JTextUtil.notEmpty(this._queryText))
                {
                    this._searchAdapter.setQueryText(this._queryText);
                }
                else
                {
                    this.setStatusMessageVisible(false);
                    this.fireEvent(new ViewEvent(ViewEventType.ShouldShowStatusView, null));
                }

                if (this._lastQueryResults == null || this._lastQueryResults.size() == 0)
                {
                    this._searchAdapter.focus();
                }
            }
        }

        /// <summary>
        /// The new results are stored and recorded in history before base processing. An empty page
        /// clears the next-page URL so hasNextPage turns false and paging stops. The query text is
        /// then added to the people-search history list.
        /// </summary>
        protected internal override void onQueryResult(DefaultRepeaterModel model, int queryID)
        {
            this._lastQueryResults = model != null ? model.getItems() : new ArrayList();
            this.recordHistoryItem();
            if (this.currentPage != null && this._lastQueryResults.size() == 0)
            {
                this.currentPage.setNextPageUrl(null);
            }

            base.onQueryResult(model, queryID);
            if (this._searchAdapter != null)
            {
                this._searchAdapter.getSearchHistory().add(SearchContext.PEOPLE_SEARCH_HISTORY, this._queryText);
            }
        }

        protected internal override Comparator getComparator()
        {
            return null;
        }

        /// <summary>
        /// A blank or whitespace-only query gives an empty message, so no "no match" text appears
        /// before anything has been searched.
        /// </summary>
        protected internal override string getEmptyMessage()
        {
            if (this._queryText == null || this._queryText.Trim().Length == 0)
            {
                return "";
            }

            return JTextUtil.format(
                PeopleTabMessages.NoMatchForPeopleSearch,
                new object[] { this._queryText, UserProfileHelper.getSocialServerTypeDisplayName() }
            );
        }

        /// <summary>
        /// Any running query is cancelled before the current state is recorded, so the history item
        /// reflects the results on screen when the profile is opened.
        /// </summary>
        protected internal override void onFullProfileSelected(UserProfileRepeaterItem item)
        {
            this.cancelQuery();
            this.recordHistoryItem();
            base.onFullProfileSelected(item);
        }

        /// <summary>
        /// The base restore runs first; the context must be a SearchHistoryContext as created by
        /// createHistoryItem. Crumb items carry an empty query, so restoring one leaves the search
        /// field blank. The search field is updated only when the view is active, then selection,
        /// repeater and empty message are refreshed to match the restored model.
        /// </summary>
        protected internal override void restoreHistoryItem(PeopleHistoryItem historyItem)
        {
            base.restoreHistoryItem(historyItem);
            SearchHistoryContext context = (SearchHistoryContext)historyItem
                .getHistoryContext();
            this._queryText = context._query;
            this._lastQueryResults = this.synchModel(context._lastQueryResults);
            this.currentPage = context.page;
            this.setRepeaterModel(new DefaultRepeaterModel(this._lastQueryResults));
            if (this.isActive() && this._searchAdapter != null)
            {
                this._searchAdapter.setQueryText(this._queryText);
            }

            this.setSelection(this.getHistorySelection());
            this._repeater.refresh();
            this.showEmptyMessageIfNeeded();
        }

        /// <summary>
        /// A refresh always restarts paging from the first page; with no query there is nothing to
        /// run, so the view is cleared instead of querying.
        /// </summary>
        public override void refresh(bool userRefresh)
        {
            this.currentPage = null;
            if (JTextUtil.IsNullOrEmpty(this._queryText))
            {
                this.clear();
            }
            else
            {
                base.refresh(userRefresh);
            }
        }

        protected internal override bool showStatus()
        {
            return false;
        }

        /// <summary>
        /// Chooses the next page from currentPage. With a maximum of N activities the first call
        /// requests (0, N); with currentPage at (0, N) the next requests (N, N), then (2N, N).
        /// currentPage advances only after the query objects are built, so a failure leaves it
        /// unchanged. A missing social site raises QueryException; other exceptions are logged and
        /// wrapped in QueryException.
        /// </summary>
        protected internal override QueryOperator[] getQueries(
            int queryID,
            DefaultRepeaterModel model,
            bool userRefresh
        )
        {
            ContentSite site = UserProfileHelper.getSocialSite();
            if (site == null)
            {
                throw new QueryException();
            }

            try
            {
                PageArguments pageArguments;
                if (this.currentPage == null)
                {
                    pageArguments = new PageArguments(
                        0,
                        SocialConfiguration.getSocialConfiguration().getMaxNumberOfActivities()
                    );
                }
                else
                {
                    pageArguments = new PageArguments(
                        this.currentPage.getPageStartIndex()
                        + this.currentPage.getPageSize(),
                        this.currentPage.getPageSize()
                    );
                }

                UserProfileQuery userProfileQuery = this._socialProvider.createPeopleSearchQuery(
                        userRefresh,
                        Search.getPeopleQuery(site, this._queryText),
                        pageArguments
                );
                ResultsQueryOperator resultsOperator = new ResultsQueryOperator(
                    this,
                    model,
                    queryID
                );
                this.currentPage = pageArguments;
                // The people query, the results delivery and the mail search query are returned in
                // this order for the base class to run.
                return new QueryOperator[]
                           {
                               new OrQueryOperator(userProfileQuery),
                               resultsOperator,
                               this.getMailSearchQuery()
                           };
            }
            catch (QueryException e)
            {
                Search.Log.log(Level.SEVERE, "Failed getting queries", e);
                throw;
            }
            catch (Exception e)
            {
                Search.Log.log(Level.SEVERE, "Failed getting queries", e);
                throw new QueryException(e);
            }
        }

        /// <summary>
        /// A further page exists only after a page has been requested and the last response left a
        /// non-empty next-page URL.
        /// </summary>
        protected internal override bool hasNextPage()
        {
            return this.currentPage != null
                   && !JTextUtil.IsNullOrEmpty(this.currentPage.getNextPageUrl());
        }

        /// <summary>
        /// currentPage is left as it is, so the query started here makes getQueries advance to the
        /// following page.
        /// </summary>
        protected internal override bool showNextPage()
        {
            this.startQuery();
            return true;
        }

        /// <summary>
        /// While paging, the repeater's existing model is handed to the query instead of the base
        /// class's model; a new search resets currentPage and so gets the base model.
        /// </summary>
        protected internal override DefaultRepeaterModel getRepeaterModerForQuery()
        {
            if (this.currentPage != null && this._repeater.getModel() != null)
            {
                return (DefaultRepeaterModel)this._repeater.getModel();
            }

            return base.getRepeaterModerForQuery();
        }

        /// <summary>
        /// getQueries wraps any exception that is not a QueryException, so a SearchSyntaxException
        /// of that kind thrown while parsing arrives here as the cause, and its own message is
        /// shown instead of the generic error text.
        /// </summary>
        protected internal override string getErrorMessage(Exception cause)
        {
            if (cause is QueryException
                && ((QueryException)cause).getCause() is SearchSyntaxException)
            {
                return ((QueryException)cause).getCause().getMessage();
            }

            return base.getErrorMessage(cause);
        }

        public override string getImageText()
        {
            return PeopleTabMessages.Search_ImageText;
        }

        /// <summary>
        /// Paging is offered only when SocialProvider.Default is true.
        /// </summary>
        protected internal override bool supportPaging()
        {
            return SocialProvider.Default.isTrue();
        }

        /// <summary>
        /// Hidden from editor completion; delegates straight to createHistoryItem.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual IViewHistoryItem create(bool forCrumb)
        {
            return this.createHistoryItem(forCrumb);
        }

        internal class SearchViewScope : PeopleSearchScope
        {
            internal Search owner;

            internal SearchViewScope(Search s)
            {
                this.owner = s;
            }

            /// <summary>
            /// Resetting currentPage makes the new query start at index 0 rather than continue the
            /// previous search's paging.
            /// </summary>
            public override void onEnter(string text)
            {
                this.owner._queryText = text;
                this.owner.currentPage = null;
                this.owner.startQuery();
            }

            public override void onClear()
            {
                this.owner.clear();
                if (this.owner._searchAdapter != null)
                {
                    this.owner._searchAdapter.focus();
                }

                this.owner.fireEvent(new ViewEvent(ViewEventType.ShouldShowStatusView, null));
            }

            /// <summary>
            /// The options tooltip appears only when more than one scope is installed, as
            /// onSocialServerResolved does in update mode; null leaves the default.
            /// </summary>
            protected internal virtual string getTooltipOverride()
            {
                string result;
                if (this.owner.getSearchScopes().Length > 1)
                {
                    result = SideBarMessages.ViewSearchOptions;
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }

        internal class ResultsQueryOperator : EventQueryOperator
        {
            internal Search owner;

            private readonly DefaultRepeaterModel model;

            private readonly int queryID;

            internal ResultsQueryOperator(Search search, DefaultRepeaterModel drm, int queryID)
            {
                this.owner = search;
                this.model = drm;
                this.queryID = queryID;
            }

            /// <summary>
            /// The profile set argument is not used; syncExec blocks the query thread until the
            /// results have been handled on the SWT display thread.
            /// </summary>
            public override void runOperator(UserProfileSet profiles)
            {
                org.eclipse.swt.widgets.Display.getDefault().syncExec(new ResultsRunnable(this, this.model, this.queryID));
            }

            internal class ResultsRunnable : java.lang.Runnable
            {
                internal ResultsQueryOperator parent;

                private readonly DefaultRepeaterModel model;

                private readonly int queryID;

                internal ResultsRunnable(ResultsQueryOperator queryOperator, DefaultRepeaterModel drm, int queryID)
                {
                    this.parent = queryOperator;
                    this.model = drm;
                    this.queryID = queryID;
                }

                public virtual void run()
                {
                    // Results are delivered only when the repeater has no model or an empty one;
                    // if it already holds items, this result is not passed to onQueryResult.
                    if (this.parent.owner._repeater.getModel() == null || this.parent.owner._repeater.getModel().getItems().size() == 0)
                    {
                        this.parent.owner.onQueryResult(this.model, this.queryID);
                    }
                }
            }
        }

        internal class PeopleSearchServiceAdapter : IPeopleSearchServiceAdapter
        {
            internal Search owner;

            internal PeopleSearchServiceAdapter(Search s)
            {
                this.owner = s;
            }

            /// <summary>
            /// Activates the owning view through the tab and focuses its search field when one
            /// exists.
            /// </summary>
            public virtual void showSearchView()
            {
                this.owner.__n98d3e6e3c4b0b8c2d516e488.activateView(this.owner);
                if (this.owner._searchAdapter != null)
                {
                    this.owner._searchAdapter.focus();
                }
            }

            /// <summary>
            /// Sets the query and resets paging before activation, with history recording suspended
            /// during activation. The finally block turns recording back on even if activation
            /// throws. In that case the query is not started.
            /// </summary>
            public virtual void search(string query)
            {
                this.owner.currentPage = null;
                this.owner._recordHistory = false;
                this.owner._queryText = query;
                try
                {
                    this.showSearchView();
                }
                finally
                {
                    this.owner._recordHistory = true;
                }

                this.owner.startQuery();
            }
        }
    }
}
