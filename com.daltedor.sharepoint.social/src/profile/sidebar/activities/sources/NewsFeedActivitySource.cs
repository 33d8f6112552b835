/*
 * Builds a user activity feed for a profile sidebar by mixing feed items kept in a repository with
 * items fetched live from activity providers. getActivities first resolves the content site
 * lazily, then decides from the refresh type and the last sync time whether to synchronize.
 * Synchronizing prunes old stored items and persists a fresh provider fetch. Every call then reads
 * stored items plus a non-persisting live fetch, resolves their authors into profiles and turns
 * each item into a UserActivity. The cached site, the initialized flag and the last sync time are
 * instance state shared across these calls.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
using java.util.concurrent;
using java.util.logging;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using Obvaro.SDK.Social.Internal;
using Obvaro.SDK;
using com.daltedor.common;
using com.daltedor.sharepoint.social.profile.sidebar;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.feed;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	/// <summary>
	/// One instance serves one feed type; the repository partition, the page descriptors and the
	/// string form all go through the source key built in the constructor.
	/// </summary>
	public class NewsFeedActivitySource : IActivitySource
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log = Logger.getLogger(ClassLiteral<NewsFeedActivitySource>.Value.getName());
		/// <summary>
		/// Same value as the literal isUpdated uses to turn the activities interval from minutes
		/// into milliseconds.
		/// </summary>
		private const long MILLIS_IN_MINUTE = 60000L;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AtomicBoolean _initizlizedLock;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CountDownLatch _initializedCountDown;
		
		/// <summary>
		/// Comes from the global service registry and stores persisted feed items by source key and
		/// connection user; synchronizeActivities writes to it and getProvidersActivities reads
		/// from it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private INewsFeedRepository _newsFeedRepository;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private SocialConfiguration _socialConfiguration;
		
		/// <summary>
		/// Either "None" when no social server is configured, or the server name prefixed with
		/// "Feed_"; it is fixed for the life of the instance.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _sourceKey;
		
		/// <summary>
		/// Holds the site only while the social server counts as extended; socialServerChanged
		/// resets it to null otherwise.
		/// </summary>
		private ContentSite _site = null;
		/// <summary>
		/// Becomes true only once a non-null site has been found, so a failed lookup is retried on
		/// the next getActivities call.
		/// </summary>
		private bool _initialized = (bool)false;
		protected internal global::System.String accountName = (global::System.String) null;
		
		/// <summary>
		/// When true and accountName is null or empty, getActivityFeed returns an empty list
		/// without asking the provider manager.
		/// </summary>
		protected internal bool requiresAccountName = (bool)false;
		
		/// <summary>
		/// When true, every live fetch is also handed to the colleagues manager of the social
		/// server cache.
		/// </summary>
		protected internal bool notifyColleagues = (bool)true;
		
		protected internal global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ActivitiesProviderMgr _actProviderMgr;
		/// <summary>
		/// Milliseconds of the last synchronization; at 0 the first EnsureUpdated request always
		/// synchronizes, because the current time is far beyond 0 plus any interval.
		/// </summary>
		private long _lastSync = (long)0;

		
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 233, 49, 168, 104, 104, 232, 76, 
			109, 109, 109, 123, 113, 108, 127, 11
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewsFeedActivitySource(string type)
		{
			// The type string selects the provider manager's behaviour; the parameterless
			// constructor passes "Updates".
			_actProviderMgr = new global::com.daltedor.sharepoint.social.profile.sidebar.activities.sources.ActivitiesProviderMgr(type);
			_initizlizedLock = new AtomicBoolean((bool)false);
			_initializedCountDown = new CountDownLatch(1);
			_newsFeedRepository = (INewsFeedRepository)global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getGlobalService(ClassLiteral<INewsFeedRepository>.Value);
			_socialConfiguration = ExtensionsHelper.getConfigurationProvider().getSocialConfiguration();
			string socServer = ExtensionsHelper.getConfigurationProvider().getSocialServer();
			// With a social server named srv1 the key becomes "Feed_srv1"; an empty or missing
			// server name falls back to "None".
			if (!JTextUtil.notEmpty(socServer))
			{
				_sourceKey = "None";
			}
			else
			{
				_sourceKey = JTextUtil.format("Feed_{0}", new global::System.Object[]
				{
					socServer
				});
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 66, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewsFeedActivitySource() : this("Updates")
		{
		}

		
		[LineNumberTable(new byte[]
		{
			159, 68, 130, 100, 104, 162, 104, 103, 111, 170, 
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void socialServerChanged(UserProfilesCache socialSiteCache)
		{
			// A missing cache means no site at all, so the cached site is cleared instead of being
			// kept from an earlier call.
			if (socialSiteCache == null)
			{
				this._site = null;
				return;
			}
			ContentSite contentSite = socialSiteCache.getSite();

			ISiteConfiguration siteConfiguration = UserProfileHelper.getSocialServerConfiguration();
			// A site is kept only when the cache has one and the social server configuration
			// exists and reports an extended social server; any other case leaves the source
			// without a site.
			if (contentSite == null || siteConfiguration == null || !siteConfiguration.getIsExtendedSocialServer())
			{
				this._site = null;
			}
			else
			{
				this._site = contentSite;
			}
		}

		
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 105, 104, 179
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private ContentSite init(UserProfilesCache socialSiteCache)
		{
			// Synchronized so concurrent first calls don't both evaluate the server; when no site
			// is found the flag stays false and the next caller runs the check again.
			if (!this._initialized)
			{
				this.socialServerChanged(socialSiteCache);
				this._initialized = (this._site != null);
			}
			return this._site;
		}

		
		[LineNumberTable(new byte[]
		{
			159, 115, 162, 105, 136, 103, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ContentSite ensureInitialized()
		{
			// After a successful init this returns the cached site without fetching the cache or
			// entering the synchronized init.
			if (this._initialized)
			{
				return this._site;
			}
			UserProfilesCache userProfilesCache = UserProfileHelper.getSocialServerCache();

			this.init(userProfilesCache);
			return this._site;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]

		[LineNumberTable(new byte[]
		{
			159, 112, 98, 103
		})]
		public virtual bool isUpdated(RefreshType refreshType)
		{
			// With an interval of 5 minutes and a last sync at 1,000,000 ms, this stays true until
			// 1,300,000 ms, and a request after that triggers synchronization.
			long time = global::java.lang.System.currentTimeMillis();
			if (time <= this._lastSync + ActivityManager.getActivitiesInterval(refreshType) * 60000L)
			{
				return true;
			}
			return false;
		}

		
		[LineNumberTable(new byte[]
		{
			159, 100, 66, 103, 100, 162, 117, 127, 17
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void synchronizeActivities(FeedGetParams getPrms, ContentSite site)
		{
			// Pruning runs before the null check, so old stored items are deleted even when no
			// site is available.
			this.deleteOldFeedItems();
			if (site == null)
			{
				return;
			}
			// Passing true asks the provider manager to persist providers during this fetch; the
			// items are then stored under the source key and the user of the site's connection.
			List list = (List)this.getActivityFeed(getPrms, site, true).getItems();
			IFeedItem[] items = (IFeedItem[])list.toArray(new IFeedItem[0]);
			this._newsFeedRepository.persistData(this.getSourceKey(), ((ConnectionInfo)site.getConnectionInfo()).getUser(), items);
		
		}

		
		[Signature("(LObvaro/SDK/Social/Internal/FeedGetParams;Lcom/daltedor/contentlibrary/ContentSite;)Lcom/daltedor/sharepoint/social/profile/sidebar/activities/sources/ActivitySourceResult<Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;>;")]
		[LineNumberTable(new byte[]
		{
			159, 95, 162, 99, 104, 99, 135, 100, 240, 81, 
			103, 38, 231, 47, 164, 104, 120, 44, 136, 144, 
			108, 117, 105, 137, 106, 177, 103, 36, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ActivitySourceResult getProvidersActivities(FeedGetParams getPrms, ContentSite site)
		{
			// Stored items come first in the combined list, followed by the live fetch made with
			// persistProviders false; errors and the next page descriptor come only from the live
			// fetch.
			List activities = null;
			string[] errors = (string[])null;
			object nextPageDescriptor = null;
			UserProfileSet set = new UserProfileSet();
			try
			{
				if (site == null)
				{
					// The result carries no item list, so a caller must not read items from it as
					// a collection.
					return new ActivitySourceResult(null);
				}
				// The repository read is capped by the configured maximum number of activities.
				IFeedItem[] feedItems = this._newsFeedRepository.getFeedItems(this.getSourceKey(), ((ConnectionInfo)site.getConnectionInfo()).getUser(), this._socialConfiguration.getMaxNumberOfActivities());
				ArrayList feedItemList = new ArrayList();
				feedItemList.addAll(Arrays.asList(feedItems));
				ActivitySourceResult activityFeed = this.getActivityFeed(getPrms, site, false);
				feedItemList.addAll((Collection)activityFeed.getItems());
				errors = activityFeed.getErrors();
				nextPageDescriptor = activityFeed.getNextPageDescriptor();
				// Authors must be resolved into the set before conversion, because
				// createUserActivitiesFromFeedItems looks profiles up in that same set.
				NewsFeedActivitySource.resolveUsers(set, feedItemList, site);
				activities = this.createUserActivitiesFromFeedItems(site, set, feedItemList);
			}
			finally
			{
				// The profile set is disposed on every path, including when resolution or
				// conversion throws.
				set.dispose();
			}
			return new ActivitySourceResult(activities, errors, nextPageDescriptor);
		}

		
		[LineNumberTable(new byte[]
		{
			159, 98, 162, 109, 109, 162, 103, 106, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void deleteOldFeedItems()
		{
			// The period counts days; zero or a negative value turns pruning off entirely.
			int activitiesPersistencePeriod = this._socialConfiguration.getActivitiesPersistencePeriod();
			if (activitiesPersistencePeriod <= 0 || this._newsFeedRepository == null)
			{
				return;
			}
			Calendar instance = Calendar.getInstance();
			// The period counts days. A period of 30 deletes items
			// older than 30 days before now.
			instance.add(Calendar.DATE, -activitiesPersistencePeriod);
			this._newsFeedRepository.deleteOldFeedItems(instance);
		
		}

		
		[LineNumberTable(new byte[]
		{
			159, 75, 65, 67, 118, 141, 99, 119, 100, 147, 
			150, 110, 138, 140, 104, 101, 110, 191, 15, 99, 
			183
		})]
		[Signature("(LObvaro/SDK/Social/Internal/FeedGetParams;Lcom/daltedor/contentlibrary/ContentSite;Z)Lcom/daltedor/sharepoint/social/profile/sidebar/activities/sources/ActivitySourceResult<Ljava/util/List<Lcom/daltedor/contentlibrary/feed/IFeedItem;>;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual ActivitySourceResult getActivityFeed(FeedGetParams getPrms, ContentSite site, bool persistProviders)
		{
			// Without an account name, a source that needs one yields an empty, error-free result
			// instead of calling the providers.
			if (this.requiresAccountName && JTextUtil.IsNullOrEmpty(this.accountName))
			{
				return new ActivitySourceResult(new ArrayList(0));
			}
			Map pageDescriptors = null;
			// The property maps each source key to its own page descriptor map; when the property
			// or this source's entry is missing, null descriptors go to the provider manager.
			Map allPageDescriptors = (Map)(object)getPrms.props.getProperty("PROP_PAGE_DESCRIPTORS");
			if (allPageDescriptors != null)
			{
				pageDescriptors = (Map)allPageDescriptors.get(this.getSourceKey());
			}
			ActivitySourceResult activityFeed = this._actProviderMgr.getActivityFeed(getPrms, pageDescriptors, this.accountName, persistProviders);
			IWrappedList wrappedItems = (IWrappedList)activityFeed.getItems();
			// The plain list is taken before the notification step, and this same list object is
			// returned.
			List javaWrappedList = wrappedItems.GetJavaWrappedList();

			if (this.notifyColleagues)
			{
				// Any failure while notifying colleagues is logged at SEVERE and does not stop the
				// feed from being returned.
				try
				{
					UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
					if (socialServerCache != null)
					{
						// Status messages are added as text to the wrapped items before the
						// colleagues manager sees them.
						this._actProviderMgr.addStatusMessagesAsText(wrappedItems);
						socialServerCache.getColleaguesManager().onFeedResults(wrappedItems.GetJavaWrappedList());
					}
				}
				catch (global::System.Exception e)
				{
					global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
					NewsFeedActivitySource.Log.log(Level.SEVERE, "onFeedResults failed.", ex);
				}
			}
			return new ActivitySourceResult(javaWrappedList, activityFeed.getErrors(), activityFeed.getNextPageDescriptor());
		}

		[LineNumberTable(96)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual string getSourceKey()
		{
			return this._sourceKey;
		}

		[LineNumberTable(new byte[]
		{
			159, 63, 66, 159, 12, 98, 182, 121, 110, 110, 
			110, 174, 124, 104, 117, 114, 210, 111, 238, 48, 
			236, 84, 103
		})]
		[Signature("(Lcom/daltedor/sharepoint/sidebar/social/UserProfileSet;Ljava/util/List<Lcom/daltedor/contentlibrary/feed/IFeedItem;>;Lcom/daltedor/contentlibrary/ContentSite;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void resolveUsers(UserProfileSet set, List items, ContentSite site)
		{
			try
			{
				// If creating the combined profile resolver fails, the error is logged and users
				// are still collected; the query then runs without that resolver.
				set.addQuery(SocialSiteUserQueryProvider.getInstance().createProfileResolver(UserProfilesCache.ProfileResolveLevel.COMBINED, (bool)false));
			}
			catch (QueryException ex)
			{
				QueryException queryError = ByteCodeHelper.MapException<QueryException>((global::System.Exception)ex, ByteCodeHelper.MapFlags.NoRemapping);
				NewsFeedActivitySource.Log.log(Level.SEVERE, "", (global::System.Exception)queryError);
			}
			Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				IFeedItem feedItem = (IFeedItem)iterator.next();
				string authorAccountName = feedItem.getPropertyStringValue(AtomManager.AuthorAccountName);
				string authorEmail = feedItem.getPropertyStringValue(AtomManager.AuthorEmail);
				string authorName = feedItem.getPropertyStringValue(AtomManager.AuthorName);
				string authorPicture = feedItem.getPropertyStringValue(AtomManager.AuthorPicture);
				// An author with account name, picture and name all present is put straight into
				// the social server cache by network id, unless the cache already has that
				// account.
				if (JTextUtil.notEmpty(authorAccountName) && JTextUtil.notEmpty(authorPicture) && JTextUtil.notEmpty(authorName))
				{
					UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
					if (socialServerCache != null && socialServerCache.getByName(authorAccountName, UserProfilesCache.ProfileResolveLevel.BY_NETWORK_ID) == null)
					{
						MiniUserProperties props = new MiniUserProperties(authorName, authorAccountName, authorEmail, null, authorPicture, site);
						socialServerCache.addUserProfile((global::com.daltedor.contentlibrary.UserProperties)props, UserProfilesCache.ProfileResolveLevel.BY_NETWORK_ID);
					}
				}
				else
				{
					// Any author missing one of those three fields gets a placeholder profile in
					// the set, to be filled by the query run below.
					DummyUserProperties props2 = new DummyUserProperties(authorName, authorAccountName, authorEmail, site);
					set.add(new UserProfile2((global::com.daltedor.contentlibrary.UserProperties)props2));
				}
			}
			// One query resolves every placeholder collected in the loop.
			set.runQuery();
		}

		
		[LineNumberTable(new byte[]
		{
			159, 87, 162, 103, 121, 109, 110, 142, 108, 101, 
			104, 101, 144, 115, 140, 143, 111, 101, 131, 115, 
			127, 5, 234, 42, 236, 88
		})]
		[Signature("(Lcom/daltedor/contentlibrary/ContentSite;Lcom/daltedor/sharepoint/sidebar/social/UserProfileSet;Ljava/util/List<Lcom/daltedor/contentlibrary/feed/IFeedItem;>;)Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List createUserActivitiesFromFeedItems(ContentSite site, UserProfileSet set, List items)
		{
			// Converts each feed item into a UserActivity in input order, so stored items stay
			// ahead of live ones.
			ArrayList arrayList = new ArrayList();
			Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				IFeedItem feedItem = (IFeedItem)iterator.next();
				string authorAccountName = feedItem.getPropertyStringValue(AtomManager.AuthorAccountName);
				string authorEmail = feedItem.getPropertyStringValue(AtomManager.AuthorEmail);
				string authorName = feedItem.getPropertyStringValue(AtomManager.AuthorName);
				// The profile is looked up first in the resolved set, then in the social server
				// cache by network id.
				UserProfile2 userProfile = NewsFeedActivitySource.findProfile(set, authorAccountName, authorEmail);
				if (userProfile == null)
				{
					UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
					if (socialServerCache != null)
					{
						userProfile = socialServerCache.getByName(authorAccountName, UserProfilesCache.ProfileResolveLevel.BY_NETWORK_ID);
					}
				}
				UserSelectionInfo info;
				// A profile with an empty display name is ignored, and the raw author fields from
				// the item build the selection info.
				if (userProfile != null && JTextUtil.notEmpty(userProfile.getDisplayName()))
				{
					info = new UserSelectionInfo(userProfile);
				}
				else
				{
					info = new UserSelectionInfo(authorEmail, null, authorAccountName, authorName, site);
				}
				IFeedItemView feedItemView = this._actProviderMgr.createFeedItemView(feedItem);
				// Items for which the provider manager creates no view are dropped from the
				// result.
				if (feedItemView != null)
				{
					Date date = NewsFeedActivitySource.fixDate(feedItem.getPropertyStringValue(AtomManager.Updated));
					// The Id property is parsed as a long; if parsing throws, the exception
					// reaches getActivities, whose catch logs it and returns no activities from
					// this call.
					UserActivity userActivity = new UserActivity(Long.parseLong(feedItem.getPropertyStringValue(AtomManager.Id)), this.getSourceKey(), info, date, feedItemView);
					arrayList.add(userActivity);
				}
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 162, 115, 122, 3, 233, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static UserProfile2 findProfile(UserProfileSet set, string accountName, string email)
		{
			// Returns the first profile whose account name equals the given one; null profiles and
			// null account names never match.
			UserProfile2[] userProfiles = set.getUserProfiles();
			int count = userProfiles.Length;
			for (int i = 0; i < count; i++)
			{
				UserProfile2 userProfile = userProfiles[i];
				bool matches;
				if (userProfile != null)
				{
					string profileAccountName = userProfile.getAccountName();
					matches = (profileAccountName != null && profileAccountName == accountName);
				}
				else
				{
					matches = false;
				}
				if (matches)
				{
					return userProfile;
				}
			}
			return null;
		}

		
		[LineNumberTable(new byte[]
		{
			159, 53, 98, 104, 104, 103, 104, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Date fixDate(string dateString)
		{
			// The update string is parsed and converted to a Date, then the milliseconds are
			// cleared so that times compare at whole seconds.
			object parsedDate = UserProfileHelper.parseUpdateDate(dateString);
			Date date = DateTimeConverter.convertToDate(parsedDate);
			Calendar instance = Calendar.getInstance();
			instance.setTime(date);
			// A time of 12:00:00.750 becomes 12:00:00.000.
			instance.set(Calendar.MILLISECOND, 0);
			return instance.getTime();
		}
		

		[LineNumberTable(92)]
		public virtual void ensureInitailized()
		{
		}

		[Signature("(LObvaro/SDK/Social/Internal/FeedGetParams;)Lcom/daltedor/sharepoint/social/profile/sidebar/activities/sources/ActivitySourceResult<[Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;")]
		[LineNumberTable(new byte[]
		{
			159, 111, 162, 103, 104, 131, 104, 100, 191, 8, 
			113, 114, 117, 101, 172, 101, 169, 107, 101, 116, 
			105, 191, 4, 99, 183
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ActivitySourceResult getActivities(FeedGetParams getPrms)
		{
			// Always returns an array result; a missing site gives an empty array and the
			// SocialServerUnavailable message as the only error.
			ArrayList activities = new ArrayList();
			string[] errors = (string[])null;
			object nextPageDescriptor = null;
			ContentSite contentSite = ensureInitialized();
			if (contentSite == null)
			{
				return new ActivitySourceResult((IUserActivity[])activities.toArray(new IUserActivity[0]), new string[]
				{
				SideBarMessages.SocialServerUnavailable
				}, null);
			}

			// Full always synchronizes, EnsureUpdated synchronizes only once the interval has
			// passed, and any other refresh type never synchronizes.
			bool synchronize = (object)getPrms.refreshType is RefreshType.Full;
			if (!synchronize && (object)getPrms.refreshType is RefreshType.EnsureUpdated)
			{
				synchronize = !this.isUpdated(getPrms.refreshType);
			}
			if (synchronize)
			{
				// The sync time is recorded before the attempt, so a failed synchronization still
				// holds off EnsureUpdated requests until the interval has passed again.
				this._lastSync = global::java.lang.System.currentTimeMillis();
			}
			try
			{
				if (synchronize)
				{
					this.synchronizeActivities(getPrms, contentSite);
				}
				ActivitySourceResult providersActivities = this.getProvidersActivities(getPrms, contentSite);
				if (providersActivities != null)
				{
					activities.addAll((Collection)providersActivities.getItems());
					errors = providersActivities.getErrors();
					nextPageDescriptor = providersActivities.getNextPageDescriptor();
				}
			}
			catch (global::System.Exception e)
			{
				global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(e, ByteCodeHelper.MapFlags.None);
				NewsFeedActivitySource.Log.log(Level.SEVERE, "", ex);
			}
			return new ActivitySourceResult((IUserActivity[])activities.toArray(new IUserActivity[0]), errors, nextPageDescriptor);
		}

		[LineNumberTable(163)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getMaxNextPageDescriptor(object o1, object o2)
		{
			// The choice between the two descriptors is left entirely to the provider manager.
			return this._actProviderMgr.getMaxNextPageDescriptor(o1, o2);
		}

		[LineNumberTable(253)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return this.getSourceKey();
		}

		[LineNumberTable(new byte[]
		{
			159, 78, 130, 99, 119, 100, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNextPageInFeed(FeedGetParams getPrms)
		{
			// Uses the same per-source descriptor lookup as getActivityFeed, so both see the same
			// paging state.
			Map pageDescriptors = null;
			Map allPageDescriptors = (Map)(object)getPrms.props.getProperty("PROP_PAGE_DESCRIPTORS");
			if (allPageDescriptors != null)
			{
				pageDescriptors = (Map)allPageDescriptors.get(this.getSourceKey());
			}
			
			return this._actProviderMgr.hasNextPageInFeed(pageDescriptors);
		}

		[Signature("()Ljava/util/List<LObvaro/SDK/Social/Internal/IActivityType;>;")]
		[LineNumberTable(new byte[]
		{
			159, 51, 162, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getSupportedActivityTypes()
		{
			IWrappedList supportedActivityTypes = this._actProviderMgr.getSupportedActivityTypes();
			// A null list from the provider manager passes through as null rather than an empty
			// list.
			return (supportedActivityTypes != null) ? supportedActivityTypes.GetJavaWrappedList() : null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(374)]
		public virtual Boolean3 isActivityTypeInFilter(Obvaro.SDK.Social.Internal.IFeedItemView feedItemView, Obvaro.SDK.IWrappedMap _activityStates)
		{
			return this._actProviderMgr.isActivityTypeInFilter(feedItemView, _activityStates);
		}
	}
}
