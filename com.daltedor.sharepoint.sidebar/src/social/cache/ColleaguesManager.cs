/*
 * Caches the current user's colleague list and keeps colleague status messages up to date, firing
 * colleague events to listeners when either changes. getColleaguesMap builds a per-user
 * ColleaguesMap on first use through ColleaguesMapLookup and can re-fetch it when forced or when a
 * refresh interval has passed. Status text arrives two ways: feed results through onFeedResults,
 * and profile updates through ProfileStatusListener. Both go through the parent's
 * UserStatusManager, and only a status dated later than the stored one is taken. ColleaguesMap
 * mirrors colleague statuses into the ActivitiesRepository once setSaveToDB(true) has been called,
 * which onFeedResults does on every run.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.events.bizcard.colleagues;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.utils;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using Object = java.lang.Object;
using JSystem = java.lang.System;
using JString = java.lang.String;
using JObject = java.lang.Object;

namespace com.daltedor.sharepoint.sidebar.social.cache
{

	using LookupDictionary = global::com.daltedor.common.LookupDictionary;

	using ValueLookup = global::com.daltedor.common.ValueLookup;

	using IEventListener = global::com.daltedor.sharepoint.sidebar.events.IEventListener;

	using ColleagueEvent = global::com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEvent;

	using ColleagueEventType = global::com.daltedor.sharepoint.sidebar.events.bizcard.colleagues.ColleagueEventType;

	using SocialProvider = global::com.daltedor.sharepoint.sidebar.extensions.SocialProvider;

	using ServiceRegistry = global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry;

	[Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/events/bizcard/colleagues/ColleagueEvent;Lcom/daltedor/sharepoint/sidebar/events/bizcard/colleagues/IColleagueListener;>;")]
	public class ColleaguesManager : EventDispatcher
	{
		/// <summary>
		/// Prefix of the store property that remembers, per site URL, whether the last feed run
		/// touched a colleague; the site URL is appended to it.
		/// </summary>
		private const string LastActiveKey = "LastActive";

		/// <summary>
		/// Holds one ColleaguesMap per account name, keyed by getCurrentUserAccountName().
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final), Signature("Lcom/daltedor/common/LookupDictionary<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/ColleaguesManager$ColleaguesMap;>;")]
		private readonly LookupDictionary _cache;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private readonly UserProfileManager _manager;
		private string _currentUserAccountName;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private readonly UserProfilesCache _parent;
		/// <summary>
		/// Seeded in the constructor from the stored property and then replaced by the status
		/// manager's hasStatus() after each feed run. A change in its value is what fires the
		/// IsStatusActive event.
		/// </summary>
		private bool _statusUpdateActive;

		/// <summary>
		/// An interval of -1 turns off the timed refresh, so only forceRefresh can re-fetch the
		/// list.
		/// </summary>
		public virtual UserProperties[] getColleagues(bool forceRefresh)
		{
			bool b = forceRefresh;
			return getColleagues(b, -1);
		}

		public virtual UserProperties[] getColleagues(bool forceRefresh, long Interval)
		{
			bool b = forceRefresh;
			return getColleaguesMap(b, Interval).toArray();
		}

		/// <summary>
		/// Gives the nested helper classes access to the private parent cache.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static UserProfilesCache accessParent(ColleaguesManager cm)
		{
			return cm._parent;
		}

		/// <summary>
		/// Gives the nested helper classes access to the private profile manager.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static UserProfileManager accessManager(ColleaguesManager cm)
		{
			return cm._manager;
		}

		public virtual bool isColleague(string colleagueAccountName)
		{
			return getColleague(colleagueAccountName) != null;
		}

		public virtual ColleaguesMap getColleaguesMap()
		{
			return getColleaguesMap(false);
		}


		/// <summary>
		/// The name is resolved once and then returned from the field. With no current user the
		/// field becomes the empty string, which is also the key used in _cache.
		/// </summary>
		public virtual string getCurrentUserAccountName()
		{
			if (_currentUserAccountName == null)
			{
				if (_manager.getCurrentUser() != null)
				{
					_currentUserAccountName = _manager.getCurrentUser().getAccountName();
				}
				else
				{
					_currentUserAccountName = "";
				}
			}
			return _currentUserAccountName;
		}

		public virtual ColleaguesMap getColleaguesMap(bool forceRefresh)
		{
			bool doRefresh = forceRefresh;
			return getColleaguesMap(doRefresh, -1);
		}

		/// <summary>
		/// Picks the cached map for the current user, building it on a miss. A forced refresh is
		/// kept only when the map already existed, so a map that was just built is not fetched
		/// twice. Example: lastRefresh=1000 and interval=60000 give a next refresh at 61000; a call
		/// at now=70000 replaces the list. The event fires only when replace reports that the list
		/// changed.
		/// </summary>
		public virtual ColleaguesMap getColleaguesMap(bool forceRefresh, long interval)
		{
			bool doRefresh = forceRefresh;
			var map = (ColleaguesMap) _cache.getValue(getCurrentUserAccountName());
			// Turns doRefresh off when there was no cached map, because building the map below
			// already fetches a fresh list.
			doRefresh &= map != null;
			if (map == null)
			{
				map = (ColleaguesMap) _cache.getValueUsingJob(getCurrentUserAccountName(), new ColleaguesMapLookup(this));
			}
			if (map != null)
				if (doRefresh || interval > -1)
				{
					long now = JSystem.currentTimeMillis();
					bool refreshed = false;

					// Locking the map makes the due-time check and the replace happen together, so
					// two callers cannot both refresh the same expired map.
					lock (map)
					{
						long nextRefrash = map.getLastRefresh() + interval;

						if (doRefresh || (interval > -1 && now > nextRefrash))
						{
							refreshed = map.replace(_manager.getColleagues());
						}
					}
					// The event fires outside the lock, so listeners that call back into the map
					// do not run while it is held.
					if (refreshed)
					{
						this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleaguesRefreshed, null));
					}
				}
			// When no map could be built, an empty map is returned; it is not placed in _cache, so
			// anything put into it is not kept.
			return (map == null ? new ColleaguesMap(0, _parent.getUserStatusManager()) : map);
		}


		public virtual UserProperties getColleague(string colleagueAccountName)
		{
			return getColleaguesMap().get(colleagueAccountName);
		}

		/// <summary>
		/// Reads the stored flag for the parent's site and resolves the account name at once. It
		/// then registers for profile updates so that statuses from profile changes reach the
		/// colleague map.
		/// </summary>
		public ColleaguesManager(UserProfilesCache parent, UserProfileManager manager)
		{
			this._parent = parent;
			this._cache = new LookupDictionary();
			this._manager = manager;
			this._statusUpdateActive =
				Boolean.valueOf(Activator.getStoreProperty(LastActiveKey + ((ContentNode) _parent.getSite()).getUrl())).booleanValue();
			this.getCurrentUserAccountName();
			this._parent.addProfileEventListener(new ProfileStatusListener(this));
		}

		/// <summary>
		/// Applies status messages from feed items. Items without both an author account name and a
		/// status are skipped, and a missing Updated date falls back to the current time. Profiles
		/// whose status changed are collected by account name, so several items by the same author
		/// produce one profile event.
		/// </summary>
		public virtual void onFeedResults(List feedItems)
		{
			var cm = getColleaguesMap();
			// The first switch to true makes the map sync every known colleague status to the
			// repository before any new status is written.
			cm.setSaveToDB(true);
			var updatedProfiles = new HashMap();
			int notify = 0;

			var iterator = feedItems.iterator();
			while (iterator.hasNext())
			{
				var item = (IFeedItem) iterator.next();
				string accName = item.getPropertyStringValue(AtomManager.AuthorAccountName);
				string status = item.getPropertyStringValue("STATUS_MESSAGE");
				if (JTextUtil.notEmpty(status) && JTextUtil.notEmpty(accName))
				{
					string updated = item.getPropertyStringValue(AtomManager.Updated);
					object date = !JTextUtil.notEmpty(updated) ? (object) Utils.getNow(true) : UserProfileHelper.parseUpdateDate(updated);
					// A profile can be built here only from an entry in the colleague map, so this
					// branch handles colleagues and the else branch handles everyone else.
					var profile = UserProfileHelper.createUserProfile(cm.get(accName));
					if (profile != null)
					{
						notify = 1;
						// The profile is read before and after the write so that a profile event
						// is queued only when its visible status text actually changed.
						UserProfile2 oldProfile = _parent.getByName(accName, UserProfilesCache.ProfileResolveLevel.iwr);
						if (cm.putStatus(profile.getUserId(), accName, status, date))
						{
							UserProfile2 newProfile = _parent.getByName(accName, UserProfilesCache.ProfileResolveLevel.iwr);
							if (newProfile != null &&
							    (oldProfile == null || JTextUtil.notEquals((object) newProfile.getStatus(), (object) oldProfile.getStatus())))
							{
								updatedProfiles.put(accName, newProfile);
							}
						}
					}
					else
					{
						var updatedStatus = _parent.getUserStatusManager().getStatus(accName);
						// A non-colleague's status is stored only if there is none yet or the new
						// date is later; an equal date is ignored.
						if (updatedStatus == null || Utils.compareDates(date, updatedStatus.getCreationTime()) > 0)
						{
							_parent.getUserStatusManager().putStatus(accName, status, date);
							var p = _parent.getByName(accName, UserProfilesCache.ProfileResolveLevel.iwr);
							if (p != null)
							{
								updatedProfiles.put(accName, p);
							}
						}
					}
				}
			}
			bool hadUpdates;
			// The old and new flag values are swapped under the same lock that
			// isStatusUpdateActive uses, so readers never see a half-done update.
			lock (this)
			{
				hadUpdates = _statusUpdateActive;
				_statusUpdateActive = _parent.getUserStatusManager().hasStatus();
			}
			// Stores whether any feed item came from a colleague; the constructor reads this value
			// back on the next start.
			Activator.saveStoreProperty(LastActiveKey + ((ContentNode) _parent.getSite()).getUrl(), Boolean.toString(notify > 0));
			var eit2 = updatedProfiles.values().iterator();
			while (eit2.hasNext())
			{
				var tprofile = (UserProfile2) eit2.next();
				_parent.fireUpdateProfileEvent(tprofile);
			}
			if (hadUpdates != _statusUpdateActive)
			{
				this.fireEvent(new ColleagueEvent(ColleagueEventType.IsStatusActive, _statusUpdateActive));
			}
		}

		/// <summary>
		/// A site whose "site.ItemsIdsAreGlobal" property is true always reports false, whatever
		/// the flag holds.
		/// </summary>
		public virtual bool isStatusUpdateActive()
		{
			lock (this)
			{
				if (((IPropertiesBase) _parent.getSite()).isTrue("site.ItemsIdsAreGlobal"))
				{
					return false;
				}
				return _statusUpdateActive;
			}
		}

		/// <summary>
		/// The colleague is added to the map and announced only when the profile manager returns
		/// the created entry; a null result leaves the map unchanged and returns false.
		/// </summary>
		public virtual bool addColleague(string colleagueAccountName, string group, int privacy, bool isInWorkGroup)
		{
			bool b1 = isInWorkGroup;
			UserProperties colleague = _manager.addColleague(colleagueAccountName, group, privacy, b1);
			if (colleague != null)
			{
				getColleaguesMap().put(colleagueAccountName, colleague);
				this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleagueAdded, colleague));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Pending invitations are stored in the map like colleagues, under the invited profile's
		/// account name.
		/// </summary>
		public virtual void inviteColleague(UserProfile2 profile, string inviteMessage)
		{
			UserProperties colleague = _manager.inviteColleague(profile, inviteMessage);
			if (colleague != null)
			{
				getColleaguesMap().put(profile.getAccountName(), colleague);
				this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleagueAdded, colleague));
			}
		}

		/// <summary>
		/// Only an entry already in the map can be accepted. The old entry is removed, which also
		/// deletes its persisted status, and the accepted entry is added, so listeners get a
		/// Removed event and then an Added event.
		/// </summary>
		public virtual void acceptInvitation(string colleagueAccountName)
		{
			UserProperties colleague = getColleaguesMap().get(colleagueAccountName);
			if (colleague == null)
			{
				return;
			}
			UserProperties newColleague = _manager.acceptInvitation(colleague);
			if (newColleague == null)
			{
				return;
			}
			getColleaguesMap().remove(colleagueAccountName);
			this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleagueRemoved, colleague));
			getColleaguesMap().put(colleagueAccountName, newColleague);
			this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleagueAdded, newColleague));
		}

		/// <summary>
		/// The manager removal always runs. The Removed event is skipped in edit mode or when the
		/// map had no entry under that name.
		/// </summary>
		public virtual void removeColleague(string colleagueAccountName, UserProperties colleague, bool isEditMode)
		{
			bool b = isEditMode;
			_manager.removeColleague(colleague);
			var c = getColleaguesMap().remove(colleagueAccountName);
			if (!b && c != null)
			{
				this.fireEvent(new ColleagueEvent(ColleagueEventType.ColleagueRemoved, c));
			}
		}

		[HideFromJava]
		static ColleaguesManager() => EventDispatcher.ClassInit();

		/// <summary>
		/// Applies status notes carried by profile update events, using the same date rule as the
		/// feed path.
		/// </summary>
		[Signature("Ljava/lang/Object;Lcom/daltedor/sharepoint/sidebar/events/IEventListener<Lcom/daltedor/sharepoint/sidebar/social/ProfileUpdateEvent;>;")]
		internal class ProfileStatusListener : Object, IEventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal readonly ColleaguesManager owner;

			[LineNumberTable(new byte[]
			{
				159, 128, 130, 104, 112, 130, 109, 104, 108, 130, 120, 120, 130, 105, 105, 111, 159, 0, 125
			})]
			public virtual void handleEvent(ProfileUpdateEvent e)
			{
				var up = e.getProfile();
				// Events are ignored when SocialProvider.fet reports false.
				if (up == null || SocialProvider.fet.isFalse())
				{
					return;
				}
				var status = up.getPropertySource("SPS-StatusNotes");
				string accountName = up.getAccountName();
				if (status == null || JTextUtil.IsNullOrEmpty(accountName))
				{
					return;
				}
				var us = ColleaguesManager.accessParent(owner).getUserStatusManager().getStatus(accountName);
				// A status with a date equal to or earlier than the stored one is dropped.
				if (us != null && Utils.compareDates(status.getCreationTime(), us.getCreationTime()) <= 0)
				{
					return;
				}
				string newStatus = PredefinedUserProperties.getStatus(status);
				var updated = status.getCreationTime();
				// Colleagues go through the map, which also persists the status when saving is on;
				// other users update only the in-memory status manager.
				if (owner.isColleague(accountName))
				{
					owner.getColleaguesMap().putStatus(up.getUserId(), accountName, newStatus, updated);
				}
				else
				{
					ColleaguesManager.accessParent(owner).getUserStatusManager().putStatus(accountName, newStatus, updated);
				}
			}

			[LineNumberTable(new byte[] {159, 142, 98, 232, 119})]
			internal ProfileStatusListener(ColleaguesManager cm)
			{
				owner = cm;
			}

			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable((ushort) 1)]
			public virtual void handleEvent(Event e)
			{
				handleEvent((ProfileUpdateEvent) e);
			}
		}

		/// <summary>
		/// Supplies the value for a cache miss in _cache. It fetches the colleague list from the
		/// profile manager whatever key it is given.
		/// </summary>
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/ValueLookup<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/ColleaguesManager$ColleaguesMap;>;")]
		internal class ColleaguesMapLookup : Object, ValueLookup
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal readonly ColleaguesManager owner;

			[LineNumberTable(new byte[] {159, 142, 98, 232, 160, 104})]
			internal ColleaguesMapLookup(ColleaguesManager cm)
			{
				owner = cm;
			}

			[LineNumberTable(107)]
			public virtual ColleaguesManager.ColleaguesMap getValue(string key)
			{
				return new ColleaguesMap(ColleaguesManager.accessManager(owner).getColleagues(),
					ColleaguesManager.accessParent(owner).getUserStatusManager(), null);
			}

			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public virtual object getValue(object obj)
			{
				return getValue((string) obj);
			}
		}

		/// <summary>
		/// Thread-safe map from account name to colleague properties. It also controls writing
		/// colleague statuses to the ActivitiesRepository and records when the list was last
		/// replaced.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		public class ColleaguesMap : Object
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/contentlibrary/UserProperties;>;")]
			private readonly Map _map;

			private bool _saveToDB;
			private long _lastRefresh;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private readonly UserStatusManager userStatusManager;

			/// <summary>
			/// Wraps the values in a persisted record and applies the map's current save setting.
			/// </summary>
			[LineNumberTable(287)]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual bool putStatus(string userId, string accountName, string status, object date)
			{
				return putStatus(new PersistedColleagueStatus(userId, accountName, status, date), this._saveToDB);
			}

			/// <summary>
			/// Returns false and changes nothing when the new date is not later than the stored
			/// status. Otherwise it updates the status manager, and when saving is on it also
			/// writes the record to the repository.
			/// </summary>
			[LineNumberTable(new byte[] {159, 69, 65, 67, 115, 120, 99, 126, 100, 109})]
			private bool putStatus(PersistedColleagueStatus coll, bool saveToDB)
			{
				var doSave = saveToDB;
				var colStatus = userStatusManager.getStatus(coll.getAccountName());
				if (colStatus != null && Utils.compareDates(coll.getDate(), colStatus.getCreationTime()) <= 0)
				{
					return false;
				}
				userStatusManager.putStatus(coll.getAccountName(), coll.getStatus(), coll.getDate());
				if (doSave)
				{
					this.getRepository().saveColleagueStatus(coll);
				}
				return true;
			}

			[LineNumberTable(277)]
			public virtual long getLastRefresh()
			{
				return _lastRefresh;
			}

			/// <summary>
			/// Stamps the refresh time even when nothing changed, which restarts the interval in
			/// getColleaguesMap. The list is compared before clearing, so a change is judged
			/// against the old contents. Example: the same three colleagues with the same
			/// properties return false and cause no repository sync.
			/// </summary>
			[LineNumberTable(new byte[] {159, 54, 162, 108, 111, 108, 111, 49, 137, 108, 103})]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual bool replace(UserProperties[] colleagues)
			{
				this._lastRefresh = JSystem.currentTimeMillis();
				int replaced = colleagueListEquals(colleagues) ? 0 : 1;
				this._map.clear();
				foreach (UserProperties u in colleagues)
				{
					this.put(PredefinedUserProperties.getAccountName(u), u);
				}
				if (this._saveToDB && replaced != 0)
				{
					this.syncToDB();
				}
				return replaced != 0;
			}

			[LineNumberTable(321)]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual UserProperties[] toArray()
			{
				return (UserProperties[]) _map.values().toArray(new UserProperties[0]);
			}

			[LineNumberTable(new byte[] {159, 75, 97, 67, 113, 104, 100, 105})]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual void setSaveToDB(bool val)
			{
				bool doSync = val && !_saveToDB;
				_saveToDB = val;
				if (doSync)
				{
					syncToDB();
				}
			}

			/// <summary>
			/// Null-tolerant equality: two nulls are equal, and null never equals a non-null value.
			/// </summary>
			[LineNumberTable(326)]
			private static bool equals(object o1, object o2)
			{
				return o1 == null ? o2 == null : JObject.instancehelper_equals(o1, o2);
			}

			/// <summary>
			/// Brings the repository in line with the map in two passes. First it deletes persisted
			/// statuses whose account is no longer a colleague or whose stored user id differs,
			/// ignoring case. Then it saves the current status of each colleague whose record is
			/// missing or whose status text differs.
			/// </summary>
			[LineNumberTable(new byte[] {159, 47, 162, 104, 104, 105, 114, 49, 141, 116, 117, 122, 238, 61, 237, 69, 127, 7, 106, 112, 101, 102, 112, 106, 106, 121, 106, 43, 230, 55, 237, 76})]
			private void syncToDB()
			{
				var rep = getRepository();
				var coll = rep.getAllColleaguesStatus();
				var oldStatusMap = new CaseInsensitiveHashMap(coll.Length);
				foreach (PersistedColleagueStatus s in coll)
				{
					oldStatusMap.put(s.getAccountName(), s);
				}
				foreach (PersistedColleagueStatus stats in coll)
				{
					UserProfile2 profile = UserProfileHelper.createUserProfile(this.get(stats.getAccountName()));
					if (profile == null || !JString.instancehelper_equalsIgnoreCase(stats.getUserId(), profile.getUserId()))
					{
						rep.removeColleagueStatus(stats.getUserId());
						// The removed entry is also dropped from the lookup so that the second
						// pass treats that colleague as having no stored record and saves it
						// again.
						oldStatusMap.remove(stats.getAccountName());
					}
				}
				var iteridx = _map.values().iterator();
				while (iteridx.hasNext())
				{
					var idxup = (UserProperties) iteridx.next();
					string idxAccountName = PredefinedUserProperties.getAccountName(idxup);
					var updatedStatus = userStatusManager.getStatus(idxAccountName);
					// Colleagues with no status in the status manager have nothing to persist.
					if (updatedStatus == null)
					{
						continue;
					}
					var oldstats = (PersistedColleagueStatus) oldStatusMap.get(idxAccountName);
					string status = PredefinedUserProperties.getStatus(updatedStatus);
					string userId = PredefinedUserProperties.getUserId(idxup);
					if (oldstats == null || (oldstats != null && !JString.instancehelper_equals(oldstats.getStatus(), status)))
					{
						var newStatus = new PersistedColleagueStatus(userId, idxAccountName, status,
							updatedStatus.getCreationTime());
						rep.saveColleagueStatus(newStatus);
					}
				}
			}

			[LineNumberTable(new byte[] {159, 64, 98, 110, 100, 114})]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual UserProperties remove(string key)
			{
				var userProfile = UserProfileHelper.createUserProfile(get(key));
				if (userProfile != null)
				{
					getRepository().removeColleagueStatus(userProfile.getUserId());
				}
				return (UserProperties) _map.remove(key);
			}

			[LineNumberTable(282)]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual bool getSaveToDB()
			{
				return _saveToDB;
			}

			[LineNumberTable(367)]
			private ActivitiesRepository getRepository()
			{
				return (ActivitiesRepository) ServiceRegistry.instance.getGlobalService(
					ClassLiteral<ActivitiesRepository>.Value);
			}

			/// <summary>
			/// Two colleagues count as equal only when account name, user id, display name, e-mail,
			/// group, privacy and work-group flag all match; two nulls are equal.
			/// </summary>
			[LineNumberTable(new byte[] {159, 60, 162, 103, 105, 119, 116, 116, 116, 116, 116, 247, 58})]
			private static bool colleagueEquals(UserProperties coll1, UserProperties coll2)
			{
				if (coll1 == null || coll2 == null)
				{
					return (coll1 == coll2);
				}
				if (equals(
					    PredefinedUserProperties.getAccountName(coll1), PredefinedUserProperties.getAccountName(coll2)) &&
				    equals(
					    PredefinedUserProperties.getUserId(coll1), PredefinedUserProperties.getUserId(coll2)) &&
				    equals(
					    PredefinedUserProperties.getDisplayName(coll1), PredefinedUserProperties.getDisplayName(coll2)) &&
				    equals(
					    PredefinedUserProperties.getEMail(coll1), PredefinedUserProperties.getEMail(coll2)) &&
				    equals(
					    PredefinedUserProperties.getGroup(coll1), PredefinedUserProperties.getGroup(coll2)) &&
				    equals(
					    PredefinedUserProperties.getPrivacy(coll1), PredefinedUserProperties.getPrivacy(coll2)) &&
				    equals(
					    PredefinedUserProperties.getIsInWorkGroup(coll1),
					    PredefinedUserProperties.getIsInWorkGroup(coll2)))
					return true;
				return false;
			}

			/// <summary>
			/// A size mismatch means the list changed. Otherwise each new colleague must match the
			/// existing entry under its account name.
			/// </summary>
			[LineNumberTable(new byte[] {159, 56, 66, 112, 131, 110, 117, 3, 169})]
			private bool colleagueListEquals(UserProperties[] colleagues)
			{
				if (colleagues.Length != _map.size())
				{
					return false;
				}
				foreach (UserProperties c in colleagues)
				{
					if (!colleagueEquals(c, get(PredefinedUserProperties.getAccountName(c))))
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Starts empty, with saving off, and stamps the creation time as the last refresh.
			/// </summary>
			[LineNumberTable(new byte[] {159, 79, 66, 137, 104, 109, 104, 108})]
			public ColleaguesMap(int size, UserStatusManager userStatusManager)
			{
				this.userStatusManager = userStatusManager;
				this._map = new CaseInsensitiveHashMap(size);
				this._saveToDB = false;
				this._lastRefresh = JSystem.currentTimeMillis();
			}

			/// <summary>
			/// Filling the map with saving still off means replace does not sync. fillStatuses then
			/// loads persisted statuses without writing them back.
			/// </summary>
			[LineNumberTable(new byte[] {159, 77, 130, 108, 105, 105})]
			private ColleaguesMap(UserProperties[] colleagues, UserStatusManager userStatusManager)
				: this(colleagues.Length, userStatusManager)
			{
				replace(colleagues);
				fillStatuses();
			}

			/// <summary>
			/// Replays stored statuses into the status manager, but only for records whose user id
			/// matches the colleague currently mapped under that account name. putStatus still
			/// rejects any that are not newer than what is already held.
			/// </summary>
			[LineNumberTable(new byte[] {159, 49, 66, 104, 100, 98, 104, 113, 127, 2, 11, 172})]
			private void fillStatuses()
			{
				var rep = getRepository();
				if (rep == null)
				{
					return;
				}
				var all = rep.getAllColleaguesStatus();
				foreach (PersistedColleagueStatus s in all)
				{
					if (JString.instancehelper_equalsIgnoreCase(s.getUserId(),
						PredefinedUserProperties.getUserId(this.get(s.getAccountName()))))
					{
						this.putStatus(s, false);
					}
				}
			}

			[LineNumberTable(308)]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual UserProperties put(string key, UserProperties value)
			{
				return (UserProperties) _map.put(key, value);
			}

			[LineNumberTable(303)]
			[MethodImpl(MethodImplOptions.Synchronized)]
			public virtual UserProperties get(string key)
			{
				return (UserProperties) _map.get(key);
			}

			/// <summary>
			/// Used by ColleaguesMapLookup to reach the private constructor; the third argument is
			/// ignored.
			/// </summary>
			[LineNumberTable(260)]
			[Modifiers(Modifiers.Synthetic)]
			internal ColleaguesMap(UserProperties[] uparr, UserStatusManager usm, ColleaguesMap cmcm)
				: this(uparr, usm)
			{
			}
		}
	}
}
