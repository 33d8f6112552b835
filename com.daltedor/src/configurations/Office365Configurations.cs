/*
 * Declares settings entries for Office 365 groups, Graph sign-in and navigation as static fields
 * built from a base configuration element, and adds two subclasses that put in-memory caches over
 * stored properties. Office365GroupsInfo stores group and channel URLs under group-id and channel
 * subkeys, and lazily builds a case-insensitively sorted map between URLs and group ids;
 * getGroupId and getContainingGroupId binary-search a cached key array taken from that map.
 * Setters write storage first and then patch the maps, so maps and storage agree.
 * GetChangesUsingStreamCache resolves a per-library flag: a global value wins, otherwise a cached
 * per-library property is used. Listeners join or leave the inherited Change event through
 * addHandler and removeHandler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.daltedor.utils;
using com.daltedor.settings;

namespace com.daltedor.configurations
{
    /// <summary>
    /// Static fields initialize in textual order, so a parent such as Office365GroupsInfo or
    /// Office365GraphInfo must stay above every entry built from it with PropCreate; moved below,
    /// PropCreate would be called on a still-null field.
    /// </summary>
    public class Office365Configuration : BaseConfigurationElement<Office365Configuration>
    {
        ///////////////// Office365 Groups //////////////////////////////

        public static readonly Office365GroupsInfo Office365GroupsInfo = new Office365GroupsInfo("Office365GroupsInfo");
        public static readonly Office365Configuration Office365SupportTeamChannels = Office365GroupsInfo.PropCreate("EnhancedChannels", true).Cache();
        public static readonly Office365Configuration Office365CustomDomains = Create("Office365CustomDomains").Cache();

        public static readonly Office365Configuration Office365FavoriteTeamsAndChannels = Office365GroupsInfo.PropCreate("FavoriteTeamsAndChannels").NoTracking().Cache();

        //Support Microsoft Teams
        public static readonly Office365Configuration SupportMicrosoftTeams = Create("SupportMicrosoftTeams").NoTracking().Cache();
        public static readonly Office365Configuration ShowADFSLogin = Create("ShowADFSLogin", false);

        /// <summary>
        /// Adding the same listener twice subscribes it twice, and each removeHandler call takes
        /// away one subscription.
        /// </summary>
        public static void addHandler(ISettingChangeListener handler)
        {
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            Change -= handler.OnChange;
        }

        private const string WebUrlProperty = "WebUrl";
        private const string DescProperty = "Description";
        /// <summary>
        /// Stored under the subkey derived from a resource by WebHelpers.getHostPartAndSchema, not
        /// under the full resource URL.
        /// </summary>
        private const string KMSIProperty = "KMSI";

        public static readonly Office365Configuration Office365GraphInfo = Create("Office365GraphInfo");
        public static readonly Office365Configuration Office365GraphUseNewScope = Office365GraphInfo.PropCreate("UseNewScope", true);
        public static readonly Office365Configuration Office365GraphForceFailure = Office365GraphInfo.PropCreate("ForceFailure");
        public static readonly Office365Configuration Office365GraphFailedPromptsCount = Office365GraphInfo.PropCreate("FailedPromptsCount", 0L).NoTracking();
        public static readonly Office365Configuration Office365GraphClientId = Office365GraphInfo.PropCreate("ClientId").TrackUsageOnly();
        public static readonly Office365Configuration Office365GraphTenantId = Office365GraphInfo.PropCreate("TenantId", "common").TrackUsageOnly();
        public static readonly Office365Configuration Office365GraphLoginUrl = Office365GraphInfo.PropCreate("LoginUrl");
        public static readonly Office365Configuration Office365GraphRedirectUrl = Office365GraphInfo.PropCreate("RedirectUrl", "https://redirect.example/email/connect").Cache();
        public static readonly Office365Configuration Office365GraphEndpoint = Office365GraphInfo.PropCreate("GraphAPIUrl");
        public static readonly Office365Configuration Office365GraphInfoEnabled = Office365GraphInfo.PropCreate("Enabled", true);

        public static readonly Office365Configuration Office365UseTeamsDeepLink = Office365GroupsInfo.PropCreate("UseTeamsDeepLink");
        public static readonly Office365Configuration LoginDialogDPIAwareness = Office365GraphInfo.PropCreate("LoginDialogDPIAwareness", -1L).Cache();

        public static readonly Office365Configuration Office365GraphUseRootSite = Office365GraphInfo.PropCreate("UseRootSite", true);

        public static readonly Office365Configuration MicrosoftCloudService = Create("MicrosoftCloudService", MicrosoftCloudServiceType.Global.ToString());

        /// <summary>
        /// The resource is reduced with the same call setKMSI uses, so every resource that reduces
        /// to the same subkey shares one flag.
        /// </summary>
        public static bool requiresKMSI(string resource)
        {
            string resourceHost = WebHelpers.getHostPartAndSchema(resource);
            return Utils.IsTrue(Office365GraphInfo.getProperty(resourceHost, KMSIProperty));
        }

        /// <summary>
        /// The flag is stored as bool.ToString(), i.e. "True" or "False", and requiresKMSI reads it
        /// back through Utils.IsTrue.
        /// </summary>
        public static void setKMSI(string resource, bool val)
        {
            string resourceHost = WebHelpers.getHostPartAndSchema(resource);
            Office365GraphInfo.setProperty(resourceHost, KMSIProperty, val.ToString());
        }
    }

    public class Office365GroupsInfo : Office365Configuration
    {
        /// <summary>
        /// Written by setGroupUrl instead of an empty URL; updateGroupsKeyCache never adds it as a
        /// URL key and maps the group id to an empty string for it.
        /// </summary>
        private const string NoUrlValue = "--no-url--";
        /// <summary>
        /// Holds group URLs and private channel URLs, while channel subkeys keep their URL under
        /// UrlProperty2.
        /// </summary>
        private const string UrlProperty = "filesFolder";
        private const string UrlProperty2 = "filesFolder2";
        private const string IsTeamProperty = "IsTeam";
        private const string LibIdProperty = "LibId";
        private const string ChannelsKey = "Channels";
        private const string PrivateChannelsKey = "PrivateChannels";
        /// <summary>
        /// Only _channelPropertiesCache gets the initializer (case-insensitive keys);
        /// _groupsKeyCache stays null until getGroupsKeyCache builds it.
        /// </summary>
        private IDictionary<string, string> _groupsKeyCache, _channelPropertiesCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Created together with _groupsKeyCache, so null means neither map is built yet.
        /// </summary>
        private IDictionary<string, bool> _isTeamCache = null;
        /// <summary>
        /// Sorted snapshot of _groupsKeyCache keys; set to null on every map change and rebuilt on
        /// the next lookup.
        /// </summary>
        private string[] _groupsKeys = null;

        // getChannelProperty/setChannelProperty cache

        private string getChannelProperty(string teamId, string channelId, string channelName, string propName)
        {
            // Locks the dictionary itself, not the instance locked by the Synchronized methods.
            lock (_channelPropertiesCache)
            {
                // For subKey "T\Channels\C1-General" and propName "LibId" the cache key is
                // "T\Channels\C1-General/LibId".
                string subKey = getChannelSubkey(teamId, channelId, channelName), fullCacheKey = subKey + "/" + propName, value;
                if (_channelPropertiesCache.TryGetValue(fullCacheKey, out value)) return value;
                // A null result from getProperty is stored as well, so a missing property is not
                // read from storage again until setChannelProperty writes it.
                return _channelPropertiesCache[fullCacheKey] = getProperty(subKey, propName);
            }
        }
        private void setChannelProperty(string teamId, string channelId, string channelName, string propName, string propVal)
        {
            lock (_channelPropertiesCache)
            {
                string subKey = getChannelSubkey(teamId, channelId, channelName);
                // Storage is written before the cache so a later cache miss reads the same value.
                setProperty(subKey, propName, propVal);
                _channelPropertiesCache[subKey + "/" + propName] = propVal;
            }
        }

        public string getChannelUrl(string teamId, string channelId, string channelName, bool underTeamsLibrary)
        {
            string channelUrl = getChannelProperty(teamId, channelId, channelName, UrlProperty2);
            // Outside the team library, a URL the group map does not know is written again through
            // setChannelUrl, which records the private channel entry and adds the URL to the map.
            if (!underTeamsLibrary && channelUrl.NotEmpty() && getGroupId(channelUrl) == null) setChannelUrl(teamId, channelId, channelName, channelUrl, underTeamsLibrary);
            return channelUrl;
        }

        public string getChannelLibraryId(string teamId, string channelId, string channelName)
        {
            return getChannelProperty(teamId, channelId, channelName, LibIdProperty);
        }

        public void setChannelLibraryId(string teamId, string channelId, string channelName, string libraryId)
        {
            setChannelProperty(teamId, channelId, channelName, LibIdProperty, libraryId);
        }

        /// <summary>
        /// Group library ids sit directly under the group id subkey, unlike channel ids, which use
        /// the channel subkey.
        /// </summary>
        public string getGroupLibId(string id)
        {
            return getProperty(id, LibIdProperty);
        }

        public void setGroupLibId(string id, string libId)
        {
            setProperty(id, LibIdProperty, libId);
        }

        public Office365GroupsInfo(string key)
        {
            Initialize(null, key, null, null);
        }

        /// <summary>
        /// Synchronized instance methods lock on this object, serializing use of _groupsKeyCache,
        /// _isTeamCache and _groupsKeys.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string getGroupUrl(string groupId)
        {
            string url;
            // The dictionary also maps URLs to group ids; for a group id it gives the stored URL,
            // an empty string for NoUrlValue, or null if unknown.
            return getGroupsKeyCache().TryGetValue(groupId, out url) ? url : null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setGroupUrl(string id, string url)
        {
            setProperty(id, UrlProperty, url.NotEmpty() ? url : NoUrlValue);
            updateGroupsKeyCache(id, url, false);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setChannelUrl(string teamId, string channelId, string channelName, string channelUrl, bool underTeamsLibrary)
        {
            // The URL is always kept under the channel subkey; private channels also get an entry
            // under PrivateChannels\channelId that getGroupsKeyCache reads when it builds the map.
            setChannelProperty(teamId, channelId, channelName, UrlProperty2, channelUrl);
            if (!underTeamsLibrary)
            {
                string subKey = PrivateChannelsKey + "\\" + channelId;
                // The empty property name holds the owning team id, which getGroupsKeyCache reads
                // back as the group for this channel URL.
                setProperty(subKey, string.Empty, teamId);
                setProperty(subKey, UrlProperty, channelUrl);
                // Passing true keeps the team's own id-to-URL entry from being replaced by the
                // channel URL.
                updateGroupsKeyCache(teamId, channelUrl, true);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool isTeam(string groupId)
        {
            bool cachedValue;
            // Groups missing from the cache count as not being teams.
            return getIsTeamsCache().TryGetValue(groupId, out cachedValue) && cachedValue;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setIsTeam(string groupId, bool isTeam)
        {
            // Storage is written only when the value is new or changed; before the cache is built
            // every call writes, and the cache loads the stored value later.
            if (_isTeamCache == null || !_isTeamCache.ContainsKey(groupId) || _isTeamCache[groupId] != isTeam)
            {
                setProperty(groupId, IsTeamProperty, isTeam.ToString());
                if (_isTeamCache != null) _isTeamCache[groupId] = isTeam;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string getGroupId(string url)
        {
            url = WebHelpers.normalizeUrl(url, true);

            string[] keys = getGroupKeys();
            // BinarySearch must use the same comparer that orders the SortedDictionary, or the key
            // array would not be sorted for it.
            int i = Array.BinarySearch(keys, url, StringComparer.OrdinalIgnoreCase);

            return (i >= 0) ? _groupsKeyCache[keys[i]] : null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public string getContainingGroupId(string url)
        {
            url = WebHelpers.normalizeUrl(url, true);

            string[] keys = getGroupKeys();
            if (keys.isEmptyOrNull()) return null;
            int i = Array.BinarySearch(keys, url, StringComparer.OrdinalIgnoreCase);

            if (i >= 0) return _groupsKeyCache[keys[i]];
            // ~i of 0 means the URL sorts before every key, so no key can be its prefix.
            if (~i == 0) return null;
            // Keys are sorted case-insensitively, so every candidate prefix sorts before the
            // insertion point, the longest one nearest to it; sibling keys can sort in between, so
            // keys are tested walking back. Example: keys "a/x" and "a/y" with lookup "a/x/doc" give
            // ~i = 1, and keys[0] "a/x" is tested as the containing group URL.
            for (int j = ~i - 1; j >= 0; j--)
            {
                string firstGroup = keys[j];
                if (WebHelpers.urlStartsWith(url, firstGroup)) return _groupsKeyCache[firstGroup];
            }
            return null;
        }

        /// <summary>
        /// For team "T", channel "C1" and name "General" this gives "T\Channels\C1-General".
        /// </summary>
        private string getChannelSubkey(string teamId, string channelId, string channelName)
        {
            return string.Format("{0}\\{1}\\{2}-{3}", teamId, ChannelsKey, channelId, channelName);
        }

        private string[] getGroupKeys()
        {
            // Keys of the SortedDictionary come out in OrdinalIgnoreCase order, which the binary
            // searches depend on.
            if (_groupsKeys == null) _groupsKeys = getGroupsKeyCache().Keys.toArray();
            return _groupsKeys;
        }

        private IDictionary<string, bool> getIsTeamsCache()
        {
            // _isTeamCache is only created inside getGroupsKeyCache, so building the group map
            // fills it.
            if (_isTeamCache == null) getGroupsKeyCache();
            return _isTeamCache;
        }

        private IDictionary<string, string> getGroupsKeyCache()
        {
            if (_groupsKeyCache == null)
            {
                // Built once from storage; afterwards only the setters change it, through
                // updateGroupsKeyCache.
                _groupsKeyCache = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                _isTeamCache = new Dictionary<string, bool>();

                string groupId;
                string[] subKeys = getSubKeys();
                for (int i = 0; i < subKeys.Length; i++)
                {
                    groupId = subKeys[i];
                    updateGroupsKeyCache(groupId, getProperty(groupId, UrlProperty), false);
                    // Each group's team flag is loaded at the same time as its URL.
                    _isTeamCache[groupId] = Utils.IsTrue(getProperty(groupId, IsTeamProperty));
                }
                // Private channels entries
                subKeys = getSubKeys(PrivateChannelsKey);
                for (int i = 0; i < subKeys.Length; i++)
                {
                    string channelid = subKeys[i], channelsKey = PrivateChannelsKey + "\\" + channelid;
                    // Entries without a stored team id are skipped.
                    groupId = getProperty(channelsKey, string.Empty);
                    if (groupId.NotEmpty()) updateGroupsKeyCache(groupId, getProperty(channelsKey, UrlProperty), true);
                }
            }

            return _groupsKeyCache;
        }

        private void updateGroupsKeyCache(string groupId, string url, bool isChannel)
        {
            // Does nothing until the map is built, since the build reads storage the setters have
            // already written.
            if (_groupsKeyCache != null && url.NotEmpty())
            {
                if (!url.Equals(NoUrlValue))
                {
                    _groupsKeyCache[url] = groupId;
                    _groupsKeyCache[url.Substring(0, url.LastIndexOf('/'))] = groupId;
                }
                // Only groups get the id-to-URL entry, so a channel URL never replaces its team's
                // URL.
                if (!isChannel) _groupsKeyCache[groupId] = url != NoUrlValue ? url : string.Empty;
                // Forces getGroupKeys to take a new sorted snapshot that includes the added keys.
                _groupsKeys = null;
            }
        }
    }

    public class NavigationConfiguration : BaseConfigurationElement<NavigationConfiguration>
    {
        public static readonly NavigationConfiguration SitesDropDownVisibleItemCount = Create("SitesDropDownVisibleItemCount", 15L);

        public static readonly NavigationConfiguration ShowOpenSiteInBrowser = Create("ShowOpenSiteInBrowser");
        public static readonly NavigationConfiguration HideOpenInBrowser = Create("HideOpenInBrowser").Cache();
        public static readonly NavigationConfiguration HideSuggestedFavorites = Create("HideSuggestedFavorites");
        public static readonly NavigationConfiguration HideSuggestedOfflineFavorites = Create("HideSuggestedOfflineFavorites");

        public static readonly NavigationConfiguration SaveSizeThreshold = Create("SaveSizeThreshold", 500L);

        public static readonly NavigationConfiguration EmulateDoubleClick = Create("EmulateDoubleClick", true).Cache();

        public static readonly NavigationConfiguration AllowDefaultToSocialServer = Create("AllowDefaultToSocialServer", true);
        public static readonly NavigationConfiguration RecentItemsCount = Create("RecentItemsCount", 10L).Cache();
        /// <summary>
        /// Built from RecentItemsCount with PropCreate, so it must stay declared after it;
        /// ChatAndMeetingsCountMax follows the same rule.
        /// </summary>
        public static readonly NavigationConfiguration RecentItemsCountMax = RecentItemsCount.PropCreate("Max", 25L).Cache();
        public static readonly NavigationConfiguration ChatAndMeetingsCount = Create("ChatAndMeetingsCount", 10L).Cache();
        public static readonly NavigationConfiguration ChatAndMeetingsCountMax = ChatAndMeetingsCount.PropCreate("Max", 25L).Cache();
        public static readonly NavigationConfiguration ListSidebarNavigation = Create("ListSidebarNavigation").Cache();
        public static readonly NavigationConfiguration ContentTypeList = ListSidebarNavigation.PropCreate("contentTypeList").TrackUsageOnly();
        public static readonly NavigationConfiguration SupportsRESTForViews = Create("SupportsRESTForViews", true);

        public static readonly NavigationConfiguration OpenInBrowserCommand = Create("OpenInBrowserCommand", "rundll32 url.dll,FileProtocolHandler {0}").TrackUsageOnly().Cache();
        public static readonly NavigationConfiguration GetChangesByTokenFix = Create("GetChangesByTokenFix", false);
        public static readonly NavigationConfiguration DefaultUrlProtocol = Create("DefaultUrlProtocol", "https").Cache();
        public static readonly NavigationConfiguration GetChangesByTokenThrowOnError = GetChangesByTokenFix.PropCreate("GetChangesByTokenThrowOnError");
        /// <summary>
        /// Constructed during this class's static initialization; its constructor reads the
        /// UseCache property at that moment.
        /// </summary>
        public static readonly GetChangesUsingStreamCache GetChangesUsingStream = new GetChangesUsingStreamCache("GetChangesUsingStream");

        public static void addHandler(ISettingChangeListener handler)
        {
            Change += handler.OnChange;
        }

        public static void removeHandler(ISettingChangeListener handler)
        {
            Change -= handler.OnChange;
        }
    }

    public class GetChangesUsingStreamCache : NavigationConfiguration
    {
        /// <summary>
        /// Read only in the constructor, so a later change to UseCache does not affect this
        /// instance.
        /// </summary>
        private bool _useCache;
        /// <summary>
        /// Holds per-library flags and, under the "GetListItems" key, the nullable override; keys
        /// compare case-sensitively.
        /// </summary>
        private IDictionary<string, bool?> _cachedLibraries = new Dictionary<string, bool?>();

        public GetChangesUsingStreamCache(string key)
        {
            Initialize(null, key, null, null);
            _useCache = Utils.IsTrue(getProperty("UseCache"), true);
            if (_useCache) Cache();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool isTrueFor(string libraryId)
        {
            string value = getValue();
            // A global value other than empty or "NotSet" (any case) overrides every per-library
            // value.
            if (value.NotEmpty() && !value.EqualsIgnoreCase("NotSet")) return Utils.IsTrue(value);
            bool? isTrue;
            // With caching off, the value is still stored below but never read back, so each call
            // goes to storage.
            if (_useCache && _cachedLibraries.TryGetValue(libraryId, out isTrue)) return isTrue.GetValueOrDefault();
            // The cast cannot fail because the value just stored is a non-null bool.
            return (bool)(_cachedLibraries[libraryId] = Utils.IsTrue(getProperty(libraryId)));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool? getListItemsOverride()
        {
            bool? isTrue;
            if (!_useCache || !_cachedLibraries.TryGetValue("GetListItems", out isTrue))
            {
                string value = getProperty("GetListItems");
                // An empty property gives null, which is cached too, so with caching on the
                // property is read only once.
                _cachedLibraries["GetListItems"] = isTrue = value.NotEmpty() ? (bool?)Utils.IsTrue(value) : null;
            }
            return isTrue;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void setValueFor(string libraryId, bool value)
        {
            // Storage is written before the cache, matching the order the group setters use.
            setProperty(libraryId, value.ToString());
            _cachedLibraries[libraryId] = value;
        }
    }
}
