/*
 * Drives an abstract social activity feed view in a sidebar. It starts feed queries, tags each
 * query with an id, the selected feed and an "updated since" stamp, and handles each finished
 * query on the UI side before passing further work to a single executor. It also keeps per-type
 * activity filters that are loaded from and saved to view data as text, with a redraw after each
 * change. Per-source query timestamps are stored as text too. Subclasses supply the feed choices,
 * filter actions and history items, and can hook into query errors and repeater painting. When the
 * view is inactive, a refresh request is held until it is activated.
 */
using System;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.personal;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.sharepoint.social.profile.sidebar.activities.events;
using com.daltedor.sharepoint.social.profile.sidebar.activities.repeater;
using com.daltedor.utils;
using ikvm.runtime;
using java.lang;
using java.text;
using java.util;
using java.util.concurrent;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public abstract partial class GenericView
	{
		private static Logger Log;

		private const string UPDATE_TIMESTAMPS = "UpdateTimesatmps";

		private const string FILTERS = "Filters";

		private ActivityManager _activityManager;

		private IWrappedMap _activityStates;

		private IActivityListener _activityListener;

		internal Map _activityMap;

		protected internal SourcesTimeStamps _queryTimestamps;

		protected internal UserActivityRepeater _repeater;

		private RepeaterFilter _activitiesFilter;

		private RepeaterFilter _textFilter;

		private Map _mapActs;

		private Map _sourceData;

		protected internal Set _setFilteredActs;

		protected internal FeedGetParams _refreshOnActivatePrms;

		private bool _isBusy;

		private string _typedFilter;

		private Color _statusDefaultColor;

		/// <summary>
		/// Query-end work is submitted here after the UI-side handling in onEndQueryInternal, so it
		/// runs off the calling thread.
		/// </summary>
		private ExecutorService _synchronizer;

		private UserProfileSet _currentSet;

		private bool _filterInit;

		internal static Set _setAlreadyUpdatedView;

		protected internal IActivityUpdateListener _statusUpdateListener;

		private Map _nextPageDescriptors;

		private java.util.List _sourceKeys;

		private MicroBloggerManager _microBloggerManager;

		internal StringBuffer _logBuf;

		protected internal const string SELECTED_CHOICE = "SelectedChoice";

		protected internal FeedChoice _selectedChoice;

		private FeedChoice[] _feedChoices;

		/// <summary>
		/// The id of the last started query. startQuery increments it and copies it into the
		/// request's params.
		/// </summary>
		private long _queryId;

		protected internal bool switchToFullSync;

		protected internal abstract void createFilterActions();

		protected internal abstract FeedChoice[] getFeedChoices();

		protected internal abstract IViewHistoryItem createHistoryItem(FeedChoice fc);

		/// <summary>
		/// Pairs with addStatusUpdateListener. A null manager field means no listener is
		/// registered, so calling either method twice has no further effect.
		/// </summary>
		private void removeStatusUpdateListener()
		{
			if (_microBloggerManager != null)
			{
				_microBloggerManager.removeListener(_statusUpdateListener);
				_microBloggerManager = null;
			}
		}

		private void addStatusUpdateListener()
		{
			if (_microBloggerManager == null)
			{
				// There may be no social server cache or no blogger manager; the listener then
				// stays unregistered and the field stays null, so a later call can try again.
				UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
				if (socialServerCache != null)
				{
					_microBloggerManager = socialServerCache.getMicroBloggerManager();
					if (_microBloggerManager != null)
					{
						_microBloggerManager.addListener(_statusUpdateListener);
					}
				}
			}
		}

		/// <summary>
		/// With select true, the choice saved under "SelectedChoice" is restored if findFeedChoice
		/// matches it. Otherwise the choice kept from before is used, or failing that the
		/// subclass's initial index. Nothing is selected when the subclass offers no choices.
		/// </summary>
		private void initFeedChoices(bool select)
		{
			_feedChoices = getFeedChoices();
			if (JColl.hasElements(_feedChoices))
			{
				if (select)
				{
					_selectedChoice = findFeedChoice(getData("SelectedChoice", null));
				}
				if (_selectedChoice == null)
				{
					_selectedChoice = _feedChoices[getInitialSelectedChoice()];
				}
				setSelectedChoice(_selectedChoice);
			}
		}

		protected internal virtual string getViewUpdatedLocation()
		{
			if (this is IMicroBloggerInfo)
			{
				IMicroBloggerInfo microBloggerInfo = (IMicroBloggerInfo)this;
				return microBloggerInfo.getUpdatedLocation();
			}
			return getName();
		}

		/// <summary>
		/// Adds a state only for supported types that have none yet, so states loaded from saved
		/// filters are not overwritten.
		/// </summary>
		protected internal virtual void addActivityManagerFilters()
		{
			if (_activityManager == null)
			{
				return;
			}
			Iterator iterator = _activityManager.getSupportedActivityTypes().iterator();
			while (iterator.hasNext())
			{
				IActivityType activityType = (IActivityType)iterator.next();
				if (getActivityStateForType(activityType.getType()) == null)
				{
					_activityStates.GetJavaWrappedMap().put(activityType.getType(), new ActivityState(activityType.getType(), null));
				}
			}
		}

		/// <summary>
		/// Saved filters are read as "type:boolean" entries joined by ";". For example
		/// "post:true;like:false" gives two states. The map is cleared first, so types missing from
		/// the saved text come back only through addActivityManagerFilters.
		/// </summary>
		protected internal virtual void loadFilters()
		{
			string text = getData("Filters", null);
			_activityStates.GetJavaWrappedMap().clear();
			if (text != null)
			{
				string[] entries = java.lang.String.instancehelper_split(text, ";");
				foreach (string entry in entries)
				{
					string[] pair = java.lang.String.instancehelper_split(entry, ":");
					bool state = java.lang.Boolean.parseBoolean(pair[1]);
					_activityStates.GetJavaWrappedMap().put(pair[0], new ActivityState(pair[0], state, null));
				}
			}
			addActivityManagerFilters();
		}

		private ActivityState getActivityStateForType(string type)
		{
			return (ActivityState)_activityStates.GetJavaWrappedMap().get(type);
		}

		/// <summary>
		/// Turns one activity type on or off; a type without a state yet counts as on.
		/// </summary>
		private void toggleFilter(string type)
		{
			ActivityState activityState = getActivityStateForType(type);
			if (activityState == null)
			{
				activityState = new ActivityState(type, null);
				_activityStates.GetJavaWrappedMap().put(type, activityState);
			}
			activityState.setState(!activityState.getState());
			saveFilters();
		}

		/// <summary>
		/// Builds the text form of every state followed by ";". It is written to view data only in
		/// explorer mode, but the redraw runs either way, queued on the UI thread.
		/// </summary>
		private void saveFilters()
		{
			string text = "";
			Iterator iterator = _activityStates.GetJavaWrappedMap().values().iterator();
			while (iterator.hasNext())
			{
				ActivityState activityState = (ActivityState)iterator.next();
				text = new StringBuilder().append(text).append(activityState)
					.append(";")
					.ToString();
			}
			if (isExplorer())
			{
				saveData("Filters", text);
			}
			JUIUtil.asyncExec(new FilterRefreshRunnable(this));
		}

		/// <summary>
		/// A type with no state counts as filtered out.
		/// </summary>
		protected internal virtual bool getStateForType(string type)
		{
			ActivityState activityStateForType = getActivityStateForType(type);
			return activityStateForType != null && activityStateForType.getState();
		}

		protected internal virtual FeedGetParams initQueryParams()
		{
			return new FeedGetParams(new RefreshType.None());
		}

		/// <summary>
		/// Each call prepares the request and then schedules a background job. QueryStarted is
		/// fired before the job is scheduled.
		/// </summary>
		protected internal virtual void startQuery(FeedGetParams getPrms)
		{
			if (_selectedChoice != null)
			{
				getPrms.feedName = _selectedChoice.getFeedName();
			}
			// The id goes into the params, so a result can be told apart from results of other
			// queries.
			long queryId = System.Threading.Volatile.Read(ref _queryId) + 1;
			System.Threading.Volatile.Write(ref _queryId, queryId);
			getPrms.queryId = queryId;
			// A new-updates refresh that has no explicit start point asks only for items newer
			// than the newest item already in the repeater. If the repeater holds no items with an
			// "updated" property, no start point is set.
			if (getPrms.refreshType is RefreshType.NewUpdates && getPrms.props.getProperty("PROP_UPDATED_SINCE") == null)
			{
				DefaultRepeaterModel defaultRepeaterModel = (DefaultRepeaterModel)_repeater.getModel();
				if (defaultRepeaterModel != null)
				{
					string mostRecentItemTimestamp = getMostRecentItemTimestamp(defaultRepeaterModel.getItems());
					if (mostRecentItemTimestamp != null)
					{
						getPrms.props.setProperty("PROP_UPDATED_SINCE", mostRecentItemTimestamp);
					}
				}
			}
			setStatusMessageVisible(false);
			_isBusy = true;
			bool userRefresh = getPrms.props.isTrue("com.daltedor.sharepoint.social.UserRefresh");
			// Runs synchronously on the UI thread, so the server config is in place before the job
			// starts.
			editSocialServerConfig(userRefresh);
			fireEvent(new ViewEvent(ViewEventType.QueryStarted, this));
			new StartQueryJob(this, true, userRefresh, getPrms).schedule();
		}

		/// <summary>
		/// Stores one "sourceKey=yyyy-MM-ddTHH:mm:ss;" entry per source, for example
		/// "s1=2020-01-02T03:04:05;". This happens only in explorer mode.
		/// </summary>
		protected internal virtual void markUpdateState()
		{
			if (isExplorer())
			{
				DateFormat dateFormat = createDateFormatter();
				StringBuffer stringBuffer = new StringBuffer();
				Iterator iterator = _queryTimestamps.keySet().iterator();
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					stringBuffer.append(text).append('=').append(dateFormat.format(_queryTimestamps.get(text)))
						.append(";");
				}
				saveData("UpdateTimesatmps", stringBuffer.ToString());
			}
		}

		/// <summary>
		/// The first call loads saved filters and builds the filter actions. Later calls only add
		/// states for newly supported types.
		/// </summary>
		private void initFilters()
		{
			if (_filterInit)
			{
				addActivityManagerFilters();
				return;
			}
			loadFilters();
			createFilterActions();
			_filterInit = true;
		}

		/// <summary>
		/// The activity's local date is converted to UTC before it is compared with the UTC
		/// timestamp stored for its source.
		/// </summary>
		protected internal virtual bool isMoreRecent(IUserActivity activity, SourcesTimeStamps queryTimestamps)
		{
			Date date = queryTimestamps.get(activity.getSourceKey());
			Date date2 = DateTimeConverter.localToUTC(activity.getDate());
			return JTextUtil.isBigger(date2, date);
		}

		protected internal virtual DateFormat createDateFormatter()
		{
			return new SimpleDateFormat("yyyy-MM-dd\u0027T\u0027HH:mm:ss", Locale.ENGLISH);
		}

		protected internal virtual bool dontFilterText()
		{
			return getCurrentFilter() == null;
		}

		protected internal virtual string getDisplayName(IUserActivity activity)
		{
			return activity.getUserInfo().getDisplayName();
		}

		/// <summary>
		/// Text from parameter providers targeted at "Top" or "Bottom" comes first. It is followed
		/// by the activity's main template, formatted with only its displayable parameters. Each
		/// part is preceded by a space, so the result always starts with one.
		/// </summary>
		protected internal virtual string getContentText(IUserActivity activity)
		{
			string text = "";
			IActivityParam[] activityParams;
			int count = (activityParams = ((IFeedItemView)activity).getActivityParams()).Length;
			for (int i = 0; i < count; i++)
			{
				IActivityParam activityParam = activityParams[i];
				if (activityParam is IActivityParamsProvider)
				{
					string target = ((IActivityParamsProvider)activityParam).getTarget();
					if (target != "Top" && target != "Bottom")
					{
						continue;
					}
					IActivityParamsProvider paramsProvider = (IActivityParamsProvider)activityParam;
					text = new StringBuilder().append(text).append(" ")
						.append(PeopleUtils.formatParamText(paramsProvider.getTemplateText(), paramsProvider.getParams()))
						.ToString();
				}
			}
			ArrayList arrayList = new ArrayList();
			IActivityParam[] activityParams2;
			int num2 = (activityParams2 = ((IFeedItemView)activity).getActivityParams()).Length;
			for (int j = 0; j < num2; j++)
			{
				IActivityParam activityParam2 = activityParams2[j];
				if (activityParam2.isDisplayable())
				{
					arrayList.add(activityParam2);
				}
			}
			text = new StringBuilder().append(text).append(" ")
				.append(PeopleUtils.formatParamText(((IFeedItemView)activity).getTemplateText(), (IActivityParam[])arrayList.toArray(new IActivityParam[0])))
				.ToString();
			return text;
		}

		protected internal virtual Comparator createRepeaterComparator()
		{
			return new RepeaterComparator(this);
		}

		protected internal virtual void afterOnRepeaterItemPaint(UserActivityRepeaterItem item, Composite control)
		{
		}

		/// <summary>
		/// Returns true and hides the status message when the repeater has matching items;
		/// otherwise it shows the empty message.
		/// </summary>
		protected internal virtual bool checkRepeaterState()
		{
			if (_repeater.matchesExist())
			{
				setStatusMessageVisible(false);
				return true;
			}
			showEmptyMessage();
			return false;
		}

		/// <summary>
		/// An inactive view does not query. It keeps the params so the refresh can run on
		/// activation, and a later call replaces params kept earlier.
		/// </summary>
		public virtual void refresh(FeedGetParams getPrms)
		{
			if (isActive())
			{
				if (!isDisposed() && !_repeater.isTableDisposed())
				{
					_repeater.getControl().redraw();
					startQuery(getPrms);
				}
			}
			else
			{
				setRefreshOnActivatePrms(getPrms);
			}
		}

		protected internal virtual void setRefreshOnActivatePrms(FeedGetParams refreshOnActivatePrms)
		{
			_refreshOnActivatePrms = refreshOnActivatePrms;
		}

		/// <summary>
		/// Returns the "updatedStamp" string of the item whose "updated" property is the newest.
		/// For example, with items updated at 10:00 and 11:00, it returns the 11:00 item's stamp.
		/// Iteration stops at the first element that is neither an activity nor a repeater item.
		/// The result is null if no earlier item has an "updated" property.
		/// </summary>
		protected internal static string getMostRecentItemTimestamp(java.util.List list)
		{
			string result = null;
			object newestDate = null;
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				IUserActivity userActivity;
				if (current is IUserActivity)
				{
					userActivity = (IUserActivity)current;
				}
				else
				{
					if (!(current is UserActivityRepeaterItem))
					{
						break;
					}
					userActivity = ((UserActivityRepeaterItem)current).getActivity();
				}
				object property = userActivity.getProperty("updated");
				if (property != null && (newestDate == null || Utils.compareDates(property, newestDate) > 0))
				{
					newestDate = property;
					result = userActivity.getString("updatedStamp");
				}
			}
			return result;
		}

		protected internal virtual void editSocialServerConfig(bool userRefresh)
		{
			JUIUtil.syncExec(new SocialServerConfigRunnable(this, userRefresh));
		}

		/// <summary>
		/// The order matters. Disposed views and results from other view instances are dropped
		/// first. A covered pending refresh is then cleared, so activation does not query again.
		/// Filters are set up from the now-filled manager before QueryEnded and the error hooks
		/// run. Only then is further processing handed to the executor.
		/// </summary>
		private void onEndQueryInternal(ActivityEventType type, ActivityEventData data)
		{
			if (isDisposed())
			{
				return;
			}
			if (data.getFeedGetParams() != null && ignoreQueryResult(data.getFeedGetParams()))
			{
				return;
			}
			if (_refreshOnActivatePrms != null && doesQueryResultCoverPendigQuery(_refreshOnActivatePrms, data.getFeedGetParams()))
			{
				_refreshOnActivatePrms = null;
			}
			initFilters();
			_isBusy = false;
			fireEvent(new ViewEvent(ViewEventType.QueryEnded, this));
			if (type == ActivityEventType.onEndQueryWithErrors)
			{
				errorOnEndQuery();
			}
			else
			{
				noErrorOnEndQuery();
			}
			if (!isDisposed())
			{
				_synchronizer.submit(new EndQueryRunnable(this, type, data));
			}
		}

		/// <summary>
		/// Results without a view instance key are always accepted. Tagged results are kept only if
		/// the key matches this view's.
		/// </summary>
		protected internal virtual bool ignoreQueryResult(FeedGetParams resultGetParam)
		{
			object property = resultGetParam.props.getProperty("VIEW_INSTANCE_KEY");
			if (property == null || property.Equals(_viewInstanceKey))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A missing params object counts as None. Only a pending Full refresh needs a Full result;
		/// any result covers every other pending type. For example, a pending Full with a
		/// NewUpdates result is not covered, while a pending NewUpdates is covered by None.
		/// </summary>
		protected internal virtual bool doesQueryResultCoverPendigQuery(FeedGetParams pendingGetParam, FeedGetParams resultGetParam)
		{
			RefreshType refreshType = ((resultGetParam == null) ? new RefreshType.None() : resultGetParam.refreshType);
			RefreshType refreshType2 = ((pendingGetParam == null) ? new RefreshType.None() : pendingGetParam.refreshType);
			if (refreshType2.Equals(new RefreshType.Full()) && !refreshType2.Equals(refreshType))
			{
				return false;
			}
			return true;
		}

		protected internal virtual void errorOnEndQuery()
		{
		}

		protected internal virtual void noErrorOnEndQuery()
		{
		}

		/// <summary>
		/// The stored page descriptors and this view's instance key are attached, so the result
		/// continues the current paging and is not ignored by another instance.
		/// </summary>
		protected internal virtual void showNextPage(FeedGetParams getPrms)
		{
			getPrms.props.setProperty("PROP_PAGE_DESCRIPTORS", _nextPageDescriptors).setProperty("VIEW_INSTANCE_KEY", _viewInstanceKey);
			startQuery(getPrms);
		}

		/// <summary>A full query when the user asked for it, else a plain one.</summary>
		public override void refresh(bool userRefresh)
		{
			// A user refresh always runs as Full and is flagged in the props, which startQuery
			// reads and passes on to the server config step.
			FeedGetParams getPrms = userRefresh ? new FeedGetParams(new RefreshType.Full()) : initQueryParams();
			if (userRefresh)
			{
				getPrms.props.setProperty("com.daltedor.sharepoint.social.UserRefresh", "true");
			}
			refresh(getPrms);
		}

		protected internal override void setRepeaterRedraw(bool b)
		{
			_repeater.setRedraw(b);
		}

		/// <summary>Whether the view disposes its activity manager with itself; a shared manager is not.</summary>
		protected internal virtual bool isActivityManagerOwner()
		{
			return false;
		}

		/// <summary>Activities that passed the activity-type filter in the last filter pass.</summary>
		internal Map displayedItems = new HashMap();

		/// <summary>Java assertions are off, so the assertion in getAncestor never fires.</summary>
		internal static readonly bool assertionsDisabled = true;

		/// <summary>Set false by the filter refresh that follows a filter change.</summary>
		private bool _filtersChanged;

		/// <summary>The manager the view's queries are fetched from.</summary>
		internal ActivityManager adapter
		{
			get { return _activityManager; }
		}

		/// <summary>
		/// Static accessors that let helper classes in this namespace read and set private fields.
		/// </summary>
		internal static void accessSetFiltersChanged(GenericView gv, bool value)
		{
			gv._filtersChanged = value;
		}

		internal static string accessTypedFilter(GenericView gv)
		{
			return gv._typedFilter;
		}
	}
}
