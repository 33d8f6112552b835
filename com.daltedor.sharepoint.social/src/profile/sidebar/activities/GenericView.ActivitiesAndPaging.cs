/*
 * Keeps an activity feed view's repeater in step with query results. New activities are merged
 * into the repeater model while the user's selection is kept, and per-source next-page descriptors
 * are merged for paging. Activating the view may start a query, and per-source query timestamps
 * are restored from stored view data. Items are filtered by activity type and by typed text.
 * End-of-query events from other feeds or stale queries are dropped before `onEndQueryInternal`
 * runs, so `_queryId`, `_nextPageDescriptors`, `_queryTimestamps` and `_repeater` are shared by
 * all these paths.
 */
using System;
using c = com.daltedor.common;
using e = org.eclipse.swt;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    using DateFormat = java.text.DateFormat;
    using ParseException = java.text.ParseException;
    using ArrayList = java.util.ArrayList;
    using HashMap = java.util.HashMap;
    using HashSet = java.util.HashSet;
    using Iterator = java.util.Iterator;
    using List = java.util.List;
    using Map = java.util.Map;
    using StringTokenizer = java.util.StringTokenizer;
    using Executors = java.util.concurrent.Executors;
    using Level = java.util.logging.Level;
    using Logger = java.util.logging.Logger;
    using Control = org.eclipse.swt.widgets.Control;
    using ImageManager = com.daltedor.common.ImageManager;
    using JTextUtil = com.daltedor.common.JTextUtil;
    using JUIUtil = com.daltedor.common.JUIUtil;
    using BaseToolBar = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar;
    using BaseView = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView;
    using ActivityUpdateEventData = com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData;
    using DefaultRepeaterModel = com.daltedor.sharepoint.sidebar.controls.repeater.DefaultRepeaterModel;
    using Repeater = com.daltedor.sharepoint.sidebar.controls.repeater.Repeater;
    using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
    using SocialProvider = com.daltedor.sharepoint.sidebar.extensions.SocialProvider;
    using DateTimeConverter = com.daltedor.sharepoint.sidebar.DateTimeConverter;
    using UserProfileSet = com.daltedor.sharepoint.sidebar.social.UserProfileSet;
    using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
    using IActivityType = Obvaro.SDK.Social.Internal.IActivityType;
    using Boolean3 = Obvaro.SDK.Social.Internal.Boolean3;
    using FeedGetParams = Obvaro.SDK.Social.Internal.FeedGetParams;
    using RefreshType = Obvaro.SDK.Social.Internal.RefreshType;
    using UserProfile2 = com.daltedor.contentlibrary.UserProfile2;
    using WrappedMap = Obvaro.SDK.WrappedMap;
    using ActivityEventData = com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventData;
    using ActivityEventType = com.daltedor.sharepoint.social.profile.sidebar.activities.events.ActivityEventType;
    using UserActivityRepeaterItem = com.daltedor.sharepoint.social.profile.sidebar.activities.repeater.UserActivityRepeaterItem;

    public abstract partial class GenericView
    {
        /// <summary>
        /// Adds a batch of activity items to the repeater model. It first registers the authors'
        /// profiles, then changes the model with redraw suspended, and last restores or moves the
        /// selection.
        /// </summary>
        private void addNewActivities(List list, string selectionRollupId)
        {
            // Assumes the repeater's model is a `DefaultRepeaterModel`; `addItems` and `size`
            // below are called on it.
            DefaultRepeaterModel model = (DefaultRepeaterModel) _repeater.getModel();
            UserProfileSet profiles = this._currentSet;
            Iterator i = list.iterator();
            while (i.hasNext())
            {
                UserActivityRepeaterItem item = (UserActivityRepeaterItem)i.next();
                UserProfile2 profile = item.getActivity().getUserInfo().getProfile2();
                // Profiles that are null or already matched in the current set are skipped, so
                // each author is added to `_currentSet` at most once.
                if (profile != null && !profiles.containsMatch(profile))
                {
                    profiles.add(profile);
                }
            }
            // The selection is captured before the model changes so it can be put back if the
            // change moves it.
            UserActivityRepeaterItem currentSelection = (UserActivityRepeaterItem)_repeater.getSelectedItem();
            // Redraw stays off for the whole change; the finally block turns it back on even if
            // `handleChildItems` or `addItems` throws.
            setRepeaterRedraw(false);
            try
            {
                if ((list.size () > 0))
                {
                    // Child items are handled before the batch enters the model.
                    handleChildItems(list);
                    model.addItems(list);
                    _repeater.clearItems ();
                }
                else if ((model.size () > 0))
                {
                    // An empty batch on a non-empty model clears only the item at index 0.
                    _repeater.clearItem(0);
                }
            }
            finally
            {
                setRepeaterRedraw(true);
            }

            UserActivityRepeaterItem newSelection = (UserActivityRepeaterItem)_repeater.getSelectedItem();
            // With a rollup id, the selection moves to the first item accepted by
            // `RollupRootPredicate`, unless the new selection already carries that
            // `activity.rollup.id`.
            if (selectionRollupId != null)
            {
                if (newSelection == null || !selectionRollupId.Equals(newSelection.getActivity().getString("activity.rollup.id")))
                {
                    UserActivityRepeaterItem item = (UserActivityRepeaterItem)_repeater.getFirstItemWhere(new RollupRootPredicate(this, selectionRollupId));
                    _repeater.setSelectedItem(item);
                }
            }
            else if (currentSelection != null && !currentSelection.Equals(newSelection))
            {
                // Without a rollup id, the earlier selection is put back only when the update
                // changed it.
                _repeater.setSelectedItem(currentSelection);
            }
        }

        /// <summary>
        /// The first call adopts the event's descriptor map as is. Later calls build a new map over
        /// the event's source keys only, keeping whatever `getMaxNextPageDescriptor` picks from the
        /// old and new value. Example: stored {A:d1, B:d2}, event keys [A] with {A:d3} gives {A:
        /// max of d1 and d3}, and B is dropped.
        /// </summary>
        private void updateNextPageDescriptor(ActivityEventData data)
        {
            if (_nextPageDescriptors == null)
            {
                _nextPageDescriptors = data.getNextPageDescriptors();
            }
            else
            {
                Map merged = new HashMap();
                Iterator i = data.getSourceKeys().iterator();
                while (i.hasNext())
                {
                    string sourceKey = (string)i.next();
                    object descriptor = _activityManager.getMaxNextPageDescriptor(sourceKey, _nextPageDescriptors.get(sourceKey), data.getNextPageDescriptors().get(sourceKey));
                    if (descriptor != null)
                    {
                        // A null pick leaves that source out of the merged map.
                        merged.put(sourceKey, descriptor);
                    }
                }
                _nextPageDescriptors = merged;
            }
        }

        /// <summary>
        /// The logger and `_setAlreadyUpdatedView` are static, so every `GenericView` instance
        /// shares them.
        /// </summary>
        static GenericView()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<GenericView>.Value.getName());
            _setAlreadyUpdatedView = new HashSet();
        }

        /// <summary>
        /// Sets up per-view state and registers the activity listener with the manager, so manager
        /// events reach this view from construction on.
        /// </summary>
        public GenericView(ImageManager imageManager, BaseToolBar toolbar, ActivityManager activityManager, e.widgets.Composite parent, Repeater.RepeaterControlType controlType)
            : base(imageManager, toolbar, parent, controlType)
        {
            _mapActs = new HashMap(100);
            _setFilteredActs = new HashSet(100);
            _filterInit = false;
            _logBuf = null;
            // The query id is written with `Interlocked`, matching the atomic read in
            // `onEndQuery`.
            global::System.Threading.Interlocked.Exchange(ref _queryId, 0L);
            _sourceData = new HashMap();
            _queryTimestamps = new SourcesTimeStamps();
            // A single-thread executor runs submitted tasks one at a time in submission order.
            _synchronizer = Executors.newSingleThreadExecutor();
            _activityStates = new WrappedMap();
            _activityListener = new ActivityListener(this);
            this._activityManager = activityManager;
            this._activityManager.addListener(_activityListener);
            var self = this;
            _statusUpdateListener = new ActivityUpdateListener(this, self);
        }

        /// <summary>
        /// Removing the status update listener before adding it keeps a repeated resolution from
        /// leaving two registrations; the feed choices are then rebuilt.
        /// </summary>
        public override void onSocialServerResolved(bool changed)
        {
            base.onSocialServerResolved(changed);
            removeStatusUpdateListener();
            addStatusUpdateListener();
            initFeedChoices(false);
        }

        protected internal virtual string getUpdateEventViewKey(ActivityUpdateEventData data)
        {
            // The default returns no key; subclasses may supply one.
            return null;
        }

        protected internal virtual bool isRelevantUpdateEvent(ActivityUpdateEventData data)
        {
            // An update is relevant only when its updated location matches this view's, compared
            // with `JTextUtil.nullEquals`.
            return c.JTextUtil.nullEquals(getViewUpdatedLocation(), data.updatedLocation);
        }

        /// <summary>
        /// Builds one checkable `FilterAction` for each supported activity type whose group equals
        /// `filterGroup`. The action id is the type and its checked state comes from
        /// `getStateForType`. The list is empty when there is no activity manager.
        /// </summary>
        protected internal virtual List getFilterActivityTypes(string filterGroup)
        {
            List result = new ArrayList(10);
            if (_activityManager != null)
            {
                Iterator i = _activityManager.getSupportedActivityTypes().iterator();
                while (i.hasNext())
                {
                    IActivityType at = (IActivityType)i.next();
                    if (filterGroup.Equals(at.getGroup()))
                    {
                        // The icon is passed only while `SocialProvider.HideFilterIcons` is not
                        // set.
                        FilterAction action = new FilterAction(this, at.getDisplayName(), at.getType(), ((!(SocialProvider.HideFilterIcons.isTrue()))) ? at.getIconName() : null);
                        action.setId(at.getType());
                        action.setChecked(getStateForType(at.getType()));
                        result.add(action);
                    }
                }
            }
            return result;
        }

        public override void onActivate()
        {
            base.onActivate();
            Log.fine("onActivate " + getId() + "_refreshOnActivatePrms=" + _refreshOnActivatePrms);
            // A query starts only when a connect is pending or refresh parameters were saved for
            // activation.
            if (_connectOnActivate || _refreshOnActivatePrms != null)
            {
                FeedGetParams prms = null;
                // A pending connect upgrades saved parameters to a full refresh, unless they are
                // `RestoreState`. Example: connect pending with saved Partial gives Full; connect
                // pending with nothing saved gives `initQueryParams()`; no connect with saved X
                // gives X.
                if (_connectOnActivate && (_refreshOnActivatePrms != null) && !(_refreshOnActivatePrms.refreshType is RefreshType.RestoreState))
                {
                    prms = new FeedGetParams((RefreshType)new RefreshType.Full());
                }
                else
                {
                    prms = _refreshOnActivatePrms ==null ? initQueryParams () : _refreshOnActivatePrms;
                }
                startQuery(prms);
            }
            // Update state is marked only after `loadUpdateState` has filled the timestamps.
            if (_queryTimestamps.isLoaded())
            {
                markUpdateState();
            }
            // Focus is moved later through `asyncExec` rather than inside activation.
            c.JUIUtil.asyncExec(new RepeaterFocusRunnable(this));
        }

        protected internal override void updateActions()
        {
            // Filters are initialised before the base class updates the actions that depend on
            // them.
            initFilters();
            base.updateActions();
        }

        public override void onDeactivate(bool fromTab)
        {
            // Leaving the view clears the text filter before base deactivation runs.
            syncFilterWithText("", false);
            base.onDeactivate(fromTab);
        }

        /// <summary>
        /// Reads stored timestamps in the form "key=date;key=date" into `_queryTimestamps`. Each
        /// token is split at its first '=', and the date is parsed with the formatter from
        /// `createDateFormatter`. Example: "s1=D1;s2=" stores s1 and skips s2 because its date is
        /// empty.
        /// </summary>
        protected internal virtual void loadUpdateState()
        {
            string timestampsString = getData(UPDATE_TIMESTAMPS, "");
            if (JTextUtil.notEmpty(timestampsString))
            {
                StringTokenizer st = new StringTokenizer(timestampsString, ";");
                while (st.hasMoreTokens())
                {
                    string pair = st.nextToken();
                    if (JTextUtil.notEmpty(pair))
                    {
                        string srcKey = pair.Substring(0, pair.IndexOf('='));
                        string dateString = pair.Substring(pair.IndexOf('=') + 1);
                        try
                        {
                            if (JTextUtil.notEmpty(dateString))
                            {
                                DateFormat df = createDateFormatter();
                                _queryTimestamps.put(srcKey, df.parse(dateString));
                            }
                        }
                        catch (ParseException ex)
                        {
                            // A date that fails to parse is logged and skipped, and the remaining
                            // pairs are still read.
                            Log.log(Level.WARNING, "Failed to parse _queryTimestamps of source" + srcKey + " time =" + dateString, ex);
                        }
                        catch (java.lang.NumberFormatException ex)
                        {
                            Log.log(Level.WARNING, "Failed to parse _queryTimestamps of source" + srcKey + " time =" + dateString, ex);
                        }
                    }
                }
            }
            // The timestamps are marked loaded even when nothing was stored or some pairs failed,
            // which lets `onActivate` mark update state.
            _queryTimestamps.markAsLoaded();
        }

        #region  Text Filter Methods
        /// <summary>
        /// Accepts an item when text filtering is off, or when the current filter occurs
        /// case-insensitively in its text. Items with the alternative layout are matched on content
        /// only. Other items are matched on display name, then formatted date, then content.
        /// </summary>
        protected internal virtual bool textFilterSelect(UserActivityRepeaterItem item)
        {
            if (dontFilterText())
            {
                return true;
            }
            IUserActivity activity = item.getActivity();
            if (!activity.isTrue("PROP_ALTERNATIVE_LAYOUT"))
            {
                string displayName = getDisplayName(activity);
                if (JTextUtil.indexOfCaseInsensitive(displayName, getCurrentFilter()) >= 0)
                {
                    return true;
                }
                string activityDate = DateTimeConverter.formatDate(activity.getDate());
                if (JTextUtil.indexOfCaseInsensitive(activityDate, getCurrentFilter()) >= 0)
                {
                    return true;
                }
            }
            string content = getContentText(activity);
            if (JTextUtil.indexOfCaseInsensitive(content, getCurrentFilter()) >= 0)
            {
                return true;
            }
           return false;
        }
        #endregion

        protected internal override void createResultsControl()
        {
            // The status control is created in the results container before the repeater.
            createStatusControl(_resultsContainer);
            _activitiesFilter = new ActivityTypeFilter(this);
            _textFilter = new TextFilter(this);
            _repeater = new ViewRepeater(this, _resultsContainer, controlType);
            _resultsContainer.addListener(e.SWT.FocusIn, new FocusInListener(this));
            _repeater.setLayoutData(new e.layout.GridData(e.SWT.FILL, e.SWT.FILL, true, true));
            // The activity-type filter is added before the text filter.
            _repeater.addFilter(_activitiesFilter);
            _repeater.addFilter(_textFilter);
            _repeater.setComparator(createRepeaterComparator());
            _repeater.setBackground(com.daltedor.common.JUIUtil.getAppBackground());
            _repeater.addItemPaintListener(new ItemPaintListener(this));
            _repeater.addListener(new RepeaterListener(this));
        }

        protected internal virtual void onRepeaterRefresh()
        {
        }

        /// <summary>
        /// Rejects an item whose unique id is in `_setFilteredActs`. Otherwise the manager's
        /// tri-state answer decides; when that answer is `None` or null, the stored state for the
        /// item's activity type decides.
        /// </summary>
        protected internal virtual bool activityFilterSelect(UserActivityRepeaterItem item)
        {
            if (_setFilteredActs != null && _setFilteredActs.contains(item.getActivity().getUniqueID()))
            {
                return false;
            }
            string activityType = item.getActivity().getActivityType();
            Boolean3 typeState = _activityManager.isActivityTypeInFilter(item.getActivity(), _activityStates);
            return ((typeState != Boolean3.None) && typeState != null) ? ((Boolean3.booleanVal(typeState))) : getStateForType(activityType);
        }

        #region Filter Sidebar search extensions

        protected internal override string[] getFilteredProperties()
        {
            // The profile properties offered to sidebar search.
            return new string[] {"Department", "DisplayName", "JobTitle"};
        }

        #endregion

        /// <summary>
        /// Hides the status message and passes the filter to each template control as its highlight
        /// pattern. Each control is cast to `GenericCard`. The repeater is then refreshed before
        /// the typed filter is stored and the repeater state is checked.
        /// </summary>
        protected internal override void onFilterApplied(string currentFilter)
        {
            setStatusMessageVisible(false);
            Control[] controls;
            int count = (controls = _repeater.getTemplateControls()).Length;
            for (int index = 0; index < count; index++)
            {
                Control c = controls[index];
                ((GenericCard)c).setHighlightPattern(currentFilter);
            }
            _repeater.refresh();
            _typedFilter = currentFilter;
            checkRepeaterState();
        }

        protected internal virtual void onFullProfileSelected(UserActivityRepeaterItem item, UserSelectionInfo userInfo)
        {
            // `syncExec` runs the selection on the UI thread and waits for it.
            JUIUtil.syncExec(new FullProfileSelectionRunnable(this, item, userInfo));
        }

        public override bool isBusy()
        {
            return _isBusy;
        }

        #region Override Repeater methods and params

        protected internal virtual void onEndQuery(ActivityEventType type, ActivityEventData data)
        {
            // Events with no parameters, no props, or a `PROP_UPDATED_SINCE` property skip both
            // staleness checks below.
            bool updatedSinceQuery = data.getFeedGetParams() == null || data.getFeedGetParams().props == null
                || data.getFeedGetParams().props.getProperty("PROP_UPDATED_SINCE") != null;
            if (!updatedSinceQuery)
            {
                // A null feed name in the event matches only the "all" choice. Example: choice
                // "all" with a null name passes; choice "mine" with a null name is dropped; a
                // different non-null name is dropped.
                if (_selectedChoice != null && data.getFeedGetParams() != null 
                    && (data.getFeedGetParams().feedName != null || !_selectedChoice.getFeedName().Equals("all")) 
                    && !_selectedChoice.getFeedName().Equals(data.getFeedGetParams().feedName))
                {
                    return;
                }
                // `CompareExchange` with equal arguments is an atomic read of `_queryId`. Events
                // from another query are dropped, but id 0 is accepted.
                if (data.getQueryId() != (global::System.Threading.Interlocked.CompareExchange(ref _queryId, 0L, 0L)) && data.getQueryId() != 0)
                {
                    return;
                }
            }
            // A pending full sync turns an update-ended event into a full-query-ended one.
            if (((ActivityEventType.UPDATE_QUERY_ENDED == type) && switchToFullSync))
            {
                onEndQueryInternal(ActivityEventType.FULL_QUERY_ENDED, data);
            }
            else
            {
                onEndQueryInternal(type, data);
            }
            // The flag is cleared after each event that gets processed; the early returns above
            // leave it set.
            switchToFullSync = false;
        }

        protected internal override bool hasNextPage()
        {
            // Asks the manager, without any refresh, whether the current per-source descriptors
            // lead to another page.
            FeedGetParams prms = new FeedGetParams((RefreshType)new RefreshType.None());
            prms.props.setProperty("PROP_PAGE_DESCRIPTORS", _nextPageDescriptors);
            return _activityManager.hasNextPageInFeed(prms);
        }

        protected internal override bool showNextPage()
        {
            FeedGetParams prms = new FeedGetParams((RefreshType)new RefreshType.None());
            showNextPage(prms);
            // Always reports success once the next-page request has been issued.
            return true;
        }

        public virtual Map getNextPageDescriptors()
        {
            return _nextPageDescriptors;
        }

        public virtual List getSourceKeys()
        {
            return _sourceKeys;
        }

        protected internal virtual void finalizeRendering(bool allItemsEmpty, List newActivities, SourcesTimeStamps startQueryTimestamps)
        {
        }

        /// <summary>
        /// Each model item found for the previous profile is replaced, at the same index, by an
        /// item wrapping the activity moved to the current user. `modifyActivity` is then told of
        /// the old and new activity. Items no longer in the model are skipped.
        /// </summary>
        public virtual void onModifyUser(DefaultRepeaterModel model, UserProfile2 prev, UserProfile2 curr)
        {         
            List items = model.getItems();
            UserActivityRepeaterItem[] oldItems;
            int count = (oldItems = findItemsForProfile(prev)).Length;
            for (int n = 0; n < count; n++)
            {
                UserActivityRepeaterItem oldItem = oldItems[n];
                int index = items.indexOf(oldItem);
                if (index > -1)
                {
                    IUserActivity oldActivity = oldItem.getActivity();
                    IUserActivity newActivity = oldActivity.changeUser(new UserSelectionInfo(curr));
                    UserActivityRepeaterItem newItem = new UserActivityRepeaterItem(newActivity);
                    model.setItem(index, newItem);
                    modifyActivity(oldActivity, newActivity);
                }
            }
        }

        protected internal override void setStatusFont()
        {
            // The label's current foreground is saved as the default status colour.
            _statusDefaultColor = _statusLabel.getForeground();
        }

        /// <summary>
        /// Picks the empty-list message by priority. A configured but disconnected social server
        /// comes first, then a non-empty typed filter (no-match message), then the no-contents
        /// message. The label colour is set synchronously on the UI thread while the label is not
        /// disposed.
        /// </summary>
        protected internal override string getEmptyMessage()
        {
            if (UserProfileHelper.getSocialServerConfiguration() != null && !UserProfileHelper.isSocialServerConnected())
            {
                return com.daltedor.sharepoint.sidebar.SideBarMessages.SocialServerUnavailable;
            }
            if (!JTextUtil.IsNullOrEmpty(_typedFilter))
            {
                if ((com.daltedor.common.JUIUtil.notDisposed(_statusLabel)))
                {
                    JUIUtil.syncExec(new DefaultStatusColorRunnable(this));
                }
                return getNoMatchForFilterMessage();
            }
            else
            {
                if (_statusLabel != null && !_statusLabel.isDisposed())
                {
                    JUIUtil.syncExec(new EmptyMessageColorRunnable(this));
                }
                return getNoContentsMessage();
            }
        }

        #endregion

		/// <summary>
		/// The tooltip shown for unread updates is a fixed message.
		/// </summary>
		public override string getUpdatesTooltip()
		{
			return ActivitiesMessages.YouHaveUnreadUpdates;
		}
    }
}
