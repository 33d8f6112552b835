/*
 * Shows a people view with two tabs: the user's colleagues, which can be filtered by group, and
 * suggested colleagues. It builds query operators for each tab and sends each query result to the
 * tab whose latest query number matches. Each tab keeps its own repeater model, and the selected
 * tab's model is swapped into the shared repeater. The selected tab decides which queries,
 * comparator, empty message and toolbar actions the base view uses. A background timer re-runs the
 * suggested query, rates the results, and saves the high-rated account names and their differences
 * to raise a has-updates flag. Listeners for colleague, mail, bizcard and settings changes lead
 * back into refreshes, and disposeInternal unhooks them and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	using BizcardEvent = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEvent;
	using BizcardEventType = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType;
	using IBizcardListener = com.daltedor.sharepoint.sidebar.events.bizcard.IBizcardListener;
	using ColleagueEvent = com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEvent;
	using ColleagueEventType = com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType;
	using IColleagueListener = com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.IColleagueListener;
	using Event = com.daltedor.sharepoint.sidebar.events.Event;
	using SuggestedBizCard = com.daltedor.sharepoint.social.profile.sidebar.bizcard.SuggestedBizCard;
	using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
	using ExtensionsHelper = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using IConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider;
	using SocialProvider = com.daltedor.sharepoint.sidebar.extensions.SocialProvider;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using Favorite = com.daltedor.sharepoint.sidebar.favorites.Favorite;
	using IMessageListener = com.daltedor.sharepoint.sidebar.providers.mail.IMessageListener;
	using MailListener = com.daltedor.sharepoint.sidebar.providers.mail.MailListener;
	using MessageEvent = com.daltedor.sharepoint.sidebar.providers.mail.MessageEvent;
	using DefaultRepeaterModel = com.daltedor.sharepoint.sidebar.controls.repeater.DefaultRepeaterModel;
	using RepeaterFilter = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterFilter;
	using RepeaterFilterAdapter = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterFilterAdapter;
	using RepeaterItem = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem;
	using RepeaterModel = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterModel;
	using IServiceRegistry = com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry;
	using IServiceRegistryListener = com.daltedor.sharepoint.sidebar.adapters.IServiceRegistryListener;
	using DropMenuExtProviderAction = com.daltedor.sharepoint.sidebar.actions.DropMenuExtProviderAction;
	using DropMenuSingleButtonActionBase = com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase;
	using RatingsComparer = com.daltedor.sharepoint.sidebar.peopletab.comparators.RatingsComparer;
	using QueryException = com.daltedor.sharepoint.sidebar.social.QueryException;
	using QueryOperator = com.daltedor.sharepoint.sidebar.social.QueryOperator;
	using ColleaguesManager = com.daltedor.sharepoint.sidebar.social.cache.ColleaguesManager;
	using UserProfilesCache = com.daltedor.sharepoint.sidebar.social.cache.UserProfilesCache;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using AndQueryOperator = com.daltedor.sharepoint.sidebar.social.AndQueryOperator;
	using NotQueryOperator = com.daltedor.sharepoint.sidebar.social.NotQueryOperator;
	using OrQueryOperator = com.daltedor.sharepoint.sidebar.social.OrQueryOperator;
	using SocialSiteUserQueryProvider = com.daltedor.sharepoint.sidebar.social.SocialSiteUserQueryProvider;
	using UserProfileSet = com.daltedor.sharepoint.sidebar.social.UserProfileSet;
	using EventsAdapter = com.daltedor.sharepoint.sidebar.social.EventsAdapter;
	using UserProfileType = com.daltedor.sharepoint.sidebar.search.UserProfileType;
	using IViewHistoryItem = com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem;
	using ViewEvent = com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEvent;
	using ViewEventType = com.daltedor.sharepoint.sidebar.externaltabs.views.ViewEventType;
	using UserProfileRepeater = com.daltedor.sharepoint.sidebar.peopletab.controls.repeater.UserProfileRepeater;
	using UserProfileRepeaterItem = com.daltedor.sharepoint.sidebar.peopletab.controls.repeater.UserProfileRepeaterItem;
	using TabControl = com.daltedor.sharepoint.sidebar.tabs.TabControl;
	using ITab = com.daltedor.sharepoint.sidebar.tabs.ITab;
	using FabricImages = com.daltedor.common.FabricImages;
	using LocalizableTimerTask = com.daltedor.common.LocalizableTimerTask;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using DisposableBase = com.daltedor.common.DisposableBase;
	using TightContainer = com.daltedor.common.controls.TightContainer;
	using JColl = com.daltedor.common.collections.JColl;
	using JPred = com.daltedor.common.collections.JPred;
	using SelectListItem = com.daltedor.common.ui.widgets.SelectListItem;
	using UserProperties = com.daltedor.contentlibrary.UserProperties;
	using UserProperty = com.daltedor.contentlibrary.UserProperty;
	using UserProfile2 = com.daltedor.contentlibrary.UserProfile2;
	using PredefinedUserProperties = com.daltedor.contentlibrary.PredefinedUserProperties;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;
	using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using ISettingsEnum = com.daltedor.settings.ISettingsEnum;
	using SettingChangeListener = com.daltedor.settings.SettingChangeListener;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Display = org.eclipse.swt.widgets.Display;
	using DisposeListener = org.eclipse.swt.events.DisposeListener;
	using DisposeEvent = org.eclipse.swt.events.DisposeEvent;
	using GridData = org.eclipse.swt.layout.GridData;
	using SWT = org.eclipse.swt.SWT;
	using IContributionItem = org.eclipse.jface.action.IContributionItem;
	using IAction = org.eclipse.jface.action.IAction;
	using Logger = java.util.logging.Logger;
	using Level = java.util.logging.Level;

	/// <summary>
	/// Implements IServiceRegistryListener so that, when the colleague event dispatcher cannot be
	/// found at construction, serviceAdded can retry the registration once services are added.
	/// </summary>
	public class Colleagues : BizcardView, IServiceRegistryListener
	{
		/// <summary>
		/// Group value that means "no filter": GroupsFilter passes every item while it is selected,
		/// and createGroupListItem gives it a localized title without the network prefix.
		/// </summary>
		public const string AllGroupMarker = "__all__";
		private static readonly Logger Log = Logger.getLogger(typeof(Colleagues).FullName);
		/// <summary>
		/// Keys under which getStringList and saveStringList keep semicolon-joined lists through
		/// getData and saveData.
		/// </summary>
		private const string HighRatings = "HighRatings";
		private const string Differences = "Differences";
		/// <summary>
		/// Suffix added to a tab name to form the saved key for that tab's has-updates flag; a tab
		/// named "X" is stored under "Xhas_updates".
		/// </summary>
		private const string HAS_UPDATES = "has_updates";
		private readonly SocialSiteUserQueryProvider _socialProvider;
		private readonly MailListener _mailListener;
		private readonly IMessageListener _messgeListener;
		private readonly IBizcardListener _bizcardListener;
		/// <summary>
		/// Dispatcher of colleague bizcard events; it stays null until registerColleaguesListener
		/// finds it in the service registry.
		/// </summary>
		private ColleaguesEventDispatcher _events;
		private readonly ComputeStarValue _computeStarValue;
		private readonly RatingsComparer _ratingsComparer;
		/// <summary>
		/// The timer and its task are replaced together by pollColleagues and cleared together by
		/// cancelTimer.
		/// </summary>
		private java.util.Timer _timer;
		private RefreshTabTimerTask _refreshTabTimerTask;
		private readonly CollgeaueListener _collgeaueListener;
		private TightContainer _tabContainer;
		private TabControl _tabControl;
		/// <summary>
		/// Tab that currently drives the shared repeater; most overrides compare it by reference
		/// with _colleagues or _suggestedColleagues to pick their behaviour.
		/// </summary>
		private ColleaguesTab _selectedTab;
		private ColleaguesTab _suggestedColleagues;
		private ColleaguesTab _colleagues;
		private RepeaterFilter _groupsFilter;
		/// <summary>
		/// Current group filter for the colleagues tab; getGroups re-resolves it against each
		/// freshly built group list and falls back to the first entry.
		/// </summary>
		private GroupListItem _selectedGroup;
		/// <summary>
		/// Account names of suggestions rated 5 or more in the last result, plus the names that
		/// became high-rated since the previous result; both lists are saved, and a non-empty
		/// difference list marks the suggested tab as updated.
		/// </summary>
		private java.util.List _highRatings;
		private java.util.List _differences;
		/// <summary>
		/// Set when an error message is shown or a poll query fails, and while it is true
		/// ColleaguesTab.hasUpdates reports false; _lastError is shown again when a tab with no
		/// model is selected.
		/// </summary>
		private bool _error;
		private System.Exception _lastError;
		/// <summary>
		/// Whether profile status is resolved for the colleagues tab; attach and the colleague
		/// listener write it under the instance lock, and the synchronized showStatus reads it
		/// under the same lock.
		/// </summary>
		private bool _alwaysShowStatus;
		private bool _showAllGroups;
		private ColleaguesManager _colleaugesManager;
		/// <summary>
		/// Switches labels, the image prefix and the group choices to the "following" wording when
		/// the social site supports following people.
		/// </summary>
		private bool _useFollowNotation;
		protected internal const string Id = "Colleagues";
		private SettingChangeListener _activitiesIntervalUpdatedListener;
		/// <param name="toolbar">The tool bar that shows the drop menu(s)</param>
		/// <param name="parent">Parent composite</param>
		public Colleagues(PeopleToolBar toolbar, Composite parent) : base(toolbar, parent)
		{
			// Groups are built first so that groups[0] supplies the default for the saved
			// "current_group" lookup; getGroups also sets _selectedGroup as a side effect.
			var groups = getGroups();
			_useFollowNotation = SiteHelper.isSocialSiteSupportFollowingPeople();
			_alwaysShowStatus = false;
			_highRatings = getHighRatings();
			_differences = getDifferences();
			_collgeaueListener = new CollgeaueListener(this);
			_computeStarValue = new ComputeStarValue();
			_ratingsComparer = new RatingsComparer(_computeStarValue);
			// The mail listener is optional; when it exists, the message listener is removed again
			// through ParentDisposeListener once the parent composite is disposed.
			_mailListener = (MailListener)IServiceRegistry.instance.getGlobalService(typeof(com.daltedor.obvaro.bridge.IMailListener));
			_messgeListener = new ColleaguesMessageListener(this);
			if (_mailListener != null)
			{
				_mailListener.addListener(_messgeListener);
				parent.addDisposeListener(new ParentDisposeListener(this));
			}
			_socialProvider = SocialSiteUserQueryProvider.getInstance();
			_bizcardListener = new SuggestionBizcardListener(this);
			// If the dispatcher service is not available yet, the view listens to the registry and
			// serviceAdded retries the registration.
			if (!registerColleaguesListener())
			{
				IServiceRegistry.instance.addListener(this);
			}
			// Restores the saved group; the following getGroups call matches it against the
			// current group list and replaces it with the first group if it is no longer offered.
			_selectedGroup = createGroupListItem(getData("current_group", groups[0].getValue()));
			groups = getGroups();
			setSocialNetworkTitle();
			_activitiesIntervalUpdatedListener = new ActivitiesIntervalListener(this);
			// Restarts polling when the activities interval setting changes; disposeInternal
			// removes this handler.
			SocialConfiguration.addHandler(_activitiesIntervalUpdatedListener);
		}
		public override void refresh(bool userRefresh)
		{
			// A user refresh while the view is active clears the selected tab's update flag, and
			// that also empties the saved differences.
			if (userRefresh && isActive())
			{
				_selectedTab.setHasUpdates(false);
			}
			// ColleaguesTab.refresh starts a query only for the selected tab, so here the tab that
			// is not selected only gets its refresh-on-select flags set; the selected tab is left
			// to base.refresh.
			if (_selectedTab == _colleagues)
			{
				_suggestedColleagues.refresh(userRefresh);
			}
			else
			{
				_colleagues.refresh(userRefresh);
			}
			base.refresh(userRefresh);
		}
		protected internal override string getImagePrefix()
		{
			// In follow mode the image prefix is "FOLLOWING" in place of the base prefix.
			return !_useFollowNotation ? base.getImagePrefix() : "FOLLOWING";
		}
		/// <seealso cref= View#getName() </seealso>
		/// <returns>The view type name</returns>
		public override string getName()
		{
			string str = SocialProvider.ColleaguesViewName.getString();
			// A configured view name takes precedence; without one, the localized name depends on
			// follow notation.
			return str == null ? !_useFollowNotation ? PeopleTabMessages.Colleagues : PeopleTabMessages.Following : str;
		}
		/// <seealso cref= com.daltedor.sharepoint.sidebar.tabs.ITab#getId() </seealso>
		/// <returns>The view type id</returns>
		public override string getId()
		{
			return Id;
		}
		/// <param name="changed"> True if the new social URL differs from the old one </param>
		/// <seealso cref= BaseView#onSocialServerResolved(boolean) </seealso>
		public override void onSocialServerResolved(bool changed)
		{
			// Re-attaches the colleague listener to the current social server cache and works out
			// the tab names again, because follow support is read from the site again.
			attach();
			setSocialNetworkTitle();
			base.onSocialServerResolved(changed);
		}
		public override void onActivate()
		{
			// Pending suggestion updates make the suggested tab the one selected on activation.
			if (hasUpdates())
			{
				selectTab(_suggestedColleagues);
			}
			// If no tab has been chosen yet, the tab control supplies its startup tab; of the two
			// tabs, only ColleaguesListTab returns true from selectOnStartup.
			_tabControl.selectTab(_selectedTab == null ? (ColleaguesTab)_tabControl.selectOnStartup() : _selectedTab, false);
			base.onActivate();
		}
		public override void onDeactivate(bool fromTab)
		{
			// Falls back to the colleagues tab when no tab has been selected yet, so deactivation
			// clears an update flag even before the first selection.
			var currentTab = _selectedTab != null ? _selectedTab : _colleagues;
			currentTab.setHasUpdates(false);
			base.onDeactivate(fromTab);
		}
		protected internal override void disposeInternal()
		{
			// Unhooks the dispatcher, registry, colleagues-manager and settings listeners and
			// stops the poll timer before disposing the tab control and the base view.
			if (_events != null)
			{
				_events.removeListener(_bizcardListener);
			}
			IServiceRegistry.instance.removeListener(this);
			removeColleaugesListener();
			cancelTimer();
			SocialConfiguration.removeHandler(_activitiesIntervalUpdatedListener);
			_activitiesIntervalUpdatedListener = null;
			_tabControl.dispose();
			base.disposeInternal();
		}
		protected internal override IContributionItem[] getActions()
		{
			// The suggested tab shows no toolbar actions.
			if (_selectedTab == _suggestedColleagues)
			{
				return NoActions;
			}
			// No group filter is offered in follow mode or when branding turns the groups filter
			// off.
			if (_useFollowNotation || BrandingProvider.SupportsColleaguesGroupsFilter.isFalse())
			{
				return base.getActions();
			}
			var actions = base.getActions();
			// With 2 base actions the result has 4 slots: the two actions, a separator at index 2
			// and the filter at index 3. With no base actions it holds only the filter.
			var hadActions = actions.Length > 0 ? 1 : 0;
			var arrayres = new IContributionItem[actions.Length + (hadActions == 0 ? 1 : 2)];
			System.Array.Copy(actions, 0, arrayres, 0, actions.Length);
			if (hadActions != 0)
			{
				arrayres[actions.Length] = new org.eclipse.jface.action.Separator();
			}
            arrayres[arrayres.Length - 1] = createGroupsFilterAction();
			return arrayres;
		}
		public override IViewHistoryItem[] createSubHistoryItems()
		{
			// One history item per group, plus a last item for the suggested tab whose label gets
			// "*" when that tab has updates.
			var groupItems = getGroups();
			var items = new IViewHistoryItem[groupItems.Length + 1];
			for (var i = 0; i < groupItems.Length; i++)
			{
				items[i] = createHistoryItem(groupItems[i]);
			}
			items[groupItems.Length] = createSuggestecColleaguesHistoryItem(true);
			return items;
		}
		protected internal override UserProfileRepeater createUserProfileRepeater(Composite
		 parent)
		{
			// The tabs are created before the repeater so that the repeater is parented in
			// _tabContainer, below the tab strip.
			createTabs(parent);
			_groupsFilter = new GroupsFilter(this);
			UserProfileRepeater repeater = base.createUserProfileRepeater(_tabContainer);
			repeater.maintainSelectionOnRefresh(true);
			// Group changes are applied through this filter on the existing items and do not start
			// a new query.
			repeater.addFilter(_groupsFilter);
			return repeater;
		}
		protected internal override string getEmptyMessage()
		{
			return _selectedTab != _suggestedColleagues ? getColleaguesEmptyMessage() : getSuggestedEmptyMessage();
		}
		protected internal override QueryOperator[] getQueries(int queryID, DefaultRepeaterModel model, bool userRefresh)
		{
			// With no selected tab there is nothing to query, so an empty operator array is
			// returned.
			if (_selectedTab == null)
			{
				return new QueryOperator[0];
			}
			// Normal queries pass an interval of -1; only the timer task passes a computed
			// interval.
			return getQueries(_selectedTab, userRefresh, -1);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal override bool showStatus()
		{
			// Synchronized, so it reads _alwaysShowStatus under the same instance lock that attach
			// and the colleague listener use to write it.
			return showStatus(_selectedTab);
		}
		protected internal override UserProfileType getUserProfileType(int queryNum)
		{
			// The query number identifies the tab, so profiles are typed as suggested only for the
			// suggested tab's latest query.
			var tab = getTabForQuery(queryNum);
			return tab != _suggestedColleagues ? UserProfileType.Colleague : UserProfileType.SuggestedColleague;
		}
		protected internal override void startQuery()
		{
			bool resetTab;
			// Reads and clears the tab's pending refresh flags under the tab's own lock, the same
			// lock ColleaguesTab.refresh holds when it sets them.
			lock (_selectedTab)
			{
				resetTab = _selectedTab._userRefreshOnSelect;
				_selectedTab._refreshOnSelect = false;
				_selectedTab._userRefreshOnSelect = false;
			}
			// A pending user-initiated refresh is passed on through setUserRefreshOnActivate
			// before the base starts the query.
			if (resetTab)
			{
				setUserRefreshOnActivate();
			}
			base.startQuery();
		}
		protected internal override void onBeforeStartQuery(int queryNum)
		{
			// Records the query number on the selected tab; results, cancellation and profile
			// typing are later matched against it through isForQuery.
			if (_selectedTab != null)
			{
				_selectedTab.setCurrentQuery(queryNum);
			}
		}
		/// <param name="historyItem"> </param>
		protected internal override void restoreHistoryItem(PeopleHistoryItem historyItem)
		{
			// The history context holds a tab name; a null context leaves everything unchanged.
			string tabName = (string)historyItem.getHistoryContext();
			if (tabName == null)
			{
				return;
			}
			try
			{
				// Redraw stays off while the group and tab change, so the steps in between are not
				// painted; the finally block turns it back on even if a step throws.
				setRepeaterRedraw(false);
				// Any name other than the suggested tab's current name maps to the colleagues tab.
				var tab = !tabName.Equals(_suggestedColleagues.getTabName()) ? _colleagues : _suggestedColleagues;
				if (historyItem is ColleaguesHistoryItem)
				{
					// Group history items also restore and save the group, then refresh the
					// filtered repeater before the tab is selected.
					_selectedGroup = ((ColleaguesHistoryItem)historyItem).getGroup();
					saveData("current_group", _selectedGroup.getValue());
					setStatusMessageVisible(false);
					_repeater.refresh();
					checkRepeaterState();
				}
				selectTab(tab);
				base.restoreHistoryItem(historyItem);
				_tabControl.selectTab(tab);
			}
			finally
			{
				setRepeaterRedraw(true);
			}
		}
		protected internal override void onQueryResult(DefaultRepeaterModel model, int queryID)
		{
			// Results for a query number that is no longer current on either tab are dropped, and
			// their model is disposed.
			var tab = getTabForQuery(queryID);

			if (tab == null)
			{
				model.dispose();
				return;
			}

			// The tab keeps the model even when it is not selected, so the model can be shown on
			// its next selection without a new query.
			tab.setModel(model);
			if (tab == _selectedTab)
			{
				base.onQueryResult(model, queryID);
			}
			else if (tab == _suggestedColleagues)
			{
				// A background result for the suggested tab clears the error flag and updates the
				// saved high ratings and differences without touching the repeater.
				_error = false;
				var highRatings = getHighRatings(_suggestedColleagues.getModel());
				saveHighRatings(highRatings);
			}
		}
		protected internal override UserProfileRepeaterItem getSelectedItem()
		{
			return _selectedTab != null ? _selectedTab.getSelectedItem() : null;
		}
		protected internal override bool isQueryCanceled(int queryID)
		{
            // A query counts as canceled once neither tab's latest query number equals it; for
            // example, query 5 arriving after query 6 was recorded on the same tab is canceled.
            if (!_suggestedColleagues.isForQuery(queryID) && !_colleagues.isForQuery(queryID)) return true;
            return false;
		}
		protected internal override void handleBizcardEvent(BizcardEvent be, UserProfileRepeaterItem item, UserProfileRepeater repeater)
		{
			// Ignoring a suggestion hides the recommendation by e-mail address and forwards the
			// event to the dispatcher, where this view's SuggestionBizcardListener is registered;
			// other event types go to the base.
			if (be.getType() == BizcardEventType.ColleagueIgnored)
			{
				var eventData = (UserSelectionInfo)be.getData();
				var profile = eventData.getProfile2();
				_queryProvider.hideRecommendation(profile.getEMail());
				if (_events != null)
				{
					_events.onBizcardEvent(be);
				}
			}
			else
			{
				base.handleBizcardEvent(be, item, repeater);
			}
		}
		protected internal override java.util.Comparator getComparator()
		{
			// Suggestions are sorted by the ratings comparator; the colleagues tab keeps the base
			// ordering.
			return _selectedTab != _suggestedColleagues ? base.getComparator() : (java.util.Comparator)_ratingsComparer;
		}
		protected internal override void beforeRepeaterItemCreated(UserProfileRepeaterItem item)
		{
			if (_selectedTab == _suggestedColleagues)
			{
				// Ratings are computed before the item's control exists, so the comparator and
				// afterRepeaterItemCreated can use them.
				item.calculateRating(_computeStarValue.getRecentStarValue(), _computeStarValue.getDocumentsStarValue());
			}
		}
		/// <param name="ctrl"> </param>
		/// <param name="item">
		///  </param>
		protected internal override void afterRepeaterItemCreated(Control ctrl, UserProfileRepeaterItem item)
		{
			// Only suggested bizcards display a star rating.
			if (_selectedTab == _suggestedColleagues && ctrl is SuggestedBizCard)
			{
				var bc = (SuggestedBizCard)ctrl;
				bc.setRating(item.getRating());
			}
		}
		public override void registerAdapterFactories(object key)
		{
			base.registerAdapterFactories(key);
			// Restoring the update flag and starting the poll timer happen only for the explorer
			// instance; the flag is read from the tab name plus HAS_UPDATES.
			if (!isExplorer())
			{
				return;
			}
			bool hasUpdates = getData(_suggestedColleagues.getTabName() + Colleagues.HAS_UPDATES, "false").Equals("true");
			_suggestedColleagues.setHasUpdates(hasUpdates);
			pollColleagues();
		}
		/// <param name="errors"> </param>
		/// <param name="cause"> </param>
		protected internal override void showErrorMessage(java.util.List errors, System.Exception cause)
		{
            // Marks the error state so that hasUpdates reports false, keeps the cause for display
            // when a tab is selected later, and notifies the view's listeners.
            base.showErrorMessage(errors, cause);
			_error = true;
			_lastError = cause;
			fireHasUpdatesChangedEvent();
		}
		/// <summary>
		/// Compares the arrays as sets of user ids. Each id in arr2 must still be in the map and is
		/// removed, and the result is true only if nothing remains. {a,b} against {b,a} gives true;
		/// {a,b} against {a} leaves b and gives false; {a} against {a,a} fails on the second a;
		/// duplicates in arr1 collapse, so {a,a} against {a} gives true.
		/// </summary>
		private static bool sameProfiles(UserProperties[] arr1, UserProperties[] arr2)
		{
			var hashMap = new Dictionary<string, UserProperties>();
            foreach (var profile in arr1)
			{
				string userId = PredefinedUserProperties.getUserId(profile);
				hashMap[userId] = profile;
            }
            foreach (var profile2 in arr2)
			{
				string userId = PredefinedUserProperties.getUserId(profile2);
				if (!hashMap.ContainsKey(userId))
				{
					return false;
				}
				hashMap.Remove(userId);
			}
			return hashMap.Count == 0;
		}
		/// <param name="model"> </param>
		protected internal override void setRepeaterModel(DefaultRepeaterModel model)
		{
			base.setRepeaterModel(model);
			// After each model change the status or empty message is brought in line with whether
			// matches exist.
			checkRepeaterState();
		}
		/// <param name="key">     The key of a service that was added </param>
		/// <param name="service"> The service that was added </param>
		public virtual void serviceAdded(object key, object service)
		{
			// Once the registration succeeds, the view stops listening to the registry.
			if (registerColleaguesListener())
			{
				IServiceRegistry.instance.removeListener(this);
			}
		}
		/// <returns> The text to show on the toolbar for this view. </returns>
		public override string getImageText()
		{
			string socialText = SocialProvider.ColleaguesViewImageText.getString();
			// Like getName, but it asks the site for follow support directly instead of using the
			// cached _useFollowNotation.
			return socialText == null ? !SiteHelper.isSocialSiteSupportFollowingPeople() ? PeopleTabMessages.Colleagues_ImageText : PeopleTabMessages.Following : socialText;
		}
		/// <param name="forCrumb"> true - create the crumb context for the returned history item </param>
		/// <returns> The history item. </returns>
		public override IViewHistoryItem createHistoryItem(bool forCrumb)
		{
			// The history item follows the selected tab: the suggested tab or the current group.
			if (_selectedTab == _suggestedColleagues)
			{
				return createSuggestecColleaguesHistoryItem(forCrumb);
			}
			return createHistoryItem(_selectedGroup);
		}
		private java.util.List getHighRatings()
		{
			return getStringList(HighRatings);
		}
		private java.util.List getDifferences()
		{
			return getStringList(Differences);
		}
		/// <param name="rm">  </param>
		/// <returns>a list that contains the profile2 for which the star rating is at least 5</returns>
		private java.util.List getHighRatings(RepeaterModel rm)
		{
			// Recomputes each item's rating from the current star values and collects the account
			// names rated 5 or more; a null model gives an empty list.
			var highRatings = new java.util.ArrayList();
			if (rm != null)
			{
				java.util.Iterator iterator = rm.getItems().iterator();
				while (iterator.hasNext())
				{
					var item = (UserProfileRepeaterItem)iterator.next();
					item.calculateRating(_computeStarValue.getRecentStarValue(), _computeStarValue.getDocumentsStarValue());
					if (item.getRating() < 5)
					{
						continue;
					}
				    var profile = item.getProfile2();
					highRatings.add(profile.getAccountName());
				}
			}
			return highRatings;
		}
		private void saveHighRatings(java.util.List newHighRatings)
		{
			// Differences must be computed before _highRatings is replaced, because
			// updateDifferences compares the new list against the old one.
			updateDifferences(newHighRatings);
			_highRatings = newHighRatings;
			saveStringList(HighRatings, newHighRatings);
		}
		public override bool hasUpdates()
		{
			// The view-level update state is the suggested tab's.
			return _suggestedColleagues.hasUpdates();
		}
		/// <returns>true if success</returns>
		private bool registerColleaguesListener()
		{
			// Removing before adding keeps repeated calls from the constructor and serviceAdded
			// from registering the listener twice.
			_events = ((ColleaguesEventDispatcher)IServiceRegistry.instance.getGlobalService(typeof(ColleaguesEventDispatcher), true));
			if (_events != null)
			{
				_events.removeListener(_bizcardListener);
				_events.addListener(_bizcardListener);
				return true;
			}
			return false;
		}
		private GroupListItem createGroupListItem(string group)
		{
			// Style 1 marks titles shown as they are; the others are joined with the network title
			// by Favorite.colonJoinCrumbs. The all marker and "accepted" get style 1, "pending"
			// and "unconfirmed" get localized titles but keep the prefix, and any other group uses
			// its raw name for both purposes.
			var style = 0;
			string title = group;
			if (AllGroupMarker.Equals(group))
			{
				style = 1;
				title = !_useFollowNotation ? PeopleTabMessages.Colleagues_AllColleagues : PeopleTabMessages.IamFollowing;
			}
			else if ("accepted".Equals(group))
			{
				style = 1;
				title = PeopleTabMessages.Colleagues_GroupAccepted;
			}
			else if ("pending".Equals(group))
			{
				title = PeopleTabMessages.Colleagues_GroupPending;
			}
			else if ("unconfirmed".Equals(group))
			{
				title = PeopleTabMessages.Colleagues_GroupUnconfirmed;
			}

			string fullName = style == 0 ? Favorite.colonJoinCrumbs(SocialProvider.MyNetworkTitle.getString(), title) : title;

			return new GroupListItem(title, fullName, group);
		}
		private GroupListItem[] getGroups()
		{
			var groupListItems = new List<GroupListItem>();
			// One server type gets three fixed groups; every other type gets the all entry plus
			// the distinct non-empty Group property values of the colleagues, sorted
			// case-insensitively.
			if ("LotusConnections".Equals(UserProfileHelper.getSocialServerType()))
			{
				groupListItems.Add(createGroupListItem("accepted"));
				groupListItems.Add(createGroupListItem("pending"));
				groupListItems.Add(createGroupListItem("unconfirmed"));
			}
			else
			{
				groupListItems.Add(createGroupListItem(AllGroupMarker));
				// Custom groups are added only outside follow mode and once the tabs and the
				// colleagues manager exist; before that, only the all entry is offered.
				if (!_useFollowNotation && _colleagues != null && _colleaugesManager != null)
				{
					HashSet<string> groups = new HashSet<string>();
					UserProperties[] colleagues = _colleaugesManager.getColleagues(false);
                    foreach(var item in colleagues)
					{
						var userGroup = item.getUserProperty("Group");
						if (userGroup != null && JTextUtil.notEmpty((string)userGroup.getValue()))
						{
							groups.Add((string)userGroup.getValue());
						}
					}
					var groupNames = new string[groups.Count];
					groups.CopyTo(groupNames, 0);
					if (groupNames.Length > 0)
					{
                        java.util.Arrays.sort((object[])groupNames, 0, groupNames.Length, java.lang.String.CASE_INSENSITIVE_ORDER);
					}
					foreach (var groupName in groupNames)
					{
						groupListItems.Add(createGroupListItem(groupName));
					}
				}
			}

			// Replaces _selectedGroup with the equal instance from the new list, so that
			// GroupsActionsProvider's reference comparison checks the right action; with no match
			// it becomes the first entry.
			_selectedGroup = (GroupListItem)JColl.find(java.util.Arrays.asList((object[])groupListItems.ToArray()), JPred.itemEquals(_selectedGroup));
			if (_selectedGroup == null)
			{
				_selectedGroup = groupListItems[0];
			}

			return groupListItems.ToArray();
		}
		private void setSocialNetworkTitle()
		{
			// Reads follow support again and renames both tabs, so the tabs must already exist
			// when this runs.
			_useFollowNotation = SiteHelper.isSocialSiteSupportFollowingPeople();
			_colleagues.setTabName(getColleaguesTabName());
			_suggestedColleagues.setTabName(getSuggestedColleaguesTabName());
		}
		private void cancelTimer()
		{
			if (_timer != null)
			{
				_timer.cancel();
				_timer = null;
			}
			if (_refreshTabTimerTask != null)
			{
				_refreshTabTimerTask.cancel();
				_refreshTabTimerTask = null;
			}
		}
		private string getColleaguesTabName()
		{
			// The all group shows the network title; any other group shows its display text.
			return !AllGroupMarker.Equals(_selectedGroup.getValue()) ? _selectedGroup.getText() : SocialProvider.MyNetworkTitle.getString();
		}
		private string getSuggestedColleaguesTabName()
		{
			return !_useFollowNotation ? PeopleTabMessages.SuggestedColleagues : PeopleTabMessages.SuggestedPeople;
		}
		private void attach()
		{
			// Detaches from any previous manager before attaching to the current cache's manager;
			// with no cache, the manager becomes null and status display is turned off.
			removeColleaugesListener();
			var provider = UserProfileHelper.getSocialServerCache();
			int alwaysShowStatus = 0;
			ColleaguesManager colleaugesManager = null;
			if (provider != null)
			{
				colleaugesManager = provider.getColleaguesManager();
				colleaugesManager.addListener(_collgeaueListener);
				alwaysShowStatus = colleaugesManager.isStatusUpdateActive() ? 1 : 0;
			}
			// Both fields are written under the instance lock shared with the synchronized
			// showStatus and removeColleaugesListener.
			lock (this)
			{
				_colleaugesManager = colleaugesManager;
				_alwaysShowStatus = alwaysShowStatus != 0;
			}
		}
		private void removeFromTabIfNeeded(ColleaguesTab removeFrom, string userId)
		{
			UserProfileRepeaterItem repeaterItem = null;
			DefaultRepeaterModel model = removeFrom.getModel();
			if (model == null)
			{
				return;
			}

			// Finds the first item whose user id matches, ignoring case; if none matches, nothing
			// changes.
			java.util.Iterator iterator = model.getItems().iterator();
			while (iterator.hasNext())
			{
				var curItem = (UserProfileRepeaterItem)iterator.next();
				if (string.Equals(userId, curItem.getProfile2().getUserId(), StringComparison.OrdinalIgnoreCase))
				{
					repeaterItem = curItem;
					break;
				}
			}

			if (repeaterItem != null)
			{
				model.removeItem(repeaterItem);

				// The profile is also taken out of the model's profile set, when there is one.
				UserProfileSet profileSet = model.getProfileSet();
				if (profileSet != null && repeaterItem.getProfile2() != null)
				{
					profileSet.remove(repeaterItem.getProfile2());
				}
                // The threshold matches getHighRatings, so removing a high-rated suggestion
                // recomputes and saves the high-rating and difference lists.
                if (repeaterItem.getRating() >= 5)
				{
					java.util.List highRatings = getHighRatings(_suggestedColleagues.getModel());
					saveHighRatings(highRatings);
				}
				if (_selectedTab == removeFrom)
				{
					// If the shown tab has just become empty, the empty message is shown
					// synchronously on the UI thread.
					if (model.isEmpty())
					{
						Display.getDefault().syncExec(new RunnableAction(
							() =>
							{
								showEmptyMessage();
							}));
					}
				}
			}
		}

		/// <param name="cct"> </param>
		private void selectTab(ColleaguesTab cct)
		{
			// Only records the tab; it does not swap the repeater's model or start a query.
			_selectedTab = cct;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual void removeColleaugesListener()
		{
			// A second call finds the field null and returns, so repeated calls do nothing.
			if (_colleaugesManager == null)
			{
				return;
			}
			_colleaugesManager.removeListener(_collgeaueListener);
			_colleaugesManager = null;
		}
		private IContributionItem createGroupsFilterAction()
		{
            var action = new DropMenuExtProviderAction(16, new GroupsActionsProvider(this));
			action.setId("Groups");
			action.setToolTipText(PeopleTabMessages.ColleaguesGroupFilter);
			action.setImageDescriptor(FabricImages.COOL_FILTER_BUTTON.getDescriptor());
			action.setDisabledImageDescriptor(FabricImages.COOL_FILTER_BUTTON.getDisabledDescriptor());
			return action.createContributionItem();
		}
		private PeopleHistoryItem createHistoryItem(GroupListItem group)
		{
            // The context is the network title, which restoreHistoryItem maps to the colleagues
            // tab because it differs from the suggested tab's name.
            var historyItem = new ColleaguesHistoryItem(this, group);
			historyItem.setHistoryContext(SocialProvider.MyNetworkTitle.getString());
			return historyItem;
		}
		private PeopleHistoryItem createSuggestecColleaguesHistoryItem(bool showUpdate)
		{
			string tabName = _suggestedColleagues.getTabName();
			// A suggested tab named "Suggested" that has updates gets the label "Suggested*" when
			// showUpdate is true, while its context stays "Suggested" for restoring.
			var suggestedHistoryItem = new PeopleHistoryItem(this, tabName + (showUpdate && _suggestedColleagues.hasUpdates() ? "*" : ""));
			suggestedHistoryItem.setHistoryContext(tabName);
			return suggestedHistoryItem;
		}

		private void createTabs(Composite parent)
		{
			_tabControl = new TabControl(parent, true, 0);
			// The tab strip fills the width only, and the container below it fills both
			// directions; the strip is hidden and left out of layout unless branding shows
			// colleague tabs.
			_tabControl.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, false));
			_tabControl.addListener(new TabSelectionListener(this));
			JUIUtil.setVisibleAndExclude(_tabControl, BrandingProvider.ShowColleaguesTabs.isTrue());

            _tabContainer = new TightContainer(parent, SWT.NONE);
            _tabContainer.setLayoutData(new GridData(GridData.FILL, GridData.FILL, true, true));
            // The colleagues tab starts with the network title; setSocialNetworkTitle later
            // renames it after the selected group.
            _colleagues = new ColleaguesListTab(this, SocialProvider.MyNetworkTitle.getString());
			_tabControl.addTab(_colleagues);
			_suggestedColleagues = new SuggestedColleaguesTab(this, getSuggestedColleaguesTabName());
			_tabControl.addTab(_suggestedColleagues);
		}
		private string getSuggestedEmptyMessage()
		{
			IConfigurationProvider configProvider = ExtensionsHelper.getConfigurationProvider();
			// Until collecting is done, a configured computing message is preferred; otherwise a
			// default is formatted with the product's short name.
			if (configProvider.getSocialConfiguration().isDoneCollecting())
			{
				return !_useFollowNotation ? PeopleTabMessages.NoSuggestedColleagues : PeopleTabMessages.NoSuggestedPeople;
			}
			string customizedMessage = SocialProvider.ComputingSuggestionsMessage.getString();
			return customizedMessage ?? JTextUtil.format(PeopleTabMessages.ComputingSuggestions, configProvider.getBrandingConfiguration().getShortProductName());
		}
		private string getColleaguesEmptyMessage()
		{
			// The pending and unconfirmed groups have their own empty messages; every other group
			// uses the network-empty wording.
			if ("pending".Equals(_selectedGroup.getValue()))
			{
				return PeopleTabMessages.Colleagues_InvitationsIsEmpty;
			}
			if ("unconfirmed".Equals(_selectedGroup.getValue()))
			{
				return PeopleTabMessages.Colleagues_UnconfirmedRequestsIsEmpty;
			}
			return !_useFollowNotation ? PeopleTabMessages.NetworkIsEmpty : PeopleTabMessages.NetworkIsEmptyPeople;
		}
		/// <exception cref="com.daltedor.sharepoint.sidebar.social.QueryException"> </exception>
		private QueryOperator[] getQueries(ColleaguesTab tab, bool userRefresh, long interval)
		{
			// The colleagues query is wrapped in NotQueryOperator for suggestions and in
			// OrQueryOperator for the colleagues tab.
			var colleaguesQuery = _socialProvider.createGetColleaguesQuery(userRefresh, interval);
			var mySearchQuery = _socialProvider.createProfileSearchResolver();

			if (tab == _suggestedColleagues)
			{
				var calendar = java.util.Calendar.getInstance();
				var persistencePeriod = com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration.getSocialConfiguration().getActivitiesPersistencePeriod();
				// A persistence period of zero or less clears the calendar, so the mail query
				// starts from the calendar's cleared default time. A period of 30 instead starts
				// 30 days before now.
				if (persistencePeriod <= 0)
				{
					calendar.clear();
				}
				else
				{
					calendar.add(java.util.Calendar.DATE, -persistencePeriod);
				}

                // Without a query provider, the mail search operand is null; the recommended-mail
                // query asks for at most 1000 results.
                var mailSearch = _queryProvider == null ? null : _queryProvider.createRecommendedMailQuery(1000, calendar.getTimeInMillis());

                return new QueryOperator[]{
                    new OrQueryOperator(mailSearch),
                    _computeStarValue,
					new AndQueryOperator(mySearchQuery),
                    new NotQueryOperator(colleaguesQuery)
				};
			}
			return new QueryOperator[]{
                new OrQueryOperator(colleaguesQuery),
                new OrQueryOperator(mySearchQuery),
				getMailSearchQuery()
			};
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool showStatus(ColleaguesTab tab)
		{
			// Status is shown only for the colleagues tab, and only while the colleagues manager
			// reports status updates as active.
			if (_alwaysShowStatus && tab == _colleagues) return true;
			return false;
		}
		private ColleaguesTab getTabForQuery(int query)
		{
			// A query number that matches neither tab gives null.
			if (_colleagues.isForQuery(query))
			{
				return _colleagues;
			}
			return !_suggestedColleagues.isForQuery(query) ? null : _suggestedColleagues;
		}
		protected internal virtual bool checkRepeaterState()
		{
			// Returns whether the repeater has matches after filtering, and shows either no status
			// or the empty message to match.
			if (_repeater.matchesExist())
			{
				setStatusMessageVisible(false);
				return true;
			}
			showEmptyMessage();
			return false;
		}
		private java.util.List getStringList(string key)
		{
			// The value is stored as one string split on ';': "a;b" gives [a, b], and an empty
			// value gives an empty list.
			string data = getData(key, "");
			var arrayList = new java.util.ArrayList();
			if (JTextUtil.notEmpty(data))
			{
                java.util.Collections.addAll(arrayList, (object[])data.Split(';'));
			}
			return arrayList;
		}
		/// <param name="newHighRatings"> </param>
		private void updateDifferences(java.util.List newHighRatings)
		{
            // Names that became high-rated are added and names that stopped being high-rated are
            // removed. Old [a,b], new [b,c] and differences [a] give [a,c] after the add and [c]
            // after removing a; the result is then saved.
            var newCollection = new java.util.ArrayList(newHighRatings);
            newCollection.removeAll(_highRatings);
            _differences.addAll(newCollection);
			var oldCollection = new java.util.ArrayList(_highRatings);
			oldCollection.removeAll(newHighRatings);
			_differences.removeAll(oldCollection);
			saveDifferences(_differences);
		}
		private void saveStringList(string key, java.util.List list)
		{
			// The inverse of getStringList: [a, b] is saved as "a;b".
			string[] arr = (string[])list.toArray(new string[list.size()]);
			string data = JTextUtil.join(";", arr);
			saveData(key, data);
		}
		private void pollColleagues()
		{
			// The timer is always replaced; when the interval is not positive, the new timer gets
			// no task.
			cancelTimer();
			_timer = new java.util.Timer("SuggestedColleagues#" + this.GetHashCode());
            // The setting is read as minutes: 15 gives 900000 ms between runs, and the first run
            // comes 30000 ms after scheduling.
            var interval = ((BaseConfigurationElement)SocialConfiguration.ActivitiesInterval).getInt() * 60L * 1000L;
			if (interval > 0)
			{
				Log.fine("Scheduling colleagues poll");
				_refreshTabTimerTask = new RefreshTabTimerTask(this, _suggestedColleagues);
				_timer.schedule(_refreshTabTimerTask, 30000, interval);
			}
		}
		private void fireHasUpdatesChangedEvent()
		{
			// Fired synchronously on the UI thread because callers include the timer thread,
			// through checkForNewSuggestions and setHasUpdates.
			JUIUtil.syncExec(new RunnableAction(
                    () =>
					{
						fireEvent(new ViewEvent(ViewEventType.HasUpdatesChanged, this));
					}));
		}
		/// <param name="newDifferences"> </param>
		private void saveDifferences(java.util.List newDifferences)
		{
			saveStringList(Differences, newDifferences);
		}
		private void colleagueAdded(string colleagueId)
		{
			// A new colleague is removed from the suggestions, and the colleagues tab is marked
			// for refresh or re-queried if it is selected.
			removeFromTabIfNeeded(_suggestedColleagues, colleagueId);
			_colleagues.refresh(false);
		}
		private void colleagueRemoved(string colleagueId)
		{
			removeFromTabIfNeeded(_colleagues, colleagueId);
			var previousGroup = _selectedGroup;
			// The colleagues tab is refreshed again only if _selectedGroup changed while the
			// suggested tab refreshed.
			_suggestedColleagues.refresh(false);
			if (!_selectedGroup.equals(previousGroup))
			{
				_colleagues.refresh(false);
			}
		}

		/// <summary>
		/// Wraps a delegate as a Runnable for syncExec and asyncExec calls.
		/// </summary>
		private sealed class RunnableAction : java.lang.Object, java.lang.Runnable
		{
			private readonly System.Action _action;
			internal RunnableAction(System.Action action)
			{
				_action = action;
			}
			public void run()
			{
				_action();
			}
		}

		internal class ColleaguesMessageListener : java.lang.Object, IMessageListener
		{
			private readonly Colleagues _view;
			internal ColleaguesMessageListener(Colleagues view)
			{
				_view = view;
			}
			public virtual void handleEvent(MessageEvent e)
			{
				var type = (java.lang.Integer)e.getType();
				// Only events whose integer type equals 4 refresh the view; other types are
				// ignored.
				if (type.intValue() == 4)
				{
					_view.refresh(false);
				}
			}
			/// <summary>
			/// Generic overload: casts the event and passes it to the typed handler.
			/// </summary>
			public virtual void handleEvent(Event e)
			{
				handleEvent((MessageEvent)e);
			}
		}

		internal class ColleaguesListTab : ColleaguesTab
		{
			internal ColleaguesListTab(Colleagues view, string tabName) : base(view, tabName)
			{
			}
			public override bool selectOnStartup()
			{
				return true;
			}
		}

		internal class SuggestedColleaguesTab : ColleaguesTab
		{
			internal SuggestedColleaguesTab(Colleagues view, string tabName) : base(view, tabName)
			{
			}
			public override bool selectOnStartup()
			{
				return false;
			}
		}

		internal class ParentDisposeListener : java.lang.Object, DisposeListener
		{
			private readonly Colleagues _view;
			internal ParentDisposeListener(Colleagues view)
			{
				_view = view;
			}
			public virtual void widgetDisposed(DisposeEvent e)
			{
				// Undoes the constructor's mail listener registration once the parent composite is
				// disposed.
				_view._mailListener.removeListener(_view._messgeListener);
			}
		}

		internal class SuggestionBizcardListener : java.lang.Object, IBizcardListener
		{
			private readonly Colleagues _view;
			internal SuggestionBizcardListener(Colleagues view)
			{
				_view = view;
			}
			public virtual void handleEvent(BizcardEvent e)
			{
				// Every bizcard event from the dispatcher removes the event's user from the
				// suggested tab, if present.
				var info = (UserSelectionInfo)e.getData();
				_view.removeFromTabIfNeeded(_view._suggestedColleagues, info.getProfile2().getUserId());
			}
			public virtual void handleEvent(Event e)
			{
				handleEvent((BizcardEvent)e);
			}
		}

		internal class ActivitiesIntervalListener : SettingChangeListener
		{
			private readonly Colleagues _view;
			internal ActivitiesIntervalListener(Colleagues view)
			{
				_view = view;
			}
			protected override void safeOnChange(ISettingsEnum elem)
			{
				// Compares by reference, so only the activities interval setting restarts polling.
				if ((object)SocialConfiguration.ActivitiesInterval == elem)
				{
					_view.pollColleagues();
				}
			}
		}

		internal class GroupsActionsProvider : java.lang.Object, DropMenuSingleButtonActionBase.IActionsProvider
		{
			private readonly Colleagues _view;
			internal GroupsActionsProvider(Colleagues view)
			{
				_view = view;
			}
			public virtual IAction[] provideActions()
			{
				// Builds the groups again each time the menu is built, and checks the action whose
				// item is the same instance as the re-resolved _selectedGroup.
				GroupListItem[] items = _view.getGroups();
				var actions = new IAction[items.Length];
				for (int i = 0; i < items.Length; i++)
				{
					GroupListItem item = items[i];
					string text = item.getText();
					actions[i] = new GroupAction(_view, text, item, item.getValue());
					actions[i].setChecked(item == _view._selectedGroup);
				}
				return actions;
			}
			public virtual java.lang.Integer[] getSeparatorIndexes()
			{
				return new java.lang.Integer[] { java.lang.Integer.valueOf(0) };
			}
		}

		internal class GroupAction : org.eclipse.jface.action.Action
		{
			private readonly Colleagues _view;
			private readonly GroupListItem _group;
			private readonly string _value;
			internal GroupAction(Colleagues view, string text, GroupListItem group, string value) : base(text)
			{
				_view = view;
				_group = group;
				_value = value;
			}
			public override void run()
			{
				// Renames the colleagues tab for the new group and re-runs the filter
				// asynchronously on the UI thread; only the explorer instance saves the choice.
				_view._selectedGroup = _group;
				_view.setSocialNetworkTitle();
				JUIUtil.asyncExec(new RunnableAction(() =>
				{
					_view._repeater.refresh();
				}));
				if (_view.isExplorer())
				{
					_view.saveData("current_group", _value);
				}
			}
		}

		internal class GroupsFilter : RepeaterFilterAdapter
		{
			private readonly Colleagues _view;
			internal GroupsFilter(Colleagues view)
			{
				_view = view;
			}
			public virtual bool select(UserProfileRepeaterItem item)
			{
				// Passes everything outside the colleagues tab or under the all group; otherwise
				// the item's Group property must equal the selected value, and items without one
				// are excluded.
				if (_view._selectedTab != _view._colleagues || AllGroupMarker.Equals(_view._selectedGroup.getValue()))
				{
					return true;
				}
				UserProperty group = item.getProfile2().getProperty("Group");
				return group != null && _view._selectedGroup.getValue().Equals(group.getValue());
			}
			public override bool select(RepeaterItem item)
			{
				return select((UserProfileRepeaterItem)item);
			}
		}

		internal class TabSelectionListener : java.lang.Object, TabControl.TabControlEvent
		{
			private readonly Colleagues _view;
			internal TabSelectionListener(Colleagues view)
			{
				_view = view;
			}
			public virtual void tabSelected(ColleaguesTab tab)
			{
				// A tab control selection only updates _selectedTab; the tab's own onSelect does
				// the UI work.
				_view.selectTab(tab);
			}
			public virtual void tabSelected(ITab tab)
			{
				tabSelected((ColleaguesTab)tab);
			}
		}

		/// <summary>
		/// Per-tab state: the tab's name, its latest query number, its own model, pending refresh
		/// flags, the item selected when it was left, and its update flag. The model is shown in
		/// the shared repeater while the tab is selected and detached when it is deselected.
		/// </summary>
		public abstract class ColleaguesTab : DisposableBase, ITab
		{
			private string _tabName;
			private int _lastQuery;
			private DefaultRepeaterModel _model;
			internal bool _refreshOnSelect;
			internal bool _userRefreshOnSelect;
			private UserProfileRepeaterItem _selectedItem;
			private bool _hasUpdates;
			private readonly Colleagues _view;

			public ColleaguesTab(Colleagues view, string tabName)
			{
				_view = view;
				_tabName = tabName;
				// Starts with an empty model, so selecting the tab before any query shows the
				// empty message rather than the error message.
				_model = new DefaultRepeaterModel(new java.util.ArrayList());
			}
			public abstract bool selectOnStartup();
			public virtual void setTabName(string newName)
			{
				_tabName = newName;
			}
			public virtual void refresh(bool userRefresh)
			{
				lock (this)
				{
					_refreshOnSelect = true;
					// The user-refresh flag stays set until startQuery consumes it, so a later
					// non-user refresh does not clear it; only the selected tab queries at once.
					_userRefreshOnSelect = _userRefreshOnSelect || userRefresh;
				}
				if (_view._selectedTab == this)
				{
					_view.startQuery();
				}
			}
			public virtual DefaultRepeaterModel getModel()
			{
				return _model;
			}
			public virtual void setHasUpdates(bool value)
			{
				// Does nothing when the value is unchanged or outside the explorer; clearing the
				// flag also empties and saves the differences, and the flag is saved under the tab
				// name.
				if (_hasUpdates == value || !_view.isExplorer())
				{
					return;
				}
				if (!value)
				{
					_view._differences.clear();
					_view.saveDifferences(_view._differences);
				}
				_hasUpdates = value;
				_view.saveData(_tabName + HAS_UPDATES, value ? "true" : "false");
				_view.fireHasUpdatesChangedEvent();
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual void setCurrentQuery(int queryNum)
			{
				// Keeps the highest query number seen: recording 7 and then 5 leaves 7, so a late
				// query 5 is no longer treated as this tab's.
				if (queryNum >= _lastQuery)
				{
					_lastQuery = queryNum;
				}
			}
			public virtual string getTabName()
			{
				return _tabName;
			}
			public virtual bool hasUpdates()
			{
				// While the error flag is set, updates are not reported.
				return _hasUpdates && !_view._error;
			}
			public virtual void setModel(DefaultRepeaterModel model)
			{
				// The replaced model is disposed here before the new one is stored.
				if (_model != null)
				{
					_model.dispose();
				}
				_model = model;
			}
			public virtual UserProfileRepeaterItem getSelectedItem()
			{
				// While the tab is selected, the selection comes from the live repeater; otherwise
				// it is the item saved by onDeselect.
				return _view._selectedTab != this ? _selectedItem : (UserProfileRepeaterItem)_view._repeater.getSelectedItem();
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual bool isForQuery(int queryNum)
			{
				return _lastQuery == queryNum;
			}
			public virtual string getTabId()
			{
				return "ColleaguesTab";
			}
			public virtual Control getControl()
			{
				return null;
			}
			public virtual void onSelect()
			{
				// The selection work runs later on the UI thread.
				JUIUtil.asyncExec(new RunnableAction(selectInUI));
			}
			private void selectInUI()
			{
				// The flag is read before startQuery can clear it.
				bool refreshOnSelect = _refreshOnSelect;
				_view.recordHistoryItem();
				if (_view._suggestedColleagues == this)
				{
					// The suggested tab recreates the repeater so its items are built again
					// through beforeRepeaterItemCreated, which sets the ratings.
					_view._repeater.recreate();
				}
				if (!refreshOnSelect)
				{
					// With no refresh pending, the cached model is shown at once: a null model
					// shows the last error, and a model with matches restores the remembered
					// selection.
					_view.setRepeaterModel(_model);
					if (_model == null)
					{
						_view.showErrorMessage(null, _view._lastError);
					}
					else if (_view._repeater.matchesExist())
					{
						_view.setStatusMessageVisible(false);
						if (_selectedItem != null)
						{
							_view._repeater.setSelectedItem(_selectedItem);
						}
					}
					else
					{
						_view.showEmptyMessage();
					}
				}
				// A last query number of 0 means this tab has never queried.
				if (_lastQuery == 0 || refreshOnSelect)
				{
					_view.startQuery();
				}
				_view.updateActions();
			}
			public virtual void onActivate()
			{
				_view.resetComparator();
			}
			public virtual bool onDeselect()
			{
				// Saves the selection, detaches the model from the repeater, and clears the update
				// flag, because leaving a tab counts as having seen it.
				_selectedItem = (UserProfileRepeaterItem)_view._repeater.getSelectedItem();
				_view.setRepeaterModel(null);
				_view.setStatusMessageVisible(false);
				setHasUpdates(false);
				return true;
			}
			protected internal override void disposeInternal()
			{
				// Disposes the model and leaves the tab with none.
				if (_model != null)
				{
					_model.dispose();
				}
				_model = null;
			}
			public virtual bool shouldHide()
			{
				return false;
			}
		}

		private class CollgeaueListener : java.lang.Object, IColleagueListener
		{
			private readonly Colleagues _view;
			internal CollgeaueListener(Colleagues view)
			{
				_view = view;
			}
			public virtual void handleEvent(ColleagueEvent ce)
			{
				UserProperties colleague = ce.getColleague();
				string colleagueId = PredefinedUserProperties.getUserId(colleague);
				object type = ce.getType();
				if (type == ColleagueEventType.ColleagueAdded)
				{
					_view.colleagueAdded(colleagueId);
				}
				else if (type == ColleagueEventType.ColleagueRemoved)
				{
					_view.colleagueRemoved(colleagueId);
				}
				else if (type == ColleagueEventType.ColleaguesRefreshed)
				{
					// A refresh notice is ignored while the view is busy.
					if (_view.isBusy())
					{
						return;
					}
					_view.refresh(false);
				}
				else if (type == ColleagueEventType.IsStatusActive)
				{
					bool wasStatusActive;
					// Swaps the status flag under the view lock, and refreshes the colleagues tab
					// on the UI thread only when the value actually changed.
					lock (_view)
					{
						wasStatusActive = _view._alwaysShowStatus;
						_view._alwaysShowStatus = ce.isStatusActive();
					}
					if (wasStatusActive != ce.isStatusActive())
					{
						Display.getDefault().syncExec(new RunnableAction(() =>
						{
							_view._colleagues.refresh(false);
						}));
					}
				}
			}
			public virtual void handleEvent(Event e)
			{
				handleEvent((ColleagueEvent)e);
			}
		}

		/// <summary>
		/// The text is shown in the menu and the value is the filter key; fullName carries the
		/// network prefix for groups that are not style 1.
		/// </summary>
		public class GroupListItem : SelectListItem
		{
			internal readonly string fullName;
			public GroupListItem(string text, string fullName, string value) : base(text, value)
			{
				this.fullName = fullName;
			}
			public virtual string getFullName()
			{
				return fullName;
			}
		}

		/// <summary>
		/// Runs on the timer thread: it builds a fresh model and profile set for the tab, runs the
		/// query synchronously, and swaps the model in only if no error was reported.
		/// </summary>
		private class RefreshTabTimerTask : LocalizableTimerTask
		{
			private readonly ColleaguesTab _tab;
			private readonly Colleagues _view;
			public RefreshTabTimerTask(Colleagues view, ColleaguesTab tab)
			{
				_view = view;
				_tab = tab;
			}
			private void refreshSuggested()
			{
				try
				{
					var model = new DefaultRepeaterModel();
					UserProfileSet profileSet = createSuggestedProfileSet(model);
					// Without a social site or with failed query construction, the unused model is
					// disposed and nothing changes.
					if (profileSet == null)
					{
						model.dispose();
						return;
					}
					// The error flag is cleared before running, so an onError during runQuery can
					// be detected afterwards.
					_view._error = false;
					profileSet.runQuery();
					if (_view._error)
					{
						model.dispose();
						return;
					}
					checkForNewSuggestions(model);
					_tab.setModel(model);
					// Repeater and action updates are sent synchronously to the UI thread, and
					// only when the polled tab is selected.
					if (_view._selectedTab == _tab)
					{
						JUIUtil.syncExec(new RunnableAction(() =>
						{
							_view.setRepeaterModel(model);
						}));
						if (_view.isActive())
						{
							JUIUtil.syncExec(new RunnableAction(() =>
							{
								_view.updateActions();
							}));
						}
					}
				}
				catch (System.Exception e)
				{
					Log.log(Level.SEVERE, "Error while refreshing suggested colleagues.", e);
				}
			}
			private UserProfileSet createSuggestedProfileSet(DefaultRepeaterModel model)
			{
				ContentSite site = UserProfileHelper.getSocialSite();
				if (site == null)
				{
					return null;
				}
				var profileSet = new UserProfileSet();
				model.setProfileSet(profileSet);
				try
				{
					// The interval given to the queries is 95% of the polling period: 10 minutes
					// gives 570000 ms against a 600000 ms period.
					long interval = ((BaseConfigurationElement)SocialConfiguration.ActivitiesInterval).getInt() * 60L * 950L;
					foreach (QueryOperator queryOperator in _view.getQueries(_tab, false, interval))
					{
						profileSet.addOperator(queryOperator);
					}
					// A status-resolution query is added only when showStatus allows it for this
					// tab.
					if (_view.showStatus(_tab))
					{
						profileSet.addQuery(_view._socialProvider.createProfileResolver(UserProfilesCache.ProfileResolveLevel.Status, false));
					}
				}
				catch (QueryException e)
				{
					Log.log(Level.SEVERE, "Failed creating suggested profile set", e);
					return null;
				}
				// The listener fills the model from the profile set's add, modify and remove
				// events.
				profileSet.addListener(new SuggestedProfilesListener(this, model));
				return profileSet;
			}
			private void checkForNewSuggestions(DefaultRepeaterModel model)
			{
				java.util.List highRatings = _view.getHighRatings(model);
				_view.saveHighRatings(highRatings);
				Log.fine("difference " + _view._differences);
				// The update flag is changed only when the tab is not selected or the view is not
				// active.
				if (!_view._tabControl.isSelected(_tab) || !_view.isActive())
				{
					_tab.setHasUpdates(!_view._differences.isEmpty());
				}
			}
			public override void runTask()
			{
				Log.fine("Refreshing suggested");
				refreshSuggested();
			}

			private class SuggestedProfilesListener : EventsAdapter
			{
				private readonly RefreshTabTimerTask _task;
				private readonly DefaultRepeaterModel _model;
				internal SuggestedProfilesListener(RefreshTabTimerTask task, DefaultRepeaterModel model)
				{
					_task = task;
					_model = model;
				}
				private UserProfileRepeaterItem findItemForProfile(UserProfile2 profile)
				{
					// Searches a snapshot array of the items by profile equality, and returns null
					// when no item matches.
					var items = (UserProfileRepeaterItem[])_model.getItems().toArray(new UserProfileRepeaterItem[0]);
					foreach (var item in items)
					{
						if (item.getProfile2().Equals(profile))
						{
							return item;
						}
					}
					return null;
				}
				public override void onAdd(UserProfile2 profile)
				{
					_model.addItem(new UserProfileRepeaterItem(profile, UserProfileType.SuggestedColleague));
				}
				public override void onError(QueryOperator query, System.Exception cause)
				{
					_task._view._error = true;
					Log.log(Level.SEVERE, "Error while polling for suggested colleagues", cause);
				}
				public override void onModify(UserProfile2 prev, UserProfile2 curr)
				{
					java.util.List items = _model.getItems();
					// A modified profile replaces the previous item in place when found; otherwise
					// the new item is appended.
					UserProfileRepeaterItem previousItem = findItemForProfile(prev);
					int index = items.indexOf(previousItem);
					var currentItem = new UserProfileRepeaterItem(curr, UserProfileType.SuggestedColleague);
					if (index > -1)
					{
						_model.setItem(index, currentItem);
					}
					else
					{
						_model.addItem(currentItem);
					}
				}
				public override void onRemove(UserProfile2 profile)
				{
					UserProfileRepeaterItem item = findItemForProfile(profile);
					_model.removeItem(item);
				}
			}
		}
	}
}
