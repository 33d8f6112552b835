/*
 * Keeps an in-memory, case-insensitive cache of user profiles for one content site, keyed both by
 * e-mail and by the user-name part of the account name, and records how completely each profile
 * was resolved. Lookups go through mergeWithStatus, which returns a cached profile only when it
 * was resolved at a sufficient ProfileResolveLevel, and overlays live status from the
 * UserStatusManager. Cache misses are filled either one by one from the site's profile manager
 * (the full path) or in batched people searches (the search path). Every write goes through
 * addUserProfile, which decides whether a new profile replaces the cached one and then fires a
 * profile-update event. Names that a search does not find are stored as a shared empty placeholder
 * so that they are not searched again.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.search;
using com.daltedor.sharepoint.sidebar.events;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.logging;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;
using Math = java.lang.Math;
using Exception = System.Exception;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.social.cache
{
	/// <summary>
	/// Methods that touch the two profile maps lock on this instance, so the maps and their details
	/// stay consistent across threads.
	/// </summary>
	public class UserProfilesCache : Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		/// <summary>
		/// Most names plus e-mails sent in one people-search query; searchResolve splits larger
		/// requests into batches of this size.
		/// </summary>
		private const int PeopleSearchBatch = 75;

		private const int CACHE_KEY_LENGTH = 3;

		/// <summary>
		/// Shared placeholder for a profile that could not be found; it is always compared by
		/// reference and never returned to callers of the getFullProfile methods.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static UserProfile2 EMPTY_PROFILE;

		/// <summary>
		/// Set only by the constructor used when the site could not be reached; in that case the
		/// cache has no site and every lookup returns null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Exception _connectionException;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ContentSite _cachedSite;

		/// <summary>
		/// E-mail to detail; the same ProfileDetail object is also stored in the user-name map, so
		/// both views see the same level.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileDetail;>;")]
		private Map _profilesByEmail;

		/// <summary>
		/// User name (the account name after its last backslash) to detail; the current user is
		/// also stored under the null key.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileDetail;>;")]
		private Map _profilesByUserName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ColleaguesManager _colleaguesManager;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MicroBloggerManager _microBloggerManager;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/Collection<Lcom/daltedor/contentlibrary/UserProfile2;>;>;")]
		private Map _fullProfilesListByFirstThreeLetters;

		/// <summary>
		/// First character of an e-mail or user name to every detail added under it; an entry is
		/// created on first use.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileDetail;>;>;")]
		private Map _cachedProfilesListByFirstLetter;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private FollowManager _followManager;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CommunityManager _communityManager;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private UserProfileEventsDispatcher _dispatcher;

		/// <summary>
		/// Flipped once by setSocialInialized and never reset.
		/// </summary>
		private bool _isSocialInitialized;

		private UserStatusManager _userStatusManager;

		private static CallerID _callerId;

		/// <summary>
		/// Wraps raw search properties in a profile and caches it under the profile's own e-mail,
		/// as a non-current user.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 97, 66, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserProfile2 addUserProfile(UserProperties props, ProfileResolveLevel level)
		{
			UserProfile2 profile = new UserProfile2(props);
			return addUserProfile(profile.getEMail(), profile, level, false);
		}

		[LineNumberTable(122)]
		public virtual ContentSite getSite()
		{
			return _cachedSite;
		}

		[LineNumberTable(127)]
		public virtual ColleaguesManager getColleaguesManager()
		{
			return _colleaguesManager;
		}

		[LineNumberTable(137)]
		public virtual MicroBloggerManager getMicroBloggerManager()
		{
			return _microBloggerManager;
		}

		public virtual FollowManager getFollowManager()
		{
			return _followManager;
		}

		public virtual CommunityManager getCommunityManager()
		{
			return _communityManager;
		}

		public virtual Exception getConnectionException()
		{
			return _connectionException;
		}

		/// <summary>
		/// Search-level resolve that never re-searches names already marked as not found.
		/// </summary>
		[LineNumberTable(354)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("([Ljava/lang/String;[Ljava/lang/String;)Ljava/util/Collection<Lcom/daltedor/contentlibrary/UserProfile2;>;")]
		public virtual Collection searchResolve(string[] accountNames, string[] emails)
		{
			return searchResolve(accountNames, emails, ProfileResolveLevel.Search, false);
		}

		/// <summary>
		/// Returns null with no site or an empty name; a null name maps to the null key, so it
		/// finds the entry cached for the current user and skips the status overlay.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 103, 162, 118, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual UserProfile2 getByName(string name, ProfileResolveLevel level)
		{
			if (_cachedSite == null || string.Empty.Equals(name))
			{
				return null;
			}
			return mergeWithStatus((ProfileDetail)_profilesByUserName.get(getUserNameFromAccountName(name)), level, name == null);
		}

		/// <summary>
		/// Returns null with no site or an empty e-mail; otherwise the cached entry is filtered and
		/// merged by mergeWithStatus.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 104, 66, 113, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual UserProfile2 getByEmail(string email, ProfileResolveLevel level)
		{
			if (_cachedSite == null || JTextUtil.IsNullOrEmpty(email))
			{
				return null;
			}
			return mergeWithStatus((ProfileDetail)_profilesByEmail.get(email), level, false);
		}

		/// <summary>
		/// Fetches each name and e-mail through the full path, with fullRefresh bypassing the
		/// cache; results are keyed by account name, so a user given both by name and by e-mail
		/// appears once and lookups that fail are dropped.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 42, 97, 68, 108, 113, 108, 101, 241, 61,
			236, 69, 116, 108, 101, 241, 61, 237, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("([Ljava/lang/String;[Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileResolveLevel;Z)Ljava/util/Collection<Lcom/daltedor/contentlibrary/UserProfile2;>;")]
		public virtual Collection fullResolve(string[] accountNames, string[] emails, ProfileResolveLevel level, bool fullRefresh)
		{
			HashMap profiles = new HashMap(accountNames.Length + emails.Length);
			foreach (string name in accountNames)
			{
				UserProfile2 fullProfileByName = getFullProfileByName(name, fullRefresh);
				if (fullProfileByName != null)
				{
					profiles.put(fullProfileByName.getAccountName(), fullProfileByName);
				}
			}
			foreach (string email in emails)
			{
				UserProfile2 fullProfileByEmail = getFullProfileByEmail(email, fullRefresh);
				if (fullProfileByEmail != null)
				{
					profiles.put(fullProfileByEmail.getAccountName(), fullProfileByEmail);
				}
			}
			return profiles.values();
		}

		/// <summary>
		/// Resolves from cache first and puts only misses into one people search. A miss is a null
		/// lookup, or the not-found placeholder when refreshEmpty is set; a placeholder without
		/// refreshEmpty is simply left out of the result.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 53, 161, 68, 108, 110, 117, 108, 113, 108,
			106, 241, 59, 240, 71, 111, 119, 108, 113, 109,
			106, 241, 59, 240, 71, 104, 113, 105, 111, 112,
			117, 112, 101, 113, 114, 235, 59, 240, 61, 241,
			76, 122, 113, 101, 241, 61, 234, 69, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("([Ljava/lang/String;[Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileResolveLevel;Z)Ljava/util/Collection<Lcom/daltedor/contentlibrary/UserProfile2;>;")]
		public virtual Collection searchResolve(string[] accountNames, string[] emails, ProfileResolveLevel level, bool refreshEmpty)
		{
			HashMap profiles = new HashMap(accountNames.Length + emails.Length);
			ArrayList namesToSearch = new ArrayList(accountNames.Length);
			foreach (string accountName in accountNames)
			{
				UserProfile2 byName = getByName(accountName, level);
				if (byName == null || (byName == EMPTY_PROFILE && refreshEmpty))
				{
					namesToSearch.add(accountName);
				}
				else if (byName != EMPTY_PROFILE)
				{
					profiles.put(byName.getAccountName(), byName);
				}
			}
			ArrayList emailsToSearch = new ArrayList(emails.Length);
			foreach (string email in emails)
			{
				UserProfile2 byEmail = getByEmail(email, level);
				if (byEmail == null || (byEmail == EMPTY_PROFILE && refreshEmpty))
				{
					emailsToSearch.add(email);
				}
				else if (byEmail != EMPTY_PROFILE)
				{
					profiles.put(byEmail.getAccountName(), byEmail);
				}
			}
			ArrayList missingStatus = new ArrayList();
			int total = namesToSearch.size() + emailsToSearch.size();
			// Names and e-mails are indexed as one run, names first. Example: 100 names and 60
			// e-mails give total 160 and batches 0–75, 75–150 and 150–160.
			for (int start = 0; start < total; start += PeopleSearchBatch)
			{
				int end = Math.min(start + PeopleSearchBatch, total);
				UserProperties[] results = runSearch(namesToSearch, emailsToSearch, start, end);
				foreach (UserProperties props in results)
				{
					UserProfile2 profile = addUserProfile(props, ProfileResolveLevel.Search);
					if (profile != null)
					{
						profiles.put(profile.getAccountName(), profile);
						// Search results carry no status of their own; when status was asked for
						// and none is cached, the profile is fetched again below through the full
						// path.
						if (level == ProfileResolveLevel.Status && profile.getStatus() == null)
						{
							missingStatus.add(profile);
						}
					}
				}
			}
			// Done after all batches, so the full fetch can start from the search-level entries
			// just cached.
			Iterator iterator = missingStatus.iterator();
			while (iterator.hasNext())
			{
				UserProfile2 profile = (UserProfile2)iterator.next();
				profile = getFullProfileByName(profile.getAccountName(), false);
				if (profile != null)
				{
					profiles.put(profile.getAccountName(), profile);
				}
			}
			// Anything still not cached after the search becomes a placeholder at Search level,
			// which a later Status or Full lookup treats as insufficient and retries.
			markUnfoundProfiles(accountNames, emails, ProfileResolveLevel.Search);
			return profiles.values();
		}

		/// <summary>
		/// Returns true only to the first caller; the lock makes the read and the write one step,
		/// so exactly one caller can see true.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 114, 162, 110, 104 })]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool setSocialInialized()
		{
			bool wasInitialized = _isSocialInitialized;
			_isSocialInitialized = true;
			return !wasInitialized;
		}

		/// <summary>
		/// With newProfile false the cache is used first; otherwise, or on a miss, the profile
		/// manager is asked and the answer is cached at Full level. Any exception is logged and
		/// gives null, and logResult turns the placeholder into null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 66, 65, 67, 100, 110, 100, 207, 115, 116,
			159, 10, 99, 151
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserProfile2 getFullProfileByEmail(string email, bool newProfile)
		{
			if (!newProfile)
			{
				UserProfile2 byEmail = getByEmail(email, ProfileResolveLevel.Full);
				if (byEmail != null)
				{
					return logResult(byEmail, "UserProfilesCache:getFullProfileByEmail - cache returned {0} for email: {1}", email);
				}
			}
			try
			{
				UserProfile userProfileByEmail = getSite().getUserProfileManager().getUserProfileByEmail(email);
				// The e-mail asked for is used as the cache key, so a failed lookup is recorded
				// under that e-mail even when the returned profile has a different one.
				UserProfile2 profile = addUserProfile(email, UserProfileHelper.createUserProfile(userProfileByEmail), ProfileResolveLevel.Full);
				return logResult(profile, "UserProfilesCache:getFullProfileByEmail - adding {0} for email: {1}", email);
			}
			catch (Exception ex)
			{
				Exception cause = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				Log.log(Level.SEVERE, "Failed getting profile by email", cause);
			}
			return null;
		}

		/// <summary>
		/// Same flow as getFullProfileByEmail, but keyed by user name, and a null name means the
		/// current user.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 62, 161, 67, 100, 110, 100, 207, 109, 116,
			40, 130, 124, 159, 11, 99, 183
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserProfile2 getFullProfileByName(string userName, bool newProfile)
		{
			if (!newProfile)
			{
				UserProfile2 byName = getByName(userName, ProfileResolveLevel.Full);
				if (byName != null)
				{
					return logResult(byName, "UserProfilesCache:getFullProfileByName - cache returned {0} for user name: {1}", userName);
				}
			}
			try
			{
				UserProfileManager userProfileManager = getSite().getUserProfileManager();
				// Without newProfile, an empty or null name fetches the current user. An empty
				// name is not null, so the result below is not stored under the null key.
				UserProfile userProfile = ((newProfile || !JTextUtil.IsNullOrEmpty(userName)) ? userProfileManager.getUserProfileByName(userName) : userProfileManager.getCurrentUser());
				// Passing no e-mail lets addUserProfile take the e-mail from the fetched profile;
				// a null name marks the result as the current user.
				UserProfile2 profile = addUserProfile(null, UserProfileHelper.createUserProfile(userProfile), ProfileResolveLevel.Full, userName == null);
				return logResult(profile, "UserProfilesCache:getFullProfileByName - adding {0} for user name: {1}", userName);
			}
			catch (Exception ex)
			{
				Exception cause = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				Log.log(Level.SEVERE, "Failed getting profile by username", cause);
			}
			return null;
		}

		[LineNumberTable(new byte[] { 159, 95, 162, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/daltedor/sharepoint/sidebar/events/IEventListener<Lcom/daltedor/sharepoint/sidebar/social/ProfileUpdateEvent;>;)V")]
		public virtual void addProfileEventListener(IEventListener l)
		{
			_dispatcher.addListener(l);
		}

		[LineNumberTable(new byte[] { 159, 93, 66, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/daltedor/sharepoint/sidebar/events/IEventListener<Lcom/daltedor/sharepoint/sidebar/social/ProfileUpdateEvent;>;)V")]
		public virtual void removeProfileEventListener(IEventListener l)
		{
			_dispatcher.removeListener(l);
		}

		[LineNumberTable(132)]
		public virtual UserStatusManager getUserStatusManager()
		{
			return _userStatusManager;
		}

		/// <summary>
		/// Hands the profile to the dispatcher, which passes it on to the registered listeners.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireUpdateProfileEvent(UserProfile2 profile)
		{
			_dispatcher.fireUpdateProfileEvent(profile);
		}

		/// <summary>
		/// Returns null when the entry is missing or too shallow for the request. When live status
		/// exists, the cached profile is merged with it, and a Search-level entry then also serves
		/// Mini or Status requests. Example: a Search entry asked at Status with status known gives
		/// a merged profile; the same entry asked at Full gives null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 101, 129, 67, 100, 99, 112, 113, 110, 120, 100, 110, 127, 1, 53 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UserProfile2 mergeWithStatus(ProfileDetail info, ProfileResolveLevel level, bool isCurrentUser)
		{
			if (info == null)
			{
				return null;
			}
			bool levelSufficient = info.compareTo(level) >= 0;
			// The placeholder and the current user's entry are returned as cached, with no status
			// lookup.
			if (info.profile == EMPTY_PROFILE || isCurrentUser)
			{
				return levelSufficient ? info.profile : null;
			}
			UserProperties status = _userStatusManager.getStatus(info.profile.getAccountName());
			if (status == null)
			{
				return levelSufficient ? info.profile : null;
			}
			// The second clause lets live status stand in for the Status level that the entry
			// itself lacks.
			if (levelSufficient || (info.compareTo(ProfileResolveLevel.Search) >= 0 && level.compareTo(ProfileResolveLevel.Status) <= 0))
			{
				return UserProfile2.merge(info.profile, new UserProfile2(status));
			}
			return null;
		}

		/// <summary>
		/// Keeps only the text after the last backslash, so "x\y\z" gives "z"; a name without a
		/// backslash or a null name is returned unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getUserNameFromAccountName(string accountName)
		{
			if (accountName == null)
			{
				return null;
			}
			if (accountName.IndexOf('\\') >= 0)
			{
				accountName = accountName.Substring(accountName.LastIndexOf('\\') + 1);
			}
			return accountName;
		}

		/// <summary>
		/// Stores a profile when no entry exists, the existing entry is the placeholder, or the
		/// existing level is not higher than the new one; equal levels replace. The existing entry
		/// is found by e-mail when there is one, else by user name. The result is always the merged
		/// view of whichever detail ends up cached.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 92, 97, 68, 99, 99, 105, 100, 112, 104, 168, 100, 137, 105, 106, 105, 117, 106, 116, 121, 99, 145, 105, 105, 111, 112, 163, 106, 112, 100, 143, 113, 227, 31, 246, 101, 140, 100, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserProfile2 addUserProfile(string email, UserProfile2 profile, ProfileResolveLevel level, bool isCurrentUser)
		{
			bool updated = false;
			ProfileDetail profileDetail = null;
			lock (this)
			{
				if (profile == null)
				{
					Log.fine("UserProfileCache:addUserProfile - adding null profile to cache");
					// A null profile is cached as the placeholder at Full level, so a failed full
					// fetch is not treated as too shallow and retried by later lookups.
					profile = EMPTY_PROFILE;
					level = ProfileResolveLevel.Full;
				}
				if (email == null)
				{
					email = profile.getEMail();
				}
				string accountName = profile.getAccountName();
				string userNameFromAccountName = getUserNameFromAccountName(accountName);
				// E-mail takes priority over the account name when finding the entry to compare
				// against.
				if (JTextUtil.notEmpty(email))
				{
					profileDetail = (ProfileDetail)_profilesByEmail.get(email);
				}
				else if (JTextUtil.notEmpty(accountName))
				{
					profileDetail = (ProfileDetail)_profilesByUserName.get(userNameFromAccountName);
				}
				// A real profile always replaces a placeholder, whatever level the placeholder was
				// recorded at.
				if (profile != EMPTY_PROFILE && profileDetail != null && profileDetail.profile == EMPTY_PROFILE)
				{
					profileDetail = null;
				}
				// Example: a cached Full entry is kept when a Search result arrives (updated stays
				// false); a cached Search entry is replaced by a Status or Full one.
				if (profileDetail == null || profileDetail.compareTo(level) <= 0)
				{
					profileDetail = new ProfileDetail(profile, level);
					if (JTextUtil.notEmpty(email))
					{
						_profilesByEmail.put(email, profileDetail);
						addToCacheByFirstLetter(profileDetail, email.Substring(0, 1));
						updated = true;
					}
					if (JTextUtil.notEmpty(accountName))
					{
						_profilesByUserName.put(userNameFromAccountName, profileDetail);
						if (isCurrentUser)
						{
							// The null key is what getByName(null) reads to find the current user.
							_profilesByUserName.put(null, profileDetail);
						}
						addToCacheByFirstLetter(profileDetail, userNameFromAccountName.Substring(0, 1));
						updated = true;
					}
				}
			}
			// Merged and dispatched outside the lock, so listeners run without this cache's
			// monitor held. The event fires only when a map was written.
			profile = mergeWithStatus(profileDetail, level, isCurrentUser);
			if (updated)
			{
				fireUpdateProfileEvent(profile);
			}
			return profile;
		}

		/// <summary>
		/// Adds one detail to the set for its first character.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 79, 162, 105, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void addToCacheByFirstLetter(ProfileDetail profDetail, string firstLetter)
		{
			Collection profilesSetByFirstLetter = getProfilesSetByFirstLetter(firstLetter);
			profilesSetByFirstLetter.add(profDetail);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Signature("(Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileDetail;>;Ljava/lang/String;)V")]
		private void addToCacheByFirstLetter(Collection profDetails, string firstLetter)
		{
			Collection profilesSetByFirstLetter = getProfilesSetByFirstLetter(firstLetter);
			profilesSetByFirstLetter.addAll(profDetails);
		}

		/// <summary>
		/// Lazily creates the set for a character; because the backing map is case-insensitive, "A"
		/// and "a" share one set.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 76, 162, 115, 137, 103, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Signature("(Ljava/lang/String;)Ljava/util/Collection<Lcom/daltedor/sharepoint/sidebar/social/cache/UserProfilesCache$ProfileDetail;>;")]
		private Collection getProfilesSetByFirstLetter(string firstLetter)
		{
			Collection profiles = (Collection)_cachedProfilesListByFirstLetter.get(firstLetter);
			if (profiles == null)
			{
				profiles = new HashSet();
				_cachedProfilesListByFirstLetter.put(firstLetter, profiles);
			}
			return profiles;
		}

		/// <summary>
		/// True when the e-mail, account name or display name starts with the given text, ignoring
		/// case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ifProfileMatch(string startString, UserProfile2 profile)
		{
			return JTextUtil.startsWithIgnoreCase(profile.getEMail(), startString)
				|| JTextUtil.startsWithIgnoreCase(profile.getAccountName(), startString)
				|| JTextUtil.startsWithIgnoreCase(profile.getDisplayName(), startString);
		}

		/// <summary>
		/// Logs the outcome with the description in place {0} and the key in place {1}, then maps
		/// the placeholder to null and returns every other profile unchanged.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 69, 130, 105, 127, 4, 131, 127, 4 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UserProfile2 logResult(UserProfile2 prof, string logLine, string paramValue)
		{
			if (prof != EMPTY_PROFILE)
			{
				Log.fine(JTextUtil.format(logLine, new object[] { "valid UserProfile", paramValue }));
				return prof;
			}
			Log.fine(JTextUtil.format(logLine, new object[] { "EmptyUserProfile", paramValue }));
			return null;
		}

		[LineNumberTable(186)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserProfile2 addUserProfile(string email, UserProfile2 profile, ProfileResolveLevel level)
		{
			return addUserProfile(email, profile, level, false);
		}

		/// <summary>
		/// Builds one OR query from the slice [start, end) of the names followed by the e-mails,
		/// matching the AccountName and WorkEmail search fields. A field that the site does not
		/// expose adds no criteria, and with no criteria at all an empty array is returned without
		/// querying.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 38, 98, 109, 122, 110, 99, 100, 121, 116,
			102, 116, 229, 60, 237, 71, 103, 100, 101, 102,
			54, 154, 113, 114, 100, 102, 53, 186, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<Ljava/lang/String;>;II)[Lcom/daltedor/contentlibrary/UserProperties;")]
		private UserProperties[] runSearch(List accountNames, List emails, int start, int end)
		{
			QueryManager queryManager = getSite().getQueryManager();
			// The simple query language is used when the alternate people-search setting is on;
			// otherwise it is the advanced one.
			QueryLanguage lang = ((!((BaseConfigurationElement)SocialConfiguration.PeopleSearchUseAlternate).isTrue()) ? QueryLanguage.Advanced : QueryLanguage.Simple);
			ContentQuery contentQuery = queryManager.createPeopleQuery(string.Empty, lang);
			SearchMetadata workEmail_sm = null;
			SearchMetadata accountName_sm = null;
			SearchMetadata[] peopleSearchMetadata = queryManager.getPeopleSearchMetadata();
			foreach (SearchMetadata searchMetadata in peopleSearchMetadata)
			{
				if (searchMetadata.name.Equals("WorkEmail"))
				{
					workEmail_sm = searchMetadata;
				}
				else if (searchMetadata.name.Equals("AccountName"))
				{
					accountName_sm = searchMetadata;
				}
			}
			contentQuery.beginOrSection();
			bool hasCriteria = false;
			if (accountName_sm != null)
			{
				for (int j = start; j < accountNames.size() && j < end; j++)
				{
					contentQuery.addFieldEqualsElement(accountName_sm, (string)accountNames.get(j));
					hasCriteria = true;
				}
			}
			// Moves the slice into e-mail indices. Example: with 100 names, the batch 75–150
			// becomes e-mails 0–50 and the batch 150–160 becomes e-mails 50–60, while a slice
			// ending before 100 becomes 0–0, which adds no e-mails.
			start = Math.max(0, start - accountNames.size());
			end = Math.max(0, end - accountNames.size());
			if (workEmail_sm != null)
			{
				for (int k = start; k < emails.size() && k < end; k++)
				{
					contentQuery.addFieldEqualsElement(workEmail_sm, (string)emails.get(k));
					hasCriteria = true;
				}
			}
			contentQuery.endSection();
			// peopleSearch is given no second argument.
			return hasCriteria ? queryManager.peopleSearch(contentQuery, null) : new UserProperties[0];
		}

		/// <summary>
		/// Writes the placeholder for every requested key still missing, and upgrades a lower-level
		/// placeholder to the given level. It writes only the map of the key's kind and never
		/// touches the letter sets.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 73, 162, 113, 104, 116, 126, 249, 60, 236,
			70, 116, 117, 126, 250, 61, 240, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void markUnfoundProfiles(string[] accountNames, string[] emails, ProfileResolveLevel level)
		{
			foreach (string accountName in accountNames)
			{
				string userNameFromAccountName = getUserNameFromAccountName(accountName);
				ProfileDetail detail = (ProfileDetail)_profilesByUserName.get(userNameFromAccountName);
				// A real profile, or a placeholder already at this level or higher, is left alone.
				if (detail == null || (detail.profile == EMPTY_PROFILE && detail.compareTo(level) < 0))
				{
					_profilesByUserName.put(userNameFromAccountName, new ProfileDetail(EMPTY_PROFILE, level));
				}
			}
			foreach (string key in emails)
			{
				ProfileDetail detail = (ProfileDetail)_profilesByEmail.get(key);
				if (detail == null || (detail.profile == EMPTY_PROFILE && detail.compareTo(level) < 0))
				{
					_profilesByEmail.put(key, new ProfileDetail(EMPTY_PROFILE, level));
				}
			}
		}

		internal static CallerID getCallerID()
		{
			if (_callerId == null)
			{
				_callerId = new CallerIDImpl();
			}
			return _callerId;
		}

		/// <summary>
		/// The logger and the placeholder are created once, before any instance exists.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 130, 98, 154, 241, 48 })]
		static UserProfilesCache()
		{
			Log = Logger.getLogger(ClassLiteral<UserProfilesCache>.Value.getName(), getCallerID());
			EMPTY_PROFILE = new UserProfile2(new UserProperties[0]);
		}

		/// <summary>
		/// Builds a cache bound to a reachable site; each optional manager is wrapped only when the
		/// site provides it, so getters such as getFollowManager can return null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 233, 59, 236, 71, 104, 104, 108,
			108, 140, 108, 108, 105, 154, 136, 105, 153, 104,
			105, 153, 104, 105, 153, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserProfilesCache(ContentSite site)
		{
			_dispatcher = new UserProfileEventsDispatcher();
			_connectionException = null;
			_cachedSite = site;
			_profilesByEmail = new CaseInsensitiveHashMap();
			_profilesByUserName = new CaseInsensitiveHashMap();
			_userStatusManager = new UserStatusManager();
			_fullProfilesListByFirstThreeLetters = new CaseInsensitiveHashMap();
			_cachedProfilesListByFirstLetter = new CaseInsensitiveHashMap();
			// The colleagues manager receives this cache, so it can resolve profiles through it.
			if (site.getUserProfileManager() != null)
			{
				_colleaguesManager = new ColleaguesManager(this, site.getUserProfileManager());
			}
			else
			{
				_colleaguesManager = null;
			}
			if (site.getMicroBloggerManager() != null)
			{
				_microBloggerManager = new MicroBloggerManager(site.getMicroBloggerManager());
			}
			else
			{
				_microBloggerManager = null;
			}
			if (site.getFollowManager() != null)
			{
				_followManager = new FollowManager(site.getFollowManager());
			}
			else
			{
				_followManager = null;
			}
			if (site.getCommunityManager() != null)
			{
				_communityManager = new CommunityManager(site.getCommunityManager());
			}
			else
			{
				_communityManager = null;
			}
		}

		/// <summary>
		/// Builds an empty cache for a site that could not be connected; it keeps the exception for
		/// getConnectionException, and the site and all managers are null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 233, 30, 236, 100, 104, 104, 108,
			108, 140, 108, 108, 104, 104, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserProfilesCache(Exception connectionException)
		{
			_dispatcher = new UserProfileEventsDispatcher();
			_connectionException = connectionException;
			_cachedSite = null;
			_profilesByEmail = new CaseInsensitiveHashMap();
			_profilesByUserName = new CaseInsensitiveHashMap();
			_userStatusManager = new UserStatusManager();
			_fullProfilesListByFirstThreeLetters = new CaseInsensitiveHashMap();
			_cachedProfilesListByFirstLetter = new CaseInsensitiveHashMap();
			_colleaguesManager = null;
			_microBloggerManager = null;
			_followManager = null;
			_communityManager = null;
		}

		/// <summary>
		/// Pairs a cached profile with the level it was resolved at; the cache maps and letter sets
		/// hold these.
		/// </summary>
		internal class ProfileDetail : Object
		{
			public UserProfile2 profile;

			public ProfileResolveLevel infoLevel;

			public ProfileDetail(UserProfile2 profile, ProfileResolveLevel level)
			{
				this.profile = profile;
				infoLevel = level;
			}

			/// <summary>
			/// Positive when this detail was resolved at a higher level than the one given, zero
			/// when equal; the result comes from the levels' ordinals.
			/// </summary>
			public virtual int compareTo(ProfileResolveLevel level)
			{
				return infoLevel.compareTo(level);
			}
		}

		/// <summary>
		/// Ordered resolve depth: Mini (0) &lt; Search (1) &lt; Status (2) &lt; Full (3); cache
		/// decisions compare these ordinals.
		/// </summary>
		public sealed class ProfileResolveLevel : Enum
		{
			private static readonly ProfileResolveLevel _mini = new ProfileResolveLevel("Mini", 0);

			private static readonly ProfileResolveLevel _search = new ProfileResolveLevel("Search", 1);

			private static readonly ProfileResolveLevel _status = new ProfileResolveLevel("Status", 2);

			private static readonly ProfileResolveLevel _full = new ProfileResolveLevel("Full", 3);

			private static readonly ProfileResolveLevel[] _values = new ProfileResolveLevel[] { _mini, _search, _status, _full };

			private ProfileResolveLevel(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static ProfileResolveLevel Mini
			{
				get { return _mini; }
			}

			public static ProfileResolveLevel Search
			{
				get { return _search; }
			}

			public static ProfileResolveLevel Status
			{
				get { return _status; }
			}

			public static ProfileResolveLevel Full
			{
				get { return _full; }
			}

			/// <summary>
			/// Returns the Status level.
			/// </summary>
			internal static ProfileResolveLevel iwr
			{
				get { return _status; }
			}

			public static ProfileResolveLevel SEARCH => _search;
			// The level the recent-people view resolves its contacts at (with presence, like the other people lists).
			public static ProfileResolveLevel __nab8de1fbf4ac7e4ae1054484 => _status;

			/// <summary>A profile known only by what a feed gives (network id, name, picture): the mini level.</summary>
			public static ProfileResolveLevel BY_NETWORK_ID => _mini;

			/// <summary>The searched profile together with its status.</summary>
			public static ProfileResolveLevel COMBINED => _status;

			/// <summary>
			/// Returns a copy, so callers cannot change the shared array.
			/// </summary>
			public static ProfileResolveLevel[] values()
			{
				return (ProfileResolveLevel[])_values.Clone();
			}

			public static ProfileResolveLevel valueOf(string name)
			{
				return (ProfileResolveLevel)Enum.valueOf(ClassLiteral<ProfileResolveLevel>.Value, name);
			}
		}

		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
