/*
 * Shows a people tab's activity updates feed and keeps the newest seen activity date in sync with
 * a user profile property. loadUpdateState reads that property through fetchLastActivityDate into
 * the shared query timestamps. markUpdateState schedules SyncLastActivityDateJob when the stored
 * date is older than the newest date the queries have seen. The job writes the newest date back
 * only if a fresh read did not move it. A failed write sets _syncFailed, which makes later reads
 * and syncs return early until onSocialServerResolved reports a changed server. The
 * IMicroBloggerInfo members all pass through to a DefaultMicroBloggerInfo, and
 * onSocialServerResolved rebuilds the search scopes for update mode.
 */
namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
	using System;
	using System.Runtime.CompilerServices;

	using ikvm.@internal;
	using BaseToolBar = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar;
	using FeedChoice = com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice;
	using IView = com.daltedor.sharepoint.sidebar.externaltabs.views.IView;
	using IViewHistoryItem = com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem;
	using IViewsTab = com.daltedor.sharepoint.sidebar.externaltabs.views.IViewsTab;
	using BaseView = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView;
	using ViewForwarder = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView.ViewForwarder;
	using Repeater = com.daltedor.sharepoint.sidebar.controls.repeater.Repeater;
	using IServiceRegistry = com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry;
	using ISearchServiceAdapter = com.daltedor.sharepoint.sidebar.adapters.ISearchServiceAdapter;
	using IMicroBloggerInfo = com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo;
	using DefaultMicroBloggerInfo = com.daltedor.sharepoint.sidebar.social.DefaultMicroBloggerInfo;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
	using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;
	using IPeopleTab = com.daltedor.sharepoint.sidebar.extensions.IPeopleTab;
	using SocialProvider = com.daltedor.sharepoint.sidebar.extensions.SocialProvider;
	using ActivityUpdateEventData = com.daltedor.sharepoint.sidebar.events.personal.ActivityUpdateEventData;
	using PeopleSearchScope = com.daltedor.sharepoint.sidebar.search.PeopleSearchScope;
	using SearchScope = com.daltedor.sharepoint.sidebar.toolkit.SearchScope;
	using ActivityManager = com.daltedor.sharepoint.social.profile.sidebar.activities.ActivityManager;
	using BaseUpdates = com.daltedor.sharepoint.social.profile.sidebar.activities.BaseUpdates;
	using GenericView = com.daltedor.sharepoint.social.profile.sidebar.activities.GenericView;
	using IUserActivity = com.daltedor.sharepoint.social.profile.sidebar.activities.IUserActivity;

	using ArrayList = java.util.ArrayList;
	using Date = java.util.Date;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using Logger = java.util.logging.Logger;
    using Level = java.util.logging.Level;
	using Runnable = java.lang.Runnable;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;
	using UserProfileManager = com.daltedor.contentlibrary.UserProfileManager;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
	using JColl = com.daltedor.common.collections.JColl;
	using Predicate = com.daltedor.common.collections.Predicate;
	using ImageManager = com.daltedor.common.ImageManager;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using Composite = org.eclipse.swt.widgets.Composite;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using SecondJob = com.daltedor.common.SecondJob;

	public class Updates : BaseUpdates, IMicroBloggerInfo
	{
		/// <summary>
		/// Shared by every instance; set once in the static constructor and reached by the nested
		/// job through getLog.
		/// </summary>
		private static Logger Log;
		/// <summary>
		/// status handling
		/// </summary>
		private DefaultMicroBloggerInfo _microBloggerInfoDelegate;
		/// <summary>
		/// UTC date last read from the profile property; null until a read succeeds and again after
		/// the social server changes. markUpdateState compares it with the query timestamps' max
		/// date.
		/// </summary>
		private Date _lastFetchedUpdateStamp;
		/// <summary>
		/// Set by SyncLastActivityDateJob when writing the profile property throws; while true,
		/// fetchLastActivityDate and syncLastActivityDate return at once. Only a changed social
		/// server clears it.
		/// </summary>
		private bool _syncFailed;
		/// <summary>
		/// First scope from getSearchScopes, captured at construction so onSocialServerResolved can
		/// keep it first whenever it replaces the scope list.
		/// </summary>
		private SearchScope _filterAsYouTypeScope;

		/// <summary>
		/// The ActivityManager comes from the global service registry instead of being created
		/// here, which matches isActivityManagerOwner returning false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Updates(PeopleToolBar toolbar, Composite parent) : base((ImageManager)ImageManager.ImageManagerAdapter.instance(), (BaseToolBar)toolbar, (ActivityManager)(object)(IServiceRegistry.instance.getGlobalService(ClassLiteral<ActivityManager>.Value)), parent, Repeater.RepeaterControlType.SearchResultsRepeater)
		{
			_historyParent = null;
			_microBloggerInfoDelegate = new DefaultMicroBloggerInfo();
			// Indexes element 0, so the base class must already supply at least one search scope.
			_filterAsYouTypeScope = getSearchScopes()[0];
		}

		/// <summary>
		/// With a choice, the item is built from that choice. Without one, the label is the view
		/// name plus "*" when showUpdate is set and hasUpdates is true, so "Updates" becomes
		/// "Updates*". The same string is passed as both name arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IViewHistoryItem createHistoryItem(FeedChoice choice, bool showUpdate)
		{
			if (choice != (FeedChoice)null)
			{
				return new PeopleHistoryItem(this, choice);
			}
			string name = new java.lang.StringBuilder(new java.lang.StringBuilder().append(getName()).append(showUpdate && this.hasUpdates() ? (string)"*" : (string)"").toString()).toString();
			return new PeopleHistoryItem(this, name, name, true, (com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource)null);
		}

		public override string getId()
		{
			return "Updates";
		}

		/// <summary>
		/// True only when a social server configuration exists and it reports an extended social
		/// server; a null configuration gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool supportsSocialFeeds()
		{
			ISiteConfiguration iSiteConfiguration = UserProfileHelper.getSocialServerConfiguration();
			if (iSiteConfiguration != null && iSiteConfiguration.getIsExtendedSocialServer())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The key is passed twice, so the choice's key and its second value are the same string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FeedChoice createChoice(string name, string key)
		{
			return this.createFeedChoice(name, key, key, (string)null);
		}

		/// <summary>
		/// Skipped when an earlier sync failed, no social site is found, or ShareLocations is
		/// false. The stored value is converted to a Date, shifted from local time to UTC, and
		/// handed to updateMaxDate. The sync job compares the max date before and after this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void fetchLastActivityDate()
		{
			ContentSite socialSite = UserProfileHelper.getSocialSite();
			if (_syncFailed || socialSite == null || ((BaseConfigurationElement)SocialConfiguration.ShareLocations).isFalse())
			{
				return;
			}
			object userProperty = socialSite.getUserProfileManager().getUserProperty("harmon.ieActivitiesDate");
			if (userProperty != null)
			{
				this._lastFetchedUpdateStamp = (Date)DateTimeConverter.localToUTC(DateTimeConverter.convertToDate(userProperty));
				this._queryTimestamps.updateMaxDate(_lastFetchedUpdateStamp);
			}
		}

		/// <summary>
		/// Finds the Search view's first scope that is a PeopleSearchScope and wraps the view and
		/// that index in a ViewForwarder. Returns null when the tab is null, the tab has no Search
		/// view, or no scope matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SearchScope getForwarder(IPeopleTab peopleTab)
		{
			IView view = peopleTab != null ? peopleTab.getViewById("Search") : null;
			if (view == null)
			{
				return null;
			}
			int scopeIndex = JColl.indexOf((object[])view.getSearchScopes(), (Predicate)new Updates.PeopleSearchScopePredicate());
			return scopeIndex < 0 ? null : new ViewForwarder((IViewsTab)peopleTab, view, scopeIndex);
		}

		/// <summary>
		/// The write runs as a background SecondJob with noThrow set, so the caller does not wait
		/// for the profile update.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void syncLastActivityDate()
		{
			if (this._syncFailed)
			{
				return;
			}
			new Updates.SyncLastActivityDateJob(this, "Sync last activity date", true).schedule();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getName()
		{
			return (string)PeopleTabMessages.Updates;
		}

		static Updates()
		{
			Updates.Log = Logger.getLogger(ClassLiteral<Updates>.Value.getName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onFilterScopeActivated()
		{
			// The focus request is queued with JUIUtil.asyncExec rather than run inline; the base
			// class then handles the activation itself.
			JUIUtil.asyncExec((Runnable)new Updates.FocusSearchRunnable(this));
			return base.onFilterScopeActivated();
		}

		protected internal override bool isActivityManagerOwner()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IViewHistoryItem createHistoryItem(bool forCrumb)
		{
			return this.createHistoryItem(this.getSelectedChoice(), forCrumb);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getErrorMessage(System.Exception cause)
		{
			return (string)SideBarMessages.SocialServerUnavailable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getFilterSearchScopeMenuEntry()
		{
			return (string)PeopleTabMessages.Updates;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getTooltipOverride()
		{
			// The tooltip is only overridden when there is a choice of scopes. With zero or one
			// scope it returns null.
			return this.getSearchScopes().Length <= 1 ? null : (string)SideBarMessages.ViewSearchOptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getWatermarkOverride()
		{
			return (string)SideBarMessages.FilterUpdates;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getImageText()
		{
			return (string)PeopleTabMessages.Updates;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool needsDocumentActions()
		{
            // Document actions are shown only where the branding shows document updates.
            return BrandingProvider.ShowDocumentUpdates.isTrue();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool needsSocialActions()
		{
			// Both the base rule and supportsSocialFeeds must agree before social actions are
			// offered.
			if (base.needsSocialActions() && this.supportsSocialFeeds())
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getActionProgressToolTip()
		{
			return this._microBloggerInfoDelegate.getActionProgressToolTip();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getActionToolTip()
		{
			return this._microBloggerInfoDelegate.getActionToolTip();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getBalloonTitle()
		{
			return this._microBloggerInfoDelegate.getBalloonTitle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDialogTitle()
		{
			return this._microBloggerInfoDelegate.getDialogTitle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getEntityId()
		{
			return this._microBloggerInfoDelegate.getEntityId();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getPostUri()
		{
			return this._microBloggerInfoDelegate.getPostUri();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getUpdatedLocation()
		{
			return this._microBloggerInfoDelegate.getUpdatedLocation();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool showOldComment()
		{
			return this._microBloggerInfoDelegate.showOldComment();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool shouldDisableAction()
		{
			return this._microBloggerInfoDelegate.shouldDisableAction();
		}

		/// <summary>
		/// An event without a location counts as relevant. Otherwise the location must start with
		/// "Update:", so "Update:42" passes and any other prefix is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isRelevantUpdateEvent(ActivityUpdateEventData data)
		{
			if (data.updatedLocation != null && !java.lang.String.instancehelper_startsWith(data.updatedLocation, "Update:"))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getUpdateEventViewKey(ActivityUpdateEventData data)
		{
			// The key joins the view id, the location and the message id, so "Updates",
			// "Update:42" and message 7 give "UpdatesUpdate:427".
			return new java.lang.StringBuilder().append(getId()).append(data.updatedLocation).append(data.messageId).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool supportPaging()
		{
            return SocialProvider.SupportsPagingInUserActivities.isTrue();
        }

		/// <summary>
		/// Each branding entry is split on ";" into a display name at index 0 and a key at index 1,
		/// so every entry needs at least one ";". A null list gives an empty array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override FeedChoice[] getFeedChoices()
		{
			List updatesChoiceStrings = BrandingProvider.instance().getUpdatesChoiceStrings();
			if (updatesChoiceStrings != null)
			{
				ArrayList arrayList = new ArrayList(updatesChoiceStrings.size());
				for (Iterator iterator = updatesChoiceStrings.iterator(); iterator.hasNext(); )
				{
					string str = (string)iterator.next();
					string[] strArrays = java.lang.String.instancehelper_split(str, ";");
					arrayList.add(this.createChoice(strArrays[0], strArrays[1]));
				}
				return (FeedChoice[])arrayList.toArray(new FeedChoice[0]);
			}
			return new FeedChoice[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool isMoreRecent(IUserActivity activity, GenericView.SourcesTimeStamps queryTimestamps)
		{
			// When the provider stores activity dates in local time, the date is moved to UTC
			// before being compared with the max date, which fetchLastActivityDate also keeps in
			// UTC.
			if (SocialProvider.ActivityLocalTimezone.isTrue())
			{
				return DateTimeConverter.localToUTC(activity.getDate()).after(queryTimestamps.getMaxDate());
			}
			return base.isMoreRecent(activity, queryTimestamps);
		}

		/// <summary>
		/// The base state loads first, and the profile date is read afterwards so it can update the
		/// max date that the base load produced.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void loadUpdateState()
		{
			base.loadUpdateState();
			this.fetchLastActivityDate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onSocialServerResolved(bool changed)
		{
			// Scopes are rebuilt only when the tab is an IPeopleTab in update mode. The forwarder
			// to the Search view is added only when both a server configuration and a forwarder
			// exist.
			if (this.getViewsTab() is IPeopleTab && ((IPeopleTab)this.getViewsTab()).isUpdateMode())
			{
				SearchScope forwarder = getForwarder((IPeopleTab)this.getViewsTab());
				if (UserProfileHelper.getSocialServerConfiguration() != null && forwarder != null)
				{
					this.setSearchScopes(new SearchScope[]
					{
						_filterAsYouTypeScope,
						forwarder
					});
				}
				else
				{
					this.setSearchScopes(new SearchScope[]
					{
						_filterAsYouTypeScope
					});
				}
			}
			// A different server means the cached stamp and failure flag no longer apply. Clearing
			// them lets the next load read the property again and lets syncing retry.
			if (changed)
			{
				this._lastFetchedUpdateStamp = null;
				this._syncFailed = false;
			}
			base.onSocialServerResolved(changed);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void markUpdateState()
		{
			// A sync is requested only in explorer mode, with ShareLocations on, and when the
			// stored stamp is smaller than the newest query date.
			if (this.isExplorer() && ((BaseConfigurationElement)SocialConfiguration.ShareLocations).isTrue() && JTextUtil.isSmaller((System.IComparable)this._lastFetchedUpdateStamp, (System.IComparable)this._queryTimestamps.getMaxDate()))
			{
				this.syncLastActivityDate();
			}
			base.markUpdateState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override IViewHistoryItem createHistoryItem(FeedChoice choice)
		{
			return this.createHistoryItem(choice, false);
		}

		/// <summary>
		/// Accessors from here down let the nested classes reach private state of their owning
		/// Updates instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void callFetchLastActivityDate(Updates u)
		{
			u.fetchLastActivityDate();
		}

		internal static void setSyncFailed(Updates u, bool b)
		{
			u._syncFailed = b;
		}

		internal static Logger getLog()
		{
			return Updates.Log;
		}

		internal static ISearchServiceAdapter getSearchAdapter(Updates u)
		{
			return u._searchAdapter;
		}

		internal static GenericView.SourcesTimeStamps getQueryTimestamps(Updates u)
		{
			return u._queryTimestamps;
		}

		/// <summary>
		/// Runs through JUIUtil.asyncExec and moves focus to the search adapter of the view that
		/// created it.
		/// </summary>
		internal sealed class FocusSearchRunnable : java.lang.Object, Runnable
		{
			internal Updates owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FocusSearchRunnable(Updates u)
			{
				this.owner = u;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void run()
			{
				Updates.getSearchAdapter(this.owner).focus();
			}
		}

		/// <summary>
		/// Used with JColl.indexOf to locate the people search scope in the Search view's scope
		/// array.
		/// </summary>
		internal sealed class PeopleSearchScopePredicate : java.lang.Object, Predicate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PeopleSearchScopePredicate()
			{
			}

			public bool evaluate(SearchScope scope)
			{
				return scope is PeopleSearchScope;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool evaluate(object obj)
			{
				return this.evaluate((SearchScope)obj);
			}
		}

		/// <summary>
		/// Background job that writes the newest seen activity date back to the user profile
		/// property.
		/// </summary>
		internal sealed class SyncLastActivityDateJob : SecondJob
		{
			internal Updates owner;

			internal SyncLastActivityDateJob(Updates owner, string name, bool noThrow)
				: base(name, noThrow)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Adds the default time zone's offset at that instant. With an offset of one hour,
			/// 12:00 UTC becomes 13:00, and null stays null.
			/// </summary>
			private static Date utcToLocal(Date d)
			{
				if (d == null)
				{
					return null;
				}
				long t = d.getTime();
				return new Date(t + java.util.TimeZone.getDefault().getOffset(t));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void run()
			{
				ContentSite socialSite = UserProfileHelper.getSocialSite();
				if (socialSite == null || ((BaseConfigurationElement)SocialConfiguration.ShareLocations).isFalse())
				{
					return;
				}
				Date date = Updates.getQueryTimestamps(this.owner).getMaxDate();
				Updates.callFetchLastActivityDate(this.owner);
				if (JTextUtil.notEquals((object)date, (object)Updates.getQueryTimestamps(this.owner).getMaxDate()))
				{
					return;
				}
				UserProfileManager userProfileManager = socialSite.getUserProfileManager();
				// The newest seen date is shifted from UTC to local time and converted back to the
				// profile's date-time form before it is stored.
				object value = DateTimeConverter.convertToDateTime(utcToLocal(Updates.getQueryTimestamps(this.owner).getMaxDate()));
				try
				{
					userProfileManager.setUserProperty("harmon.ieActivitiesDate", value);
				}
                catch (System.Exception e)
                {
					Updates.setSyncFailed(this.owner, true);
					Updates.getLog().log(Level.FINE, "Failed setting user property harmon.ieActivitiesDate", e);
				}
			}
		}
	}
}
