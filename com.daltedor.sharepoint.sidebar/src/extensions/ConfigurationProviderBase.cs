/*
 * Holds the sidebar's configuration state. It gathers provisioned sites from an ordered list of
 * provisioning stores and builds the configuration objects for each area from a merged settings
 * provider. Loose preferences are stored through Activator store properties, either as plain
 * strings or as Base64-encoded Java-serialized objects. The constructor runs in a fixed order: the
 * stores and settings exist before provisioned sites are read, and the settings-backed objects
 * exist before the one-time upgrade copies legacy values into them. Property change events go
 * through a PropertyChangeSupport; while events are disabled they are collected, merged by key,
 * and replayed from a background job once re-enabled. A change counter, bumped on every event and
 * on every social server save, lets getSelectedSocialSite reuse its cached answer until something
 * changes.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.sharepoint.offline;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.logging;
using com.daltedor.sharepoint.sidebar.plugins.builtin;
using com.daltedor.sharepoint.sidebar.provisioning;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.suggestions;
using com.daltedor.sharepoint.sidebar.visiblecolumns;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.swt.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions
{

    public abstract partial class ConfigurationProviderBase : java.lang.Object, IConfigurationProvider, com.daltedor.social.IPersistentPreferenceProvider
    {
        /// <summary>
        /// Logger named after this class's Java name; it records deserialization and serialization
        /// failures, fired events, and saved locations.
        /// </summary>
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(((java.lang.Class)typeof(ConfigurationProviderBase)).getName());
        /// <summary>
        /// Sentinel that provisioning stores return for an unset integer setting. It is also the
        /// default for the two people-view status reads.
        /// </summary>
        private const int NOTSET = -1;
        /// <summary>
        /// Read only by loadAskForCheckinOverrided, as a plain boolean where a missing value yields
        /// false.
        /// </summary>
        private const string OverrideAskForCheckinKey = "Sidebar.OverrideAskForCheckinKey";
        /// <summary>
        /// These two keys appear here only in the array returned by getProvisioningKeyList.
        /// </summary>
        private const string UsageLogsIntervalKey = "UsageLogsInterval";
        private const string UsageLogsEmailKey = "UsageLogsEmail";
        /// <summary>
        /// Key for getting or setting social networking server. 
        /// </summary>
        private const string SocialNetworkingServer = "SocialNetworkingServer";
        /// <summary>
        /// Key for getting or setting the selected social site.
        /// </summary>
        private const string SelectedSocialSite = "SelectedSocialSite";
        /// <summary>
        /// Key for getting or setting the last notification time.
        /// </summary>
        private const string LastNotificationTime = "LastNotificationTime";
        /// <summary>
        /// Key for getting or setting the last last check time.
        /// </summary>
        private const string LastObvaroNotificationCheckTime = "LastObvaroNotificationCheckTime";
        /// <summary>
        /// Key for getting or setting the IDs of read notifications.
        /// </summary>
        private const string ReadNotificationsIds = "ReadNotificationsIds";
        /// <summary>
        /// Legacy value read only during upgrade and handed to the social configuration, together
        /// with EnableBusinessCard.
        /// </summary>
        private const string SocialMySiteIndcluded = "SocialMySiteIndcluded";
        private const string PeopleFullViewHeight = "PeopleFullViewHeight";
        private const string PeopleViewStatus = "PeopleViewStatus";
        private const string PeopleViewStatusNonMinimized = "PeopleViewStatusNonMinimized";
        private const string EnableBusinessCard = "EnableBusinessCard";
        /// <summary>
        /// The stored value under this key is a call counter, not a flag: isShowHeaderMappingTip
        /// raises it by one on every call.
        /// </summary>
        private const string ShowHeaderMappingTip = "ShowMsgTipNumber";
        /// <summary>
        /// Also a call counter, raised by isShowRatingTip on every call.
        /// </summary>
        private const string ShowRatingTip = "ShowRatingTip";
        /// <summary>
        /// Key for the favorites list.
        /// </summary>
        public const string FavoriteList = "FavoriteList";
        /// <summary>
        /// Joined with FavoritesRootFolder and a backslash to give the settings path of the
        /// favorites root folder.
        /// </summary>
        public const string FavoritesFolderList = "FavoritesFolderList";
        private const string FavoritesRootFolder = "root";
        private const string VisibleColumnList = "VisibleColumnList";
        /// <summary>
        /// Settings key whose value decides whether the constructor runs upgrade; upgrade writes
        /// "false" here once it finishes.
        /// </summary>
        private const string CallUpgrade = "CallUpgrade";
        /// <summary>
        /// Name under which the provisioned search scope list is kept in settings.
        /// </summary>
        private const string ScopeList = "SearchScopeList";

        private MainPageSupportEmail _mainPageSupportEmail;
        private UploadConfiguration _uploadConfiguration;
        private OpenWebdavBehavior _openWebdavBehavior;
        private SocialConfiguration _socialConfiguration;
        /// <summary>
        /// Built by initFavorites. It is visible to subclasses, and the favorites root folder is
        /// created on top of it.
        /// </summary>
        protected internal ProvisionedFavoriteList _favoriteList;
        protected internal ProvisionedFavoriteFolder _favoritesRoot;

        private ProvisionedVisibleColumnList _visibleColumnList;
        private AnalyticsConfiguration _analyticsConfiguration;
        /// <summary>
        /// Listener registry; addChangeListener and removeChangeListener manage it, and
        /// raiseChangeEvent fires through it.
        /// </summary>
        private java.beans.PropertyChangeSupport _changes;
        /// <summary>
        /// EventData entries held while change events are disabled, with at most one entry per
        /// event name because raiseChangeEvent merges repeats.
        /// </summary>
        private java.util.List _accumulatedEvents;
        /// <summary>
        /// Provisioning stores in lookup order. Each provisioned-value loader returns the answer of
        /// the first store that has a value set.
        /// </summary>
        private java.util.List _stores;
        private ProvisionedSearchScopeList _scopesList;
        private com.daltedor.settings.IMergedSettingsProvider _settings;
        private SearchHistory _searchHistory;
        /// <summary>
        /// Result of the CallUpgrade check made in the constructor, exposed through isCallUpgrade.
        /// </summary>
        private bool _callUpgrade;
        /// <summary>
        /// Kept so getListVisibleColumns can tell ListVisibleColumns whether a column upgrade
        /// happened during construction.
        /// </summary>
        private bool _visibleColumnsCallUpgrade;
        private BrandingConfigurationProvisioned _brandingConfiguration;
        private ISuggestionManager _suggestionManager;
        /// <summary>
        /// Lazily built cache of the UI settings; setUIConfiguration clears it so the next read
        /// reloads from the store.
        /// </summary>
        private UIConfiguration _uiConfig;
        private ListVisibleColumns _listVisibleColumns;
        /// <summary>
        /// Sites collected from all stores, minus those the settings mark as deleted.
        /// </summary>
        protected internal java.util.List _provisionedSites;
        /// <summary>
        /// When false, raiseChangeEvent queues events in _accumulatedEvents instead of firing them.
        /// </summary>
        protected internal bool _changeEventsEnabled;
        /// <summary>
        /// Cached result of the credential-checked social site lookup; it is valid only while the
        /// next field equals _changesCounter.
        /// </summary>
        private ISiteConfiguration _selectedSocialServer;
        private long _selectedSocialServerCounter;
        // after each change of connection status we will increase this field and then we check if we need to calculate _selectedSocialServer field again
        private long _changesCounter;
        private com.daltedor.configurations.EmailConfiguration _emailConfiguration;
        private ConnectionConfiguration _connectionConfiguration;
        private GlobalSitesConfiguration _globalSitesConfiguration;
        // concurrency property
        private bool _isDelayingInitialization;
        // object used for locking _isDelayingInitialization property - used to have concurrency data construct
        private readonly object _isDelayingInitializationLock;

        /// <summary>
        /// Initialization order matters here. _stores and _settings must be set before
        /// registerProvisioningStores and initProvisionedSites run, and upgrade needs the upload,
        /// social and support-email objects already built. Overrides of the virtual methods called
        /// here run before any subclass constructor body.
        /// </summary>
        protected internal ConfigurationProviderBase()
        {
            _stores = new java.util.ArrayList();
            // Starts at 1 while _selectedSocialServerCounter starts at 0, so the first
            // credential-checked getSelectedSocialSite call always computes a fresh result.
            _changesCounter = 1;
            _isDelayingInitialization = false;
            _isDelayingInitializationLock = new java.lang.Object();
            _changes = new java.beans.PropertyChangeSupport(this);
            _changeEventsEnabled = true;
            _accumulatedEvents = new java.util.ArrayList();
            // Must be assigned before registerProvisioningStores, because the registry store is
            // built from _settings.
            _settings = (com.daltedor.settings.IMergedSettingsProvider)com.daltedor.common.Activator.getSettingsProvider();
            registerProvisioningStores(_stores);
            initProvisionedSites();
            // Read analytics configuration
            _analyticsConfiguration = AnalyticsConfiguration.getConfiguration();
            // Publishes the branding's offline registry provider in BridgeContainer under the
            // simple name of the ISpOfflineRegistryProvider interface.
            BridgeContainer.Register(((java.lang.Class)typeof(ISpOfflineRegistryProvider)).getSimpleName(), BrandingProvider.instance().getOfflineRegistryProvider());
            _mainPageSupportEmail = new MainPageSupportEmail(_settings);
            _uploadConfiguration = new UploadConfiguration(_settings);
            _openWebdavBehavior = new OpenWebdavBehavior(_settings);
            _socialConfiguration = SocialConfiguration.getSocialConfiguration();
            _visibleColumnList = new ProvisionedVisibleColumnList(_settings, VisibleColumnList);
            _emailConfiguration = new com.daltedor.configurations.EmailConfiguration(_settings);
            _connectionConfiguration = ConnectionConfiguration.getConfiguration();
            // Runs after _settings is set, because both favorites objects read from it.
            initFavorites();

            // Any value other than a case-insensitive "false" enables the upgrade, including a
            // missing value. So a fresh installation upgrades once, and then upgrade writes
            // "false".
            _callUpgrade = (string.Equals("false", _settings.getValue(CallUpgrade), StringComparison.OrdinalIgnoreCase)) ? false : true;
            if (_callUpgrade)
            {
                upgrade();
            }
            _visibleColumnsCallUpgrade = _visibleColumnList.isCallUpgrade();
            if (_visibleColumnsCallUpgrade)
            {
                // The legacy visible columns were stored as a serialized array. loadObject yields
                // null when the key is empty or decoding fails, and that null is passed on to
                // upgrade.
                ListColumn[] oldVisibleCols = (ListColumn[])loadObject("SideBar.VisibleColumns");
                _visibleColumnList.upgrade(oldVisibleCols);
            }

            _searchHistory = new SearchHistory();
            _scopesList = new ProvisionedSearchScopeList(_settings, ScopeList);
            _brandingConfiguration = BrandingConfigurationProvisioned.getBrandingConfiguration();
            _globalSitesConfiguration = GlobalSitesConfiguration.getGlobalSitesConfiguration();
        }

        /// <summary>
        /// True when at least one store supplied a site that was not removed by synchDeletedSites.
        /// </summary>
        public virtual bool hasProvisionedSites()
        {
            return _provisionedSites.isEmpty() == false;
        }

        /// <summary>
        /// A server counts as set when it is non-empty and not exactly "None". The comparison is
        /// case-sensitive, so "none" counts as a server.
        /// </summary>
        public static bool hasSocialServer(string socialServer)
        {
            return JTextUtil.notEmpty(socialServer) && !"None".Equals(socialServer);
        }


        /// <summary>
        /// Abstract members: subclasses own the site list itself, including storing, filtering,
        /// sorting and looking up site configurations.
        /// </summary>
        public abstract java.util.List getSiteConfigurations(int filterFlags, Predicate filter);
        public abstract ISiteConfiguration getProvisionedDefaultSocialServer();

        public abstract bool addSiteConfiguration(ISiteConfiguration conf);
        public abstract void removeSiteConfiguration(ISiteConfiguration config);
        public abstract void updateSiteConfiguration(ISiteConfiguration site, bool updateSettings);
        public abstract void updateSiteConfiguration(ISiteConfiguration site, bool updateSettings, bool addToList, bool raiseSaveChanges);
        public abstract void updateSocialServerIfNeeded();
        public abstract bool autoUpdateFriendlyName(ISiteConfiguration siteConfig, ContentSite newOne, bool updateSettings);
        public abstract void init();
        public abstract void reloadSitesList();
        public abstract void setSiteConfigurations(java.util.List @in, java.util.List @out);
        public abstract ISiteConfiguration createSiteConfiguration();
        public abstract LONG getExternalListenerHandle();
        public abstract void setSocialServer(string server, bool runGlobalDiscovering, com.daltedor.utils.IProperties properties);
        public abstract bool isMySiteDisplayed();
        public abstract ISiteConfiguration getProvisionedDefaultSearchSite();
        public abstract void addProvisionedSites(java.util.List list, IProvisioningSource source);
        public abstract java.util.List getSiteConfigurations(int filterFlags);
        public abstract bool isKnownSite(string siteUrl, bool useIgnoreCertificateErrors);
        public abstract void clearKnownSites();
        public abstract void registerKnownSite(ISiteConfiguration siteConfiguration);
        public abstract ISiteConfiguration getOfflineSiteConfig();
        public abstract bool isPersonalSite(ISiteConfiguration siteConfiguration);
        public abstract ISiteConfiguration findSiteConfiguration(string siteUrl, int filterFlags);
        public abstract void applySort(string column, string direction);
        public abstract bool siteExists(ISiteConfiguration siteConfig);
        public abstract object[] getHomeState();
        public abstract void setHomeState(object[] titles, object[] actions);

        /// <summary>
        /// Both branches end in raiseChangeEvent(false). When events are enabled, the call goes
        /// through an extra SecondJob built with true; otherwise it is made directly, and the
        /// list-changed job it schedules then queues the event.
        /// </summary>
        protected internal virtual void onShowMySiteChanged(bool isIncluded)
        {
            if (_changeEventsEnabled)
            {
                new AnonymousSecondJob(this, true).schedule();
            }
            else
            {
                raiseChangeEvent(false);
            }
        }

        /// <summary>
        /// Order sets precedence: the preference store is added before the registry store, so its
        /// values win in the provisioned-value loaders.
        /// </summary>
        protected internal virtual void registerProvisioningStores(java.util.List stores)
        {
            stores.add(new PreferenceStoreProvisioningStore(Activator.getDefault().getPreferenceStore()));
            stores.add(new RegistryProvisioningStore(_settings));
        }

        /// <summary>
        /// Initializes the provisioned sites list.
        /// </summary>
        protected internal virtual void initProvisionedSites()
        {
            // Replaced on every call rather than cleared, so any list returned earlier keeps its
            // old contents.
            _provisionedSites = new java.util.ArrayList();
            java.util.Iterator it = _stores.iterator();
            while (it.hasNext())
            {
                IProvisioningStore store = (IProvisioningStore)it.next();
                // Sites from all stores are appended as they are; the same site supplied by two
                // stores appears twice.
                _provisionedSites.addAll(store.getProvisionedSites());
            }

            // Deleted-site filtering needs the full list, so it runs only after every store has
            // been read.
            synchDeletedSites();
        }

        protected internal virtual void initFavorites()
        {
            _favoriteList = new ProvisionedFavoriteList(_settings, FavoriteList);
            // Legacy favorites are copied into the provisioned list only when the list reports
            // that an upgrade is due.
            if (_favoriteList.isCallUpgrade())
            {
                _favoriteList.upgrade(Favorites.getInstance().getFavorites());
            }
            // For example, the root folder lives at the settings path "FavoritesFolderList\root"
            // and is bound to _favoriteList.
            _favoritesRoot = new ProvisionedFavoriteFolder(_settings, FavoritesFolderList + "\\" + FavoritesRootFolder, _favoriteList);
        }

        /// <summary>
        /// Copies legacy values into the newer configuration objects: provisioned upload flags,
        /// default view, social flags, and the support email message. Missing legacy values arrive
        /// as null.
        /// </summary>
        private void upgrade()
        {
            _uploadConfiguration.upgrade(loadProvisionedAskForContentType(), loadProvisionedWarnAboutCheckin(), loadProvisionedAskForCheckin());
            ContentLinksConfiguration.upgrade(getUseDefaultView());
            _socialConfiguration.upgrade(loadBooleanOrNull(SocialMySiteIndcluded), loadBooleanOrNull(EnableBusinessCard));
            _mainPageSupportEmail.upgrade(JMessageUtil.getMessage(null, "MainPageSupportEmail"));
            // Marks the upgrade as done before the standalone-only steps below, so those steps are
            // not retried on a later start even if they throw.
            _settings.setValue(CallUpgrade, java.lang.Boolean.toString(false));

            // The application and drag-and-drop settings are migrated only when the sidebar is not
            // running in an embedded window.
            if (JUIUtil.EMBEDDED_WINDOW == false)
            {
                ApplicationConfiguration.getApplicationConfiguration().upgrade(loadBooleanOrNull("StandaloneSideBar.OpenTiledWithNotes"));
                // The legacy value is copied only if it exists and the target setting can still be
                // edited. The legacy key is read twice, once for the check and once for the value.
                if (getDndFilesInsteadOfLinks() != null && DNDConfiguration.DragFilesInsteadOfLinks.isEditable())
                {
                    DNDConfiguration.DragFilesInsteadOfLinks.setValue(getDndFilesInsteadOfLinks().booleanValue());
                }
            }
        }

        /// <summary>
        /// Reverses saveObject by decoding Base64 and then Java-deserializing the bytes. An empty
        /// stored value returns null, and any decoding or class failure is logged as SEVERE and
        /// also returns null, so callers cannot tell a missing value from a broken one.
        /// </summary>
        public virtual object loadObject(string key)
        {
            string value = loadString(key);
            if (JTextUtil.IsNullOrEmpty(value))
            {
                return null;
            }
            try
            {
                java.io.ByteArrayInputStream bais = new java.io.ByteArrayInputStream(Utils.fromBase64(value));
                object o = new java.io.ObjectInputStream(bais).readObject();
                return o;
            }
            catch (Exception e)
            {
                Log.log(java.util.logging.Level.SEVERE, "problem loadObject " + key, e);
            }
            return null;
        }

        /// <summary>
        /// Only sites whose settings came from provisioning have a settings key to delete; other
        /// sites leave settings untouched.
        /// </summary>
        protected internal virtual void onSiteRemoved(ISiteConfiguration site)
        {
            if (site.isSettingsProvisioned())
            {
                _settings.deleteValue(site.getProvisionedSiteKey(), false);
            }
        }

        /// <summary>
        /// Writes the site's current flags back under its provisioned key, one sub-value at a time,
        /// and skips each value the settings mark read-only. Sites that are not
        /// settings-provisioned are ignored.
        /// </summary>
        protected internal virtual void onSiteUpdated(ISiteConfiguration site)
        {
            if (site.isSettingsProvisioned() == false)
            {
                return;
            }
            string siteKey = site.getProvisionedSiteKey();

            string integratedSecurityKey = siteKey + "\\IntegratedSecurity";
            if (!_settings.isReadOnly(integratedSecurityKey))
            {
                _settings.setValue(integratedSecurityKey, java.lang.String.valueOf(site.isIntegratedSecurity()));
            }

            string subSitesHiddenKey = siteKey + "\\SubSitesHidden";
            if (!_settings.isReadOnly(subSitesHiddenKey))
            {
                _settings.setValue(subSitesHiddenKey, java.lang.String.valueOf(site.getSubSitesHidden()));
            }

            string useOwaKey = siteKey + "\\UseOWA";
            if (!_settings.isReadOnly(useOwaKey))
            {
                _settings.setValue(useOwaKey, java.lang.String.valueOf(site.getOpenInWebApps()));
            }

            string supportsPreviewKey = siteKey + "\\SupportsPreview";
            if (!_settings.isReadOnly(supportsPreviewKey))
            {
                // A site that has no preview answer yet is stored as supporting preview, so the
                // value written is "true".
                object supportsPreview = site.supportsPreview() != null ? site.supportsPreview() : java.lang.Boolean.valueOf(true);
                _settings.setValue(supportsPreviewKey, java.lang.String.valueOf(supportsPreview));
            }

            string browserAuthenticationKey = siteKey + "\\BrowserAuthentication";
            if (!_settings.isReadOnly(browserAuthenticationKey))
            {
                _settings.setValue(browserAuthenticationKey, java.lang.String.valueOf(site.isBrowserAuthentication()));
            }

            string defaultApplicationPageKey = siteKey + "\\DefaultApplicationPage";
            if (!_settings.isReadOnly(defaultApplicationPageKey))
            {
                // A null or empty default page is written as "" rather than skipped, which clears
                // any earlier value.
                _settings.setValue(defaultApplicationPageKey, JTextUtil.notEmpty(site.getDefaultApplicationPage()) ? site.getDefaultApplicationPage() : "");
            }

            // The certificate id sits one level deeper, under the IntegratedSecurity sub-key; an
            // empty id is written as "".
            string clientCertificateIdKey = siteKey + "\\IntegratedSecurity\\ClientCertificateId";
            if (!_settings.isReadOnly(clientCertificateIdKey))
            {
                _settings.setValue(clientCertificateIdKey, JTextUtil.notEmpty(site.getClientCertificateId()) ? site.getClientCertificateId() : "");
            }
        }

        /// <summary>
        /// Removes provisioned sites whose settings key is marked deleted. It then cleans deleted
        /// entries under "Sites" that no provisioned source still defines.
        /// </summary>
        private void synchDeletedSites()
        {
            // Iterates over an array copy, so removing items from _provisionedSites does not
            // disturb the loop.
            ISiteConfiguration[] all = (ISiteConfiguration[])_provisionedSites.toArray(new ISiteConfiguration[0]);
            // remove deleted items..
            foreach (ISiteConfiguration config in all)
            {
                string key = config.getProvisionedSiteKey();
                if (_settings.isDeleted(key))
                {
                    _provisionedSites.remove(config);
                }
            }

            // This second pass scans the raw "Sites" sub-keys, covering entries that may not match
            // any loaded provisioned site.
            foreach (string name in _settings.getSubItems("Sites"))
            {
                string key = "Sites\\" + name;
                if (_settings.isDeleted(key))
                {
                    // A deleted key that still has a provisioned value is left alone. Only one
                    // with no provisioned value is deleted for good.
                    object value = _settings.getProvisionedValue(key);
                    if (value == null)
                    {
                        // ensure we will remove old site..
                        _settings.deleteValue(key, false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first store's setting that is not NOTSET, or null when no store sets it.
        /// Only 1 maps to true, so for example 0 or 2 both give false.
        /// </summary>
        private java.lang.Boolean loadProvisionedAskForContentType()
        {
            java.util.Iterator it = _stores.iterator();
            while (it.hasNext())
            {
                IProvisioningStore store = (IProvisioningStore)it.next();
                int askForContentType = store.getAskForContentType();
                if (askForContentType != NOTSET)
                {
                    if (askForContentType == 1)
                        return java.lang.Boolean.valueOf(true);
                    return java.lang.Boolean.valueOf(false);
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-store-wins lookup as the content-type loader: 1 gives true, any other set
        /// value gives false, and no value gives null.
        /// </summary>
        private java.lang.Boolean loadProvisionedWarnAboutCheckin()
        {
            java.util.Iterator it = _stores.iterator();
            while (it.hasNext())
            {
                IProvisioningStore store = (IProvisioningStore)it.next();
                int warnAboutCheckin = store.getWarnAboutCheckin();
                if (warnAboutCheckin != NOTSET)
                {
                    if (warnAboutCheckin == 1)
                        return java.lang.Boolean.valueOf(true);
                    return java.lang.Boolean.valueOf(false);
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the two boolean loaders, this one passes the store's integer through unchanged,
        /// for example 2 becomes Integer 2.
        /// </summary>
        private java.lang.Integer loadProvisionedAskForCheckin()
        {
            java.util.Iterator it = _stores.iterator();
            while (it.hasNext())
            {
                IProvisioningStore store = (IProvisioningStore)it.next();
                int askForCheckin = store.getAskForCheckin();
                if (askForCheckin != NOTSET)
                {
                    return java.lang.Integer.valueOf(askForCheckin);
                }
            }
            return null;
        }

        private java.lang.Boolean getUseDefaultView()
        {
            return loadBooleanOrNull("Sidebar.UseDefaultView");
        }

        /// <summary>
        /// An empty or missing value gives null. Anything else goes through parseBoolean, so only a
        /// case-insensitive "true" gives true, and "yes" gives false.
        /// </summary>
        private java.lang.Boolean loadBooleanOrNull(string key)
        {
            string value = loadString(key);
            return !JTextUtil.notEmpty(value) ? null : java.lang.Boolean.valueOf(java.lang.Boolean.parseBoolean(value));
        }

        /// <summary>
        /// The drag-and-drop flag may be stored as plain text or as an older serialized object;
        /// loadBooleanBackwardCompat accepts both.
        /// </summary>
        private java.lang.Boolean getDndFilesInsteadOfLinks()
        {
            return loadBooleanBackwardCompat("Sidebar.DndFilesInsteadOfLinks");
        }

        /// <summary>
        /// Returns defaultValue when the stored text is empty or not a valid integer. For example
        /// "12" gives 12, while "abc" or "" gives defaultValue.
        /// </summary>
        protected internal virtual int loadInt(string key, int defaultValue)
        {
            string sz = loadString(key);
            try
            {
                if (JTextUtil.notEmpty(sz))
                {
                    return java.lang.Integer.valueOf(sz).intValue();
                }
            }
            catch (java.lang.NumberFormatException)
            {
            }
            return defaultValue;
        }

        protected internal virtual void saveInt(string key, int value)
        {
            saveString(key, Convert.ToString(value));
        }

        /// <summary>
        /// Every typed load and save in this class goes through this pair, so overriding them moves
        /// all preferences to another store.
        /// </summary>
        public virtual string loadString(string key)
        {
            return Activator.getStoreProperty(key);
        }

        protected internal virtual void saveString(string key, string str)
        {
            Activator.saveStoreProperty(key, str);
        }

        /// <summary>
        /// A stored "None" becomes "" only when both branding flags report false; otherwise "None"
        /// is returned as stored.
        /// </summary>
        public virtual string getSocialServer()
        {
            string server = loadString(SocialNetworkingServer);
            if ("None".Equals(server) && BrandingProvider.FALSE.isFalse() && BrandingProvider.SECOND_FALSE.isFalse())
            {
                return "";
            }
            return server;
        }

        /// <summary>
        /// Resolves the social site in steps. First it may auto-select a SharePoint Online site.
        /// Then it looks up the stored server among resolved, credentialed persistent sites.
        /// Finally, if asked, it falls back to the provisioned default. It returns null when every
        /// step fails.
        /// </summary>
        private ISiteConfiguration internalGetSelectedSocialSite(bool checkProvisioned, bool force365)
        {
            string socialServer = getSocialServer();
            // Auto-selection runs when force365 is set, or when no server is stored and
            // auto-selection is not both disabled and read-only. These two flags are read from the
            // provider returned by ExtensionsHelper, not from this instance.
            if (force365 || (hasSocialServer(socialServer) == false && (!ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelection() || !ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelectionReadOnly())))
            {
                // forceOffice365SiteAsSocialSite may also save the chosen server, which bumps
                // _changesCounter.
                ISiteConfiguration site = forceOffice365SiteAsSocialSite();
                if (site != null)
                    socialServer = site.getSocialNetworkingServer();
            }
            if (hasSocialServer(socialServer))
            {
                var st = new SocialSitePredicate(this);
                // The lookup is limited to persistent sites that are resolved, have credentials
                // and name a social server.
                ISiteConfiguration config = SitesConfiguration.findSiteConfiguration(socialServer, getSiteConfigurations(IConfigurationProvider.PersistentSites, st), true);
                if (config != null)
                {
                    return config;
                }
            }
            if (checkProvisioned)
            {
                ISiteConfiguration provisioned = getProvisionedDefaultSocialServer();
                // The provisioned default is used only when no server is stored, or when the
                // stored server matches, ignoring case, the top-level URL of the provisioned
                // site's URL.
                if (provisioned != null && (JTextUtil.IsNullOrEmpty(socialServer) || string.Equals(socialServer, JWebUtil.getTopLevelSiteURL(provisioned.getSiteUrl()), StringComparison.OrdinalIgnoreCase)))
                    return provisioned;
            }
            return null;
        }

        /// <summary>
        /// True only when the list is non-empty and every site shares the first site's top-level
        /// URL, ignoring case. For example, two sites under one top-level URL give true; a null or
        /// empty list gives false.
        /// </summary>
        private bool hasSingleHost(java.util.List configs)
        {
            if (JColl.hasElements(configs))
            {
                string hostString = ((ISiteConfiguration)configs.get(0)).getSiteUrl();
                hostString = (JWebUtil.getTopLevelSiteURL(hostString));
                java.util.Iterator @in = configs.iterator();
                while (@in.hasNext())
                {
                    ISiteConfiguration curr = (ISiteConfiguration)@in.next();
                    if (!string.Equals(hostString, JWebUtil.getTopLevelSiteURL(curr.getSiteUrl()), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bumping the counter under the lock forces the next credential-checked
        /// getSelectedSocialSite call to recompute instead of returning the cached site.
        /// </summary>
        public virtual void setSocialServer(string server)
        {
            saveString(SocialNetworkingServer, server);
            lock (this)
            {
                _changesCounter++;
            }
        }

        /// <summary>
        /// Chooses the first resolved, credentialed SharePoint Online site that has a social
        /// server, and saves that server. It does this only if all SharePoint Online sites share
        /// one host; otherwise it returns null and saves nothing.
        /// </summary>
        private ISiteConfiguration forceOffice365SiteAsSocialSite()
        {
            ISiteConfiguration config = null;
            var st = new SharepointOnlinePredicate(this);
            java.util.List configs365 = getSiteConfigurations(IConfigurationProvider.PersistentSites, st);
            var st1 = new SocialOnlineSitePredicate(this);
            java.util.List socialConfigs365 = getSiteConfigurations(IConfigurationProvider.PersistentSites, st1);
            if (JColl.hasElements(socialConfigs365) && hasSingleHost(configs365))
            {
                config = (ISiteConfiguration)socialConfigs365.get(0);
                setSocialServer(((ISiteConfiguration)socialConfigs365.get(0)).getSocialNetworkingServer());
            }
            return config;
        }

        /// <summary>
        /// Schedules a job that raises EVENT_CONFIGURATIONS_LIST_CHANGED with newValue set to
        /// !sync, using sync as the merge override flag.
        /// </summary>
        protected internal void raiseChangeEvent(bool sync)
        {
            new AnonymousSecondJob2(this, sync).schedule();
        }

        public virtual GlobalSitesConfiguration getGlobalSitesConfiguration()
        {
            return _globalSitesConfiguration;
        }

        private void raiseChangeEvent(string eventName, object oldValue, object newValue)
        {
            raiseChangeEvent(eventName, oldValue, newValue, true);
        }

        /// <summary>
        /// Bumps the change counter, then fires the event outside the lock, or queues it when
        /// events are disabled. A queued event with the same name as an existing entry updates that
        /// entry instead of adding a new one.
        /// </summary>
        private void raiseChangeEvent(string eventName, object oldValue, object newValue, bool @override)
        {
            lock (this)
            {
                // The counter rises even for queued events, so the cached social site is
                // invalidated as soon as the change is recorded.
                _changesCounter++;
                if (_changeEventsEnabled == false)
                {
                    java.util.Iterator it = _accumulatedEvents.iterator();
                    while (it.hasNext())
                    {
                        EventData eventData = (EventData)it.next();
                        if (eventData.key.Equals(eventName))
                        {
                            // The merged entry keeps its first oldValue. Its newValue is replaced
                            // when override is set or it had none. For example, queuing "A" with
                            // new 1 and then again with new 2 and override false leaves 1.
                            if (eventData.newValue == null || @override)
                            {
                                eventData.newValue = newValue;
                            }
                            return;
                        }
                    }
                    _accumulatedEvents.add(new EventData(eventName, oldValue, newValue));
                    return;
                }
            }
            try
            {
                Log.log(java.util.logging.Level.FINE, "Raising event " + eventName);
                // Firing happens outside the lock, so listeners can call back into this object.
                // Any exception from a listener is logged instead of propagating.
                _changes.firePropertyChange(new java.beans.PropertyChangeEvent(this, eventName, oldValue, newValue));
            }
            catch (Exception e)
            {
                Log.log(java.util.logging.Level.SEVERE, "Firing events failed.", e);
            }
        }

        /// <summary>
        /// A missing key parses as false, so this overload cannot tell a missing value from one
        /// stored as false.
        /// </summary>
        protected internal virtual bool loadBoolean(string key)
        {
            return java.lang.Boolean.parseBoolean(loadString(key));
        }

        /// <summary>The stored flag, or defaultValue when none is stored.</summary>
        protected internal virtual bool loadBoolean(string key, bool defaultValue)
        {
            string value = loadString(key);
            return JTextUtil.IsNullOrEmpty(value) ? defaultValue : java.lang.Boolean.parseBoolean(value);
        }

        protected internal virtual void saveBoolean(string key, bool value)
        {
            saveString(key, java.lang.String.valueOf(value));
        }

        /// <summary>
        /// Java-serializes obj and stores it as a Base64 string under key. If serialization fails,
        /// the error is logged and rethrown as a RuntimeException, and nothing is saved.
        /// </summary>
        public virtual void saveObject(string key, object obj)
        {
            java.io.ByteArrayOutputStream baos = new java.io.ByteArrayOutputStream();
            try
            {
                new java.io.ObjectOutputStream(baos).writeObject(obj);
            }
            catch (java.io.IOException e)
            {
                Log.log(java.util.logging.Level.SEVERE, "problem saveOject;  Serializtion failed " + key, e);
                throw new java.lang.RuntimeException("Serializtion failed", e);
            }
            byte[] all = baos.toByteArray();
            saveString(key, Utils.toBase64(all));
        }

        /// <summary>
        /// Accepts a plain "true" or "false" in any case; otherwise it tries the older serialized
        /// form and casts that object to a string. It returns null when neither form is present.
        /// </summary>
        private java.lang.Boolean loadBooleanBackwardCompat(string key)
        {
            string value = loadString(key);
            if (string.Equals(value, "false", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return java.lang.Boolean.valueOf(java.lang.Boolean.parseBoolean(value));
            }
            value = (string)loadObject(key);
            return (value == null) ? null : java.lang.Boolean.valueOf(java.lang.Boolean.parseBoolean(value));
        }

        public virtual bool isCallUpgrade()
        {
            return _callUpgrade;
        }

        /// <summary>
        /// Defaults to 310 when the stored height is missing or not a number.
        /// </summary>
        public virtual int getPeopleFullViewHeight()
        {
            return loadInt(PeopleFullViewHeight, 310);
        }

        public virtual void setPeopleFullViewHeight(int height)
        {
            saveInt(PeopleFullViewHeight, height);
        }

        public virtual int getPeopleViewStatus()
        {
            return loadInt(PeopleViewStatus, NOTSET);
        }

        public virtual void setPeopleViewStatus(int status)
        {
            saveInt(PeopleViewStatus, status);
        }

        public virtual int getPeopleViewStatusNonMinimized()
        {
            return loadInt(PeopleViewStatusNonMinimized, NOTSET);
        }

        public virtual void setPeopleViewStatusNonMinimized(int status)
        {
            saveInt(PeopleViewStatusNonMinimized, status);
        }

        public virtual string getObvaroNotificationsLastCheckTime()
        {
            return loadString(LastObvaroNotificationCheckTime);
        }

        public virtual void setObvaroNotificationsLastCheckTime(long timestamp)
        {
            saveString(LastObvaroNotificationCheckTime, Convert.ToString(timestamp));
        }

        public virtual string getLastNotificationTime()
        {
            return loadString(LastNotificationTime);
        }

        public virtual void setLastNotificationTime(long timestamp)
        {
            saveString(LastNotificationTime, Convert.ToString(timestamp));
        }

        public virtual string getReadNotificationIds()
        {
            return loadString(ReadNotificationsIds);
        }

        public virtual void setReadNotificationIds(string notificationsIds)
        {
            saveString(ReadNotificationsIds, notificationsIds);
        }

        public virtual bool isEmptySocialServer()
        {
            return hasSocialServer(getSocialServer()) == false;
        }

        public virtual ISiteConfiguration getSelectedSocialSite(bool checkCredentials, bool force365)
        {
            if (checkCredentials == false)
            {
                return internalGetSelectedSocialSite(checkCredentials, force365);
            }
            long counter;
            lock (this)
            {
                if (_selectedSocialServerCounter == _changesCounter)
                {
                    // no changes in connection statuses...
                    return _selectedSocialServer;
                }
                else
                {
                    // some change in status of connection... (remember current state..)
                    counter = _changesCounter;
                }
            }
            ISiteConfiguration tmp = internalGetSelectedSocialSite(checkCredentials, force365);
            lock (this)
            {
                //  now  we calculating  selected site config...
                _selectedSocialServerCounter = counter;
                _selectedSocialServer = tmp;
            }
            return tmp;
        }

        public virtual SearchHistory getSearchHistory()
        {
            return _searchHistory;
        }

        public virtual bool isDisableSocialServerAutoSelection()
        {
            return _socialConfiguration.getDisableSocialServerAutoSelection();
        }

        public virtual bool isDisableSocialServerAutoSelectionReadOnly()
        {
            return _socialConfiguration.IsDisableSocialServerAutoSelectionReadOnly();
        }

        public virtual SocialConfiguration getSocialConfiguration()
        {
            return _socialConfiguration;
        }

        /// <summary>
        /// Each call raises the counter. The tip shows on the first call (count 0), and after that
        /// only when the count is a multiple of 30 and enterprise content is not shown. For
        /// example, counts 1 to 29 give false, and count 30 gives true outside enterprise mode.
        /// </summary>
        public virtual bool isShowHeaderMappingTip()
        {
            int cnt = loadInt(ShowHeaderMappingTip, 0);
            bool ret = cnt == 0 || (!JUIUtil.showEnterpriseContent() && cnt % 30 == 0);
            saveInt(ShowHeaderMappingTip, cnt + 1);
            return ret;
        }

        /// <summary>
        /// Each call raises the counter, and the tip shows when the count before the increment is
        /// 0, 30, 60 and so on.
        /// </summary>
        public virtual bool isShowRatingTip()
        {
            int cnt = loadInt(ShowRatingTip, 0);
            bool ret = cnt % 30 == 0;
            saveInt(ShowRatingTip, cnt + 1);
            return ret;
        }

        public virtual string getSitesSortColumnName()
        {
            return getGlobalSitesConfiguration().getSortColumnName();
        }

        public virtual string getSitesSortColumnDirection()
        {
            return getGlobalSitesConfiguration().getSortColumnDirection();
        }

        public virtual bool ifDisableCustomCredentials()
        {
            return getGlobalSitesConfiguration().getDisableCustomCredentials();
        }

        public virtual void addChangeListener(java.beans.PropertyChangeListener listener)
        {
            _changes.addPropertyChangeListener(listener);
        }

        public virtual bool hasStandaloneWindow()
        {
            return false;
        }

        public virtual void removeChangeListener(java.beans.PropertyChangeListener listener)
        {
            _changes.removePropertyChangeListener(listener);
        }

        /// <summary>
        /// Switches event delivery. Re-enabling takes a snapshot of the queued events and clears
        /// the queue under the lock, then replays the snapshot from a background job. Disabling
        /// also clears the queue, so events still pending at that moment are discarded.
        /// </summary>
        public void setChangeEventsEnabled(bool isEnabled)
        {
            EventData[] allEvents;
            lock (this)
            {
                _changeEventsEnabled = isEnabled;
                if (isEnabled)
                {
                    allEvents = (EventData[])_accumulatedEvents.toArray(new EventData[_accumulatedEvents.size()]);
                }
                else
                {
                    allEvents = new EventData[0];
                }
                _accumulatedEvents.clear();
            }
            if (JColl.hasElements(allEvents))
            {
                // Replay goes through raiseChangeEvent again, so if events are disabled again
                // before the job runs, the replayed events are queued once more and the counter
                // rises again.
                new AnonymousSecondJob3(this, allEvents).schedule();
            }
        }

        protected internal void raiseSocialNetworkingChangeEvent(com.daltedor.utils.IProperties prms)
        {
            raiseChangeEvent("EVENT_SOCIALNETWROKING_CHANGED", null, prms);
        }

        protected internal virtual java.util.List getSiteOrder()
        {
            return (java.util.List)loadObject("Sidebar.SiteOrder");
        }

        /// <summary>
        /// Builds the cache under the lock on first use. Missing values give false for
        /// always-on-top, 0 for both widths, null for the order key, and true for ascending order.
        /// </summary>
        public virtual UIConfiguration getUIConfiguration()
        {
            lock (this)
            {
                if (_uiConfig == null)
                {
                    _uiConfig = new UIConfiguration();
                    _uiConfig.setAlwaysOnTop(loadBoolean("StandaloneSideBar.AlwaysOnTop"));
                    _uiConfig.setPropertyNameWidth(loadInt("SideBar.PropertyNameWidth", 0));
                    _uiConfig.setPropertyValueWidth(loadInt("SideBar.PropertyValueWidth", 0));
                    _uiConfig.setOrderByKey(loadString("SideBar.OrderByKey"));
                    _uiConfig.setOrderIsAscending(loadBoolean("SideBar.OrderIsAscending", true));
                }
                return _uiConfig;
            }
        }

        /// <summary>
        /// Saves every field, then drops the cache, so getUIConfiguration returns a fresh object
        /// read back from the store rather than the caller's instance.
        /// </summary>
        public virtual void setUIConfiguration(UIConfiguration uiConfiguration)
        {
            lock (this)
            {
                saveBoolean("StandaloneSideBar.AlwaysOnTop", uiConfiguration.getAlwaysOnTop());
                saveInt("SideBar.PropertyNameWidth", uiConfiguration.getPropertyNameWidth());
                saveInt("SideBar.PropertyValueWidth", uiConfiguration.getPropertyValueWidth());
                saveString("SideBar.OrderByKey", uiConfiguration.getOrderByKey());
                saveBoolean("SideBar.OrderIsAscending", uiConfiguration.getOrderIsAscending());
                _uiConfig = null;
            }
        }

        /// <summary>
        /// Created on first call from the visible column list and the upgrade flag recorded during
        /// construction.
        /// </summary>
        public virtual ListVisibleColumns getListVisibleColumns()
        {
            if (_listVisibleColumns == null)
            {
                _listVisibleColumns = new ListVisibleColumns(_visibleColumnList, _visibleColumnsCallUpgrade);
            }
            return _listVisibleColumns;
        }

        public virtual void raiseVisibleColumnsChanged()
        {
            raiseChangeEvent("EVENT_VISIBLE_COLUMNS_CHANGED", null, null);
        }

        public virtual BrandingConfigurationProvisioned getBrandingConfiguration()
        {
            return _brandingConfiguration;
        }

        public virtual UploadConfiguration getUploadConfiguration()
        {
            return _uploadConfiguration;
        }

        public virtual OpenWebdavBehavior getOpenWebdavBehavior()
        {
            return _openWebdavBehavior;
        }

        public virtual ProvisionedFavoriteList getFavoriteList()
        {
            return _favoriteList;
        }

        public virtual ProvisionedFavoriteFolder getFavoritesRoot()
        {
            return _favoritesRoot;
        }

        public virtual ProvisionedSearchScopeList getSearchScopeList()
        {
            return _scopesList;
        }

        public virtual void setSiteOrder(java.util.List siteOrder)
        {
            saveObject("Sidebar.SiteOrder", siteOrder);
        }

        /// <summary>
        /// When the start page setting is AllSites, any saved location is ignored. Otherwise a
        /// missing or unreadable saved location also falls back to the all-favorites item.
        /// </summary>
        public virtual IFavorite getStoredLocation()
        {
            StartPageEnum sp = StartPageEnum.FromSettings();
            if (sp == StartPageEnum.AllSites)
                return Favorite.create(AllFavoritesViewItem.instance);
            IFavorite fav = (IFavorite)loadObject("Sidebar.StoredLocation");
            IFavorite result = (fav == null) ? Favorite.create(AllFavoritesViewItem.instance) : fav;
            return result as IFavorite;
        }

        /// <summary>
        /// A null value is stored as an empty string; loadObject maps that back to null, and
        /// getStoredLocation then returns the all-favorites item.
        /// </summary>
        public virtual void setStoredLocation(IFavorite value)
        {
            Log.fine(JTextUtil.format("Saving location <{0}>", value == null ? "" : value.getFullUrl()));
            const string storedLocationKey = "Sidebar.StoredLocation";
            if (value != null)
            {
                saveObject(storedLocationKey, value);
            }
            else
            {
                saveString(storedLocationKey, String.Empty);
            }
        }

        /// <summary>
        /// Loaded on first use from its serialized form, or created empty when nothing loads.
        /// Changes are kept only after saveSuggestionManager is called.
        /// </summary>
        public virtual ISuggestionManager getSuggestionManager()
        {
            if (_suggestionManager == null)
            {
                _suggestionManager = (ISuggestionManager)loadObject("Sidebar.suggestionManager");
                if (_suggestionManager == null)
                {
                    _suggestionManager = new SuggestionManager();
                }
            }
            return _suggestionManager;
        }

        public virtual void saveSuggestionManager(ISuggestionManager suggestionManager)
        {
            saveObject("Sidebar.suggestionManager", suggestionManager);
        }

        public virtual void setDndFilesInsteadOfLinks(bool value)
        {
            saveBoolean("Sidebar.DndFilesInsteadOfLinks", value);
        }

        public virtual bool supportsPromptAuthentication()
        {
            return false;
        }

        public virtual void assertLicense(ISiteConfiguration config)
        { }

        public virtual void checkLicense(ISiteConfiguration siteConfiguration, com.daltedor.common.RunnableWithArgument balloonTipRunnable)
        { }

        /// <summary>
        /// Setting names listed for provisioning: three literal names plus the two usage-log keys.
        /// </summary>
        public static string[] getProvisioningKeyList()
        {
            return new[]{"AutoCheckInDocuments", "WarnOnMissingRequiredProperties", "PromptForContentType", UsageLogsEmailKey, UsageLogsIntervalKey};
        }

        public virtual MainPageSupportEmail getMainPageSupportEmail()
        {
            return _mainPageSupportEmail;
        }

        /// <summary>
        /// Treats null, empty, "notset" and "false" as not set, ignoring case. For example "NotSet"
        /// and "FALSE" both give true.
        /// </summary>
        public static bool isNotSet(string str)
        {
            return JTextUtil.IsNullOrEmpty(str) || string.Equals(str, "notset", StringComparison.OrdinalIgnoreCase) || string.Equals(str, "false", StringComparison.OrdinalIgnoreCase);
        }

        private bool loadAskForCheckinOverrided()
        {
            return loadBoolean(OverrideAskForCheckinKey);
        }

        public virtual AnalyticsConfiguration getLogDeliveryConfiguration()
        {
            return _analyticsConfiguration;
        }

        public virtual void setProperty(string key, string value)
        {
            saveString(key, value);
        }

        public virtual string getProperty(string key)
        {
            return loadString(key);
        }

        /// <summary>
        /// The flag is written under its own lock object rather than under this, so these calls
        /// never wait on the event and cache locks.
        /// </summary>
        public virtual bool setIsDelayingInitialization(bool isDelayingInitialization)
        {
            lock (_isDelayingInitializationLock)
            {
                _isDelayingInitialization = isDelayingInitialization;
            }
            return _isDelayingInitialization;
        }

        public virtual bool getIsDelayingInitialization()
        {
            bool ret = false;
            lock (_isDelayingInitializationLock)
            {
                ret = _isDelayingInitialization;
            }
            return ret;
        }

        public virtual EmailConfiguration getEmailConfiguration()
        {
            return _emailConfiguration;
        }

        /// <summary>
        /// getSavedPref and savePref expose the serialized-object store under caller-chosen keys.
        /// </summary>
        public virtual object getSavedPref(string key)
        {
            return loadObject(key);
        }

        public virtual void savePref(string key, object value)
        {
            saveObject(key, value);
        }

        /// <summary>
        /// Job scheduled by onShowMySiteChanged. It passes its flag to the SecondJob base
        /// constructor, and its run raises the list-changed event.
        /// </summary>
        private sealed class AnonymousSecondJob : SecondJob
        {
            private readonly ConfigurationProviderBase _enclosing;
            public AnonymousSecondJob(ConfigurationProviderBase enclosing, bool arg1)
                : base(arg1)
            {
                this._enclosing = enclosing;
            }

            protected internal override void run()
            {
                this._enclosing.raiseChangeEvent(false);
            }
        }

        /// <summary>
        /// Job behind raiseChangeEvent(bool); it fires EVENT_CONFIGURATIONS_LIST_CHANGED when run.
        /// </summary>
        private sealed class AnonymousSecondJob2 : SecondJob
        {
            private readonly bool _sync;
            private readonly ConfigurationProviderBase _enclosing;
            public AnonymousSecondJob2(ConfigurationProviderBase enclosing, bool sync)
            {
                this._enclosing = enclosing;
                this._sync = sync;
            }

            protected internal override void run()
            {
                this._enclosing.raiseChangeEvent("EVENT_CONFIGURATIONS_LIST_CHANGED", null, java.lang.Boolean.valueOf(!_sync), _sync);
            }
        }

        /// <summary>
        /// Replays the events taken from the queue, in their queued order, each with its stored old
        /// and new values.
        /// </summary>
        private sealed class AnonymousSecondJob3 : SecondJob
        {
            private readonly EventData[] _allEvents;
            private readonly ConfigurationProviderBase _enclosing;
            public AnonymousSecondJob3(ConfigurationProviderBase enclosing, ConfigurationProviderBase.EventData[] allEvents)
            {
                this._enclosing = enclosing;
                this._allEvents = allEvents;
            }

            protected internal override void run()
            {
                foreach (EventData eventData in this._allEvents)
                {
                    this._enclosing.raiseChangeEvent(eventData.key, eventData.oldValue, eventData.newValue);
                }
            }
        }

        /// <summary>
        /// Accepts sites that are resolved, have credentials and name a social server. The cast to
        /// IAuthentication requires each evaluated site to implement it.
        /// </summary>
        internal class SocialSitePredicate : java.lang.Object, Predicate
        {
            public ConfigurationProviderBase _enclosing;

            internal SocialSitePredicate(ConfigurationProviderBase _enclosing)
            {
                this._enclosing = _enclosing;
            }

            public virtual bool evaluate(ISiteConfiguration item)
            {
                return ((IAuthentication)item).isResolved() && SiteHelper.hasCredentials(item) && item.getSocialNetworkingServer() != null;
            }

            public virtual bool evaluate(object obj)
            {
                return evaluate((ISiteConfiguration)obj);
            }
        }

        /// <summary>
        /// Accepts any site that reports being SharePoint Online, whatever its credentials.
        /// </summary>
        internal class SharepointOnlinePredicate : java.lang.Object, Predicate
        {
            public ConfigurationProviderBase _enclosing;

            internal SharepointOnlinePredicate(ConfigurationProviderBase _enclosing)
            {
                this._enclosing = _enclosing;
            }

            public virtual bool evaluate(ISiteConfiguration item)
            {
                return item.isSharepointOnline();
            }

            public virtual bool evaluate(object obj)
            {
                return evaluate((ISiteConfiguration)obj);
            }
        }

        /// <summary>
        /// Combines the social-site test with the SharePoint Online test;
        /// forceOffice365SiteAsSocialSite picks its candidate with this predicate.
        /// </summary>
        internal class SocialOnlineSitePredicate : java.lang.Object, Predicate
        {
            public ConfigurationProviderBase _enclosing;

            internal SocialOnlineSitePredicate(ConfigurationProviderBase _enclosing)
            {
                this._enclosing = _enclosing;
            }

            public virtual bool evaluate(ISiteConfiguration item)
            {
                return ((IAuthentication)item).isResolved() && SiteHelper.hasCredentials(item) && item.getSocialNetworkingServer() != null && item.isSharepointOnline();
            }

            public virtual bool evaluate(object obj)
            {
                return evaluate((ISiteConfiguration)obj);
            }
        }

        /// <summary>
        /// A queued change event. newValue is mutable because raiseChangeEvent updates it when a
        /// later event with the same key is merged in.
        /// </summary>
        internal class EventData : java.lang.Object
        {
            public string key;
            public object oldValue;
            public object newValue;

            public EventData(string key, object oldValue, object newValue)
            {
                this.key = key;
                this.oldValue = oldValue;
                this.newValue = newValue;
            }
        }
    }
}
